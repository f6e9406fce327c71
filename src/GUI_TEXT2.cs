using UnityEngine;

/// <summary>
/// The second info label ("gui_texto2b"); TIP is the kind of text it shows.
/// </summary>
[System.Serializable]
public class GUI_TEXT2 : MonoBehaviour {

	public int TIP;
}
