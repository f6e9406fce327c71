using UnityEngine;

[System.Serializable]
public class LerpPos : MonoBehaviour {
	Transform myTransform;
	
	public Vector3 target;
	public Vector3 startp;
	public float startTime;
	 
	/// <summary>
	/// Update relies on this call to set myTransform and the start point.
	/// </summary>
	public void StartIt (Vector3 X1) {
		
		myTransform = transform;
		startp = myTransform.position;
		target = X1;
		startTime = Time.time;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	// The factor 0.09 per second makes the move from startp to target take about 11.1 seconds.
	myTransform.position = Vector3.Lerp(startp, target, (Time.time - startTime) * 0.09f);
	
	if (myTransform.position == target)
	{
	target.z = target.z + 10;
	Destroy(gameObject,2.5f);
	}
	
	
	}
}
