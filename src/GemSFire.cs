using UnityEngine;

/// <summary>
/// Spreading fire effect that damages enemies within 0.8 units every 0.16 seconds, weakening on
/// each tick until it removes itself.
/// </summary>
[System.Serializable]
public class GemSFire : MonoBehaviour {
	
	Vector3 diff;
	GameObject go;
	Transform myTransform;
	
	public float DMG;
	public bool Parente;
	public server stFuS;

	
	void Start () {
		myTransform = transform;
		StartCoroutine("CloneSelf");
	
		stFuS  = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	}
	
	
	System.Collections.IEnumerator CloneSelf () {
		// Each tick schedules the next one before any early exit, so a pause skips the work but
		// keeps the loop alive; once the fire fades out (loop off below) no tick runs.
		yield return new WaitForSeconds(0.16f);
		
	if (!particleSystem.loop) yield break;
	StartCoroutine("CloneSelf");
	
	if (stFuS.gPause == true)
	{
	yield break;
	}
	
	// Only a parent copy spawns new copies, and each copy takes the current DMG, so later spawns
	// start weaker.
	if (Parente == true)
	{
		GameObject Gf  = (GameObject) Instantiate(Resources.Load("GemSFire", typeof(GameObject)), myTransform.position, Quaternion.Euler(0,0,0));
		((GemSFire)Gf.GetComponent(typeof(GemSFire))).DMG = DMG;	
	}
	
	if (Network.isServer)
	{
	GameObject[] En = GameObject.FindGameObjectsWithTag("En");
	for(int a =0;a < En.Length;a++)
	{
	diff = En[a].transform.position - myTransform.position;
			// 0.64 is the squared radius, so the hit range is 0.8 units without a square root.
			if (diff.sqrMagnitude < 0.64f)
				{
				if (En[a].name.Contains("V_mob"))
				   {
				      ((V_mob)En[a].GetComponent(typeof(V_mob))).Heal(DMG,0);
				   }
				 if (En[a].name.Contains("D_"))
				  {
				      ((Creature)En[a].GetComponent(typeof(Creature))).Heal(DMG,0);
				   }
				}
			}
		}
		
	// With DMG 10 the tick values run 10, 8.8, 7.74 and so on, dropping under 3.62 after eight
	// ticks.
	DMG *= 0.88f;
	
	if (DMG < 3.62f)
	{
		// The current particles are left to finish during the one second wait before the object is
		// destroyed.
		particleSystem.loop = false;
		yield return new WaitForSeconds(1f);
		StopCoroutine("CloneSelf");
		Object.Destroy(gameObject);
	}
	
	
	}
	
	
}
