/*
 * A Unity chat component that uses the legacy networking API. It keeps a list of chat entries and
 * a list of players, draws the entries and a text field in a GUI window, and sends each entered
 * line to every peer as a buffered RPC. Each received line is stored, plays a sound and, if a log
 * file is open, is written to it. Awake finds the server component that supplies the player name,
 * so it must run before Start or any sending.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

[System.Serializable]
public class PlayerNode
{
    public string playerName;
    public NetworkPlayer networkPlayer;
}

[System.Serializable]
public class ChatEntry
{
    public string name = string.Empty;
    public string text = string.Empty;
}

[System.Serializable]
public class Chat: MonoBehaviour
{
    public GameObject Servp;
    public server serv;

    public string fileName;
    public int mlog = 0;
    public StreamWriter sr;
    public bool usingChat;
    public GUISkin skin;
    public bool showChat;

    private string inputField = string.Empty;

    private Vector2 scrollPosition;

    private int width = 240;

    private int height = 420;

    private string playerName;

    private float lastUnfocusTime;
    private Rect window;

    private PlayerNode newEntry = new PlayerNode();

    public ArrayList playerList = new ArrayList();

    public AudioClip snd;

    private ArrayList chatEntries = new ArrayList();
    
    public virtual void Awake()
    {
        // Starts mostly off-screen. ShowChatWindow replaces this rect before the window is drawn.
        window = new Rect(Screen.width * 0.99f, 1, width, Screen.height * 0.8f);
        Servp = GameObject.Find("netWorld");
        serv = (server) Servp.GetComponent(typeof(server));
        showChat = false;
        playerName = "";

        if(Network.isServer)
       {
            inputField = string.Empty;
            chatEntries = new ArrayList();
        }
    }
    public virtual void Start()
    {
        playerName = serv.PNAME;


        if (Application.platform.ToString() != "Android")
        {
            fileName = "masslog";

            // Checks masslog0, masslog1 and so on until a name is free. If names up to masslog255
            // all exist, mlog reaches 256 and the loop stops.
            while (System.IO.File.Exists(fileName + mlog))
            {
                mlog++;

                if (mlog > 255)
                {
                    break;
                }
            }

            // With no free name, no log is opened, and the hint message below is also skipped.
            if (mlog == 256) return;

            sr = System.IO.File.CreateText(fileName + mlog);


            sr.WriteLine("MassloLog has started at " + DateTime.Now);
       }

        addGameChatMessage("Press Y to open-close");

    }


    public virtual void OnConnectedToServer()
   {

        
        playerName = serv.PNAME;
        // The server stores this name with the sender's NetworkPlayer in TellServerOurName.
        networkView.RPC("TellServerOurName", RPCMode.Server, playerName);
        addGameChatMessage(playerName+" OnConnectedToServer name the chat");

        playerName = serv.PNAME;

        newEntry = new PlayerNode();
        newEntry.playerName = playerName;
        newEntry.networkPlayer = Network.player;

        playerList.Add(newEntry);


     }

    /// <summary>
    /// Does a linear search by NetworkPlayer and returns null when no node matches.
    /// </summary>
    public virtual PlayerNode GetPlayerNode(NetworkPlayer networkPlayer)
    {
        foreach(PlayerNode node in playerList)
       {
           if(node.networkPlayer == networkPlayer)
           {
               return node;
           }

        }

        return null;

    }

    public virtual void OnPlayerDisconnected(NetworkPlayer player)
   {
        addGameChatMessage("player disconnected");
        // If the player is unknown, the null lookup matches no entry, so nothing is removed.
        playerList.Remove(GetPlayerNode(player));
    }

    public virtual void OnDisconnectedFromServer()
    {
    }


    public virtual void CloseChatWindow()
    {
        showChat = false;
        usingChat = false;
    }

    public virtual void ShowChatWindow()
    {
        showChat = true;
        window = new Rect(Screen.width * 0.74f, 1, Screen.width * 0.24f, Screen.height * 0.88f);
    }

    public virtual void OnGUI()
    {
        if (!showChat) return;
        GUI.skin = skin;
        // Enter is handled before the window is drawn, and only when the field has text.
        if (Event.current.type == EventType.KeyDown && Event.current.character == '\n' && inputField.Length > 0)
            HitEnter(inputField);
        window = GUI.Window(5, window, GlobalChatWindow, "");
    }

    public virtual void GlobalChatWindow(int id)
    {
        float y = 20;
        foreach (ChatEntry entry in chatEntries)
        {
            // System messages have an empty name, so they are shown without a "name: " prefix.
            GUI.Label(new Rect(5, y, window.width - 10, 20), entry.name == "" ? entry.text : entry.name + ": " + entry.text);
            y += 20;
        }
        inputField = GUI.TextField(new Rect(5, window.height - 25, window.width - 10, 20), inputField);
    }

    public virtual void HitEnter(string msg)
   {
        msg = msg.Replace("\n", string.Empty);
        playerName = serv.PNAME;
        // AllBuffered also runs the call on the sender, and players who join later get it
        // replayed.
        networkView.RPC("ApplyGlobalChatText", RPCMode.AllBuffered, playerName, msg);
        inputField = string.Empty;
        lastUnfocusTime = Time.time;
    }

    [RPC()]
    public virtual void ApplyGlobalChatText(string name , string msg)
   {      
        ChatEntry entry = new ChatEntry();
        entry.name = name;
        entry.text = msg;
        chatEntries.Add(entry);

        audio.PlayOneShot(snd, 1f);

        // The log is optional. It is null on Android, when no file name was free, and after
        // LOGCLOSE.
        if (sr != null)
            sr.WriteLine(entry.name + "  " + entry.text + "\n");
        
        // Keeps at most 64 entries. Adding a 65th drops the oldest.
        if (chatEntries.Count > 64)
            chatEntries.RemoveAt(0);
        
        scrollPosition.y = 1000000;
    }

    public virtual void addGameChatMessage(string str)
    {
        // The message is applied locally first. The RPC is sent only while connections exist.
        ApplyGlobalChatText("", str);
        if (Network.connections.Length != 0)
            networkView.RPC("ApplyGlobalChatText", RPCMode.OthersBuffered, "", str);
    }

    public virtual void LOGCLOSE()
    {
        if (sr != null)
        {
            sr.Close();
            // Setting sr to null stops later messages from writing to the closed stream.
            sr = null;
            print("disconected, save log");
        }
    }
    public virtual void OnApplicationQuit()
    {
        if (sr != null) sr.Close();

    }

    [RPC()]
    public virtual void TellServerOurName(string name , NetworkMessageInfo info)
    {
        // Only the server records names. Clients ignore this call.
        if (!Network.isServer) return;
        playerName = name;
        newEntry = new PlayerNode();
        newEntry.playerName = name;
        newEntry.networkPlayer = info.sender;
        playerList.Add(newEntry);
     
    }


    public virtual void Main()
    {
    }
}
