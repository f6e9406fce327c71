/*
 * Shifts the object by Range on x, then orbits it around Target about z, destroying itself once
 * Target is gone.
 */
using UnityEngine;

[System.Serializable]
public class GemRange : MonoBehaviour
{
	public GameObject Target;
	public float Range;
	public float SPD;
	public GemRange() {
	}
	public virtual void Start()
	{
		Vector3 pos = gameObject.transform.position;
		pos.x = pos.x + Range;
		gameObject.transform.position = pos;
		
	}

	
	public virtual void Update()
	{
		if (Target) {
			transform.RotateAround (Target.transform.position, Vector3.forward, SPD);
			// SPD is degrees per frame and grows by 0.25 until it reaches 10.
			if (SPD < 10) SPD = SPD + 0.25f;
		}else Destroy (gameObject);
	}
	
	public virtual void Main()
	{
	}
}
