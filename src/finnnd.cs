/*
 * Defines a component whose methods are all empty, so attaching it changes nothing.
 */
using UnityEngine;


[System.Serializable]
public class finnnd : MonoBehaviour {
	public finnnd(){
	}
	public void Start(){
	}
	public void Update(){
	}
	public void Main(){
	}
}
