/*
 * Lets the player edit their name in a text field; each change goes to the server component and
 * PlayerPrefs and is sent to the server by RPC.
 */
using UnityEngine;

public class NameChanger : MonoBehaviour {

	private GameObject stFu;
	private server stFuS;
    private Chat chat;
	public string PNAME;
	public string PNAMEm;
    public GUISkin skin;

    void Start() {
        stFu = GameObject.Find("netWorld");
        stFuS = (server)stFu.GetComponent(typeof(server));
        chat = (Chat)stFu.GetComponent(typeof(Chat));
        // Seeding the last-sent name stops OnGUI from saving and resending an unchanged name on
        // its first call.
        PNAMEm = stFuS.PNAME;
    }
    
	void OnGUI (){
        GUI.skin = skin;
		PNAME = GUI.TextField (new Rect (Screen.width*0.4f, Screen.height * 0.114f, 210, 20), stFuS.PNAME, 16);
		if (PNAMEm != PNAME){
			stFuS.PNAME = PNAME;
			PlayerPrefs.SetString("PNAME", PNAME);
            print("naaaameee");
	    	PlayerPrefs.Save();
		    chat.networkView.RPC ("TellServerOurName", RPCMode.Server, PNAME);
			PNAMEm = PNAME;
		}
	}	
}
