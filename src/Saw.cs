/*
 * Spins the object about z at speed spd, changed through the SpdSent RPC, and on the server calls
 * Heal on touching V_mob objects tagged En or Ex, scaled by spd and armour.
 */
using UnityEngine;

[System.Serializable]
public class Saw : MonoBehaviour {
	
	
	public float spd;
	public bool arotate;
	
	float DMG;
	int eDMGar;
	V_mob EneVs;
	Creature EneCs;
	Transform myTransform;
	
	server stFuS;
	
	void Start () {
	myTransform = transform;
stFuS  = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	}
	
	[RPC]
	public void SpdSent (float X1) {
	// With arotate only a hundredth of X1 is added, and spd never decays in Update.
	if (!arotate)
	{
	spd += X1;
	}
	else
	{
	spd += X1 * 0.01f;
	}
	}
	
	// Update is called once per frame
	void Update () {
	
	if (spd > 0)
	{
	if (!arotate)
	spd *= 0.983f;
	myTransform.Rotate(0,0,spd);
	}
	
	}
   
   void OnCollisionStay(Collision collision)
   {

   	if (stFuS.gPause)
	{
	return;
	}
   
   if (collision.gameObject.tag == "En" || collision.gameObject.tag == "Ex") {
   
   if (collision.gameObject.name.Contains("V_mob")) {
   
   EneVs = (V_mob)collision.gameObject.GetComponent(typeof(V_mob));
   
   	if (Network.peerType == NetworkPeerType.Server)
		{
   
   // E.g. spd 4 and ARMOR 5 give 40 / ceil(2.24) = 40/3, about 13.3.
   DMG = Mathf.Abs(spd *10/ Mathf.CeilToInt(Mathf.Sqrt(EneVs.ARMOR)));
   
   // A fast hit on armour wears one point of it; any other hit wears none.
   if (EneVs.ARMOR > 1 && spd > 3)
   	eDMGar = 1;
   else
   	eDMGar = 0;
   	   
	  if (EneVs.TRY == false)
		EneVs.Heal(DMG,eDMGar);
		}
   }
   }
   }
}
