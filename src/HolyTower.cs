/*
 * Runs a networked tower that the player drags onto a snapped grid, pays for from the shared
 * server counters, and then hosts a gem. While GradEpDrag is set, Update makes the tower follow
 * the mouse and colours it white or red by placement validity; on release it either calls SpawnOp
 * or destroys the tower. SpawnOp charges the price and sends buffered SetUpde and SetS RPCs, and
 * SetS makes the owner create the gem. Towers with hasGem set act only on the server: they wait,
 * then loop CloneSelf to create and sometimes upgrade their gem. Mouse clicks toggle a range
 * marker, open sell/move/buy buttons, or show a label.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

[Serializable]
public class HolyTower : MonoBehaviour
{
	public GameObject GrS;

	public float grid_scale = 0.4f;

	public float Range;

	public bool GradEp;

	public bool hasGem;

	public bool GradEpDrag;

	public bool DragNew;

	public bool SpawnOu;

	public bool GInv;

	public server stFuS;

	private GameObject sCam;

	private GameObject sText;

	private GUI_TEXT sTextS;

	private Ray ray;

	private RaycastHit hit;

	public AudioClip begint;

	public bool Try;

	private Transform myTransform;

	private GameObject GnamE;

	private Transform hTt;

	private Transform hTt2;

	private Transform hTt3;

	public int Hpr;

	private GameObject mColl;

	private GameObject SO;

	private Vector3 posTemp;

	public GEM GeM;

	public virtual void Awake()
	{
		this.myTransform = transform;
	}

	public virtual IEnumerator Start()
	{
		// The server component on "netWorld" holds the shared currency (clOILe), the current tower
		// price (HTowerP), the language and the level, which are read and changed throughout.
		this.stFuS = (server) GameObject.Find("netWorld").GetComponent( typeof(server) );
		if ( this.hasGem == false )
		{
			this.sCam = GameObject.Find("Camera(Clone)");
			if ( this.SpawnOu )
			{
				this.SpawnOp();
			}
			// This runs after SpawnOp, so any SetUpde that SpawnOp sent above still carried the
			// earlier GradEp value.
			this.GradEp = true;
			this.mColl = GameObject.Find("B_btowerC");
		}
		else
		{
			if ( Network.isServer )
			{
				// The random 1 to 4 second wait staggers server-side gem towers so their CloneSelf
				// loops do not run in step.
				yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 4f));
				this.StartCoroutine("CloneSelf");
				this.SpawnOp();
			}
		}
		this.sText = GameObject.Find("gui_texto");
		if ( this.sText )
		{
			this.sTextS = (GUI_TEXT) this.sText.GetComponent( typeof(GUI_TEXT) );
		}
	}

	/// <summary>
	/// For a player tower that is not spawned by the game, this charges the current price and
	/// doubles it. With HTowerP 10 and clOILe 25, Hpr becomes 10, clOILe drops to 15 and HTowerP
	/// becomes 20. A later tower with clOILe 15 &lt; 20 is destroyed instead.
	/// </summary>
	public virtual void SpawnOp()
	{
		if ( this.SpawnOu == false && this.hasGem == false )
		{
			if ( this.stFuS.clOILe < this.stFuS.HTowerP )
			{
				Network.Destroy(base.gameObject);
				// Removing the buffered RPCs stops peers that join later from replaying calls for
				// a tower that no longer exists.
				Network.RemoveRPCs(base.gameObject.networkView.viewID);
				return;
			}
			this.Hpr = Mathf.CeilToInt(this.stFuS.HTowerP);
			if ( this.stFuS.Towbuilded == false )
			{
				// Towbuilded makes the sound play only for the first tower built.
				this.stFuS.Towbuilded = true;
				AudioSource.PlayClipAtPoint(((AudioClip) Resources.Load("mov_fade", typeof(AudioClip)))
					, this.myTransform.position + new Vector3(0f, 0f, 3f));
			}
			this.stFuS.clOILe = this.stFuS.clOILe - this.Hpr;
			this.stFuS.HTowerP = Mathf.CeilToInt(this.Hpr * 2);
		}
		// AllBuffered delivers GradEp and Range to every peer, including ones that join later,
		// before SetS finishes the setup.
		this.networkView.RPC("SetUpde", RPCMode.AllBuffered, this.GradEp, this.Range);
		this.networkView.RPC("SetS", RPCMode.AllBuffered);
	}

	public virtual void OnMouseDown()
	{
		this.SpawnO();
	}

	/// <summary>
	/// Toggles the range marker: it is created when absent and destroyed when present. When GradEp
	/// is false, a marker created here is removed again straight away.
	/// </summary>
	public virtual void SpawnO()
	{
		if ( ! this.GrS )
		{
			this.GrS = (GameObject) Instantiate((GameObject) Resources.Load("GemRange", typeof(GameObject)), this.myTransform.position, Quaternion.Euler(0f, 0f, 0f));
			GemRange component;
			// The marker is moved 0.1 along z from the tower's position.
			float z = this.GrS.transform.position.z + 0.1f;
			Vector3 position = this.GrS.transform.position;
			position.z = z;
			this.GrS.transform.position = position;
			component = (GemRange) this.GrS.GetComponent( typeof(GemRange) );
			component.Range = this.Range;
			component.Target = base.gameObject;
		}
		else
		{
			Destroy(this.GrS);
		}
		if ( this.GradEp == false && this.GrS )
		{
			Destroy(this.GrS);
		}
		this.networkView.RPC("SetUpde", RPCMode.AllBuffered, this.GradEp, this.Range);
	}

	public virtual void DestrGuItems()
	{
		int i = 0;
		// Finds UI objects by their clone names across the whole scene, so the cost grows with the
		// scene's object count.
		GameObject[] objects = (GameObject[]) FindObjectsOfType( typeof(GameObject) );
		int count = objects.Length;
		for (; i < count; i++)
		{
			if ( objects[i].name == "GemRange(Clone)" || 
				objects[i].name == "B_gUpC(Clone)" || 
				objects[i].name == "B_gUpC2(Clone)" || 
				objects[i].name == "B_gSell(Clone)" || 
				objects[i].name == "B_gBuy(Clone)" || 
				objects[i].name == "B_gUpC3(Clone)" || 
				objects[i].name == "B_gUpC4(Clone)" || 
				objects[i].name == "B_gUpC5(Clone)" || 
				objects[i].name == "B_gMove(Clone)" )
			{
				Destroy(objects[i]);
			}
		}
	}

	/// <summary>
	/// On the owner's tower, a click closes the open button set if one exists. Otherwise it may
	/// open sell, move and buy buttons.
	/// </summary>
	public virtual void OnMouseUp()
	{
		if ( this.hasGem == false )
		{
			if ( this.networkView.isMine )
			{
				this.hTt = this.myTransform.Find("B_gSell(Clone)");
				this.hTt2 = this.myTransform.Find("B_gBuy(Clone)");
				this.hTt3 = this.myTransform.Find("B_gMove(Clone)");
				if ( this.hTt || this.hTt3 )
				{
					if ( this.hTt )
					{
						Destroy(this.hTt.gameObject);
					}
					Destroy(this.hTt3.gameObject);
					if ( this.hTt2 )
					{
						Destroy(this.hTt2.gameObject);
					}
				}
				else
				{
					// The direction's length does not limit this cast; it runs unbounded along +z.
					// When nothing is hit, GradEp is cleared and Range set to 0 on all peers.
					if ( ! Physics.Raycast(this.myTransform.position, new Vector3(0f, 0f, 1f) * 2f, out this.hit) )
					{
						this.networkView.RPC("SetUpde", RPCMode.AllBuffered, false, 0f);
					}
					if ( this.GradEp == false )
					{
						this.SO = (GameObject) Instantiate((GameObject) Resources.Load("B_gSell", typeof(GameObject)), this.myTransform.position + new Vector3(0f, -0.54f, 1.1f), Quaternion.Euler(-90f, 0f, 0f));
						B_gSell component;
						component = (B_gSell) this.SO.GetComponent( typeof(B_gSell) );
						component.SellOb = base.gameObject;
						this.SO.transform.parent = this.myTransform;
						GameObject moveButton;
						moveButton = (GameObject) Instantiate((GameObject) Resources.Load("B_gMove", typeof(GameObject)), this.myTransform.position + new Vector3(-0.54f, 0f, 1.1f), Quaternion.Euler(-90f, 0f, 0f));
						B_gMover mover;
						mover = (B_gMover) moveButton.GetComponent( typeof(B_gMover) );
						mover.BuyOb = base.gameObject;
						moveButton.transform.parent = this.myTransform;
						// The fixed names match the lookups above and the names that DestrGuItems
						// removes.
						moveButton.name = "B_gMove(Clone)";
						// The buy button is offered only when at least 50 of the currency is
						// available.
						if ( this.stFuS.clOILe >= 50 )
						{
							GameObject buyButton;
							buyButton = (GameObject) Instantiate((GameObject) Resources.Load("B_gBuy", typeof(GameObject)), this.myTransform.position + new Vector3(0f, 0.54f, 1.1f), Quaternion.Euler(-90f, 0f, 0f));
							B_gBuy buyer;
							buyer = (B_gBuy) buyButton.GetComponent( typeof(B_gBuy) );
							buyer.BuyOb = base.gameObject;
							buyButton.transform.parent = this.myTransform;
							buyButton.name = "B_gBuy(Clone)";
						}
					}
				}
			}
		}
		else
		{
			// Towers that carry a gem only show a label, chosen by GInv and the server language.
			this.sText = GameObject.Find("gui_texto");
			if ( this.sText )
			{
				this.sTextS = (GUI_TEXT) this.sText.GetComponent( typeof(GUI_TEXT) );
				if ( this.GInv == false )
				{
					if ( this.stFuS.Lang == "ru" )
					{
						this.sTextS.MessAge = "Башня союзников";
					}
					else
					{
						this.sTextS.MessAge = "Ally tower";
					}
				}
				else
				{
					if ( this.stFuS.Lang == "ru" )
					{
						this.sTextS.MessAge = "Башня Кондра";
					}
					else
					{
						this.sTextS.MessAge = "Tower of Kondr";
					}
				}
				this.sTextS.tType = 3;
				this.sTextS.ReUpdate();
			}
		}
	}

	public virtual void Update()
	{
		if ( this.GradEpDrag )
		{
			// The cursor is shifted 50 pixels left. Depth comes from the camera's z plus 0.464.
			this.myTransform.position = Camera.main.ScreenToWorldPoint(
				new Vector3(Input.mousePosition.x - 50f, 
					Input.mousePosition.y, 
					this.sCam.transform.position.z + 0.464f));
			// Snaps to the grid. With grid_scale 0.4 and x 1.13, 1.13 / 0.4 = 2.825 rounds to 3,
			// giving x = 1.2.
			float x = Mathf.Round(this.myTransform.position.x / this.grid_scale) * this.grid_scale;
			Vector3 position = this.myTransform.position;
			position.x = x;
			this.myTransform.position = position;
			float y = Mathf.Round(this.myTransform.position.y / this.grid_scale) * this.grid_scale;
			position = this.myTransform.position;
			position.y = y;
			this.myTransform.position = position;
			this.ray = Camera.main.ScreenPointToRay(Input.mousePosition + new Vector3(-50f, 0f, 0f));
			// The mask -257 clears only bit 8, so every layer except layer 8 can be hit, within 20
			// units.
			if ( Physics.Raycast(this.ray, out this.hit, 20f, -257) )
			{
				if ( this.hit.collider.gameObject.tag == "Buildable" )
				{
					this.renderer.material.color = Color.white;
				}
				else
				{
					this.renderer.material.color = Color.red;
				}
				// Any collider within 0.5 of a point 0.5 ahead on z marks the spot invalid, even
				// over Buildable ground.
				if ( Physics.CheckSphere(this.myTransform.position + new Vector3(0, 0, 0.5f), 0.5f, -257) )
				{
					this.renderer.material.color = Color.red;
				}
			}
			else
			{
				this.renderer.material.color = Color.red;
			}
			if ( Input.GetMouseButtonUp(0) )
			{
				if ( this.mColl )
				{
					((MeshCollider) this.mColl.GetComponent( typeof(MeshCollider) )).enabled = false;
				}
				// The material colour serves as the validity flag set above: white means the
				// placement is accepted.
				if ( this.renderer.material.color == Color.white )
				{
					// DragNew marks a move of a tower that is already placed. A valid drop keeps
					// the new position and stores it in posTemp for later moves.
					if ( this.DragNew )
					{
						this.posTemp = this.myTransform.position;
						this.GradEpDrag = false;
						this.renderer.material.color = Color.white;
						((MeshCollider) this.gameObject.GetComponent( typeof(MeshCollider) )).enabled = true;
						return;
					}
					if ( this.sText )
					{
						this.GradEpDrag = false;
						this.SpawnOp();
						if ( this.stFuS.Lang == "ru" )
						{
							this.sTextS.MessAge = RuntimeServices.op_Addition("Цена след. башни: \n....", this.stFuS.HTowerP);
						}
						else
						{
							this.sTextS.MessAge = RuntimeServices.op_Addition("Next Tower price: \n....", this.stFuS.HTowerP);
						}
						this.sTextS.tType = 3;
						this.sTextS.ReUpdate();
						return;
					}
				}
				else
				{
					if ( this.DragNew )
					{
						// An invalid move returns the tower to the last accepted position.
						this.myTransform.position = this.posTemp;
						this.GradEpDrag = false;
						this.renderer.material.color = Color.white;
						((MeshCollider) this.gameObject.GetComponent( typeof(MeshCollider) )).enabled = true;
						return;
					}
				}
				// Reached by an invalid new placement, or a valid one when no GUI text object
				// exists, so the tower is removed on all peers.
				Network.Destroy(base.gameObject);
				Network.RemoveRPCs(base.gameObject.networkView.viewID);
				return;
			}
			return;
		}
	}

	/// <summary>
	/// Restarts itself every 3 seconds for as long as the component runs. The first pass creates
	/// the gem. Later passes upgrade it when Random.Range(0, 20) returns 1, one value out of 0 to
	/// 19, so a 5% chance per pass while the game is not paused.
	/// </summary>
	public virtual IEnumerator CloneSelf()
	{
		yield return new WaitForSeconds(3f);
		if ( this.GradEp == false )
		{
			this.CreateGem(true);
			this.GradEp = true;
		}
		else
		{
			if ( this.GnamE && ! this.stFuS.gPause 
				&& UnityEngine.Random.Range(0, 20) == 1 )
			{
				this.GeM.GemUp(true);
			}
		}
		this.StartCoroutine("CloneSelf");
	}

	public virtual void CreateGem(bool X1)
	{
		this.GnamE = (GameObject) Network.Instantiate((GameObject) Resources.Load("GEM", typeof(GameObject)), this.myTransform.position, Quaternion.identity, 0);
		// The buffered ToParent RPC makes every peer, including later joiners, attach the gem to
		// this tower.
		this.networkView.RPC("ToParent", RPCMode.AllBuffered, this.GnamE.networkView.viewID);
		this.GeM = (GEM) this.GnamE.GetComponent( typeof(GEM) );
		this.GeM.sHitOB = base.gameObject;
		this.GeM.sHitHT = base.gameObject;
		this.GeM.GInv = this.GInv;
		this.GeM.GEMCreate(X1);
	}

	[RPC]
	public virtual void SetDestroy()
	{
		// The spawned effect is destroyed after 6 seconds.
		Destroy((GameObject) Instantiate((GameObject) Resources.Load("Part_gemRay4", typeof(GameObject)), this.myTransform.position, Quaternion.Euler(0f, 0f, 0f)), 6f);
	}

	[RPC]
	public virtual void ToParent(NetworkViewID X1)
	{
		GameObject gem;
		gem = NetworkView.Find(X1).gameObject;
		gem.transform.parent = this.myTransform.transform;
		// The gem sits 1.25 along z from the tower.
		gem.transform.position = this.myTransform.transform.position + new Vector3(0f, 0f, 1.25f);
	}

	[RPC]
	public virtual void ToTraitor(Vector3 X1)
	{
		// Re-parents the tower under the level object named "L" + LEVEL + "(Clone)", for example
		// "L2(Clone)" when LEVEL is 2. A spark effect then moves toward 1 unit along z from X1.
		this.myTransform.parent = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("L", this.stFuS.LEVEL), "(Clone)")).transform;
		GameObject spark;
		spark = (GameObject) Instantiate((GameObject) Resources.Load("Part_gemSpark2", typeof(GameObject)), this.myTransform.position, Quaternion.Euler(0f, 0f, 0f));
		LerpPos lerp;
		lerp = (LerpPos) spark.GetComponent( typeof(LerpPos) );
		lerp.StartIt(X1 + new Vector3(0f, 0f, 1f));
	}

	[RPC]
	public virtual void SetUpde(bool X1, float X2)
	{
		this.GradEp = X1;
		this.Range = X2;
	}

	[RPC]
	public virtual void SetS()
	{
		// Finishes setup on every peer. It enables the collider, moves the tower to the
		// TransparentFX layer, and sets DragNew so later drags count as moves.
		this.audio.PlayOneShot(this.begint, 0.4f);
		((MeshCollider) this.gameObject.GetComponent( typeof(MeshCollider) )).enabled = true;
		this.gameObject.layer = LayerMask.NameToLayer("TransparentFX");
		this.DragNew = true;
		// Only the owner of a player-built tower creates the gem, so it is created once. posTemp
		// gives the first fallback position for moves.
		if ( this.networkView.isMine && this.hasGem == false )
		{
			this.CreateGem(false);
			this.posTemp = this.myTransform.position;
		}
		else
		{
			// Other peers darken the tower by setting red, green and blue to 0.1 one channel at a
			// time, which leaves alpha unchanged.
			float shade = 0.1f;
			Color color = this.renderer.material.color;
			color.r = shade;
			this.renderer.material.color = color;
			color = this.renderer.material.color;
			color.g = shade;
			this.renderer.material.color = color;
			color = this.renderer.material.color;
			color.b = shade;
			this.renderer.material.color = color;
		}
	}
}
