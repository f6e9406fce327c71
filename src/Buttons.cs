using UnityEngine;

/// <summary>
/// A button that joins a listed game (IP and PORT set by server.iConnectMServ), or, on the menu map as
/// "Maslyatnya&lt;N&gt;", sends its map's saved values (SetGemLimits) and starts map N unless that map is not unlocked
/// yet (mDisActive); or, as GUI3's B_gui3_1..4, opens and closes the Upgrades, Stats and Options panels or quits.
/// </summary>
[System.Serializable]
public class Buttons : MonoBehaviour {

	public string IP;
	public int PORT;
	public bool mDisActive;
	public server stFuS;
	// A map button's values, saved with the scene: what SetGemLimits sets on the server.
	public int cAvalR, cAvalG, cAvalB, cAvalY, cAvalC, cAvalP, cAvalW, WAVEm, OIL;
	public float dMx, countX, bCr, bCg, bCb;
	public int cAvalN, cAvalO, cAvalM, cAvalL, cAvalS, cAvalE;

	void Awake () {
		stFuS = (server)GameObject.Find("netWorld").GetComponent(typeof(server));
		if (name.StartsWith("Maslyatnya")) mDisActive = stFuS.SMapA[MapN()] == 0;
	}

	int MapN () {
		return int.Parse(name.Replace("(Clone)", "").Substring("Maslyatnya".Length));
	}

	void OnMouseUp () {
		if (!string.IsNullOrEmpty(IP)) stFuS.StartCoroutine(stFuS.iConnect(IP, PORT));
		else if (name.StartsWith("Maslyatnya") && !mDisActive) {
			stFuS.networkView.RPC("SetGemLimits", RPCMode.All, cAvalR, cAvalG, cAvalB, cAvalY, cAvalC, cAvalP, cAvalW, WAVEm, OIL,
				dMx, countX, bCr, bCg, bCb, cAvalN, cAvalO, cAvalM, cAvalL, cAvalS, cAvalE);
			stFuS.StartCoroutine(stFuS.SetLeveler(MapN()));
		}
		else if (name == "B_gui3_1") {
			if (!GameObject.Find("GUI5(Clone)")) stFuS.ECreaSlotsRest();
			else stFuS.ECreaSlotsApply();
		}
		else if (name == "B_gui3_2") Panel("GUI4(Clone)", GUI3().CreatGui4());
		else if (name == "B_gui3_3") Panel("GUI6(Clone)", GUI3().CreatGui6());
		else if (name == "B_gui3_4") Application.Quit();
	}

	AlignTscr GUI3 () {
		return (AlignTscr)transform.parent.GetComponent(typeof(AlignTscr));
	}

	// As AlignTscr toggles GUI2: creates the panel if there is none, and destroys it otherwise.
	void Panel (string panel, System.Collections.IEnumerator creat) {
		if (!GameObject.Find(panel)) GUI3().StartCoroutine(creat);
		else Destroy(GameObject.Find(panel));
	}
}
