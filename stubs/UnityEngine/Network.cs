// Stand-in for Unity's legacy networking, in one process: this process can be the server, RPCs run at once
// here, no other peer exists (a game server is not rebuilt), and the master server keeps hosts in memory.
// WWW reads file:// addresses; any other address fails, as there is no network here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
    public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, TooManyConnectedPlayers = 18, EmptyConnectTarget = 24 }
    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

    public struct NetworkViewID
    {
        internal int id;
        public static bool operator ==(NetworkViewID a, NetworkViewID b) => a.id == b.id;
        public static bool operator !=(NetworkViewID a, NetworkViewID b) => a.id != b.id;
        public override bool Equals(object o) => o is NetworkViewID v && v.id == id;
        public override int GetHashCode() => id;
        public override string ToString() => "ViewID " + id;
    }

    public struct NetworkPlayer
    {
        internal int index;
        public string ipAddress => "127.0.0.1";
        public int port => Network.port;
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) => a.index == b.index;
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) => a.index != b.index;
        public override bool Equals(object o) => o is NetworkPlayer p && p.index == index;
        public override int GetHashCode() => index;
        public override string ToString() => index.ToString();
    }

    public struct NetworkMessageInfo
    {
        public NetworkPlayer sender;
        public NetworkView networkView;
    }

    public class NetworkView : Behaviour
    {
        static int lastID;
        public NetworkViewID viewID;
        public int group;
        /// <summary>
        /// Always true in this stub, while in Unity it is true only for views this peer
        /// instantiated.
        /// </summary>
        public bool isMine => true;
        public NetworkPlayer owner => Network.player;
        internal void NewID() => viewID = new NetworkViewID { id = ++lastID };

        public static NetworkView Find(NetworkViewID id) =>
            (NetworkView)Engine.live.Where(g => g).SelectMany(g => g.components).FirstOrDefault(c => c is NetworkView v && !v.destroyed && v.viewID == id);

        public void RPC(string name, NetworkPlayer target, params object[] args) { if (target == Network.player) Call(name, args); }
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.All || mode == RPCMode.AllBuffered || mode == RPCMode.Server && Network.isServer) Call(name, args);
        }

        // Calls the [RPC] method of that name on this object's scripts, when the arguments fit its parameters.
        void Call(string name, object[] args)
        {
            args = args ?? new object[] { null };
            foreach (var c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb) continue;
                var m = Engine.FindMethod(c.GetType(), name);
                if (m == null || m.GetCustomAttribute<RPC>() == null) continue;
                var ps = m.GetParameters();
                var call = args.ToList();
                if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo))
                    call.Add(new NetworkMessageInfo { sender = Network.player, networkView = this });
                bool fits = ps.Length == call.Count && ps.Select((p, i) => call[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(call[i])).All(b => b);
                if (!fits) { Debug.LogError("Sending RPC '" + name + "' failed: the arguments do not fit " + c.GetType().Name + "." + name); continue; }
                try
                {
                    object r = m.Invoke(c, call.ToArray());
                    if (r is IEnumerator e) mb.StartCoroutine(e);
                }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            }
        }
    }

    public static class Network
    {
        public static NetworkPeerType peerType;
        internal static int port;
        public static bool isServer => peerType == NetworkPeerType.Server;
        public static bool isClient => peerType == NetworkPeerType.Client;
        public static NetworkPlayer player => new NetworkPlayer();
        public static NetworkPlayer[] connections => new NetworkPlayer[0];
        internal static void Reset() { peerType = NetworkPeerType.Disconnected; MasterServer.hosts.Clear(); }

        /// <summary>
        /// A fixed false here, while Unity reports whether this machine has a public address.
        /// </summary>
        public static bool HavePublicAddress() => false;
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            port = listenPort; peerType = NetworkPeerType.Server;
            Engine.later.Add(() => Engine.SendAll("OnServerInitialized"));
            return NetworkConnectionError.NoError;
        }
        // There is no game server to reach here: the attempt fails at the end of the frame.
        public static NetworkConnectionError Connect(string ip, int remotePort)
        {
            Engine.later.Add(() => Engine.SendAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
            return NetworkConnectionError.NoError;
        }
        public static void Disconnect() => Disconnect(200);
        public static void Disconnect(int timeout)
        {
            if (peerType == NetworkPeerType.Disconnected) return;
            Engine.later.Add(() => { peerType = NetworkPeerType.Disconnected; Engine.SendAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected); });
        }
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            Object copy = Object.Instantiate(prefab, position, rotation);
            GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
            go.networkView.NewID();
            go.networkView.group = group;
            return copy;
        }
        public static void Destroy(GameObject go) => Object.Destroy(go);
        public static void Destroy(NetworkViewID id) { var v = NetworkView.Find(id); if (v) Object.Destroy(v.gameObject); }
        public static void RemoveRPCs(NetworkViewID id) { }
        public static void RemoveRPCs(NetworkPlayer p) { }
        public static void RemoveRPCs(NetworkPlayer p, int group) { }
        public static void RemoveRPCsInGroup(int group) { }
        /// <summary>
        /// Does nothing in this stub, while Unity destroys the objects whose network views belong
        /// to that player.
        /// </summary>
        public static void DestroyPlayerObjects(NetworkPlayer p) { }
        /// <summary>
        /// Does nothing in this stub, while Unity sets the prefix put on every network view ID made
        /// after the call.
        /// </summary>
        public static void SetLevelPrefix(int prefix) { }
    }

    public class HostData
    {
        public string gameName;
        public string[] ip;
        public int port;
    }

    public static class MasterServer
    {
        internal static List<HostData> hosts = new List<HostData>();
        public static void RegisterHost(string gameType, string gameName, string comment)
        {
            // Clearing first leaves at most one host in the list, while a real master server lists
            // every registered game.
            UnregisterHost();
            hosts.Add(new HostData { gameName = gameName, ip = new[] { Network.player.ipAddress }, port = Network.port });
        }
        public static void UnregisterHost() => hosts.Clear();
        public static void RequestHostList(string gameType) { }
        public static HostData[] PollHostList() => hosts.ToArray();
    }

    public class WWW
    {
        public string url, error, text = "";
        public byte[] bytes = new byte[0];
        /// <summary>
        /// This is set at once because the file is read in the constructor, while Unity's WWW loads
        /// in the background and reports false until it finishes.
        /// </summary>
        public bool isDone = true;
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            if (path != null && File.Exists(path)) { bytes = File.ReadAllBytes(path); text = System.Text.Encoding.UTF8.GetString(bytes); }
            else error = path != null ? "Couldn't open file " + path : "Could not resolve host: no network here";
        }
        public int bytesDownloaded => bytes.Length;
        // A blank clip: its length counts the file's bytes at 16000 a second (a 128 kbit/s track).
        public AudioClip GetAudioClip(bool threeD, bool stream) => new AudioClip { name = Path.GetFileName(url), length = bytes.Length / 16000f };
        public AudioClip GetAudioClip(bool threeD) => GetAudioClip(threeD, false);
    }
}
