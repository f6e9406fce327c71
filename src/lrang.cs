/*
 * Pulses a light's range between zero and just under a third of the range stored by Main, in
 * 40-second swings.
 */
using UnityEngine;


[System.Serializable]
public class lrang : MonoBehaviour {
	private float duration; 
	private float originalRange; 
	public lrang(){
		duration = 40;
	}
	public void Update(){
		float a = Mathf.PingPong (Time.time, duration);
		a = a/duration*0.95f;
		light.range = originalRange/3*a ;	
	}
	public void Main(){
		originalRange=light.range;
	}
}
