using UnityEngine;

/// <summary>
/// The wave indicator: spd grows with each wave; a click calls the next wave now on the server.
/// </summary>
[System.Serializable]
public class B_wave : MonoBehaviour {

	public float spd;
	public server stFuS;

	void Start () {
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
	}

	void OnMouseDown () {
		if (!Network.isServer) return;
		stFuS.SPAWNTIMER = 0;
		stFuS.networkView.RPC("WCalled", RPCMode.All, 1);
	}
}
