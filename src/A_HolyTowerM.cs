using UnityEngine;

/// <summary>
/// Empty behaviour with no effect of its own.
/// </summary>
[System.Serializable]
public class A_HolyTowerM : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
