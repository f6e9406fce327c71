/*
 * Map triggers whose behaviour is chosen by the object's name. An accumulator named T_etower shows
 * a charge label and charges from the server's clOILe value on the host. It mirrors the percentage
 * to clients by RPC and, at full charge, ends the waves with a timed finale. Mutator-type clones
 * may instead, on the host, turn a random holy tower into a traitor tower. A SlowUpdate coroutine
 * drives both once a second.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class TrigsOnMaps : MonoBehaviour
{
private Transform myTransform;
private server stFuS;
public GameObject tTextO; 
private GameObject sText;

public int TypeCheck; 
public int CurEnergy; 
public int NeedEnergy; 

public void Start () {
myTransform = transform;
stFuS = GameObject.Find("netWorld").GetComponent<server>();
// The GUIh(Clone) check stops a second label being added when one is already a child. The GUIh
// script is removed, so only the label's TextMesh is used.
if (gameObject.name == "T_etower" && !myTransform.Find("GUIh(Clone)")) {
tTextO = (GameObject)(Instantiate(Resources.Load("GUIh", typeof(GameObject)), myTransform.position + new Vector3(0, -0.5f, 0.4f), Quaternion.Euler(0, 0, 0)));
Destroy(tTextO.GetComponent<GUIh>());
tTextO.transform.parent = gameObject.transform;
if (TypeCheck == stFuS.gemTypeLim) {
GameObject gemGrade = (GameObject)(Instantiate(Resources.Load("GemGrade", typeof(GameObject)), myTransform.position + new Vector3(0, 0, 0.8f), Quaternion.Euler(0, 0, 0)));
// The mesh asset is one above the limit, so gemTypeLim 2 loads Gem3.
MeshFilter gemMesh = (MeshFilter)Resources.Load("Gem"+(stFuS.gemTypeLim+1), typeof(MeshFilter));
gemGrade.GetComponent<MeshFilter>().sharedMesh = gemMesh.GetComponent<MeshFilter>().sharedMesh;
gemGrade.transform.parent = gameObject.transform;
}
}
StartCoroutine("SlowUpdate");
}
public IEnumerator SlowUpdate () {
yield return new WaitForSeconds (1);
// Reschedules itself first, so the loop keeps a one second period until CompletedSend stops it by
// name.
StartCoroutine("SlowUpdate");
if (gameObject.name == "T_etower") {
if (Network.isServer) {
// parseFloat makes this a float division: clOILe 150 with NeedEnergy 300 gives 50 percent. A value
// of 100 or more fires the completion RPCs.
CurEnergy = (int)(UnityBuiltins.parseFloat(stFuS.clOILe)/NeedEnergy* 100);
 networkView.RPC("TrigSend", RPCMode.Others, CurEnergy);
TextSend();
    if (CurEnergy > 99) {
    Destroy(GameObject.Find("B_wave"));
     networkView.RPC("CompletedSend", RPCMode.All);
    stFuS.networkView.RPC ("SetFast", RPCMode.AllBuffered, false);
    stFuS.networkView.RPC ("EarlyComplete", RPCMode.All, -1, stFuS.WAVEm);
    }
}
// Runs on clients as well, using the value set by TrigSend; 50 percent spins at 1.5.
myTransform.Find("rotater").GetComponent<GEMGRADE>().spd = CurEnergy * 0.03f;
}
if (gameObject.name == "D_mutater(Clone)" || gameObject.name == "D_Twt1(Clone)" || gameObject.name == "D_Twt2(Clone)") {
    if (Network.isServer) {
    // Integer division shortens the odds as players and waves grow. One player at wave 4 gives
    // 5000/2/5 = 500, about one in 500 each second. Once the bound drops to 1 or less, the roll
    // always returns 0.
    if (Random.Range(0, 5000/(1+stFuS.playerCount)/(stFuS.WAVE+1)) == 1) {
    GameObject Tower;
    Tower = null;
     GameObject[] Towers = GameObject.FindGameObjectsWithTag("HolyTower");
    // At least two holy towers must exist before one is picked.
    if (Towers.Length > 1) {
    Tower = Towers[Random.Range(0,Towers.Length)];

   Tower.transform.FindChild("GEM(Clone)").GetComponent<GEM>().DestrGuItems(false);

    GameObject TowerT = (GameObject)(Network.Instantiate(Resources.Load("Creatures/D_traitortower", typeof(GameObject)), Tower.transform.position, Tower.transform.rotation, 0));


   // The RPCs are sent while the tower still exists, and its buffered calls are removed after the
   // network destroy.
   Tower.networkView.RPC ("ToTraitor", RPCMode.AllBuffered, myTransform.position);
   Tower.networkView.RPC ("SetDestroy", RPCMode.All);
   Network.Destroy(Tower.gameObject);
   Network.RemoveRPCs(Tower.gameObject.networkView.viewID);
   
    AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("traito", typeof(AudioClip)), myTransform.position);}
    }
    }
}
}
public void OnMouseDown(){
    if(gameObject.name != "T_etower") return;
    sText = GameObject.Find("gui_texto");
				if (sText)	{
		sText.GetComponent<TextMesh>().text = "<color=gray>Accumulator</color> \n"+"<color=cyan>It will be charged, </color> \n"+"if reached: "+NeedEnergy.ToString()+" energy";
		sText.GetComponent<GUI_TEXT>().tType = 8;
	}
}

[RPC] 
public void TrigSend(int X1) { 
CurEnergy = X1;
TextSend();
}

/// <summary>
/// Finale that runs on every peer. It grants extra armor, plays effects and stops the charge loop.
/// It then removes Vb_spawn after 4.5 s and any second one after 2.75 s more. Three seconds later
/// the host heals every En-tagged object named V_mob.
/// </summary>
[RPC] public IEnumerator CompletedSend() {
stFuS.SetExtraArmor(99999);
AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("es_10", typeof(AudioClip)), myTransform.position);
Instantiate(Resources.Load("Part_AcidrainExp", typeof(GameObject)), myTransform.position, Quaternion.Euler(0, 0, 0));
StopCoroutine("SlowUpdate");
yield return new WaitForSeconds(4.5f);
AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("HorrorS4", typeof(AudioClip)), GameObject.Find("Vb_spawn").transform.position);
Destroy (GameObject.Find("Vb_spawn"));
yield return new WaitForSeconds(2.75f);
if (GameObject.Find("Vb_spawn")) {
AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("HorrorS4", typeof(AudioClip)), GameObject.Find("Vb_spawn").transform.position);
Destroy (GameObject.Find("Vb_spawn"));   
}
yield return new WaitForSeconds(3);
if (Network.isServer) {
    int i =0;
    GameObject[] enemies = GameObject.FindGameObjectsWithTag("En");
    for (i=0 ; i < enemies.Length; i++){
	if(enemies[i].name.Contains("V_mob")) {
		enemies[i].GetComponent<V_mob>().Heal(9999999, 99999);
	}
}}
}
public void TextSend() {
if (tTextO) tTextO.GetComponent<TextMesh>().text = "Energy Charge: "+CurEnergy+"%";
}
}
