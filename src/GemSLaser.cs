/*
 * Draws a line from this object to targ each physics step and, on the server, calls Heal on the
 * V_mob at its root, until a lifetime TT set in Start runs out.
 */
using UnityEngine;

[System.Serializable]
public class GemSLaser : MonoBehaviour {	
	
	public Vector3 targ;
	public float DMG;
	public float TT;
	
	LineRenderer lineRenderer;
	Transform myTransform;
	V_mob myCreepS;
	public server stFuS;
	
	void Start () {
		myTransform = transform;
		myCreepS = (V_mob)myTransform.root.GetComponent(typeof(V_mob));
		lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		
		stFuS  = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
		
		// E.g. DMG 4 gives TT 1.72, which at 0.044 per step goes negative on the 40th step.
		TT = 0.72f + Mathf.Abs(DMG * 0.25f);
	}

	void FixedUpdate () {
	if (stFuS.gPause == true)
	{
	return;
	}	
	lineRenderer.SetPosition(0,myTransform.position + new Vector3(0,0,0.5f));
	lineRenderer.SetPosition(1,targ);
		
		if (Network.isServer)
		{
		myCreepS.Heal(DMG / Mathf.CeilToInt(Mathf.Sqrt(myCreepS.ARMOR*3)),0);
		}
		
		TT -= 0.044f;
		if (TT < 0)
		{
		Destroy(gameObject);	
		}
	}
	
}
