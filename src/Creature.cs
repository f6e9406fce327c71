/*
 * Runs a networked creature's health, armor and destruction on the server, plus its click
 * selection, health overlay and attached gem. STARTE sets the starting stats and the maximum
 * health. Heal subtracts damage and then either broadcasts HealSent and SendHPla or starts Destr,
 * which on the server pays rewards, runs PostDestr and network-destroys the object. The TRY and
 * TRY2 flags keep destruction to a single run. A seven-second CloneSelf loop creates the gem and
 * later upgrades it, and clicking toggles the tag between wall and En, synced by SendTarg.
 */
using System;
using UnityEngine;
 
[Serializable]
public class Creature : MonoBehaviour
{
	public int ARMOR = 1;
	/// <summary>
	/// Maximum health, captured by STARTE; SendHPla divides HEALTH by it for the overlay colour.
	/// </summary>
	private float HEALTHm;
	public float HEALTH;

	private Saw SaW;

	private server stFuS;

	public string Type = string.Empty;
	private Transform myTransform;
	public int Value;
	public int EValue;
 
	private GameObject sText;
	private GUI_TEXT sTextS;
    	public bool ClicK = false;
	private GameObject helpObject;
	private GameObject helpObject2;
	private Transform hT;
	private Transform hTc;
	private GameObject Gs;
	private GemSplash GsS;
 
 	public AudioClip  noteD;
	/// <summary>
	/// Set before wall-collision destruction; PostDestr only explodes barrels when it is true.
	/// </summary>
	public bool TRY;
	/// <summary>
	/// Marks destruction as started; Destr and Heal check it so rewards and removal happen once.
	/// </summary>
	public bool TRY2;
	public bool NotDestructable;
	/// <summary>
	/// When positive, an index into the server's DecorOBlim array that is set true on rewarded
	/// destruction.
	/// </summary>
	public int NoRespNum;
	public int i;
	/// <summary>
	/// False until the first unpaused CloneSelf tick creates the gem.
	/// </summary>
	public bool GradEp;
	public GEM GeM;
	private GameObject GnamE;
 
	public virtual void Awake()
	{
		myTransform = transform;
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
		SaW = (Saw)GetComponent(typeof(Saw));
	}

	public virtual System.Collections.IEnumerator Start () {
	        yield return new WaitForSeconds(7);
	        StartCoroutine("CloneSelf");
	}

