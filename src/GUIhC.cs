/*
 * Drifts the object up and along z and lowers its material alpha by 0.01 each physics step,
 * destroying it after 2.4 seconds.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class GUIhC : MonoBehaviour
{
private Transform myTransform ;
public GUIhC() {
}
	public virtual IEnumerator Start()
	{
		myTransform = transform;
		yield return new WaitForSeconds (2.4f);			
		Destroy(gameObject);
	}

	
	public virtual void FixedUpdate()
	{
		Vector3 pos = myTransform.position;
		pos.z = pos.z + 0.002f;
		myTransform.position = pos;
		pos = myTransform.position;
		pos.y = pos.y + 0.005f;
		myTransform.position = pos;
		Color col = renderer.material.color;
		// Alpha is not clamped, so it keeps falling below zero until destruction.
		col.a = col.a - 0.01f;
		renderer.material.color = col;
	}
	
	public virtual void Main()
	{
	}
}
