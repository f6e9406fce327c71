using UnityEngine;

/// <summary>
/// A wave marker "B_wave&lt;N&gt;"; it is taken away when its wave comes.
/// </summary>
[System.Serializable]
public class B_wave2 : MonoBehaviour {

	public void TakeIt () {
		Destroy(gameObject);
	}
}
