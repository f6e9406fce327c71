/*
 * Appends IdT to the object's name, waits Tm seconds (5 by default), spawns Part_gem at its pose,
 * then clears its mesh.
 */
using UnityEngine;
using System.Collections;

public class Targeter : MonoBehaviour {

	public int IdT;
	public bool CrosS;
	public int Tm;
	
	public Targeter(){
	Tm = 5;
	}
	
	IEnumerator Start () {
		gameObject.name = gameObject.name + IdT;
		yield return new WaitForSeconds (Tm);
		Instantiate((GameObject)Resources.Load("Part_gem", typeof(GameObject)), transform.position, transform.rotation);
		((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).mesh = null;
	}
}
