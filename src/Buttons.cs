using UnityEngine;

/// <summary>
/// A button that joins a listed game (IP and PORT set by server.iConnectMServ), or, on the menu map as
/// "Maslyatnya&lt;N&gt;", starts map N unless that map is not unlocked yet (mDisActive).
/// </summary>
[System.Serializable]
public class Buttons : MonoBehaviour {

	public string IP;
	public int PORT;
	public bool mDisActive;
	public server stFuS;

	void Awake () {
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
		if (name.StartsWith("Maslyatnya")) mDisActive = stFuS.SMapA[MapN()] == 0;
	}

	int MapN () {
		return int.Parse(name.Replace("(Clone)", "").Substring("Maslyatnya".Length));
	}

	void OnMouseUp () {
		if (!string.IsNullOrEmpty(IP)) stFuS.StartCoroutine(stFuS.iConnect(IP, PORT));
		else if (name.StartsWith("Maslyatnya") && !mDisActive) stFuS.StartCoroutine(stFuS.SetLeveler(MapN()));
	}
}
