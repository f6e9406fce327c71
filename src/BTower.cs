/*
 * Every half second, tints a plane and sets a particle emission rate from the server's OIL as a
 * fraction Ht of HEALTHm, which starts as OIL and is reset to OIL whenever it drops below 1.
 */
using UnityEngine;

[System.Serializable]
public class BTower : MonoBehaviour {
	GameObject helpObject2;
	GameObject stFu;
	
	server stFuS;
	
	float HEALTHm;
	float Ht;
	
	GameObject particle;
	
	public float eValue;
	// Use this for initialization
	void Start () {
	stFu = GameObject.Find("netWorld");
	stFuS = (server)stFu.GetComponent(typeof(server));
	
	HEALTHm = stFuS.OIL;
	
	helpObject2 = (GameObject)Instantiate(Resources.Load("HealPlane2", typeof(GameObject)), transform.position + new Vector3(0,-0.1f,0), Quaternion.Euler(90,0,0));
	helpObject2.transform.parent = gameObject.transform;
	helpObject2.transform.localScale = helpObject2.transform.localScale * 2;
	
	particle = (GameObject)Instantiate(Resources.Load("Part_gemBase", typeof(GameObject)), transform.position + new Vector3(0,-0.1f,0.16f), Quaternion.Euler(0,0,0));
	particle.transform.parent = gameObject.transform;
	
	StartCoroutine("SlowUpdate");
	}
	
	System.Collections.IEnumerator SlowUpdate()
	{
		yield return new WaitForSeconds(0.5f);
		// Restarting before the pause check keeps the loop alive while a paused tick skips its
		// work.
		StartCoroutine("SlowUpdate");
		if (stFuS.gPause)
	{
	yield break;
	}
	
	if (HEALTHm < 1)
		HEALTHm = stFuS.OIL;
	
	Ht = stFuS.OIL / HEALTHm;
	
	
	helpObject2.renderer.material.SetColor("_TintColor", new Vector4(1,stFuS.ExtraArmor * Ht, Ht / stFuS.ExtraArmor, 0.4f));

	// E.g. OIL at half of HEALTHm gives Ht 0.5 and an emission rate of 4.5.
	eValue = Mathf.Lerp(9, 0, Ht);
	particle.particleSystem.emissionRate = eValue;
	if (Network.peerType == NetworkPeerType.Server)
		{
	if (stFuS.OIL < HEALTHm)
		stFuS.networkView.RPC("SetUpd", RPCMode.All, stFuS.ExtraBase);
	}
	}
}
