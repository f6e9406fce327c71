/*
 * Highlights its object yellow while the mouse hovers and restores white on exit.
 */
using UnityEngine;

[System.Serializable]
public class B_gSwitcher : MonoBehaviour {	
	
	public GameObject SwitchOb;
	
	
	void OnMouseOver () {
	renderer.material.color = Color.yellow;
	}
	
	void OnMouseExit () {
	renderer.material.color = Color.white;
	}
}
