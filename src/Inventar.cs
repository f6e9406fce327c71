/*
 * Runs a clickable button whose behavior is chosen by its GameObject name: a main tower build
 * button, four extra build buttons (B_bU1 to B_bU4), a speed toggle (B_bSpd1) and a pause toggle
 * (B_bSpdb1). Start finds the shared server component on "netWorld", destroys any extra button
 * whose counter there is zero, waits two frames, then finds the GUI text and collider objects and
 * starts SlowUpdate. SlowUpdate repeats every 0.3 seconds, comparing server.clOILe with each
 * button's price to set its tint and mDisActive, which OnMouseExit reads. OnMouseDown toggles
 * speed or pause through buffered RPCs, or spawns an affordable structure over the network and
 * sets it up for dragging.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Inventar : MonoBehaviour
{
	public bool ClicK2;

	/// <summary>
	/// Holds the structure most recently spawned by OnMouseDown; each affordable click overwrites
	/// it.
	/// </summary>
	private GameObject dragObject;

	private GameObject GuI;

	/// <summary>
	/// True while the button is shown greyed out; set by SlowUpdate and read by OnMouseExit, and if
	/// already true when Start runs, the button is darkened at once.
	/// </summary>
	public bool mDisActive;

	private MeshFilter meshF;

	public GameObject stFu;

	/// <summary>
	/// Shared server component that supplies clOILe, the prices HTowerP to HTowerP4, the UGemU
	/// counters, and the setFast, gPause and Lang values.
	/// </summary>
	public server stFuS;

	private GameObject sText;

	private GUI_TEXT sTextS;

	public AudioClip ButnI;

	public AudioClip ButnGemSpawn;

	/// <summary>
	/// The B_btowerC object, whose MeshCollider is switched on when a build click spawns a
	/// structure.
	/// </summary>
	private GameObject mColl;

	public Inventar()
	{
	}

	public virtual IEnumerator Start()
	{
		stFu = GameObject.Find("netWorld");
		stFuS = (server)stFu.GetComponent(typeof(server));
		// Each extra button is paired with one counter, so B_bU2 checks only UGemU2t. The object
		// is destroyed before the first yield, so its coroutine does not get past the two yields
		// below.
		if ((gameObject.name == "B_bU1" && stFuS.UGemU1t == 0) || (gameObject.name == "B_bU2" && stFuS.UGemU2t == 0) || (gameObject.name == "B_bU3" && stFuS.UGemU3t == 0) || (gameObject.name == "B_bU4" && stFuS.UGemU4t == 0))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (mDisActive == true)
		{
			renderer.material.color = new Vector4(0.1f, 0.1f, 0.1f, 1f);
		}
		// GUI, gui_texto and B_btowerC are looked up only after two frames, so sTextS and mColl
		// are null until then.
		yield return null;
		yield return null;
		GuI = GameObject.Find("GUI");
		sText = GameObject.Find("gui_texto");
		sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
		mColl = GameObject.Find("B_btowerC");
		// The speed and pause buttons get the lit tint only here, because SlowUpdate never
		// recolours them.
		if (gameObject.name == "B_bSpd1" || gameObject.name == "B_bSpdb1")
		{
			renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
		}
		StartCoroutine_Auto(SlowUpdate());
	}

	public virtual IEnumerator SlowUpdate()
	{
		// Each pass waits 0.3 seconds, then starts a fresh copy of itself at the end, so the
		// refresh repeats for as long as the object exists.
		yield return new WaitForSeconds(0.3f);
		if (gameObject.name == "B_btower")
		{
			// The Part_gemRe2 burst plays only when the tower button switches from grey to
			// affordable, because mDisActive is cleared in the same step. For example, with
			// HTowerP 40, a rise in clOILe from 30 to 50 spawns one burst, and later passes at 50
			// spawn none.
			if (stFuS.clOILe >= stFuS.HTowerP)
			{
				renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
				if (mDisActive == true)
				{
					mDisActive = false;
					GameObject burst = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Part_gemRe2", typeof(GameObject)), transform.position, transform.rotation);
					burst.transform.parent = transform.parent;
					UnityEngine.Object.Destroy(burst, 1f);
				}
			}
			else
			{
				mDisActive = true;
				// Color.grey (0.5, 0.5, 0.5, 1) times 0.1 gives (0.05, 0.05, 0.05, 0.1); alpha is
				// scaled as well.
				renderer.material.color = Color.grey * 0.1f;
			}
		}
		// The four extra buttons repeat the tower logic with their own price and no burst, and
		// they also remove themselves whenever their counter drops to zero.
		if (gameObject.name == "B_bU1")
		{
			if (stFuS.clOILe >= stFuS.HTowerP1)
			{
				mDisActive = false;
				renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
			}
			else
			{
				mDisActive = true;
				renderer.material.color = Color.grey * 0.1f;
			}
			if (stFuS.UGemU1t == 0)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (gameObject.name == "B_bU2")
		{
			if (stFuS.clOILe >= stFuS.HTowerP2)
			{
				mDisActive = false;
				renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
			}
			else
			{
				mDisActive = true;
				renderer.material.color = Color.grey * 0.1f;
			}
			if (stFuS.UGemU2t == 0)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (gameObject.name == "B_bU3")
		{
			if (stFuS.clOILe >= stFuS.HTowerP3)
			{
				mDisActive = false;
				renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
			}
			else
			{
				mDisActive = true;
				renderer.material.color = Color.grey * 0.1f;
			}
			if (stFuS.UGemU3t == 0)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (gameObject.name == "B_bU4")
		{
			if (stFuS.clOILe >= stFuS.HTowerP4)
			{
				mDisActive = false;
				renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
			}
			else
			{
				mDisActive = true;
				renderer.material.color = Color.grey * 0.1f;
			}
			if (stFuS.UGemU4t == 0)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		StartCoroutine_Auto(SlowUpdate());
	}

	/// <summary>
	/// Restores the lit tint after a click turned the button yellow; greyed buttons keep their
	/// grey.
	/// </summary>
	public virtual void OnMouseExit()
	{
		if (!mDisActive)
		{
			renderer.material.color = new Vector4(1f, 3f, 1f, 1f);
		}
	}

	public virtual void OnMouseDown()
	{
		// The click sound plays on every click, including on greyed buttons.
		AudioSource.PlayClipAtPoint(ButnI, transform.position);
		if (gameObject.name == "B_bSpd1")
		{
			// The toggle direction depends on the server flag at click time; this method does not
			// set the flag itself and relies on the RPC to change it. AllBuffered also delivers
			// the call to players who join later.
			if (!stFuS.setFast)
			{
				stFu.networkView.RPC("SetFast", RPCMode.AllBuffered, true);
				meshF = (MeshFilter)Resources.Load("B_bSpd2", typeof(MeshFilter));
			}
			else
			{
				stFu.networkView.RPC("SetFast", RPCMode.AllBuffered, false);
				meshF = (MeshFilter)Resources.Load("B_bSpd1", typeof(MeshFilter));
			}
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)meshF.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		else if (gameObject.name == "B_bSpdb1")
		{
			if (!stFuS.gPause)
			{
				stFu.networkView.RPC("setPause", RPCMode.AllBuffered, true);
				meshF = (MeshFilter)Resources.Load("B_bSpdb2", typeof(MeshFilter));
			}
			else
			{
				stFu.networkView.RPC("setPause", RPCMode.AllBuffered, false);
				meshF = (MeshFilter)Resources.Load("B_bSpdb1", typeof(MeshFilter));
			}
			// DestrGuiv goes to all current players and is not buffered, unlike setPause.
			stFu.networkView.RPC("DestrGuiv", RPCMode.All);
			((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)meshF.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		else
		{
			// These name checks are separate ifs, but a button has one name, so at most one branch
			// runs.
			if (gameObject.name == "B_btower")
			{
				// When clOILe is at least the price, the button turns yellow and shows the price,
				// and a network copy of the structure is created at the fixed point (9, 9, 99)
				// with GradEpDrag set. The price is not subtracted from clOILe in this method.
				if (stFuS.clOILe >= stFuS.HTowerP)
				{
					renderer.material.color = Color.yellow;
					if (stFuS.Lang == "ru")
					{
						// A successful click puts an empty first line above the price line; the ru
						// branch uses the same two-line layout with escaped text.
						sTextS.MessAge = string.Empty + "\n" + "\u0426\u0435\u043d\u0430 \u0431\u0430\u0448\u043d\u0438: " + stFuS.HTowerP;
					}
					else
					{
						sTextS.MessAge = string.Empty + "\n" + "Tower price is: " + stFuS.HTowerP;
					}
					dragObject = (GameObject)Network.Instantiate((GameObject)Resources.Load("A_HolyTowerS", typeof(GameObject)), new Vector3(9f, 9f, 99f), Quaternion.Euler(0f, 0f, 0f), 0);
					((HolyTower)dragObject.GetComponent(typeof(HolyTower))).GradEpDrag = true;
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = true;
				}
				else if (stFuS.Lang == "ru")
				{
					// When the price is not met, only the message changes: no object is spawned
					// and the tint stays as it is.
					sTextS.MessAge = "\u041d\u0435\u0445\u0432\u0430\u0442\u043a\u0430 \u044d\u043d\u0435\u0440\u0433\u0438\u0438" + "\n" + "\u0426\u0435\u043d\u0430 \u0431\u0430\u0448\u043d\u0438: " + stFuS.HTowerP;
				}
				else
				{
					sTextS.MessAge = "Not enough ENERGY" + "\n" + "Tower price is: " + stFuS.HTowerP;
				}
			}
			// Same flow as the tower branch, but it uses HTowerP1, spawns E_sunr and sets the flag
			// on ExtraTowers instead of HolyTower.
			if (gameObject.name == "B_bU1")
			{
				if (stFuS.clOILe >= stFuS.HTowerP1)
				{
					renderer.material.color = Color.yellow;
					if (stFuS.Lang == "ru")
					{
						sTextS.MessAge = string.Empty + "\n" + "\u0426\u0435\u043d\u0430 \u0421\u043e\u043b\u043d.\u041f\u0440\u0438\u0435\u043c\u043d\u0438\u043a\u0430: " + stFuS.HTowerP1;
					}
					else
					{
						sTextS.MessAge = string.Empty + "\n" + "Sun rec. price is: " + stFuS.HTowerP1;
					}
					dragObject = (GameObject)Network.Instantiate((GameObject)Resources.Load("E_sunr", typeof(GameObject)), new Vector3(9f, 9f, 99f), Quaternion.Euler(0f, 0f, 0f), 0);
					((ExtraTowers)dragObject.GetComponent(typeof(ExtraTowers))).GradEpDrag = true;
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = true;
				}
				else if (stFuS.Lang == "ru")
				{
					sTextS.MessAge = "\u041d\u0435\u0445\u0432\u0430\u0442\u043a\u0430 \u044d\u043d\u0435\u0440\u0433\u0438\u0438" + "\n" + "\u0426\u0435\u043d\u0430 \u0421\u043e\u043b\u043d.\u041f\u0440\u0438\u0435\u043c\u043d\u0438\u043a\u0430: " + stFuS.HTowerP1;
				}
				else
				{
					sTextS.MessAge = "Not enough ENERGY" + "\n" + "Sun rec. price is: " + stFuS.HTowerP1;
				}
			}
			// Uses HTowerP2 and spawns E_mill.
			if (gameObject.name == "B_bU2")
			{
				if (stFuS.clOILe >= stFuS.HTowerP2)
				{
					renderer.material.color = Color.yellow;
					if (stFuS.Lang == "ru")
					{
						sTextS.MessAge = string.Empty + "\n" + "\u0426\u0435\u043d\u0430 \u0440\u0435\u043c\u043e\u043d\u0442.\u0446\u0435\u0445\u0430: " + stFuS.HTowerP2;
					}
					else
					{
						sTextS.MessAge = string.Empty + "\n" + "Rep.mill price is: " + stFuS.HTowerP2;
					}
					dragObject = (GameObject)Network.Instantiate((GameObject)Resources.Load("E_mill", typeof(GameObject)), new Vector3(9f, 9f, 99f), Quaternion.Euler(0f, 0f, 0f), 0);
					((ExtraTowers)dragObject.GetComponent(typeof(ExtraTowers))).GradEpDrag = true;
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = true;
				}
				else if (stFuS.Lang == "ru")
				{
					sTextS.MessAge = "\u041d\u0435\u0445\u0432\u0430\u0442\u043a\u0430 \u044d\u043d\u0435\u0440\u0433\u0438\u0438" + "\n" + "\u0426\u0435\u043d\u0430 \u0440\u0435\u043c\u043e\u043d\u0442.\u0446\u0435\u0445\u0430: " + stFuS.HTowerP2;
				}
				else
				{
					sTextS.MessAge = "Not enough ENERGY" + "\n" + "Rep.mill price is: " + stFuS.HTowerP2;
				}
			}
			// Uses HTowerP3 and spawns E_tower.
			if (gameObject.name == "B_bU3")
			{
				if (stFuS.clOILe >= stFuS.HTowerP3)
				{
					renderer.material.color = Color.yellow;
					if (stFuS.Lang == "ru")
					{
						sTextS.MessAge = string.Empty + "\n" + "\u0426\u0435\u043d\u0430 \u043c\u043e\u043d\u0443\u043c\u0435\u043d\u0442\u0430: " + stFuS.HTowerP3;
					}
					else
					{
						sTextS.MessAge = string.Empty + "\n" + "Ar.Mon price is: " + stFuS.HTowerP3;
					}
					dragObject = (GameObject)Network.Instantiate((GameObject)Resources.Load("E_tower", typeof(GameObject)), new Vector3(9f, 9f, 99f), Quaternion.Euler(0f, 0f, 0f), 0);
					((ExtraTowers)dragObject.GetComponent(typeof(ExtraTowers))).GradEpDrag = true;
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = true;
				}
				else if (stFuS.Lang == "ru")
				{
					sTextS.MessAge = "\u041d\u0435\u0445\u0432\u0430\u0442\u043a\u0430 \u044d\u043d\u0435\u0440\u0433\u0438\u0438" + "\n" + "\u0426\u0435\u043d\u0430 \u043c\u043e\u043d\u0443\u043c\u0435\u043d\u0442\u0430: " + stFuS.HTowerP3;
				}
				else
				{
					sTextS.MessAge = "Not enough ENERGY" + "\n" + "Ar.Mon price is: " + stFuS.HTowerP3;
				}
			}
			// Uses HTowerP4 and spawns E_barrel.
			if (gameObject.name == "B_bU4")
			{
				if (stFuS.clOILe >= stFuS.HTowerP4)
				{
					renderer.material.color = Color.yellow;
					if (stFuS.Lang == "ru")
					{
						sTextS.MessAge = string.Empty + "\n" + "\u0426\u0435\u043d\u0430 \u0431\u043e\u0447\u043a\u0438: " + stFuS.HTowerP4;
					}
					else
					{
						sTextS.MessAge = string.Empty + "\n" + "Barrel price is: " + stFuS.HTowerP4;
					}
					dragObject = (GameObject)Network.Instantiate((GameObject)Resources.Load("E_barrel", typeof(GameObject)), new Vector3(9f, 9f, 99f), Quaternion.Euler(0f, 0f, 0f), 0);
					((ExtraTowers)dragObject.GetComponent(typeof(ExtraTowers))).GradEpDrag = true;
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = true;
				}
				else if (stFuS.Lang == "ru")
				{
					sTextS.MessAge = "\u041d\u0435\u0445\u0432\u0430\u0442\u043a\u0430 \u044d\u043d\u0435\u0440\u0433\u0438\u0438" + "\n" + "\u0426\u0435\u043d\u0430 \u0431\u043e\u0447\u043a\u0438: " + stFuS.HTowerP4;
				}
				else
				{
					sTextS.MessAge = "Not enough ENERGY" + "\n" + "Barrel price is: " + stFuS.HTowerP4;
				}
			}
			// Runs for every click outside the speed and pause branches, even for a name that
			// matched no branch and so left MessAge unchanged.
			sTextS.tType = 3;
			sTextS.ReUpdate();
		}
	}

	public virtual void Main()
	{
	}
}
