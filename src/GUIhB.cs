/*
 * Drifts the object up and along z by a fixed amount each frame, and destroys it 6.4 seconds after
 * Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class GUIhB : MonoBehaviour
{
	private Transform myTransform;
	public GUIhB() {
	}
	public virtual IEnumerator Start()
	{
		myTransform = transform;
		yield return new WaitForSeconds (6.4f);			
		Destroy(gameObject);
	}
	
	public virtual void Update()
	{ 
		// Movement is per frame, not scaled by Time.deltaTime, so speed follows frame rate.
		Vector3 pos = myTransform.position;
		pos.z = pos.z + 0.002f;
		myTransform.position = pos;
		pos = myTransform.position;
		pos.y = pos.y + 0.005f;
		myTransform.position = pos;
	}
	
	public virtual void Main()
	{
	}
}
