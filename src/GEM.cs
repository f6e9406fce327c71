/*
 * Runs one networked gem that sits on a HolyTower: its stats, its firing loop and the
 * drag-and-drop handling through which its owner moves, merges, upgrades, swaps or sells it. A new
 * gem starts in GEMCreate, which picks a colour and broadcasts RECOUNT2. RECOUNT2 and every
 * GRADEUP call RecounT, which rebuilds the grade markers and works out every stat from grade,
 * gemType, colour vector and the upgrade levels held on the shared server component; the owner
 * then broadcasts the results through RECOUNT. On the server, SlowUpdate repeats every GradE_freq
 * seconds and, depending on the colour, fires projectiles through ShootGem and GEMSc, calls Heal,
 * sends lasers, pools neighbour stats or lowers other gems' crit counters. Most mouse handling
 * acts only on the owner's gems with hasGemo false and spends the energy pool clOILe, and each
 * upgrade or merge doubles the cost. Peers stay in step through buffered RPCs, so every call's
 * argument order must match its handler.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// A gem component whose fields are filled partly in the Inspector (audio clips) and partly by
/// RPCs, so every peer keeps its own copy of the stats and receives updates through the [RPC]
/// methods.
/// </summary>
[Serializable]
public class GEM : MonoBehaviour
{
	public AudioClip GemS;
	public GameObject sHitOB;
	public GameObject sHitOBtemp;
	public GameObject sHitGEM;
	public GEM sHitGEMs;
	public GameObject sHitHT;
	public HolyTower sHitHTs;
	/// <summary>
	/// Tier of the gem; it caps grade upgrades at 1 + gemType and scales most stat formulas in
	/// RecounT. Awake starts it at the server's gemTypeLim.
	/// </summary>
	public int gemType = 0;
	/// <summary>
	/// Countdown of shots until a powered shot. ShootGem and RECOUNT reset it from the grade, and
	/// SetCrit lowers it from other gems.
	/// </summary>
	public int gemCrit = 0;
	/// <summary>
	/// Target priority cycled through "Near", "Buildings" and "Least" and passed to every
	/// projectile.
	/// </summary>
	public string PrioR = "Near";
	/// <summary>
	/// Shots fired so far; ShootGem adds to it and merges pool it, and it feeds the GradE_dmgu
	/// bonus.
	/// </summary>
	public int GradETotalShots = 0;
	/// <summary>
	/// Inverted gem: RecounT negates its effect values, and SlowUpdate reverses splitter sums, crit
	/// charging and target choice.
	/// </summary>
	public bool GInv = false;
	public string pNAME = "";
	public int n = 0;
	/// <summary>
	/// Set by GEMCreate. When true the gem is tinted at 10% brightness, skips the owner's mouse
	/// handling and the charge pulse, and upgrades spend no energy.
	/// </summary>
	public bool hasGemo;
	public bool ClicK = false;
	/// <summary>
	/// Current grade. It sets the number of marker objects, the spin speed and most stat formulas.
	/// </summary>
	public int GradE = 0;
	/// <summary>
	/// Extra modifier that merges and type upgrades add to; it drives the GradE_dmgu bonus.
	/// </summary>
	public int GradEmod = 0;
	public int GradEColor = 0;
	/// <summary>
	/// Colour vector that picks the gem's special ability in RecounT, GemText and SlowUpdate;
	/// GEMCreate maps colour index 0..13 to these exact vectors.
	/// </summary>
	public Vector3 GradEColorC;
	/// <summary>
	/// Home position on the current tower; ReturnGem snaps back here and swaps and merges rewrite
	/// it.
	/// </summary>
	private Vector3 GradEpos;
	private GameObject Gr;
	
	private Vector3 ArrCc;
	private int halfArr1 = 0;
	private MainCamera CaM;
	
	private GameObject GEMS;
	private GEMPARTICLE GeMC;
	
	private GameObject helpObject;
	
	private GameObject Switcher;
	private B_gSwitcher SwitcherS;
	
	private GameObject otherTower;
	private HolyTower otherTowerS;
	
	GameObject closest;
	float closestDist = 0;
	float dist = 0;
	
	float GradE_dmgX = 0;
	
	Quaternion GemRot;
	
	/// <summary>
	/// Per-channel offsets added to GradEColorC for the charge-pulse tint in FixedUpdate. RECOUNT
	/// seeds them with the colour itself.
	/// </summary>
	public float colR = 0;
	public float colG = 0;
	public float colB = 0;
	public float colA = 0;
	
	/// <summary>
	/// Availability counts per colour index, copied from the server in GEMCreate; index 0 is never
	/// written here, so it stays 0.
	/// </summary>
	private int[] ArrGemColors = new int[14];
	
	/// <summary>
	/// Splitter sums of neighbour damage, poison, slow, splash, armour and gather. SlowUpdate
	/// replaces it with a 6-element array, and TextSend2 shows element 0.
	/// </summary>
	private float[] GEMSf = new float[5];
	
	/// <summary>
	/// Energy returned on sale; upgrades add their cost to it and merges add the partner's value
	/// plus the cost.
	/// </summary>
	public int GSell = 50;
	
	public Vector3 GtemPos;
	
	private GameObject stFu;
	private server stFuS;
	
	private GameObject sText;
	private GameObject sText2;
	
	private GUI_TEXT sTextS;
	Transform myTransform;
	
	public bool gemPropDark = false;
	/// <summary>
	/// While false (held or being dragged) SlowUpdate fires nothing; the SHOOTA RPC sets it on all
	/// peers.
	/// </summary>
	public bool ShootA = true;
	/// <summary>
	/// Decides whether OnMouseUp ends with ReturnGem; the Exploser drop clears it so the gem is not
	/// put back.
	/// </summary>
	public bool SelecT = true;
	public bool Gcharged = false;

	public Vector3 diff = default(Vector3);
	
	public float GradE_dmg = 0;
	public float GradE_dark = 0;
	public float GradE_spla = 0;
	public float GradE_range = 0;
	public float GradE_freq = 0;
	public float GradE_poiso = 0;
	public float GradE_armdecr = 0;
	public float GradE_freeze = 0;
	public float GradE_enerinc = 0;
	public float GradE_lighting = 0;
	public float GradE_sum = 0;
	public float GradE_dmgu = 0;
	public int GradE_gather = 0;
	public float GradE_fire = 0;
	public int GradE_spli = 0;
	public float GradE_lime = 0;
	public int GradE_ocrit = 0;
	public float GradE_cream = 0;
	public float GradE_generic = 0;
	
	public float GradE_splaMX = 0;
	public float GradE_darkMX = 0;
	public float GradE_rangeMX = 0;
	public float GradE_freqMX = 0;
	public float GradE_poisoMX = 0;
	public float GradE_armdecrMX = 0;
	public float GradE_freezeMX = 0;
	public float GradE_enerincMX = 0;
	public float GradE_lightingMX = 0;
	
	/// <summary>
	/// Energy cost of the next upgrade or merge, starting at 100 and becoming (HGemC + HGemCIncr) *
	/// 2 after each paid step.
	/// </summary>
	public int HGemC = 0;
	/// <summary>
	/// Extra added before each cost doubling; lightning gems set it to 150, so a cost of 100
	/// becomes (100 + 150) * 2 = 500.
	/// </summary>
	public int HGemCIncr = 0;
	
	Ray ray;
	RaycastHit hit;
	
	/// <summary>
	/// Grade marker objects indexed by n from 0 to GradE - 1; OnDestroYtest must clear them before
	/// GradE changes.
	/// </summary>
	UnityScript.Lang.Array GradeOB = new UnityScript.Lang.Array();
	GameObject GradeOBj;
	
	public AudioClip ButnGem;
	public AudioClip ButnGem2;
	public AudioClip ButnGem3;
	public AudioClip ButnGem4;
	public AudioClip ButnGem5;
	public AudioClip ButnGem6;
	
	public AudioClip Darsh;
	public AudioClip Darsh2;
	public AudioClip Darsh3;
	
	LineRenderer lineRenderer;
	
	float t;
	
	V_mob EneVs;
	Creature EneCs;
	
	GameObject go = null;
	
	string AdvStr;
	
	/// <summary>
	/// Caches the "netWorld" server component, which holds the energy pool and upgrade levels, and
	/// seeds the tier, damage multiplier and first cost of 100.
	/// </summary>
	public void Awake()
	{
		stFu = GameObject.Find("netWorld");
		stFuS = (server)stFu.GetComponent(typeof(server));
		lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		myTransform = transform;
		GemRot = myTransform.rotation;
		
		gemType = stFuS.gemTypeLim;
		GradE_dmgX = stFuS.Impro_dmx;
		HGemC = 100;
		HGemCIncr = 0;
		colA = 0.6f;
	}
	
	/// <summary>
	/// When the owner already has a tower at start, marks that tower occupied on all peers and
	/// passes it this gem's range.
	/// </summary>
	public void Start() {

		if(networkView.isMine && sHitHT) {
			sHitHTs = (HolyTower)sHitHT.GetComponent(typeof(HolyTower));
			sHitHT.networkView.RPC("SetUpde", RPCMode.AllBuffered, true, GradE_range);
		}
	}

	/// <summary>
	/// Disabling the component stops FixedUpdate, so the spin and charge pulse run only while the
	/// gem is on screen; GemPropDark turns it back on.
	/// </summary>
	public void OnBecameVisible() {
		enabled = true;
	}
	
	public void OnBecameInvisible() {
		enabled = false;
	}
	
	/// <summary>
	/// Each fixed step spins the gem and, for the owner's own gem, tints it to show whether the
	/// energy pool covers the next upgrade.
	/// </summary>
	public void FixedUpdate () {
	
		// Higher grades spin faster: grade 4 turns 2 degrees per fixed step.
		myTransform.Rotate(0, 0, -GradE * 0.5f);
		
		if(networkView.isMine && !hasGemo) {
			// Enough energy: a particle burst fires once per charged period (Gcharged blocks
			// repeats and is cleared when energy drops), then the tint pulses.
			if(stFuS.clOILe >= HGemC)
			{
				if(Gcharged == false) {
					Destroy((GameObject)Instantiate(Resources.Load("Part_gemFFF", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0)), 4f);
					Gcharged = true;
				}
				// Each offset falls by 2% of its base channel per step. With red base 1 and offset
				// 0, the red tint goes from 1 to about 0 in 51 steps, then the reset below snaps
				// it back; channels whose base is 0 never move.
				colR = colR - (GradEColorC.x * 0.02f);
				colG = colG - (GradEColorC.y * 0.02f);
				colB = colB - (GradEColorC.z * 0.02f);
				if(colR < -1 || colG < -1 || colB < -1) {
					colR = 0;
					colG = 0;
					colB = 0;
				}
				renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x + colR, GradEColorC.y + colG, GradEColorC.z + colB, colA));
			} else {
				Gcharged = false;
				renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x, GradEColorC.y, GradEColorC.z, colA));
			}
		}
		
	}
	

	/// <summary>
	/// Pressing on one's own gem lifts it out of firing and opens its upgrade UI. Pressing on
	/// anything else only shows the owner, grade and damage of the gem under the cursor.
	/// </summary>
	public void OnMouseDown () {
		
		if(networkView.isMine && !hasGemo)
		{
			// Stops firing on all peers while the gem is held; ReturnGem or a completed action
			// turns it back on.
			networkView.RPC("SHOOTA", RPCMode.AllBuffered, false);
			ClicK = true;
			CaM.ClicK = true;
			gameObject.transform.eulerAngles = new Vector3(0,0,0);
			// Floating cost label above the gem, in Russian when the server language is "ru".
			helpObject = (GameObject)Instantiate(Resources.Load("GUIh", typeof(GameObject)), myTransform.position+new Vector3(0,0.3f,0), Quaternion.Euler(0, 0, 0));
			if(stFuS.Lang == "ru")
				((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Стоим. улучшения: " + HGemC;
			else
				((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Upcost is: " + HGemC;
			stFuS.HGemP = HGemC;
			GemText();
			// The buttons appear only while the home tower is flagged as occupied.
			if(sHitHTs.GradEp == true) {
				// The dangling else belongs to the grade test, so with enough energy a gem below
				// its cap of 1 + gemType gets the two grade buttons and one at the cap gets the
				// type button; with too little energy neither appears.
				if(stFuS.clOILe >= HGemC) 
				if(GradE <= 1 + gemType) {
					Instantiate(Resources.Load("B_gUpC", typeof(GameObject)), sHitHT.transform.position+new Vector3(0.5f,0.5f,1.11f), Quaternion.Euler(90, 0, 0));
					Instantiate(Resources.Load("B_gUpC2", typeof(GameObject)), sHitHT.transform.position+new Vector3(-0.5f,0.5f,1.11f), Quaternion.Euler(90, 0, 0));
				} else {
					Instantiate(Resources.Load("B_gUpC5", typeof(GameObject)), sHitHT.transform.position+new Vector3(0f,0.65f,1.11f), Quaternion.Euler(90, 0, 0));
				}
				
				Instantiate(Resources.Load("B_gSell", typeof(GameObject)), sHitHT.transform.position+new Vector3(0,-0.6f,1.11f), Quaternion.Euler(-90, 0, 0));
				Instantiate(Resources.Load("GemCircle", typeof(GameObject)), sHitHT.transform.position+new Vector3(0f,0f,1.1f), Quaternion.Euler(0, 0, 0));
				
				GameObject go = null;
				GEM gs = null;
				
				// Every other gem this player owns with hasGemo false spawns a swap button
				// (GemCalledByGem) and drops its clicked state, so only one gem shows its panel.
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("GeM"))
				{
					go = item;
					if (go != gameObject && go.name == "GEM(Clone)" && go.networkView.owner == Network.player) {
						gs = (GEM)go.GetComponent(typeof(GEM));
						if(gs.hasGemo == false) gs.GemCalledByGem();
						if(gs.ClicK == true) gs.ClicK = false;
					}
				}
			}
			CaM.ClicK = true;
			
			AudioSource.PlayClipAtPoint(ButnGem, myTransform.position);
		} else {
			// Non-owner path: a raycast finds the gem under the cursor and shows its public stats
			// in the main text panel.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider.gameObject.tag == "GeM") {
					GEM clickedGem = null;
					clickedGem = (GEM)hit.collider.gameObject.GetComponent(typeof(GEM));
					sTextS.tType = 3;
					if(stFuS.Lang == "ru")
						TextSend("Владелец: " + clickedGem.pNAME + "\n" + "Градация: " + clickedGem.GradE + "\n" + "Урон: " + clickedGem.GradE_dmg);
					else {
						TextSend("Owner: " + clickedGem.pNAME + "\n" + "Grade: " + clickedGem.GradE + "\n" + "Damage: " + clickedGem.GradE_dmg);
					}
				}
			}
		}
		// Own dark gems pause their firing loop while held; OnMouseUp starts it again.
		if(gemPropDark == true && networkView.isMine && !hasGemo) StopCoroutine("SlowUpdate");
	}
	
	/// <summary>
	/// Fills the main stat panel with damage (upgrade bonus in brackets), one colour-specific
	/// ability line, range and delay, then refreshes the second panel. It stops early if
	/// "gui_texto" is missing.
	/// </summary>
	public void GemText() {
		sText = GameObject.Find("gui_texto");
		sText2 = GameObject.Find("gui_texto2b");
		if(sText2) ((GUI_TEXT2)sText2.GetComponent(typeof(GUI_TEXT2))).TIP = 0;
		if(sText) sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
		if(!sText) return;
		
		// The ability line is chosen by exact colour vector. Unity's Vector3 == is approximate, so
		// these literals match the vectors GEMCreate assigns; any other colour falls to the
		// generic line.
		AdvStr = string.Empty;
		string xstr = null;
		
		if(stFuS.Lang == "ru") {
			
			if(GradEColorC == new Vector3(0,0,0)) AdvStr = "<color=black>Мрак: </color>" + GradE_dark.ToString("F1");
			else
			if(GradEColorC == new Vector3(1,0,0)) AdvStr = "<color=red>Взрыв: </color>" + GradE_spla.ToString("F1");
			else
			if(GradEColorC == new Vector3(0,1,0)) AdvStr = "<color=green>Яд: </color>" + GradE_poiso.ToString("F1");
			else
			if(GradEColorC == new Vector3(0,0,1)) AdvStr = "<color=blue>Замедлитель: </color>" + GradE_freeze.ToString("F2");
			else
			if(GradEColorC == new Vector3(1,1,0)) AdvStr = "<color=yellow>Рентген: </color>" + GradE_freqMX.ToString("F0");
			else
			if(GradEColorC == new Vector3(0,1,1)) AdvStr = "<color=cyan>Размягчитель: </color>" + GradE_armdecr.ToString();
			else
			if(GradEColorC == new Vector3(1,0,1)) AdvStr = "<color=purple>Мины: </color>" + GradE_enerinc.ToString("F0");
			else
			if(GradEColorC == new Vector3(1,1,1)) AdvStr = "<color=grey>Молнии: </color>" + GradE_lighting.ToString("F0");
			else
			if(GradEColorC == new Vector3(0.3f,0f,0.3f)) AdvStr = "<color=purple>Разветвитель: </color>" + GradE_spli.ToString();
			else
			if(GradEColorC == new Vector3(-0.34f,-0.12f,0.26f)) AdvStr = "<color=teal>Собиратель: </color>" + GradE_gather.ToString();
			else
			if(GradEColorC == new Vector3(1f, 0.1f, 0)) AdvStr = "<color=orange>Огонь: </color>" + GradE_fire.ToString("F1");
			else
			if(GradEColorC == new Vector3(0.25f,1,0)) AdvStr = "<color=lime>Лазеры: </color>" + GradE_lime.ToString("F2");
			else
			if(GradEColorC == new Vector3(0,0.25f,1)) AdvStr = "<color=lightblue>Зарядчик крит.урона: </color>" + GradE_ocrit.ToString();
			else
			if(GradEColorC == new Vector3(0.4f,0.4f,1f)) AdvStr = "<color=teal>Пузыри: </color>" + GradE_cream.ToString("F1");
			else
			AdvStr = "<color=white>Нет особенностей: </color>" + GradE_generic.ToString("F0");
			
			// Russian layout; the English branch below shows the same values with range and delay
			// on one line.
			xstr = "Урон: " + GradE_dmg.ToString("F0") + " (" + GradE_dmgu.ToString("F0") + ")\n" + 
			AdvStr + "\n" +
			"Дальность: " + GradE_range.ToString("F1") + " \nПерезарядка: " + GradE_freq.ToString("F2");
			
		} else {
			
			
			if(GradEColorC == new Vector3(0,0,0)) AdvStr = "<color=black>Dark-M: </color>" + GradE_dark.ToString("F1");
			else
			if(GradEColorC == new Vector3(1,0,0)) AdvStr = "<color=red>Splash: </color>" + GradE_spla.ToString("F1");
			else
			if(GradEColorC == new Vector3(0,1,0)) AdvStr = "<color=green>Poison: </color>" + GradE_poiso.ToString("F1");
			else
			if(GradEColorC == new Vector3(0,0,1)) AdvStr = "<color=blue>Slow: </color>" + GradE_freeze.ToString("F2");
			else
			if(GradEColorC == new Vector3(1,1,0)) AdvStr = "<color=yellow>X-Ray: </color>" + GradE_freqMX.ToString("F0");
			else
			if(GradEColorC == new Vector3(0,1,1)) AdvStr = "<color=cyan>AR-Piecer: </color>" + GradE_armdecr.ToString();
			else
			if(GradEColorC == new Vector3(1,0,1)) AdvStr = "<color=purple>Mines: </color>" + GradE_enerinc.ToString("F0");
			else
			if(GradEColorC == new Vector3(1,1,1)) AdvStr = "<color=grey>Lightning: </color>" + GradE_lighting.ToString("F0");
			else
			if(GradEColorC == new Vector3(0.3f,0f,0.3f)) AdvStr = "<color=purple>Splitter: </color>" + GradE_spli.ToString();
			else
			if(GradEColorC == new Vector3(-0.34f,-0.12f,0.26f)) AdvStr = "<color=teal>Gather: </color>" + GradE_gather.ToString();
			else
			if(GradEColorC == new Vector3(1f, 0.1f, 0)) AdvStr = "<color=orange>Fire: </color>" + GradE_fire.ToString("F1");
			else
			if(GradEColorC == new Vector3(0.25f,1,0)) AdvStr = "<color=lime>Lasers: </color>" + GradE_lime.ToString("F2");
			else
			if(GradEColorC == new Vector3(0,0.25f,1)) AdvStr = "<color=lightblue>Charger rage hit: </color>" + GradE_ocrit.ToString();
			else
			if(GradEColorC == new Vector3(0.4f,0.4f,1f)) AdvStr = "<color=teal>Bubble: </color>" + GradE_cream.ToString("F1");
			else
			AdvStr = "<color=white>Generic: </color>" + GradE_generic.ToString("F0");
			
			xstr = "Damage: " + GradE_dmg.ToString("F0") + " (" + GradE_dmgu.ToString("F0") + ")\n" + 
			AdvStr + "\n" +
			"Range: " + GradE_range.ToString("F1") + " | Delay: " + GradE_freq.ToString("F2");
		}
			
		// Text type 3 marks the panel as showing gem stats; SetCrit and ShootGem refresh the
		// second panel only while it is 3.
		sTextS.tType = 3;
		TextSend(xstr);
		
		TextSend2();
	}
	
	/// <summary>
	/// Releasing a gem decides what it was dropped on, checked by object name: a free tower, the
	/// Exploser, an upgrade, sell or swap button, the bare tower (priority cycle), or another of
	/// the player's gems (merge).
	/// </summary>
	public void OnMouseUp () {
		// Foreign or ally gems only play release feedback.
		if(!networkView.isMine || hasGemo == true) {
			AudioSource.PlayClipAtPoint(ButnGem3, myTransform.position);
			Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
		} else {
			// Removes every gem button and range marker before anything is hit-tested, so a fresh
			// press has to recreate them.
			DestrGuItems(false);
			myTransform.rotation = GemRot;
			// The gem moves to the Wall9 layer and the raycast below excludes layer 9, so the ray
			// looks for what lies under the cursor; the layer is set back to "UI" after the
			// checks.
			gameObject.layer = LayerMask.NameToLayer("Wall9");
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, ~(1 << 9))) {
				sHitOB = hit.collider.gameObject;
				AudioSource.PlayClipAtPoint(ButnGem5, myTransform.position);
				// Dropping on an occupied tower just sends the gem home. On a free one the old
				// tower is freed, the new one takes this gem's range and becomes its parent, and
				// GradEpos moves 1.25 units in z above it.
				if(sHitOB.name == "A_HolyTowerS(Clone)") {
					HolyTower dropTower = (HolyTower)sHitOB.GetComponent(typeof(HolyTower));
					if(dropTower.GradEp == true) ReturnGem();
					else {
						sHitHTs.networkView.RPC("SetUpde", RPCMode.AllBuffered, false, 0f);
						sHitHTs.GradEp = false;
						sHitOB.networkView.RPC("SetUpde", RPCMode.AllBuffered, true, GradE_range);
						sHitHT = sHitOB;
						sHitHTs = (HolyTower)sHitOB.GetComponent(typeof(HolyTower));
						GradEpos = new Vector3(sHitOB.transform.position.x, sHitOB.transform.position.y, sHitOB.transform.position.z+1.25f);
						myTransform.position = GradEpos;
						networkView.RPC("TID", RPCMode.AllBuffered, myTransform.position);
						sHitOB.networkView.RPC("ToParent", RPCMode.AllBuffered, networkView.viewID);
						dropTower.Range = GradE_range;
						dropTower.GradEp = true;
						SelecT = true;
					}
					// Any drop on a tower re-asserts the dark flag for black gems, because RecounT
					// clears it on every other colour.
					if(GradEColorC == new Vector3(0,0,0)) networkView.RPC("GemPropDark", RPCMode.AllBuffered, true);
				} else if(sHitOB.name == "Exploser") {
					sHitOB.networkView.RPC("SetS", RPCMode.All);
					Vector3 exploserPos = sHitOB.transform.position;
					networkView.RPC("Explode", RPCMode.All, 2*GradE_dmg*GradE, GradE_spla, GradE_poiso, GradE_freeze, false, GradE_armdecr, exploserPos);
					SelecT = false;
				} else if(sHitOB.name == "B_gUpC(Clone)") GemUp(true);
				else if(sHitOB.name == "B_gUpC2(Clone)") GemUp(false);
				else if(sHitOB.name == "B_gUpC5(Clone)") GemUpE();
				else if(sHitOB.name == "B_gSell(Clone)") StartCoroutine(GemSell());
				else if(sHitOB.name == "A_HolyTower") {
					// Dropping on the bare tower cycles priority Near, Buildings, Least, Near and
					// shares it with all peers.
					if(PrioR == "Near") PrioR = "Buildings";
					else if(PrioR == "Buildings") PrioR = "Least";
					else if(PrioR == "Least") PrioR = "Near";
					networkView.RPC("Prior", RPCMode.AllBuffered, PrioR);
				} else if(sHitOB.name == "B_gUpC4(Clone)") {
					if(ShootA == false) {
						B_gSwitcher swapButton = (B_gSwitcher)sHitOB.GetComponent(typeof(B_gSwitcher));
						GameObject otherObject = swapButton.SwitchOb;
						GEM otherGem = (GEM)otherObject.GetComponent(typeof(GEM));
						if(otherGem.ShootA == true) {
							myTransform.parent = null;
							otherObject.transform.parent = null;
							GtemPos = otherObject.transform.position;
							otherObject.transform.position = GradEpos;
							otherGem.networkView.RPC("TID", RPCMode.AllBuffered, GradEpos);
							sHitHT.networkView.RPC("ToParent", RPCMode.AllBuffered, otherObject.networkView.viewID);
							otherGem.sHitHT.networkView.RPC("ToParent", RPCMode.AllBuffered, networkView.viewID);
							
							// The other gem's tower is kept in fields before it is overwritten, so
							// this gem can take it afterwards.
							otherTower = otherGem.sHitHT;
							otherTowerS = otherGem.sHitHTs;
							otherGem.sHitHT = sHitHT;
							otherGem.sHitHTs = sHitHTs;
							otherGem.sHitHTs.networkView.RPC("SetUpde", RPCMode.AllBuffered, true, otherGem.GradE_range);
							otherGem.GradEpos = GradEpos;
							
							myTransform.position = GtemPos;
							sHitHT = otherTower;
							sHitHTs = otherTowerS;
							sHitHT.networkView.RPC("SetUpde", RPCMode.AllBuffered, true, GradE_range);
							GradEpos = GtemPos;
							networkView.RPC("TID", RPCMode.AllBuffered, GtemPos);
							myTransform.position = GradEpos;
							networkView.RPC("SHOOTA", RPCMode.AllBuffered, true);
						}
					}
				} else if(hit.collider.gameObject.tag == "GeM" && hit.collider.gameObject.networkView.isMine) {
					
					sHitGEM = hit.collider.gameObject;
					GEM targetGem = (GEM)sHitGEM.GetComponent(typeof(GEM));
					
					// Merging needs a free, non-held target and enough energy. Grades and types
					// must match for a real merge, which pools total mods, shots and sell value;
					// otherwise this gem just goes home.
					if(targetGem.hasGemo == false && ShootA == false && SelecT == true)
					if(stFuS.clOILe >= HGemC) {
						// The else below pairs with the energy test, so the "not enough energy"
						// text also covers this case; a target that is itself held, or this gem
						// not being held and selectable, does nothing here.
						if(targetGem.ShootA == true) {
							
							if(GradE == targetGem.GradE && gemType == targetGem.gemType){
								// A merge pools the partner's modifier, shots and sale value and
								// adds the paid cost: two gems worth 50 merged at cost 100 give
								// GSell 200.
								GradEmod = GradEmod + targetGem.GradEmod;
								GradETotalShots = GradETotalShots + targetGem.GradETotalShots;
								GSell = GSell +  targetGem.GSell + HGemC;
								// Colour mixing copies each channel that is 1 in the partner, so
								// red (1,0,0) with green (0,1,0) makes (1,1,0).
								if(GradEColorC != targetGem.GradEColorC) {
									if(targetGem.GradEColorC.x == 1) GradEColorC.x = targetGem.GradEColorC.x;
									if(targetGem.GradEColorC.y == 1) GradEColorC.y = targetGem.GradEColorC.y;
									if(targetGem.GradEColorC.z == 1) GradEColorC.z = targetGem.GradEColorC.z;
								}
								// Two white gems merge into a black (dark) gem, and the dark flag
								// is sent to all peers.
								if(GradEColorC == new Vector3(1,1,1) && targetGem.GradEColorC == new Vector3(1,1,1)) {
									GradEColorC = new Vector3(0,0,0);
									networkView.RPC("GemPropDark", RPCMode.AllBuffered, true);

									
								}
								
								// Markers are cleared while GradE still holds the old count; after
								// the grade rises, GRADEUP recalculates everything on every peer.
								networkView.RPC("OnDestroYtest", RPCMode.AllBuffered);
								GradE++;
								// The new grade is added to the modifier too: two grade-1 gems
								// with modifier 0 become grade 2 with modifier 2.
								GradEmod = GradEmod + GradE;
								networkView.RPC("GRADEUP", RPCMode.AllBuffered, GradE, GradEColorC, GradEmod);
								
								stFuS.HGemCac = stFuS.HGemCac + 1;
								
								GemText();
								
								stFuS.clOILe = stFuS.clOILe - HGemC;
								// The cost doubles after paying: 100 becomes 200, then 400.
								HGemC = Mathf.CeilToInt((HGemC+HGemCIncr)*2);
								
								// The merged gem takes over the partner's position and tower, and
								// the previous tower is freed with range 0.
								GradEpos = sHitGEM.transform.position;
								if(sHitHT) {
									sHitHT.networkView.RPC("SetUpde", RPCMode.AllBuffered, false, 0f);
									sHitHTs.Range = 0;
									sHitHT = targetGem.sHitHT;
									sHitHTs = targetGem.sHitHTs;
								}
								targetGem.sHitHT.networkView.RPC("ToParent", RPCMode.AllBuffered, networkView.viewID);
								SelecT = true;
								// The partner is destroyed across the network and its buffered
								// RPCs are removed so late joiners do not rebuild it.
								Network.Destroy(sHitGEM);
								Network.RemoveRPCs(sHitGEM.networkView.viewID);
								myTransform.position = GradEpos;
								networkView.RPC("SHOOTA", RPCMode.AllBuffered, true);
								networkView.RPC("TID", RPCMode.AllBuffered, myTransform.position);
								AudioSource.PlayClipAtPoint(ButnGem3, myTransform.position);
								Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
							} else {
								SelecT = true;
								networkView.RPC("SHOOTA", RPCMode.AllBuffered, true);
								ReturnGem();
							}
						}
					} else {
						sTextS.tType = 3;
						if(stFuS.Lang == "ru")
							TextSend("Недостаточно энергии" + "\n" + "Цена комбинирования: " + HGemC.ToString("F0"));
						else {
							TextSend("Not enough ENERGY" + "\n" + "Combine price is: " + HGemC.ToString("F0"));
						}
					}
				}
			TextSend2();
			}
			
			// Cleanup that runs after every owner release, whatever was hit.
			gameObject.layer = LayerMask.NameToLayer("UI");
			stFuS.HGemP = HGemC;
			// Puts the gem back on its home spot and restarts firing unless an action cleared
			// SelecT.
			if(SelecT == true) ReturnGem();
			// Restarts the dark loop that OnMouseDown stopped, but only on the server, where
			// SlowUpdate runs.
			if(gemPropDark == true && Network.isServer) StartCoroutine("SlowUpdate");
		}
	}
	
	/// <summary>
	/// Applies a new priority on every peer with particle and sound feedback.
	/// </summary>
	[RPC]
	public void Prior (string X1) {
		PrioR = X1;
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
		AudioSource.PlayClipAtPoint(ButnGem6, myTransform.position);
	}
	
	/// <summary>
	/// Called on the player's other gems while one is opened. It clears buy buttons and puts a swap
	/// button above this gem's tower, linked back to this gem so OnMouseUp can find it.
	/// </summary>
	public void GemCalledByGem () {
		DestrGuItems(true);
		Switcher = (GameObject)Instantiate(Resources.Load("B_gUpC4", typeof(GameObject)), sHitHT.transform.position+new Vector3(0,0.5f,1.09f), Quaternion.Euler(90, 0, 0));
		SwitcherS = (B_gSwitcher)Switcher.GetComponent(typeof(B_gSwitcher));
		SwitcherS.SwitchOb = gameObject;
	}
	
	/// <summary>
	/// Raises the grade by paid steps: with X1 true one step, otherwise as many as energy allows,
	/// stopping at the cap where GradE exceeds 1 + gemType. With gemType 1 the last step goes from
	/// 2 to 3.
	/// </summary>
	public void GemUp ( bool X1 ) {
		while(GradE <= 1 + gemType) {
			if(stFuS.clOILe >= HGemC) {
				networkView.RPC("OnDestroYtest", RPCMode.AllBuffered);
				GradE++;
				networkView.RPC("GRADEUP", RPCMode.AllBuffered, GradE, GradEColorC, GradEmod);
				networkView.RPC("GemUpH", RPCMode.All, myTransform.position);
				if(hasGemo == false) {
				stFuS.clOILe = stFuS.clOILe - HGemC;
				GSell = GSell + HGemC;
				HGemC = Mathf.CeilToInt((HGemC+HGemCIncr)*2);
				GemText();
				}
				// Single-step mode returns after the first paid grade.
				if(X1 == true) return;
				
			} else {
				break;
			}
		}
	}
	
	/// <summary>
	/// Type upgrade used at the grade cap: tier +1, grade reduced by the new tier and modifier +1.
	/// Grade 3 at tier 1 becomes grade 1 at tier 2.
	/// </summary>
	public void GemUpE () {
		if(stFuS.clOILe >= HGemC) {
			networkView.RPC("OnDestroYtest", RPCMode.AllBuffered);
			gemType++;
			GradE = GradE - gemType;
			GradEmod++;
			networkView.RPC("GRADEUP", RPCMode.AllBuffered, GradE, GradEColorC, GradEmod);
			networkView.RPC("GemUpH", RPCMode.All, myTransform.position);
			if(hasGemo == false) {
			stFuS.clOILe = stFuS.clOILe - HGemC;
			GSell = GSell + HGemC;
			HGemC = Mathf.CeilToInt((HGemC+HGemCIncr)*2);
			GemText();
			}
			
		}
	}
	
	/// <summary>
	/// Upgrade feedback spawned at the given position on every peer.
	/// </summary>
	[RPC]
	public void GemUpH ( Vector3 X1 ) {
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), X1, myTransform.rotation);
		AudioSource.PlayClipAtPoint(ButnGem6, myTransform.position);
	}
	
	/// <summary>
	/// Sells the gem: stops its firing loop, shows the price, waits one frame, credits GSell to the
	/// energy pool and sends Explode, which splashes at the gem's position and has the server
	/// destroy it.
	/// </summary>
	public IEnumerator GemSell () {
		
		StopCoroutine("SlowUpdate");
		helpObject = (GameObject)Instantiate(Resources.Load("GUIh", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
		if(stFuS.Lang == "ru")
			((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Продано за: " + GSell;
		else
			((TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = "Saled for: " + GSell;
		yield return null;
		
		stFuS.clOILe = stFuS.clOILe + GSell;
		
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
		networkView.RPC("Explode", RPCMode.All, GradE_dmg, 5f, 0f, 0f, false, GradE_armdecr, myTransform.position);
		AudioSource.PlayClipAtPoint(ButnGem6, myTransform.position);
	}
	
	/// <summary>
	/// With X1 false removes every gem-UI button and range marker by clone name; with X1 true
	/// removes only buy buttons.
	/// </summary>
	public void DestrGuItems (bool X1) {
		GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		
		for (int i = 0, i_max = gos.Length; (i) < i_max; i++) {
			if(X1 == false) {
				if(gos[i].name == "GemRange(Clone)" || gos[i].name == "B_gUpC(Clone)"
				|| gos[i].name == "B_gUpC2(Clone)"|| gos[i].name == "B_gUpC5(Clone)"
				|| gos[i].name == "B_gSell(Clone)"|| gos[i].name == "B_gBuy(Clone)"
				|| gos[i].name == "B_gUpC3(Clone)" || gos[i].name == "B_gUpC4(Clone)"
				|| gos[i].name == "GemCircleB(Clone)"|| gos[i].name == "B_gMove(Clone)") Destroy(gos[i]);
			} else {
				if(gos[i].name == "B_gBuy(Clone)") Destroy(gos[i]);
			}
	   }
	   
	}
	
	/// <summary>
	/// Snaps the gem to GradEpos, turns firing back on for all peers and re-marks the home tower as
	/// occupied with this gem's range.
	/// </summary>
	public void ReturnGem () {
		myTransform.position = GradEpos;
		networkView.RPC("SHOOTA", RPCMode.AllBuffered, true);
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
		if(sHitHT) sHitHT.networkView.RPC("SetUpde", RPCMode.AllBuffered, true, GradE_range);
		AudioSource.PlayClipAtPoint(ButnGem4, myTransform.position);
	}
	
	/// <summary>
	/// While the owner drags, the gem follows the cursor at a fixed screen depth derived from the
	/// camera's z.
	/// </summary>
	public void OnMouseDrag () {
		if(networkView.isMine && !hasGemo) 
		myTransform.position = Camera.main.ScreenToWorldPoint( new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z - 0.8f) );
	}
	
	/// <summary>
	/// Rebuilds all derived stats on this peer. Effect fields are zeroed, the "MX" bases come from
	/// tier and server upgrade levels, one marker per grade is spawned, and then a colour-specific
	/// branch shapes damage, delay and range. Callers must have cleared the old markers
	/// (OnDestroYtest) first, and only the owner broadcasts the result.
	/// </summary>
	public void RecounT () {
		GradE_spla = 0;
		GradE_poiso = 0;
		GradE_freeze = 0;
		GradE_armdecr = 0;
		GradE_enerinc = 0;
		GradE_lighting = 0;
		((lightning)gameObject.GetComponent(typeof(lightning))).enabled = false;
		lineRenderer.enabled = false;

		// Base values before the per-grade loop adds to some of them; the lightning base starts at
		// twice the grade.
		GradE_darkMX = 0.34f * (0.86f + gemType) * stFuS.Impro_rep;
		GradE_splaMX = 1.5f + 0.08f*stFuS.UGemR;
		GradE_range = 0;
		GradE_rangeMX = 1.6f;
		GradE_freqMX = 0;
		GradE_armdecrMX = gemType*1f + 0.48f*stFuS.UGemC;
		GradE_freezeMX = 0.84f*stFuS.UGemB;
		GradE_enerincMX = 12f + stFuS.UGemP * 2.25f;
		GradE_poisoMX = 0;
		GradE_lightingMX = GradE + GradE;
		GradE_gather = 0;
		GradE_fire = 0;
		GradE_lime = 0;
		GradE_cream = 0;
		GradE_spli = 0;
		GradE_ocrit = 0;
		GradE_dmg = 1;
		GradE_generic = 0;

		// Sum of the seven colour upgrade levels times 0.25; only the generic branch uses it.
		GradE_sum = (stFuS.UGemR + stFuS.UGemG + stFuS.UGemB + stFuS.UGemY + stFuS.UGemC + stFuS.UGemP + stFuS.UGemW) * 0.25f;

		// Any non-black colour drops the dark flag everywhere; RECOUNT restores it for black gems.
		if(GradEColorC != new Vector3(0,0,0)) {
			if(networkView.isMine) networkView.RPC("GemPropDark", RPCMode.AllBuffered, false);
			GradE_dark = 0;
		}
		
		// Each grade adds one marker (rotated 200 degrees per step) and 0.2 range: grade 3 gives
		// 1.6 + 0.6 = 2.2. Poison, X-ray, lightning and dark bases grow per grade too.
		for (n = 0; n < GradE; n++) {
			GradeOB[n] = (GameObject)Instantiate(Resources.Load("GemGrade", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 200*n));
			this.GradeOBj = (GameObject)GradeOB[n];
			// Markers from the tenth one on have their mesh removed, so at most nine show.
			if(n > 8) ((MeshFilter)GradeOBj.GetComponent(typeof(MeshFilter))).sharedMesh = null;
			GradeOBj.renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x, GradEColorC.y, GradEColorC.z, colA));
			// Foreign and ally gems get markers at 10% brightness, matching the gem body.
			if(networkView.isMine == false || hasGemo == true) GradeOBj.renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x * 0.1f, GradEColorC.y * 0.1f, GradEColorC.z * 0.1f, colA));
			GradeOBj.transform.parent = myTransform;
			
			if(GradEColorC == new Vector3(0,1,0)) GradE_poisoMX = GradE_poisoMX + ((gemType*(0.2f+GradE*0.02f))+(GradE*(stFuS.UGemG*0.072f)));
			if(GradEColorC == new Vector3(1,1,0)) GradE_freqMX = GradE_freqMX + ((gemType*1.64f) + (1f*(stFuS.UGemY*0.92f)));
			if(GradEColorC == new Vector3(1,1,1)) GradE_lightingMX = GradE_lightingMX + gemType*2.5f + (1 + Mathf.Sqrt(stFuS.UGemW + stFuS.UGemW + stFuS.UGemW))*stFuS.Impro_rep;
			if(GradEColorC == new Vector3(0,0,0)) GradE_darkMX = GradE_darkMX + 0.78f;

			GradE_rangeMX = GradE_rangeMX + 0.2f;
		}
		
		// Upgrade bonus from modifier and shots. Grade 2, modifier 2, tier 1, no shots gives (2 +
		// 2) * 2 * 0.12 = 0.96.
		GradE_dmgu = ((GradE + GradEmod) * GradEmod) * (gemType * 0.12f) + ((GradEmod * GradETotalShots) * 0.004f);
		// Base damage is 1 + 0.75 * tier * grade squared: tier 1, grade 2 gives 4.
		GradE_dmg = (GradE_dmg + gemType * 0.75f * (GradE*GradE));
		GradE_range = GradE_rangeMX;
		// Delay grows with grade and shrinks with the UGemO level; grade 1 with no upgrades gives
		// 0.72^1.02, about 0.715 seconds, and grade 2 gives 1.44^1.04, about 1.46.
		GradE_freq = Mathf.Pow((GradE * (0.72f/(1 + stFuS.UGemO * GradE * 0.021f))), (1 + GradE * 0.02f));
		
		// Inverted gems flip the dark, slow and poison bases before the colour branches copy them
		// into effect values.
		if(GInv == true) {
			GradE_darkMX = GradE_darkMX * -1;
			GradE_freezeMX = GradE_freezeMX * -1;
			GradE_poisoMX = GradE_poisoMX * -1;
		}
		
		// Exactly one branch runs, selected by colour vector; each scales damage and may set the
		// effect value, delay and range.
		if(GradEColorC == new Vector3(1,0,0)) {
			GradE_dmg = GradE_dmg * (0.85f + GradE_splaMX);
			GradE_spla = GradE_splaMX;
		} else if(GradEColorC == new Vector3(0,1,0)) { //poison
			GradE_dmg = GradE_dmg * 0.25f;
			GradE_poiso = GradE_poisoMX;
		} else if(GradEColorC == new Vector3(0,0,1)) { //freeze
			// Slow strength, e.g. tier 1, grade 2, no blue upgrades: 0.29 + 0.44 + 0 = 0.73, and
			// damage is then multiplied by 1.36 * 0.73.
			GradE_freeze = (gemType * 0.29f + GradE * 0.22f + GradE_freezeMX * 0.21f);
			GradE_dmg = GradE_dmg * 1.36f * GradE_freeze;
		} else if(GradEColorC == new Vector3(1,1,0)) { //freqm
			GradE_dmg = GradE_dmg * GradE_freqMX*0.07f;
			GradE_freq = GradE_freq * 0.5f;
		} else if(GradEColorC == new Vector3(0,1,1)) { //armdecr
			GradE_dmg = GradE_dmg * (1.75f + GradE_armdecrMX*0.89f);
			GradE_armdecr = Mathf.CeilToInt(GradE_armdecrMX);
			GradE_freq = GradE_freq * 1.5f;
		} else if(GradEColorC == new Vector3(1,0,1)) { //enerinc
			GradE_dmg = GradE_dmg * (1 + GradE_enerincMX*0.14f);
			GradE_enerinc = GradE_enerincMX;
			GradE_freq = GradE_freq * 1.75f;
			GradE_range = GradE_range * 1.25f;
		} else if(GradEColorC == new Vector3(1,1,1)) { //lighting
			// Lightning gems also raise the cost increment to 150 and enable the lightning
			// component and line renderer, which RecounT otherwise turns off.
			GradE_dmg = GradE_dmg * (1 + stFuS.UGemW*0.25f) * 10;
			GradE_lighting = GradE_lightingMX;
			GradE_freq = GradE_freq * 3;
			HGemCIncr = 150;
			((lightning)gameObject.GetComponent(typeof(lightning))).enabled = true;
			lineRenderer.enabled = true;
		} else if(GradEColorC == new Vector3(0,0,0)) {
			GradE_dmg = GradE_dmg * GradE_darkMX;
			GradE_dark = GradE_darkMX;
			// Dark gems use a fixed 4.3-second delay whatever their grade.
			GradE_freq = 4.3f;
			GradE_range = GradE_range * 1.2f;
		} else if(GradEColorC == new Vector3(-0.34f,-0.12f,0.26f)) {
			GradE_dmg = GradE_dmg * 0.5f;
			// The gather amount is truncated to a whole number by parseInt.
			GradE_gather = UnityScript.Lang.UnityBuiltins.parseInt(2.5f + (GradE_dmg + (stFuS.UGemB + stFuS.UGemC) * 0.1f));
			GradE_range = GradE_range * (0.45f + gemType*0.2f);
		} else if(GradEColorC == new Vector3(1,0.1f,0)) {
			GradE_dmg = GradE_dmg * (2.5f + (stFuS.UGemR + stFuS.UGemP) * 0.5f);
			GradE_fire = (stFuS.UGemR + stFuS.UGemP) * 2 + (gemType * (GradE*GradE*0.36f));
			GradE_freq = GradE_freq * 5.4f;
			GradE_range = GradE_range * 1.36f;
		} else if(GradEColorC == new Vector3(0,0.25f,1)) {
			// The crit charger deals no damage; its effect strength equals its grade and its delay
			// depends only on tier.
			GradE_dmg = 0;
			GradE_ocrit = GradE;
			GradE_freq = 5 / (1 + gemType * 1.5f);
		} else if(GradEColorC == new Vector3(0.3f,0f,0.3f)) {
			GradE_dmg = 0.5f + gemType * 0.25f;
			GradE_spli = GradE;
			GradE_freq = 3.33f;
			GradE_range = GradE_range * 1.75f;
		} else if(GradEColorC == new Vector3(0.25f,1,0)) {
			// Laser damage is divided by 0.72 times the grade, so higher grades spread a smaller
			// per-tick value.
			GradE_dmg = GradE_dmg * ((0.011f * gemType) + ((stFuS.UGemG + stFuS.UGemY) * 0.009f)) / (GradE * 0.72f);
			GradE_lime = GradE_dmg + GradE_dmgu*0.03f;
			GradE_freq = 1 + GradE_lime * (0.64f + gemType * 0.13f);
			GradE_range = GradE_range * (0.44f + gemType*0.19f);
		} else if(GradEColorC == new Vector3(0.4f,0.4f,1f)) {
			GradE_dmg = GradE_dmg * (2.5f + stFuS.UGemW * 0.5f);
			GradE_cream = (stFuS.UGemW * 1.96f) + (gemType * (GradE*GradE*0.24f));
			GradE_freq = GradE_freq + (0.86f - gemType * 0.12f);
			GradE_range = GradE_range * (1 + gemType*0.08f);
		} else {
			// Any colour not matched above gets the generic profile: damage scaled by the upgrade
			// sum, triple delay, 1.4x range, splash, and 20% of damage stored in GradE_freqMX.
			GradE_dmg = GradE_dmg * (2.5f + GradE_sum);
            GradE_generic = GradE_dmg;
			GradE_freq = GradE_freq * 3;
			GradE_range = GradE_range * 1.4f;
			GradE_spla = (1.5f + GradE_splaMX);
			GradE_freqMX = GradE_generic * 0.2f;
		}
			
		// Inversion makes damage negative only if it was positive, and flips the remaining effect
		// values.
		if(GInv == true) {
			if(GradE_dmg > 0) GradE_dmg = GradE_dmg * -1;
			GradE_lime = GradE_lime * -1;
			GradE_cream = GradE_cream * -1;
			GradE_fire = GradE_fire * -1;
			GradE_gather = GradE_gather * -1;
			GradE_freqMX = GradE_freqMX * -1;
		}
		
		// The upgrade bonus is added after the colour scaling and before the server's damage
		// multiplier.
		GradE_dmg = GradE_dmg + GradE_dmgu;
		GradE_dmg = GradE_dmg * GradE_dmgX;
		
		myTransform.eulerAngles = new Vector3(0,0,0);
		// Argument order must match the RECOUNT parameters; only the owner sends, and it also
		// applies its own values there because the mode includes itself.
		if(networkView.isMine) networkView.RPC("RECOUNT", RPCMode.AllBuffered, GradE_dmg, GradE_spla, GradE_range, GradE_freq, GradE_poiso, 
		GradE_armdecr, GradE_freeze, GradE_enerinc, GradE, GradEColor, GradEColorC, GradEmod, GradE_lighting, GradE_freqMX, GradE_dark, 
		gemType, GradE_ocrit, GradE_spli, GradE_lime, GradE_cream, GradE_fire, GradE_gather
		);
	}
	
	/// <summary>
	/// Destroys the current grade markers on every peer. It is sent before GradE changes so the
	/// loop still counts the markers that exist.
	/// </summary>
	[RPC]
	public void OnDestroYtest () {
		for (n = 0; n < GradE; n++) {
			if(GradeOB[n] as GameObject) {
				GameObject marker = (GameObject)GradeOB[n];
				Destroy(marker.gameObject);
			}
			
		}
		
	}
	
	/// <summary>
	/// Server-side firing loop. It waits GradE_freq seconds and starts a new copy of itself before
	/// acting, so a delay change from RecounT takes effect on the next wait.
	/// StopCoroutine("SlowUpdate") ends the chain.
	/// </summary>
	public IEnumerator SlowUpdate() {
		yield return new WaitForSeconds(GradE_freq);
		StartCoroutine("SlowUpdate");
		// Nothing fires while the gem is held or the server's pause flag is set.
		if(ShootA == true && stFuS.gPause == false) {
			// Laser gems send SetLaser with their damage to every V_mob enemy in range, measured
			// from a point 1.15 units below the gem in z.
			if(GradEColorC == new Vector3(0.25f,1,0)) { //LaserS
				
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("En"))
				{
				  go = item;
				  diff = myTransform.position-new Vector3(0,0,1.15f) - go.transform.position;
				  if (!(diff.magnitude >= GradE_range))
				  if(Network.isServer) {
					  if(go.name.Contains("V_mob")) go.networkView.RPC("SetLaser", RPCMode.All,networkView.viewID, GradE_dmg);
				  }
				}
			}
			else if(GradEColorC == new Vector3(0.3f,0f,0.3f)) { //SplitterG
				if(Network.isServer) {
				GEM nearGem = null;
				// Splitter gems sum the stats of every other gem within 1.2 units (subtracting
				// them when inverted) and broadcast the totals through Split; armour and gather
				// are truncated to whole numbers.
				GEMSf = new float[6];
				
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("GeM")) {
					go = item;
					if((myTransform.position-go.transform.position).magnitude >= 1.2f) continue;
					nearGem = (GEM)go.GetComponent(typeof(GEM));
					if(go != gameObject && go.name == "GEM(Clone)")
					if(GInv == false) {
					GEMSf[0] = GEMSf[0] + nearGem.GradE_dmg;
					GEMSf[1] = GEMSf[1] + nearGem.GradE_poiso;
					GEMSf[2] = GEMSf[2] + nearGem.GradE_freeze;
					GEMSf[3] = GEMSf[3] + nearGem.GradE_spla;
					GEMSf[4] = GEMSf[4] + nearGem.GradE_armdecr;
					GEMSf[5] = GEMSf[5] + nearGem.GradE_gather;
					} else {
					GEMSf[0] = GEMSf[0] - nearGem.GradE_dmg;
					GEMSf[1] = GEMSf[1] - nearGem.GradE_poiso;
					GEMSf[2] = GEMSf[2] - nearGem.GradE_freeze;
					GEMSf[3] = GEMSf[3] - nearGem.GradE_spla;
					GEMSf[4] = GEMSf[4] - nearGem.GradE_armdecr;
					GEMSf[5] = GEMSf[5] - nearGem.GradE_gather;
					}
				}
				networkView.RPC("Split", RPCMode.All, GEMSf[0], GEMSf[1], GEMSf[2], GEMSf[3], UnityScript.Lang.UnityBuiltins.parseInt(GEMSf[4]), UnityScript.Lang.UnityBuiltins.parseInt(GEMSf[5]));
				}
			}
			else if(GradEColorC == new Vector3(0,0.25f,1)) { //CritG
				// Charger gems lower the crit counter of other-coloured gems in range that still
				// have a positive count, through SetCrit on every peer.
				if(Network.isServer) {
				
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("GeM")) {
					go = item;
					if((myTransform.position-new Vector3(0,0,1.15f) - go.transform.position).magnitude >= GradE_range) continue;
					if(go != gameObject
					&& ((GEM)go.GetComponent(typeof(GEM))).GradEColorC != GradEColorC && go.name == "GEM(Clone)"
					&& ((GEM)go.GetComponent(typeof(GEM))).gemCrit > 0) {
					// Inverted chargers send the value negated, raising the target's crit counter.
					go.networkView.RPC("SetCrit", RPCMode.All, GInv == true ? GradE_ocrit * -1 : GradE_ocrit);
					}
				}
				}
			} else {
				// Dark gems slow V_mob enemies in range through FindDest2 and call Heal on the
				// last enemy found there.
				if(gemPropDark == true) {
					
					closest = FindDest2();
					if(closest) {
						// Uses ten times the value when the counter has already run out; the
						// decrement comes after, so counter 1 still gives 1x.
						int mpx = 1;
						if(gemCrit < 1) mpx = 10;
						gemCrit = gemCrit - 1;
						networkView.RPC("ShootGem", RPCMode.All, true, gemCrit, 1);
						if(closest.gameObject.name.Contains("V_mob")) {
							EneVs = (V_mob)closest.gameObject.GetComponent(typeof(V_mob));
							EneVs.Heal(GradE_dmg*mpx, mpx);
						} else {
							EneCs = (Creature)closest.gameObject.GetComponent(typeof(Creature));
							EneCs.Heal(GradE_dmg*mpx, mpx);
						}
		
					}
				} else {
					// Normal gems take the first enemy in range (inverted gems only the first
					// V_mob in range), fire a single ShootGem to all peers and stop looking.
					foreach (GameObject item in GameObject.FindGameObjectsWithTag("En"))
					{
						go = item;
						dist = (myTransform.position-new Vector3(0,0,1.15f) - go.transform.position).magnitude;
						if (!(dist >= GradE_range))
						if (GInv == true) {
							if (go.name.Contains("V_mob")) {
							closest = go;
							}
						} else {
							closest = go;
						}
					  
					  	if (closest)
						if (!((myTransform.position - new Vector3(0,0,1.15f) - closest.transform.position).magnitude >= GradE_range)) {
							gemCrit = gemCrit - 1;
							networkView.RPC("ShootGem", RPCMode.All, false, gemCrit, 1);
							closest = null;
							break;
						}
							
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on every peer. It shows a link effect on each neighbour within 1.2 units, then fires up
	/// to GradE_spli projectiles at distinct V_mob or D_ enemies in range. Each projectile carries
	/// the pooled damage times GradE_dmg, and the pooled damage falls by a quarter after each: 40
	/// with GradE_dmg 1 gives 40, 30, 22.5.
	/// </summary>
	[RPC]
	public void Split ( float X1, float X2, float X3, float X4, int X5, int X6 ) {
		//X1 = dmg; X2 = poison; X3 = slow; X4 = spla; X5 = armdecr; X6 = gather
		n = 0;
		float dmgw = X1;
		GameObject gem, enemy;
		foreach (GameObject gemItem in GameObject.FindGameObjectsWithTag("GeM")) {
			gem = gemItem;
			if((myTransform.position-gem.transform.position).magnitude >= 1.2f) continue;
			if(gem != gameObject && gem.name == "GEM(Clone)") Instantiate(Resources.Load("Part_gemPr", typeof(GameObject)), gem.transform.position, myTransform.rotation);
		}

		foreach (GameObject enemyItem in GameObject.FindGameObjectsWithTag("En"))
		{
		  enemy = enemyItem;
		  diff = myTransform.position-new Vector3(0,0,1.15f) - enemy.transform.position;
		  if (!(diff.magnitude >= GradE_range))
		  if ((enemy.name.Contains("V_mob") || enemy.name.Contains("D_")))
		  if(n < GradE_spli) {
			n++;
			// The pooled splash, poison, armour, slow and gather ride on each projectile, which
			// aims at that enemy with range 3.6.
			GEMSc(GradEColorC, (dmgw*GradE_dmg), X4, X2, X5, X3, 0, 3.6f, 0, 0, true, "Near", enemy, 0, 0, X6);
			dmgw = dmgw*0.75f;
			
		  } else {
		  	break;
		  }
		}
	}
	
	
	/// <summary>
	/// Lowers this gem's crit counter by the charger's value, never below 0, and refreshes the open
	/// stats panel.
	/// </summary>
	[RPC]
	public void SetCrit (int X1) {
		gemCrit = gemCrit - X1;
		if(gemCrit < 0) gemCrit = 0;
		AudioSource.PlayClipAtPoint(Darsh3, myTransform.position);
		Instantiate(Resources.Load("Part_gem", typeof(GameObject)), myTransform.position, myTransform.rotation);
		if(ClicK == true)
		if(sTextS.tType == 3) TextSend2();
	}
	
	/// <summary>
	/// Runs on every peer for each shot: it takes the server's crit counter and adds to the shot
	/// count. A dark shot only plays effects and resets the counter when it runs out. Other gems
	/// fire a powered shot when the counter has run out, otherwise a normal projectile.
	/// </summary>
	[RPC]
	public void ShootGem ( bool X1, int X2, int X3 ) {
		gemCrit = X2;
		GradETotalShots = GradETotalShots + X3;
		
		if(X1 == true) {
			
			GameObject tm = null;
			
			AudioSource.PlayClipAtPoint(Darsh, myTransform.position);
			tm = (GameObject)Instantiate(Resources.Load("Part_gemF", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
			Destroy(tm, 1f);
			if(gemCrit < 1) {
				tm = (GameObject)Instantiate(Resources.Load("Part_gemRe", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
				Destroy(tm, 3f);
				// Dark reset, e.g. grade 3: 16 - 4 = 12 shots until the next 10x heal.
				gemCrit = 16 - (GradE + 1);
			}

		} else if(gemCrit < 1) {
				AudioSource.PlayClipAtPoint(Darsh2, myTransform.position);
				// The powered shot doubles the colour vector, multiplies damage by 10 and triples
				// every effect value.
				GEMSc(GradEColorC*2, (GradE_dmg*10), GradE_spla*3, GradE_poiso*3, GradE_armdecr*3, GradE_freeze*3, GradE_enerinc*3, GradE_range, GradE_freqMX*3, GradE_lighting*3, true,
				PrioR, null, GradE_fire*3, GradE_cream*3, GradE_gather*3);
				// After a powered shot the counter restarts higher: grade 3 gives 39 - 7 = 32.
				gemCrit = 39 - (GradE*2 + 1);
			} else GEMSc(GradEColorC, GradE_dmg, GradE_spla, GradE_poiso, GradE_armdecr, GradE_freeze, GradE_enerinc, GradE_range, GradE_freqMX, GradE_lighting, true,
			PrioR, null, GradE_fire, GradE_cream, GradE_gather);
			
		if(ClicK == true)
		if(sTextS.tType == 3) TextSend2();
	}
	
	/// <summary>
	/// Spawns one projectile just in front of the gem and copies the arguments into it. In order
	/// they are colour, damage (truncated to int), splash, poison, armour (int), slow, mines,
	/// range, the frequency field, lightning, explode flag, priority, optional target, fire, bubble
	/// and gather.
	/// </summary>
	public void GEMSc ( Vector3 X1, float X2, float X3, float X4, float X5, float X6, float X7, 
	float X8, float X9, float X10, bool X11, string X12, GameObject X13, float X14, float X15, int X16 ) {
		GEMS = (GameObject)Instantiate(Resources.Load("GemS", typeof(GameObject)), myTransform.position + new Vector3(0,0,0.1f), myTransform.rotation);
		GeMC = (GEMPARTICLE)GEMS.GetComponent(typeof(GEMPARTICLE));
		GeMC.GEMdmg = (int)X2;
		GeMC.GradE_spla = X3;
		GeMC.GradE_poiso = X4;
		// The tint uses the gem's own colour, not the passed colour vector, so a powered shot
		// looks the same as a normal one.
		GeMC.renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x, GradEColorC.y, GradEColorC.z, colA));
		GeMC.GradE_armdecr = (int)X5;
		GeMC.GradE_freeze = X6;
		GeMC.GradE_enerinc = X7;
		GeMC.GEMc = X1;
		GeMC.GradE_range = X8;
		GeMC.GradE_freq = X9;
		GeMC.GradE_lighting = X10;
		GeMC.PinkExplode = X11;
		GeMC.PrioR = X12;
		if(X13) GeMC.target = X13;
		GeMC.GradE_fire = X14;
		GeMC.GradE_cream = X15;
		GeMC.GradE_gather = X16;
		// An extra effect marks shots fired while the counter is below 1.
		if(gemCrit < 1) {
			GameObject tm = (GameObject)Instantiate(Resources.Load("Part_gemRe", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
			Destroy(tm, 3f);
		}
		AudioSource.PlayClipAtPoint(GemS, myTransform.position);
	}
	
	
	
	/// <summary>
	/// Returns the last enemy in range in tag order, and on the server slows each V_mob in range on
	/// the way. If none is in range null is returned.
	/// </summary>
	public GameObject FindDest2 () {
		GameObject go;
		closest = null;
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("En"))
		{
		  go = item;
		  diff = myTransform.position-new Vector3(0,0,1.15f) - go.transform.position;
		  if (!(diff.magnitude >= GradE_range)) {
		  		if(Network.isServer)
				if(go.name.Contains("V_mob")) go.networkView.RPC("SetFreeze",  RPCMode.All, GradE_darkMX);
				closest = go;
		  }
		}

		return closest;
	}
	
	
	/// <summary>
	/// Applies the owner's computed stats on every peer; the parameters follow RecounT's argument
	/// order. X11 seeds the pulse offsets and tint but does not change GradEColorC, which GRADEUP
	/// and RECOUNT2 set.
	/// </summary>
	[RPC]
	public void RECOUNT ( float X1, float X2, float X3, float X4, float X5, float X6, 
	float X7, float X8, int X9, int X10, Vector3 X11, int X12, float X13, float X14, float X15, int X16,
	int X17, int X18, float X19, float X20, float X21, int X22
	) {
		GradE_dmg = X1;
		GradE_spla = X2;
		GradE_range = X3;
		GradE_freq = X4;
		GradE_poiso = X5;
		GradE_armdecr = X6;
		GradE_freeze = X7;
		GradE_enerinc = X8;
		GradE = X9;
		GradEColor = X10;
		GradEmod = X12;
		GradE_lighting = X13;
		colR = X11.x;
		colG = X11.y;
		colB = X11.z;
		// The crit counter restarts from the grade: grade 3 gives 13.
		gemCrit = 16 - X9;
		gameObject.tag = "GeM";
		if(networkView.isMine == false || hasGemo == true) renderer.material.SetColor ("_TintColor", new Vector4(X11.x * 0.1f, X11.y * 0.1f, X11.z * 0.1f, colA));
		else renderer.material.SetColor ("_TintColor", new Vector4(X11.x, X11.y, X11.z, colA));
		GradE_freqMX = X14;
		GradE_dark = X15;
		
		gemType = X16;
		
		MeshFilter gemMesh = null;
		// Tiers 2 to 7 swap in the mesh of the "Gem" prefab with that number; other tiers keep the
		// current mesh.
		if(gemType > 1 && gemType < 8) {
		gemMesh = (MeshFilter)Resources.Load("Gem"+gemType, typeof(MeshFilter));
		((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).sharedMesh = ((MeshFilter)gemMesh.GetComponent(typeof(MeshFilter))).sharedMesh;
		}
		
		GradE_ocrit = X17;
		// A zero splitter count does not overwrite the existing one.
		if(X18 > 0) GradE_spli = X18;
		GradE_lime = X19;
		GradE_cream = X20;
		GradE_fire = X21;
		GradE_gather = X22;
		// The owner re-sends the dark flag only for a black colour; RecounT clears it for every
		// other colour before this arrives, and black gems must keep it after each recount.
		if(networkView.isMine && gemPropDark == true && X11 == new Vector3(0,0,0)) networkView.RPC("GemPropDark", RPCMode.AllBuffered, true);
	}
	
	/// <summary>
	/// Second creation step on every peer: it stores colour, grade and owner name, caches the stat
	/// panel and camera, starts the firing loop on the server and runs RecounT.
	/// </summary>
	[RPC]
	public void RECOUNT2 ( int X1, int X3, Vector3 X4, string X5 ) {
		GradEColor = X1;
		GradE = X3;
		GradEColorC = X4;
		pNAME = X5;
		// Ally and Traitor gems get one extra tier.
		if(pNAME == "Ally" || pNAME == "Traitor") gemType ++;
		renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x, GradEColorC.y, GradEColorC.z, colA));
		if(networkView.isMine == false || hasGemo == true) renderer.material.SetColor ("_TintColor", new Vector4(GradEColorC.x * 0.1f, GradEColorC.y * 0.1f, GradEColorC.z * 0.1f, colA));
		GradEpos = myTransform.position;
		sText = GameObject.Find("gui_texto");
		if(sText) sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
		GameObject cameraClone = GameObject.Find("Camera(Clone)");
		CaM = (MainCamera)cameraClone.GetComponent(typeof(MainCamera));
		
		if(Network.isServer) {
			stFuS.HGemP = HGemC;
			StartCoroutine("SlowUpdate");
		}
		
		RecounT();
	}
	
	/// <summary>
	/// Sets grade, colour and modifier on every peer and recalculates; callers clear the old
	/// markers first through OnDestroYtest.
	/// </summary>
	[RPC]
	public void GRADEUP ( int X1, Vector3 X2, int X3 ) {
		GradE = X1;
		GradEColorC = X2;
		GradEmod = X3;
		RecounT();
	}
	
	/// <summary>
	/// Turns firing on or off on every peer.
	/// </summary>
	[RPC]
	public void SHOOTA ( bool X1 ) {
		ShootA = X1;
	}
	
	/// <summary>
	/// Chooses the new gem's colour from the server's availability counts and broadcasts RECOUNT2
	/// with grade 1.
	/// </summary>
	[RPC]
	public void GEMCreate ( bool X1 ) {
		
		ArrGemColors[1] = (int)stFuS.cAvalR;
		ArrGemColors[2] = (int)stFuS.cAvalG;
		ArrGemColors[3] = (int)stFuS.cAvalB;
		ArrGemColors[4] = (int)stFuS.cAvalY;
		ArrGemColors[5] = (int)stFuS.cAvalC;
		ArrGemColors[6] = (int)stFuS.cAvalP;
		ArrGemColors[7] = (int)stFuS.cAvalW;
		ArrGemColors[8] = (int)stFuS.cAvalN;
		ArrGemColors[9] = (int)stFuS.cAvalO;
		ArrGemColors[10] = (int)stFuS.cAvalM;
		ArrGemColors[11] = (int)stFuS.cAvalL;
		ArrGemColors[12] = (int)stFuS.cAvalS;
		ArrGemColors[13] = (int)stFuS.cAvalE;
		
		hasGemo = X1;
		
		// Searches from the index stored in cAvalQ, takes the first colour with a positive count
		// and stores the next index, so successive gems rotate colours. Reaching 14 wraps to 0 and
		// resets cAvalQ to 1. For example, cAvalQ 3 with blue at 0 and yellow at 2 picks 4 and
		// stores 5.
		for (n = stFuS.cAvalQ; n <= 14; n++) {
			if(n == 14) {
				n = 0;
				stFuS.cAvalQ = 1;
			}
			if (ArrGemColors[n] > 0) {
				
				stFuS.cAvalQ = n+1;
				GradEColor = n;
				break;
			}
		}
		// Index to colour vector; these literals are the ones RecounT, GemText and SlowUpdate
		// compare against.
		if(GradEColor == 0) GradEColorC = new Vector3(0,0,0);
		if(GradEColor == 1) GradEColorC = new Vector3(1,0,0);
		if(GradEColor == 2) GradEColorC = new Vector3(0,1,0);
		if(GradEColor == 3) GradEColorC = new Vector3(0,0,1);
		if(GradEColor == 4) GradEColorC = new Vector3(1,1,0);
		if(GradEColor == 5) GradEColorC = new Vector3(0,1,1);
		if(GradEColor == 6) GradEColorC = new Vector3(1,0,1);
		if(GradEColor == 7) GradEColorC = new Vector3(1,1,1);
		if(GradEColor == 8) GradEColorC = new Vector3(0.3f,0f,0.3f);
		if(GradEColor == 9) GradEColorC = new Vector3(1f, 0.1f, 0);
		if(GradEColor == 10) GradEColorC = new Vector3(-0.34f,-0.12f,0.26f);
		if(GradEColor == 11) GradEColorC = new Vector3(0.25f,1,0);
		if(GradEColor == 12) GradEColorC = new Vector3(0,0.25f,1);
		if(GradEColor == 13) GradEColorC = new Vector3(0.4f,0.4f,1f);
		// Gems created with X1 true are named Traitor when inverted and Ally otherwise; others
		// carry the server's player name.
		string ownerName = null;
		if(X1 == true) {
		if(GInv == true) ownerName = ("Traitor");
		else ownerName = ("Ally");
		} else ownerName = stFuS.PNAME;
		networkView.RPC("RECOUNT2", RPCMode.AllBuffered, GradEColor, 1, GradEColorC, ownerName);
	}

	[RPC]
	public void TID ( Vector3 X1 ) {
	}
	
	/// <summary>
	/// Waits one frame before setting the dark flag and re-enabling the component.
	/// </summary>
	[RPC]
	public IEnumerator GemPropDark ( bool X1 ) {
		yield return null;
		gemPropDark = X1;
		enabled = true;
	}
	
	/// <summary>
	/// Writes to the main stat panel only if it was found.
	/// </summary>
	public void TextSend ( string X1 ) {
		if(sText) 
		((TextMesh)sText.GetComponent(typeof(TextMesh))).text = X1;
	}
	
	/// <summary>
	/// Second panel: damage bonus percent from the multiplier (1.25 shows 25%), shots until the
	/// crit shot, total shots, priority and, when positive, the splitter's pooled damage.
	/// </summary>
	public void TextSend2 () {
		if(sText2) {
		string splitterLine = null;
		
		
		
		if(GEMSf[0] > 0) splitterLine = ("Splitter dmg: " + GEMSf[0]);
		if(stFuS.Lang == "ru")
			((TextMesh)sText2.GetComponent(typeof(TextMesh))).text = "+Урон: " + Mathf.FloorToInt((GradE_dmgX - 1f)*100).ToString("F0") + "%" + "\n" +  
		"Крит.урон после: " + gemCrit.ToString() + "\n" + "Выстрелы: " + GradETotalShots.ToString() + "\n" + "Приоритет: " +
		PrioR.ToString() + "\n" +
		splitterLine + "\n";
		
		else ((TextMesh)sText2.GetComponent(typeof(TextMesh))).text = "+Damage: " + Mathf.FloorToInt((GradE_dmgX - 1f)*100).ToString("F0") + "%" + "\n" +  
		"Rage hit after: " + gemCrit.ToString() + "\n" + "Shoots: " + GradETotalShots.ToString() + "\n" + "Priority: " +
		PrioR.ToString() + "\n" +
		splitterLine + "\n";
		}
	}
	
	/// <summary>
	/// Runs on every peer. It stops the firing loop, spawns a splash at X7 with damage X1, splash
	/// X2, poison X3, slow X4 and armour X6, and frees the home tower. The server then destroys the
	/// gem one frame later and removes its buffered RPCs.
	/// </summary>
	[RPC]
	public IEnumerator Explode ( float X1, float X2, float X3, float X4, bool X5, float X6, Vector3 X7 ) {
		StopCoroutine("SlowUpdate");
		GameObject Gs = (GameObject)Instantiate(Resources.Load("GemSplash", typeof(GameObject)), X7, Quaternion.Euler(0, 0, 0));
		GemSplash GsS = (GemSplash)Gs.GetComponent(typeof(GemSplash));
		GsS.GradE_spla = X2;
		GsS.GradE_freeze = X4;
		GsS.GradE_poiso = X3;
		GsS.GradE_armdecr = (int)X6;
		GsS.GEMc = new Vector3(1,1,1);
		GsS.GEMdmg = X1;
		if(sHitHT) sHitHT.networkView.RPC("SetUpde", RPCMode.AllBuffered, false, 0f);
		if(Network.isServer) {
			yield return null;
			Network.Destroy(gameObject);
			Network.RemoveRPCs(gameObject.networkView.viewID);
		}
	}

}
