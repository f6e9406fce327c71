/*
 * Plays a sound and a 1.4-second particle burst each time SetS arrives by RPC; after the second
 * burst the object and its buffered RPCs are removed.
 */
using System;
using UnityEngine;
 
[Serializable]
public class Exploser : MonoBehaviour
{
	public int GradEp;
	public virtual void  Start (){((ParticleEmitter)gameObject.GetComponent(typeof(ParticleEmitter))).enabled = false;}

 	public AudioClip  begint;
 
	[RPC]
	public virtual System.Collections.IEnumerator SetS ()

	{
		audio.PlayOneShot(begint, 0.4f);
		((ParticleEmitter)gameObject.GetComponent(typeof(ParticleEmitter))).enabled = true;
		yield return new WaitForSeconds(1.4f);
		((ParticleEmitter)gameObject.GetComponent(typeof(ParticleEmitter))).enabled = false;
		// Counts bursts, so the object survives the first one.
		GradEp++;
		if (GradEp >= 2){
 	 	GameObject.Destroy(gameObject);
		Network.RemoveRPCs (gameObject.networkView.viewID);
		}
	}
		
 
	public virtual void Main(){}
}
