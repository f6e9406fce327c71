/*
 * Drives the scene camera. Awake caches the transform, the platform name and the server component
 * on the "netWorld" object, whose level, colour and option fields steer the rest. DoStart runs
 * once and sets the background, the movement bounds, perspective or orthographic mode, the GUI
 * layout and the child light. Update plays an intro zoom while the server's TIMER is below 4, then
 * pans and zooms by mouse or touch, clamping the position to DoStart's bounds. In orthographic
 * mode zoom changes the static OrSize, and OrthScale applies it to the camera and the GUI.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainCamera : MonoBehaviour
{
	/// <summary>
	/// Static orthographic zoom value, kept between 3 and 8 by OrthScale and reset to 7 when
	/// DoStart picks orthographic mode.
	/// </summary>
	[NonSerialized]
	public static float OrSize = 7f;

	private Ray ray;

	private RaycastHit hit;

	private server stFuS;

	/// <summary>
	/// Set when a press lands on one of four collider tags; while true, dragging is ignored until
	/// the button is released.
	/// </summary>
	public bool ClicK = false;

	public string system;

	private Transform myTransform;

	private GameObject lT;

	/// <summary>
	/// All six bounds stay 0 until DoStart runs, so an earlier drag would pin the camera at the
	/// origin.
	/// </summary>
	private float clampX1;

	private float clampX2;

	private float clampY1;

	private float clampY2;

	private float clampZ1;

	private float clampZ2;

	private float perspectiveZoomSpeed;

	private Touch touchZero;

	private Touch touchOne;

	private Vector2 touchZeroPrevPos;

	private Vector2 touchOnePrevPos;

	private float prevTouchDeltaMag;

	private float touchDeltaMag;

	private float deltaMagnitudeDiff;

	private Vector2 touchDeltaPosition;

	/// <summary>
	/// True in orthographic mode, where zoom changes OrSize instead of the z position.
	/// </summary>
	private bool Co;

	/// <summary>
	/// Pixel rect cached when orthographic mode is chosen; Orth and OrthScale lay out against it
	/// instead of Screen.
	/// </summary>
	private Rect Pr;

	private Transform GUIo;

	private bool inito;

	public MainCamera()
	{
		// Multiplies the pinch change in pixels, so a 20 px change zooms by 1.8.
		perspectiveZoomSpeed = 0.09f;
	}

	public virtual void Awake()
	{
		myTransform = base.transform;
		system = Application.platform.ToString();
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	}

	/// <summary>
	/// Scans "Maslyatnya45" down to "Maslyatnya1" and moves the camera's x to the first whose
	/// Buttons is not mDisActive. The first missing name ends the scan, so if "Maslyatnya45" is
	/// absent nothing is checked.
	/// </summary>
	public virtual void BeginSetP()
	{
		for (int index = 45; index > 0; index--)
		{
			GameObject buttonObject = GameObject.Find(RuntimeServices.op_Addition("Maslyatnya", index).ToString());
			if (buttonObject)
			{
				Buttons buttons = (Buttons)buttonObject.GetComponent(typeof(Buttons));
				if (!buttons.mDisActive)
				{
					Vector3 position = myTransform.position;
					position.x = buttonObject.transform.position.x;
					myTransform.position = position;
					break;
				}
			}
			else
			{
				break;
			}
		}
	}

	public virtual IEnumerator DoStart()
	{
		// Guards against repeated setup; inito is set only at the end.
		if (inito)
		{
			yield break;
		}
		// Multiplying the Vector4 by 0.6 darkens the colour and also sets alpha to 0.6.
		base.camera.backgroundColor = new Vector4(stFuS.bCr / 255, stFuS.bCg / 255, stFuS.bCb / 255, 1f) * 0.6f;
		if (stFuS.LEVEL == 0)
		{
			// Level 0: perspective, z held near 4, y from 0 to 4, x from -15 to 1.
			clampX1 = -15f;
			clampX2 = 1f;
			clampY1 = -0.01f;
			clampY2 = 4.01f;
			clampZ1 = 4f;
			clampZ2 = 4.01f;
			Vector3 position = myTransform.position;
			position.z = 4f;
			myTransform.position = position;
			base.camera.orthographic = false;
			Co = false;
		}
		else
		{
			// Other levels: a 10 by 10 box with z from 2.6 to 12, starting at z 10.
			clampX1 = -5f;
			clampX2 = 5f;
			clampY1 = -5f;
			clampY2 = 5f;
			clampZ1 = 2.6f;
			clampZ2 = 12f;
			Vector3 position = myTransform.position;
			position.z = 10f;
			myTransform.position = position;
			GUIo = myTransform.FindChild("GUI");
			// GUIo and Co must be set here, before AInterface reads them.
			if (!stFuS.OPT_C3D)
			{
				base.camera.orthographic = true;
				Co = true;
				Pr = base.camera.pixelRect;
				OrSize = 7f;
			}
			AInterface();
			GameObject gemDisplay = null;
			if (Co)
			{
				// The gem display gets the GUI's OrSize scale so it matches the rescaled GUI root.
				gemDisplay = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIShowGems", typeof(GameObject)), base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.001f, (float)Pr.height * 0.99f, 1.65f)), Quaternion.Euler(0f, 0f, 0f));
				gemDisplay.transform.localScale *= OrSize;
			}
			else
			{
				gemDisplay = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("GUIShowGems", typeof(GameObject)), base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.01f, (float)Screen.height * 0.99f, 1.65f)), Quaternion.Euler(0f, 0f, 0f));
			}
			gemDisplay.transform.parent = myTransform.FindChild("GUI").transform;
		}
		// Level 0 yields one frame before BeginSetP, so inito is still false during that frame.
		if (stFuS.LEVEL == 0)
		{
			yield return null;
			BeginSetP();
		}
		sLamp();
		inito = true;
	}

	public virtual void sLamp()
	{
		// Needs a child named "Ligh" with a Light.
		GameObject lamp = myTransform.FindChild("Ligh").gameObject;
		lamp.light.color = new Vector4(stFuS.bCr / 255, stFuS.bCg / 255, stFuS.bCb / 255, 1f);
		// Without OPT_WFX the light casts no shadows and is forced to per-vertex lighting.
		if (!stFuS.OPT_WFX)
		{
			lamp.light.shadows = LightShadows.None;
			lamp.light.renderMode = LightRenderMode.ForceVertex;
		}
		else
		{
			lamp.light.shadows = LightShadows.Hard;
		}
		if (stFuS.OPT_CAM)
		{
			lamp.light.intensity = 2.7f;
		}
		else
		{
			lamp.light.intensity = 1.8f;
		}
	}

	public virtual void AInterface()
	{
		// Needs a ParticleSystem on this object.
		base.particleSystem.Play();
		if (Co)
		{
			Orth();
			return;
		}
		// Turns screen fractions into world points at depths of 8.5 to 8.9 less than the camera z,
		// so at z 10 the GUI root sits 1.4 units deep. The right-hand buttons run down at heights
		// of 0.93 to 0.49.
		GUIo.position = base.camera.ScreenToWorldPoint(new Vector3(1f, (float)Screen.height * 0.99f, myTransform.position.z - 8.6f));
		GUIo.FindChild("B_btower").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.95f, (float)Screen.height * 0.93f, myTransform.position.z - 8.9f));
		GUIo.FindChild("B_bU4").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.95f, (float)Screen.height * 0.49f, myTransform.position.z - 8.9f));
		// Only the server places the wave, upgrade and speed buttons; on other peers they keep
		// their prefab positions.
		if (Network.peerType == NetworkPeerType.Server)
		{
			GUIo.FindChild("B_wave").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.01f - 60f, (float)Screen.height * 0.06f, myTransform.position.z - 8.5f));
			GUIo.FindChild("B_bU1").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.95f, (float)Screen.height * 0.82f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bU2").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.95f, (float)Screen.height * 0.71f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bU3").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.95f, (float)Screen.height * 0.6f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bSpdb1").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Screen.width * 0.04f, (float)Screen.height * 0.06f, myTransform.position.z - 8.5f));
		}
	}

	public virtual void Orth()
	{
		// Same layout as AInterface but against the cached Pr size, and the GUI root is scaled by
		// OrSize.
		GUIo.position = base.camera.ScreenToWorldPoint(new Vector3(1f, (float)Pr.height * 0.99f, myTransform.position.z - 8.6f));
		GUIo.localScale *= OrSize;
		print(RuntimeServices.op_Addition("bug OrSize = ", OrSize));
		GUIo.FindChild("B_btower").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.95f, (float)Pr.height * 0.93f, myTransform.position.z - 8.9f));
		GUIo.FindChild("B_bU4").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.95f, (float)Pr.height * 0.49f, myTransform.position.z - 8.9f));
		if (Network.peerType == NetworkPeerType.Server)
		{
			GUIo.FindChild("B_wave").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.01f - 60f, (float)Pr.height * 0.06f, myTransform.position.z - 8.5f));
			GUIo.FindChild("B_bU1").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.95f, (float)Pr.height * 0.82f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bU2").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.95f, (float)Pr.height * 0.71f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bU3").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.95f, (float)Pr.height * 0.6f, myTransform.position.z - 8.9f));
			GUIo.FindChild("B_bSpdb1").transform.position = base.camera.ScreenToWorldPoint(new Vector3((float)Pr.width * 0.04f, (float)Pr.height * 0.06f, myTransform.position.z - 8.5f));
		}
	}

	public virtual void OrthScale()
	{
		// Camera size is OrSize times 0.64285, so 7 gives about 4.5 and the 3 to 8 clamp gives
		// about 1.93 to 5.14.
		OrSize = Mathf.Clamp(OrSize, 3f, 8f);
		base.camera.orthographicSize = OrSize * 0.64285f;
		Vector3 scale = GUIo.localScale;
		// Only x and y follow OrSize; z keeps its scale.
		scale.x = OrSize;
		GUIo.localScale = scale;
		scale = GUIo.localScale;
		scale.y = OrSize;
		GUIo.localScale = scale;
		// Re-anchors the GUI top-left because the visible area changed.
		GUIo.position = base.camera.ScreenToWorldPoint(new Vector3(1f, (float)Pr.height * 0.99f, myTransform.position.z - 8.6f));
	}

	public virtual void Opt()
	{
	}

	public virtual IEnumerator Shake(int X1)
	{
		// Strength drops by 0.01 roughly every 0.01 s, so X1 = 5 starts at 0.2 and runs about 20
		// steps. Random offsets pile up and the start angles are restored at the end.
		float strength = X1 * 0.04f;
		Vector3 startAngles = myTransform.eulerAngles;
		while (strength >= 0f)
		{
			myTransform.eulerAngles += UnityEngine.Random.insideUnitSphere * strength;
			strength -= 0.01f;
			yield return new WaitForSeconds(0.01f);
		}
		StopCoroutine("Shake");
		myTransform.eulerAngles = startAngles;
	}

	public virtual void Update()
	{
		// Intro zoom, applied per frame with no deltaTime. Perspective z falls 0.036 per frame to
		// 6.2, with 0.0024 more above 11, so 10 to 6.2 takes about 106 frames. Orthographic OrSize
		// shrinks by 0.5% per frame while TIMER is above 0, so 7 to 5.4 takes about 52 frames.
		if (stFuS.TIMER < 4)
		{
			if (!Co)
			{
				if (!(myTransform.position.z <= 6.2f))
				{
					Vector3 position = myTransform.position;
					position.z = myTransform.position.z - 0.036f;
					myTransform.position = position;
				}
				if (!(myTransform.position.z <= 11f))
				{
					Vector3 position = myTransform.position;
					position.z = myTransform.position.z - 0.0024f;
					myTransform.position = position;
				}
			}
			else if (stFuS.TIMER > 0 && !(OrSize <= 5.4f))
			{
				OrSize *= 0.995f;
				OrthScale();
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			ray = base.camera.ScreenPointToRay(Input.mousePosition);
			// A press starting on a collider with one of these tags is treated as a button press,
			// not a drag.
			if (Physics.Raycast(ray, out hit) && (hit.collider.gameObject.tag == "CancArea" || hit.collider.gameObject.tag == "ButtoN" || hit.collider.gameObject.tag == "GeM" || hit.collider.gameObject.tag == "HolyTower"))
			{
				ClicK = true;
			}
		}
		if (Input.GetMouseButton(0))
		{
			if (ClicK)
			{
				return;
			}
			// Mouse deltas pan at 0.333 per unit with y inverted; the scroll wheel zooms only
			// while the button is held.
			if (system != "Android")
			{
				if (Input.GetAxis("Mouse X") != 0f)
				{
					Vector3 position = myTransform.position;
					position.x = myTransform.position.x + Input.GetAxis("Mouse X") * 0.333f;
					myTransform.position = position;
				}
				if (Input.GetAxis("Mouse Y") != 0f)
				{
					Vector3 position = myTransform.position;
					position.y = myTransform.position.y - Input.GetAxis("Mouse Y") * 0.333f;
					myTransform.position = position;
				}
				if (Co)
				{
					if (GUIo)
					{
						OrSize += Input.GetAxis("Mouse ScrollWheel") * 2f;
						OrthScale();
					}
				}
				else
				{
					Vector3 position = myTransform.position;
					position.z = myTransform.position.z + Input.GetAxis("Mouse ScrollWheel") * 2f;
					myTransform.position = position;
				}
			}
			else
			{
				// Translate works in local space, moving the camera against the finger at 0.1 per
				// pixel.
				if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					touchDeltaPosition = Input.GetTouch(0).deltaPosition;
					myTransform.Translate(-touchDeltaPosition.x * 0.1f, -touchDeltaPosition.y * 0.1f, 0f);
				}
				if (Input.touchCount == 2)
				{
					touchZero = Input.GetTouch(0);
					touchOne = Input.GetTouch(1);
					touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
					touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
					prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
					touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
					// Positive when the fingers close. Moving from 200 px apart to 180 px gives
					// 20, which adds 1.8 to OrSize or to z.
					deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
					if (Co)
					{
						OrSize += deltaMagnitudeDiff * perspectiveZoomSpeed;
						OrthScale();
					}
					else
					{
						Vector3 position = myTransform.position;
						position.z = myTransform.position.z + deltaMagnitudeDiff * perspectiveZoomSpeed;
						myTransform.position = position;
					}
				}
			}
			// Clamping happens only during a held drag, not after the intro zoom.
			myTransform.position = new Vector3(Mathf.Clamp(myTransform.position.x, clampX1, clampX2), Mathf.Clamp(myTransform.position.y, clampY1, clampY2), Mathf.Clamp(myTransform.position.z, clampZ1, clampZ2));
		}
		if (Input.GetMouseButtonUp(0))
		{
			ClicK = false;
		}
	}

	public virtual void Main()
	{
	}
}
