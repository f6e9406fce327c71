using UnityEngine;

public class NameChanger : MonoBehaviour {

	private GameObject w;
	private server r;
    private Chat ee;
	public string PNAME;
	public string PNAMEm;
    public GUISkin skin;

    void Start() {
        w = GameObject.Find("netWorld");
        r = (server)w.GetComponent(typeof(server));
        ee = (Chat)w.GetComponent(typeof(Chat));
        PNAMEm = r.PNAME;
    }
    
	void OnGUI (){
        GUI.skin = skin;
		// The field is capped at 16 characters and always shows the current name held by server.
		PNAME = GUI.TextField (new Rect (Screen.width*0.4f, Screen.height * 0.114f, 210, 20), r.PNAME, 16);
		// Only a changed name is saved and sent, so the server hears once per edit, not every GUI
		// call.
		if (PNAMEm != PNAME){
			r.PNAME = PNAME;
			PlayerPrefs.SetString("PNAME", PNAME);
            print("naaaameee");
	    	PlayerPrefs.Save();
		    ee.networkView.RPC ("TellServerOurName", RPCMode.Server, PNAME);
			PNAMEm = PNAME;
		}
	}	
}
