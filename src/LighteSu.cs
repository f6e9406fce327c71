using UnityEngine;

[System.Serializable]
public class LighteSu : MonoBehaviour {

	/// <summary>
	/// Tilts the x rotation by a random whole 0 to 59 degrees, since the int Random.Range excludes
	/// 60.
	/// </summary>
	void Awake () {
	
	float Rs = transform.eulerAngles.x + Random.Range(0,60);
	transform.eulerAngles = new Vector3(Rs, transform.eulerAngles.y, transform.eulerAngles.z);
	
	}
	
	
}
