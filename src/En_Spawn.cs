/*
 * Spawns a series of networked mobs from the spawner's position, one every sDelay seconds. Each
 * CloneSelf run picks a level-based multiplier, derives speed and reward value, spawns the mob and
 * sends its stats through STARTE, then reschedules itself or removes the spawner.
 */
using System;
using UnityEngine;
 
[Serializable]
public class En_Spawn : MonoBehaviour
{
	public float HEALTH;
	public int ARMOR;
	public int 	TypeModel;
	public int Type;
	public int Level;
	public int Value;
	public GameObject Cr;
	public V_mob CrS;
	public float sDelay;
	public int sCount;
    	public int TiD;
	public GameObject stFu;
	public server stFuS;
	public float spd;
	public int customv;
	public string NaMe;

	public virtual void Awake()
	{
		stFu = GameObject.Find("netWorld");
		stFuS = (server)stFu.GetComponent(typeof(server));
	}
 
	public virtual System.Collections.IEnumerator CloneSelf () {
		yield return new WaitForSeconds(sDelay);
		if (!gameObject){
		StopCoroutine("CloneSelf");
		yield break;}

		// Defaults to 1 with overrides for listed levels; it scales the reward by (19*customv+5)%,
		// so 1 gives 0.24.
		customv = 1;
		if (stFuS.LEVELtemp == 3)  customv = 3;
		if (stFuS.LEVELtemp == 10)  customv = 3;
		if (stFuS.LEVELtemp == 14)  customv = 0;
		if (stFuS.LEVELtemp == 21)  customv = 0;
		if (stFuS.LEVELtemp == 22)  customv = 3;
		if (stFuS.LEVELtemp == 29)  customv = 0;
		if (stFuS.LEVELtemp == 30)  customv = 2;
		if (stFuS.LEVELtemp == 31)  customv = 3;
		if (stFuS.LEVELtemp == 33)  customv = 2;
		if (stFuS.LEVELtemp == 35)  customv = 0;
		if (stFuS.LEVELtemp == 38)  customv = 5;
		if (stFuS.LEVELtemp == 62)  customv = 0;
		
		// Speed falls as Type rises: Type 2 with Impro_ens 1 gives 0.194*14/1.2, about 2.26.
		spd = 0.194f*(14f/ (Type*0.6f))/stFuS.Impro_ens;
		
		if (TypeModel == 3) NaMe = "V_mobWormo"; else NaMe = "V_mob";

		Cr = (GameObject)Network.Instantiate((GameObject)Resources.Load(NaMe,(typeof(GameObject))), new Vector3(transform.position.x, transform.position.y, transform.position.z+0.2f), transform.rotation, 0);
		if (Cr){
		CrS = (V_mob)Cr.GetComponent(typeof(V_mob));
		// TypeModel 0, Type 2, Level 3, customv 1, one player and Impro_evl 1 give 1*2*6*0.24/2 =
		// 1.44, rounded up to 2.
		Value = Mathf.CeilToInt((1+ TypeModel) * Type * (Level*2) * ((19*customv+5)*0.01f)/(1 + stFuS.playerCount) * stFuS.Impro_evl);
 
		CrS.networkView.RPC("STARTE", RPCMode.All, HEALTH, ARMOR, Type, 0f, Level, Value, TiD, TypeModel, spd);
		}
		// Types below 10 spawn sCount mobs; higher types spawn one.
		if (Type < 10) sCount = sCount - 1; else sCount = -1;
		if (sCount <= 0) 
		{
		yield return null;
		StopCoroutine("CloneSelf");
		Network.Destroy(gameObject);
		Network.RemoveRPCs(gameObject.networkView.viewID);
		}
		StartCoroutine("CloneSelf");
	}

	public virtual void Main(){}
}