	public virtual System.Collections.IEnumerator CloneSelf () {
			yield return new WaitForSeconds(7);
			// Rescheduled before the pause check, so the seven-second loop keeps running while
			// paused and only the work is skipped.
			StartCoroutine("CloneSelf");
			if (stFuS.gPause == true) yield break;
			// The first unpaused tick creates the gem; later ticks have a 1 in 18 chance to
			// upgrade it, since the integer Random.Range excludes its maximum of 18.
			if (!GradEp){
			CreateGem(true);
			GradEp = true;
			}
			else if (GnamE && UnityEngine.Random.Range(0, 18) == 1) GeM.GemUp(true);

			// A 1 in 6 chance per tick to play a clip for this type; when OIL is at least 990 a
			// second clip plays and SPAWNTIMER resets to 0.
			if (Type == "P.Kondr" && UnityEngine.Random.Range(0, 6) == 0)
			if (stFuS.OIL < 990){ AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("kondr1", typeof(AudioClip)), myTransform.position);}
			else  { AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("kondr2", typeof(AudioClip)), myTransform.position); stFuS.SPAWNTIMER = 0; }
	}

 

	public virtual void CreateGem(bool X1)
	{ 
	// Network.Instantiate creates the gem on every peer; the buffered ToParent RPC then attaches
	// it here on each peer, including ones that join later.
	GnamE = (GameObject)Network.Instantiate((GameObject)Resources.Load("GEM",(typeof(GameObject))),myTransform.position, Quaternion.identity, 0);
 		networkView.RPC("ToParent", RPCMode.AllBuffered, GnamE.networkView.viewID);
 		GeM = (GEM)GnamE.GetComponent(typeof(GEM));
 		GeM.GInv = X1;
		GeM.GEMCreate(X1);
	}
 
	[RPC]
	public virtual void ToParent(NetworkViewID X1)
	{
 		GameObject gem = NetworkView.Find(X1).gameObject;
		gem.transform.parent = myTransform.transform; 
  		// Places the gem 1.25 units along z from the creature's position.
  		gem.transform.position = myTransform.transform.position+new Vector3(0, 0, 1.25f);
	}
 
	public virtual void  OnCollisionEnter (Collision collision)
	{
            // Only the server reacts, and TRY makes this fire once. Destr(false) removes the
            // object with no rewards; TRY is set first, as Destr runs PostDestr at once.
            if ( Network.peerType == NetworkPeerType.Server ) if (!TRY){
	        if ((collision.gameObject.tag == "wall")|| (collision.gameObject.tag == "Maslyatnya")){
	 	TRY = true;
	 	StartCoroutine(Destr(false));
	 	}
	 	}
	}

	public virtual void  OnMouseDown ()
	{
	  sText = GameObject.Find("gui_texto");
	  if (sText) sTextS = (GUI_TEXT)sText.GetComponent(typeof(GUI_TEXT));
  	  // Clears the selection flag on every En-tagged mob or creature so only this one stays
  	  // selected; objects tagged wall are not in this list.
  	  GameObject [] clearent= GameObject.FindGameObjectsWithTag("En");
	  for(int i = 0; i < clearent.Length; i++){
	  
	  if (clearent[i].name.Contains("V_mob")){
	  V_mob V_mobs = (V_mob)clearent[i].GetComponent(typeof(V_mob));
	  if (V_mobs.ClicK == true) V_mobs.ClicK = false;}
  
	  if (clearent[i].name.Contains("D_")){
	  Creature Creatures = (Creature)clearent[i].GetComponent(typeof(Creature));
	  if (Creatures.ClicK == true) Creatures.ClicK = false;}
	  }
	  Destroy(GameObject.Find("Targeter2(Clone)"));
	  // Text mode 4 is the creature-info mode that HealSent checks before refreshing the text.
	  sTextS.tType = 4;
	  ClicK = true;
	  TextSend();
	  if (!NotDestructable){
	  // Toggles between wall and En; the buffered SendTarg lets late joiners see the current tag,
	  // and SendHPla(true) shows or hides the health overlay.
	  if (gameObject.tag == "wall") gameObject.tag = "En"; else gameObject.tag = "wall";
	  networkView.RPC("SendTarg", RPCMode.AllBuffered, gameObject.tag);
	  networkView.RPC("SendHPla", RPCMode.All, true);
	  }
	}

	[RPC]
	public virtual void SendTarg(string X1){		gameObject.tag = X1	;}
 
	[RPC]
	public virtual void SendHPla(bool X1)
	{
		// With no overlay child one is created; otherwise a true argument removes it, so clicks
		// toggle it.
		hT = myTransform.Find("HealPlane3(Clone)");
		if (!hT)
		
		{
		helpObject2 = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("HealPlane3",(typeof(GameObject))), myTransform.position + new Vector3(0, 0, 0.1f), Quaternion.Euler(90, 0, 0));
		helpObject2.transform.parent = gameObject.transform;
		// size*5/size is 5, so the plane gets local x and z scale 5 whatever the collider size.
		float colSc = collider.bounds.size.x * 5 / collider.bounds.size.x;
		helpObject2.transform.localScale = new Vector3(colSc, helpObject2.transform.localScale.y, helpObject2.transform.localScale.z);
		colSc = collider.bounds.size.y * 5 / collider.bounds.size.y;
		helpObject2.transform.localScale = new Vector3(helpObject2.transform.localScale.x, helpObject2.transform.localScale.y, colSc);
		
		Color planeColor = helpObject2.renderer.material.color;
		planeColor.r = 1;
		helpObject2.renderer.material.color = planeColor;

		}
		else {
		if (X1 == true && hT) GameObject.Destroy(hT.gameObject);
		}
		// Green and blue follow the health ratio while red stays 1: at HEALTH 50 of HEALTHm 200
		// both are 0.25, so the plane turns redder as health drops.
		Color hpColor = helpObject2.renderer.material.color;
		hpColor.g = HEALTH / HEALTHm;
		helpObject2.renderer.material.color = hpColor;
		hpColor = helpObject2.renderer.material.color;
		hpColor.b = HEALTH / HEALTHm;
		helpObject2.renderer.material.color = hpColor;

	}
 
	public virtual System.Collections.IEnumerator Destr(bool X1)
	{
		// The particle burst is spawned on whichever peer runs this and is destroyed after 2.5
		// seconds.
		GameObject.Destroy( (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Part_gem4", (typeof(GameObject))),  myTransform.position, myTransform.rotation), 2.5f);
		if (Network.peerType == NetworkPeerType.Server )
 		if (!TRY2){
		if (X1 == true){
                // Only rewarded destruction (argument true) sends Value and EValue to clients and
                // applies the per-type server effects below.
                stFuS.networkView.RPC("ToClOile", RPCMode.All, Value);
                stFuS.networkView.RPC("ToClScores", RPCMode.All, EValue, 0);
                if (NoRespNum>0) stFuS.DecorOBlim[NoRespNum] = true;
		if (EValue > 0){
		GameObject helpObject = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GUIh", (typeof(GameObject))), myTransform.position, Quaternion.Euler(0, 0, 0));
		( (TextMesh)helpObject.GetComponent(typeof(TextMesh))).text ="Extrapoly: +"+EValue;
  		AudioSource.PlayClipAtPoint(noteD, myTransform.position);
		}
		// These types broadcast buffered negative adjustments to every peer.
		if (Type == "Sun receiver")    stFuS.networkView.RPC("SetExtraOil", RPCMode.AllBuffered, -4);
		if (Type == "Tech monument")   stFuS.networkView.RPC("SetExtraArmor", RPCMode.AllBuffered, -1f);
		if (Type == "Repair Mill")   stFuS.networkView.RPC("SetExtraBase", RPCMode.AllBuffered, -4);
 		if (Type == "Cabin of kondr") stFuS.DKondrac = stFuS.DKondrac +1;
 		if (Type == "Garden of grebes") stFuS.DGrebesac = stFuS.DGrebesac +1;
 		if (Type == "Atan house") stFuS.Atanac = stFuS.Atanac +1;
 		if (Type == "DoggyStyle") stFuS.Doggac = stFuS.Doggac +1;
  		if (Type == "Gold worm" || Type == "Energovampire" || Type == "Tomb of Angry Woman" || Type == "Braindisolver" || Type == "Foundation" || Type == "Bank") stFuS.GWormac = stFuS.GWormac +1;
    		if (Type == "Unknown Tomb") stFuS.SpawnDragonfly(gameObject, 6);
    		if (Type == "Tomb of Angry Woman") stFuS.SpawnDragonfly(gameObject, 16);
		 
		}
		// PostDestr runs before the one-frame yield, so it has finished by the time StartCoroutine
		// returns to the caller; removal follows a frame later.
		PostDestr();
		yield return null;
		Network.Destroy(gameObject);
		// Buffered RPCs for this view are removed so late joiners do not replay them.
		Network.RemoveRPCs(gameObject.networkView.viewID);
		TRY2 = true;
	}
	}

	public virtual void PostDestr()
	{
	// Barrel explosions only follow wall-collision destruction, where TRY is set.
	if (!TRY) return;
	if (Type == "Barrel") stFuS.networkView.RPC("CExplode", RPCMode.All, 3000f, myTransform.position, 0f, 24f, 100, 0f);
	if (Type == "Barrel nuke") stFuS.networkView.RPC("CExplode", RPCMode.All, 10000f, myTransform.position, 0f, 36f, 1000, 0f);
	}

	[RPC]
	public virtual void SetFire(float X1)
	{
	// Only one fire child is kept; while one exists, further calls leave its damage unchanged.
	if (!myTransform.Find("GemSFire(Clone)")){
	GameObject heatFire = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GemSFire", (typeof(GameObject))), myTransform.position, Quaternion.Euler(0, 0, 0));
	heatFire.transform.parent = myTransform;
	((GemSFire)heatFire.GetComponent(typeof(GemSFire))).DMG = X1;
	}
	}

	/// <summary>
	/// Subtracts X1 from HEALTH. Armor above 1 drops by X2 and is clamped to 1 if it reaches zero
	/// or below: ARMOR 3 with X2 5 gives 1. Armor at 1 never changes.
	/// </summary>
	public virtual void Heal( float X1, int X2)
	{
		if (NotDestructable == true) return;
                HEALTH = HEALTH - X1;	
		if (ARMOR > 1){ 
                ARMOR = ARMOR - X2;	
		if (ARMOR <= 0) ARMOR = 1;}
		// Any attached Saw gets 36% of the damage as a speed value on every peer.
		if (SaW) SaW.networkView.RPC("SpdSent", RPCMode.All, X1 * 0.36f);
		// !(HEALTH > 0) also catches NaN. TRY2 is set after StartCoroutine because Destr checks it
		// before its first yield when granting rewards.
		if (!(HEALTH > 0) && !TRY2)
		{
		StartCoroutine(Destr(true));
		TRY2 = true;
		}
		else
		{
		// While the creature survives, its tag, overlay colour, health and armor are pushed to all
		// peers.
		networkView.RPC("SendTarg", RPCMode.AllBuffered, gameObject.tag);
		networkView.RPC("SendHPla", RPCMode.All, false);
		networkView.RPC("HealSent", RPCMode.All, HEALTH, ARMOR, X1);
		}
		
	}

	[RPC]
	public virtual void HealSent( float X1, int X2, float X3){
		HEALTH = X1;
                ARMOR = X2;
                // With the damage option on, the previous floating number is replaced by the new
                // damage, rounded with F0 and coloured (1, 0.1, 0.1).
                if (stFuS.OPT_MOBD == true){
		hTc = myTransform.Find("GUIhC(Clone)");
		if (hTc) Destroy(hTc.gameObject);
		helpObject = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GUIhC",(typeof(GameObject))), myTransform.position + new Vector3(0.64f, 0, 0), Quaternion.Euler(0, 0, 0));
		( (TextMesh)helpObject.GetComponent(typeof(TextMesh))).text = X3.ToString("F0");
		Color dmgColor = helpObject.renderer.material.color;
		dmgColor.r = 1;
		helpObject.renderer.material.color = dmgColor;
		dmgColor = helpObject.renderer.material.color;
		dmgColor.g = 0.1f;
		helpObject.renderer.material.color = dmgColor;
		dmgColor = helpObject.renderer.material.color;
		dmgColor.b = 0.1f;
		helpObject.renderer.material.color = dmgColor;
		helpObject.transform.parent = gameObject.transform;
		}
		
		// Refreshes the info text only when this creature is selected and the text is in creature
		// mode.
		if (ClicK == true && sTextS.tType == 4) TextSend();
		if (Type == "Generator"){
	 	// A generator converts 36% of the damage into oil, truncated by the int cast: 10 damage on
	 	// clOILe 100 gives 103.
	 	stFuS.clOILe = (int)(stFuS.clOILe + X3 * 0.36f);
	 	stFuS.Generac = (int)(stFuS.Generac + X3 * 0.36f);}
 
	}
 
	public virtual void TextSend(){
		// Needs sText from an earlier OnMouseDown; picks Russian or English labels by stFuS.Lang
		// and rounds HP and armor to whole numbers.
		if (sText)
		if (stFuS.Lang == "ru") ( (TextMesh)sText.GetComponent(typeof(TextMesh))).text = Type.ToString() +"\n"+"<color=red>Состояние: </color>" +HEALTH.ToString("F0") +"<color=cyan>  Броня: </color>" +ARMOR.ToString("F0")+"\n"+"<color=yellow>Энергия: </color>" +Value.ToString();
		else ( (TextMesh)sText.GetComponent(typeof(TextMesh))).text = Type.ToString() +"\n"+"<color=red>HP: </color>" +HEALTH.ToString("F0") +"<color=cyan>  Armor: </color>" +ARMOR.ToString("F0")+"\n"+"<color=yellow>Value: </color>" +Value.ToString();
	}
 
	[RPC]
	public virtual void STARTE(float X1, int X2, string X3, int X4, Vector3 X5, int X6)
	{
	// Sets the starting stats on every peer; HEALTHm keeps the starting health as the maximum.
	HEALTH = X1;
 	ARMOR = X2;
 	Type = X3;
 	Value = X4;
  	HEALTHm = X1;
 	gameObject.transform.position = X5;
 	EValue = X6;
	}
 
	public virtual void Main(){}
}
