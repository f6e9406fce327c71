/*
 * Manages a placeable extra building. While its owner drags it, the building follows the mouse and
 * turns white or red to show whether the spot is free, and releasing the mouse button either
 * places it or destroys it. Placing calls SpawnOp, which picks a cost and effect by Exid, charges
 * the shared server component, quadruples the next price and broadcasts owner, type and position
 * through STARTE. Clicks show an owner and type label and toggle a sell button, and Destr reverses
 * the building's bonus before removing it across the network.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class ExtraTowers : MonoBehaviour {
	public string pNAME;
	private GameObject sCam;

	public bool GradEpDrag;
	public GameObject stFu;
	public server stFuS;
	private GameObject sText;
	private GUI_TEXT sTextS;
	private Ray ray;
	private RaycastHit hit;
	private Transform myTransform;
	private GameObject GnamE;
	private Transform hTt;
	private Transform hTt2;
	public int Hpr;
	public int Exid;
	public bool TRY;
	private Transform hT;
	private Transform hTc;
	private GameObject helpObject;
	private GameObject helpObject2;
	public bool ClicK;
	private string Type;
	private GameObject Gs;
	private GemSplash GsS;
	private GameObject SO;
	private B_gSell SOs;
	private GameObject mColl;
	
	public virtual void Awake() { // Cache thier transforms to avoid GetComponent at runtime
		myTransform = transform;
	}
	
	public virtual void Start () {
		sText = GameObject.Find("gui_texto");
		sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
	
		stFu = GameObject.Find("netWorld");
		stFuS = (server)stFu.GetComponent(typeof(server));
		mColl = GameObject.Find("B_btowerC");
		// Exid and Type come only from the clone name. A name that matches none of these leaves
		// Exid at 0, so SpawnOp charges nothing and sends a null Type.
		if (gameObject.name == "E_sunr(Clone)"){
			Exid = 1;
			Type = "Sun receiver";
		}
		if (gameObject.name == "E_mill(Clone)"){
			Exid = 2;
			Type = "Repair Mill";
		}
		if (gameObject.name == "E_tower(Clone)"){
			Exid = 3;
			Type = "Tech monument";
		}
		if (gameObject.name == "E_barrel(Clone)") {
			Exid = 4;
			Type = "Barrel";
		}
		sCam = GameObject.Find("Camera(Clone)");

	}
	
	/// <summary>
	/// Runs once, when a drag ends on a valid spot. Each Exid branch destroys the building if
	/// clOILe cannot cover that type's price. Otherwise it deducts the rounded-up price and raises
	/// the next price fourfold: for example, HTowerP1 of 10 charges 10 and becomes 40.
	/// </summary>
	public virtual void SpawnOp () {

		if (Exid == 1) {
			if (stFuS.clOILe < stFuS.HTowerP1) {
				Network.Destroy(gameObject);
				Network.RemoveRPCs(gameObject.networkView.viewID);
				return;
			}
			Hpr = Mathf.CeilToInt(stFuS.HTowerP1);
			stFuS.clOILe -= Hpr;
			stFuS.HTowerP1 = Mathf.CeilToInt((Hpr * 4));
			stFuS.networkView.RPC("SetExtraOil", RPCMode.AllBuffered, stFuS.ExtraOil);
			stFuS.UGemU1t -= 1;
		}
		
		if (Exid == 2) {
			if (stFuS.clOILe < stFuS.HTowerP2) {
				Network.Destroy(gameObject);
				Network.RemoveRPCs(gameObject.networkView.viewID);
				return;
			}
			Hpr = Mathf.CeilToInt(stFuS.HTowerP2);
			stFuS.clOILe -= Hpr;
			stFuS.HTowerP2 = Mathf.CeilToInt((Hpr * 4));
			// The mill always adds a fixed 4, which Destr reverses by sending -4.
			stFuS.networkView.RPC("SetExtraBase", RPCMode.AllBuffered, 4);
			stFuS.UGemU2t -= 1;
		}
		
		if (Exid == 3) {
			if (stFuS.clOILe < stFuS.HTowerP3) {
				Network.Destroy(gameObject);
				Network.RemoveRPCs(gameObject.networkView.viewID);
				return;
			}
			Hpr = Mathf.CeilToInt(stFuS.HTowerP3);
			stFuS.clOILe -= Hpr;
			stFuS.HTowerP3 = Mathf.CeilToInt((Hpr * 4));
			stFuS.networkView.RPC("SetExtraArmor", RPCMode.AllBuffered, stFuS.ExtraArmor);
			stFuS.UGemU3t -= 1;
		}

		if (Exid == 4) {
			if (stFuS.clOILe < stFuS.HTowerP4) {
				Network.Destroy(gameObject);
				Network.RemoveRPCs(gameObject.networkView.viewID);
				return;
			}
			Hpr = Mathf.CeilToInt(stFuS.HTowerP4);
			stFuS.clOILe -= Hpr;
			stFuS.HTowerP4 = Mathf.CeilToInt((Hpr * 4));
			stFuS.UGemU4t -= 1;
		}

		// Sent buffered so that players who join later also receive the owner name, type and final
		// position.
		networkView.RPC("STARTE", RPCMode.AllBuffered, stFuS.PNAME, Type, myTransform.position);


	}
	
	[RPC]
	public virtual void STARTE (string X1, string X2, Vector3 X3) {
		pNAME = X1;
		Type = X2;
		myTransform.position = X3;
	}
	
	public virtual void OnMouseDown () {

		bool  _true = true;

		// Clears the selection flag on every "Ex"-tagged building whose name passes the Boo
		// runtime membership check against "E_", so only this building stays selected afterwards.
		foreach (GameObject building in GameObject.FindGameObjectsWithTag("Ex")) {
			if (RuntimeServices.op_Member("E_", building.name)){
				ExtraTowers extraTowers = (ExtraTowers)building.GetComponent(typeof(ExtraTowers));
				if ((extraTowers.ClicK == _true)){
					extraTowers.ClicK = false;					
				}
			}
		}
		Destroy(GameObject.Find("Targeter2(Clone)"));

		// tType 5 and the label text are set only if the label object was found in Start.
		if (sText) {
			sTextS.tType = 5;
			ClicK = true;
			if (stFuS.Lang == "ru") {
				((TextMesh)sText.GetComponent(typeof(TextMesh))).text = ("Владелец: " + pNAME + "\n" + Type + "\n");
			} else {
				((TextMesh)sText.GetComponent(typeof(TextMesh))).text = ("Owner: " + pNAME + "\n" + Type + "\n");
			}

		}
	}
	
	public virtual void OnMouseUp () {
		// Only the owning peer gets the sell button.
		if (!networkView.isMine) return;
		hTt = myTransform.Find("B_gSell(Clone)");
		hTt2 = myTransform.Find("B_gSell2(Clone)");
		// Clicking again removes an existing sell button instead of adding a second one. Barrels
		// use the B_gSell2 prefab and all other types use B_gSell.
		if (hTt) {
			Destroy(hTt.gameObject);
		} else if (hTt2) {
			Destroy(hTt2.gameObject);
		} else {
			if (Exid == 4) {
				SO = (GameObject)Instantiate((Resources.Load("B_gSell2", typeof(GameObject)) as GameObject), (myTransform.position + new Vector3(0, -0.54f, 0.5f)), Quaternion.Euler(-90, 0, 0));
			} else {
				SO = (GameObject)Instantiate((Resources.Load("B_gSell", typeof(GameObject)) as GameObject), (myTransform.position + new Vector3(0, -0.54f, 0.5f)), Quaternion.Euler(-90, 0, 0));
			}
			SOs = (B_gSell)SO.GetComponent(typeof(B_gSell));
			// The sell button keeps a reference to this building and is parented to it, so it
			// moves with the building.
			SOs.SellOb = gameObject;
			SO.transform.parent = myTransform;
		}
	}
	
	public virtual void Destr () {

		Instantiate((Resources.Load("Part_gem2", typeof(GameObject)) as GameObject), this.transform.position, this.transform.rotation);
		// TRY makes Destr act only once, so a repeated call cannot reverse the bonus twice.
		if (!TRY) {
			if (Exid == 1) {
				// Sends minus half of the current ExtraOil, rounded: an ExtraOil of 30 sends -15.
				stFuS.networkView.RPC("SetExtraOil", RPCMode.AllBuffered, -1 * Mathf.RoundToInt(stFuS.ExtraOil * 0.5f));
			}
			
			if (Exid == 2) {
				stFuS.networkView.RPC("SetExtraBase", RPCMode.AllBuffered, -4);
			}
			
			if (Exid == 3) {
				stFuS.networkView.RPC("SetExtraArmor", RPCMode.AllBuffered, -1 * (stFuS.ExtraArmor * 0.5f));
			}
			
			TRY = true;
			PostDestr();
			Network.Destroy(gameObject);
			Network.RemoveRPCs(gameObject.networkView.viewID);
		}
		
	}
	
	public virtual void PostDestr () {
		// Only barrels trigger an explosion on removal, with its values scaled by Impro_dba.
		// RPCMode.All is not buffered, so later joiners do not receive it.
		if (Type == "Barrel") {
			stFuS.networkView.RPC("CExplode", RPCMode.All, (1000f * stFuS.Impro_dba), myTransform.position, 0f, (21f * stFuS.Impro_dba), 100, (10f * stFuS.Impro_dba));
		}
		
	}
	
	public virtual void Update () {

		bool _true = true;
		if (!networkView.isMine) return;
		
		// In placement mode, the building tracks a point 50 pixels left of the cursor, at a fixed
		// depth offset from the camera.
		if (GradEpDrag == _true) {
			myTransform.position = (UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3((UnityEngine.Input.mousePosition.x - 50), UnityEngine.Input.mousePosition.y, (sCam.transform.position.z + 0.464f))));
		
			ray = (UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition + (Vector3)new Vector2(-50 ,0)));
			// The mask excludes layer 8 from the ray and from both overlap checks. The colour
			// turns white only if the ray hits a Buildable collider within 20 units and nothing
			// overlaps the footprint. The mill checks a radius 1 sphere one unit ahead in z; other
			// types check radius 0.5 at half a unit.
			if (Physics.Raycast(ray, out hit, 20, ~(1 << 8))) {
				if ((hit.collider.gameObject.tag == "Buildable")) {
					renderer.material.color = Color.white;
				} else {
					renderer.material.color = Color.red;
				}
				if (Exid == 2) {
					if (Physics.CheckSphere((myTransform.position + new Vector3(0, 0, 1)), 1, ~(1 << 8))) {
						renderer.material.color = Color.red;
					}
				} else {
					if (Physics.CheckSphere((myTransform.position + new Vector3(0, 0, 0.500000f)), 0.500000f, ~(1 << 8))) {
						renderer.material.color = Color.red;
					}
				}
			} else {
				renderer.material.color = Color.red;
			}
			if (Input.GetMouseButtonUp(0)) {
				// The B_btowerC mesh collider is disabled on every release, whether or not
				// placement succeeds.
				if (mColl) {
					((MeshCollider)mColl.GetComponent(typeof(MeshCollider))).enabled = false;
				}
				// The material colour doubles as the validity flag: white places and charges the
				// building, and any other colour discards it.
				if ((renderer.material.color == Color.white)) {
					GradEpDrag = false;
					SpawnOp();
				} else {
					Network.Destroy(gameObject);
					Network.RemoveRPCs(gameObject.networkView.viewID);
				}
			}
		}
		
	}
}
