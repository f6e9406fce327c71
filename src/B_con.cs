/*
 * Removes its own object when a mouse press on it is released.
 */
using UnityEngine;

[System.Serializable]
public class B_con : MonoBehaviour {	
	
	public GameObject stFu;
	public server stFuS;
	
	void OnMouseUp () {	
		Destroy(gameObject);
	}	
}
