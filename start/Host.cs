// The start: does the host's part that Unity does for these scripts. It registers the prefabs of
// prefabs.txt, builds the first scene, runs the frame loop and takes typed lines as mouse and keyboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Maps each prefabs.txt key to the text after its colon; a key may be "PARENT/CHILD", and if a
    /// key appears twice the later line wins. The "scene" line is not put here: its words go into
    /// scene, the names of the root objects a level builds.
    /// </summary>
    static readonly Dictionary<string, string> lines = new Dictionary<string, string>();
    static string[] scene = new string[0];

    /// <summary>Starts the game in the given folder (PlayerPrefs and stored files live there) and runs its first frame.</summary>
    public static void Launch(string folder)
    {
        // Relative paths that the scripts open now resolve inside the given folder.
        Directory.SetCurrentDirectory(folder);
        Engine.Reset(folder);
        lines.Clear();
        foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "prefabs.txt")))
        {
            string line = raw.Trim();
            // Every other line needs a colon: with none, IndexOf gives -1 and Substring throws.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int colon = line.IndexOf(':');
            string key = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
            if (key == "scene") scene = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            else lines[key] = rest;
        }
        // Every key, child keys included, becomes a prefab named after its last segment, so
        // "GUI3/B_gui3_1" is stored under that path but named "B_gui3_1".
        foreach (string path in lines.Keys.ToArray()) Resources.prefabs[path] = Build(path, path.Substring(path.LastIndexOf('/') + 1));
        Engine.buildScene = BuildScene;
        // BuildScene makes the scene objects live; the first Frame then gives their scripts Start
        // and their first Update.
        BuildScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Only the words after the first '|' are children: "GUI3: AlignTscr | B_gui3_1 B_gui3_2" gives
    /// B_gui3_1 and B_gui3_2.
    /// </summary>
    static IEnumerable<string> Children(string rest) => rest.Contains('|') ? rest.Substring(rest.IndexOf('|') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];

    // A line: "NAME: [tag=T] [layer=N] [pos=x,y,z] [scale=s] [off] Script !DisabledScript Script.field=value ... | child ...";
    // a child is described by the line "PARENT/CHILD" or "CHILD" if there is one, and is blank otherwise.
    static GameObject Build(string key, string name)
    {
        var go = Engine.Prefab(name);
        if (!lines.TryGetValue(key, out string rest)) return go;
        string own = rest.Split('|')[0];
        foreach (string word in own.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Words are handled left to right, so a "Script.field=value" word must come after the
            // word that adds that script, or Field finds no component.
            string[] kv = word.Split('=');
            if (kv[0] == "tag") go.tag = kv[1];
            else if (kv[0] == "layer") go.layer = int.Parse(kv[1]);
            else if (kv[0] == "pos") go.transform.localPosition = Vec(kv[1]);
            else if (kv[0] == "scale") go.transform.localScale = Vec(kv[1]);
            else if (kv[0] == "off") go.SetActive(false);
            else if (word.StartsWith("!")) Script(word.Substring(1)).GetField("enabled").SetValue(go.AddComponent(Script(word.Substring(1))), false);
            else if (kv.Length == 2 && kv[0].Contains('.')) Field(go, kv[0], kv[1]);
            else go.AddComponent(Script(word));
        }
        foreach (string child in Children(rest))
        {
            // The child's own line is looked up first as "PARENT/CHILD", then as "CHILD"; with
            // neither, Build returns a blank object. Each child is built anew, so two parents can
            // share one child line.
            string childKey = lines.ContainsKey(key + "/" + child) ? key + "/" + child : child;
            Build(childKey, child).transform.parent = go.transform;
        }
        return go;
    }

    // "Script.field=value": a value the scene or prefab saved for a script's field (after the script on the line).
    static void Field(GameObject go, string path, string value)
    {
        string[] p = path.Split('.');
        Component c = go.GetComponent(Script(p[0]));
        FieldInfo f = c.GetType().GetField(p[1]) ?? throw new ArgumentException("prefabs.txt: no field " + path);
        // Values are read with the invariant culture, so a float is written as "0.5".
        f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
    }

    static Vector3 Vec(string s)
    {
        float[] f = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        // Needs one or three numbers: "2" gives (2, 2, 2).
        return f.Length == 1 ? new Vector3(f[0], f[0], f[0]) : new Vector3(f[0], f[1], f[2]);
    }

    /// <summary>
    /// The game's own classes are searched first, so a game class shadows a UnityEngine type of the
    /// same name.
    /// </summary>
    static Type Script(string name) =>
        typeof(server).Assembly.GetType(name) ?? typeof(Object).Assembly.GetType("UnityEngine." + name)
        ?? throw new ArgumentException("prefabs.txt: no script " + name);

    // Loading a level builds the scene's objects that are not already kept alive.
    static void BuildScene(int level)
    {
        // Whatever the level number, the same scene list is built; a root that is still alive
        // after the load, such as one kept across levels, is not built twice.
        foreach (string name in scene)
            if (!GameObject.Find(name)) Engine.Live(Build(name, name));
    }

    /// <summary>
    /// Falls back to the live list, by exact name, when GameObject.Find gives nothing.
    /// </summary>
    static GameObject Named(string name) =>
        GameObject.Find(name) ?? Engine.live.FirstOrDefault(g => g && g.name == name);

    static void Mouse(GameObject over, float along = 0f)
    {
        Camera cam = Camera.main;
        // Aims the pointer at the object's position moved along its right axis, so "click X 0.5"
        // points half a unit to its right. With no object or camera, the pointer stays where it
        // was.
        if (over && cam) Input.mousePosition = cam.WorldToScreenPoint(over.transform.position + over.transform.right * along);
    }

    static void Message(GameObject go, string method)
    {
        // Goes through Engine.Send, so scripts that are disabled or on inactive objects get
        // nothing.
        if (go) foreach (var c in go.GetComponents(typeof(MonoBehaviour))) Engine.Send(c, method, new object[0]);
    }

    /// <summary>Carries out one typed line and gives back what it prints.</summary>
    public static string Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        GameObject a = w.Length > 1 ? Named(w[1]) : null, b;
        // For frames, key, type and wheel the second word is a count, key, text or amount, not an
        // object name.
        if (w.Length > 1 && !a && w[0] != "frames" && w[0] != "key" && w[0] != "type" && w[0] != "wheel") return "no object named " + w[1];
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
                return "";
            case "click":
                Mouse(a, w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0f);
                // A click takes two frames: the press frame sends OnMouseDown, and the release
                // frame sends OnMouseUp and then OnMouseUpAsButton.
                Engine.Frame(() => { Input.mouseHeld = Input.mouseDown = true; Message(a, "OnMouseDown"); });
                Engine.Frame(() => { Input.mouseHeld = false; Input.mouseUp = true; Message(a, "OnMouseUp"); Message(a, "OnMouseUpAsButton"); });
                return "";
            case "drop":
                Mouse(a);
                Engine.Frame(() => { Input.mouseHeld = Input.mouseDown = true; Message(a, "OnMouseDown"); });
                // The target may be one that the press shows (a gem's buttons); with none, the release is where the press was.
                b = w.Length > 2 ? Named(w[2]) : null;
                string said = b ? "" : "no object named " + (w.Length > 2 ? w[2] : "");
                Mouse(b);
                Engine.Frame(() => { Input.mouseHeld = true; Message(a, "OnMouseDrag"); });
                Engine.Frame(() => { Input.mouseHeld = false; Input.mouseUp = true; Message(a, "OnMouseUp"); });
                return said;
            case "key":
                if (!Enum.TryParse(w[1], true, out KeyCode key)) return "no key " + w[1];
                // The key event lasts only that frame; Event.current is then blanked, so later
                // OnGUI calls do not see it again.
                Engine.Frame(() => { Input.keyDown = key; Event.current = new Event { type = EventType.KeyDown }; });
                Event.current = new Event();
                return "";
            case "wheel":
                // The mouse counts as held only during the scroll frame. The axis value is not
                // reset here.
                Engine.Frame(() => { Input.mouseHeld = true; Input.axes["Mouse ScrollWheel"] = float.Parse(w[1], CultureInfo.InvariantCulture); });
                Input.mouseHeld = false;
                return "";
            case "type":
                // Substring(4) drops the word "type", so "type hello world" makes "hello world"
                // the typed text for one frame. The next frame presses Return with '\n' to submit
                // it.
                Engine.Frame(() => GUI.typed = line.Trim().Substring(4).TrimStart());
                Engine.Frame(() => { Input.keyDown = KeyCode.Return; Event.current = new Event { type = EventType.KeyDown, character = '\n' }; });
                Event.current = new Event();
                GUI.typed = null;
                return "";
            case "send":
                return Send(a, w[2], w.Skip(3).ToArray());
            case "show":
                return Show(a);
            case "list":
                // Prints every live root object with its children below it, indented two spaces
                // per level.
                return string.Join("\n", Engine.live.Where(g => g && g.transform.parent == null).Select(g => Tree(g, "")));
            default:
                return "unknown command " + w[0];
        }
    }

    // Unity's SendMessage: a public method of a script on the object, with the typed arguments.
    static string Send(GameObject go, string method, string[] args)
    {
        foreach (var c in go.GetComponents(typeof(MonoBehaviour)))
        {
            // Takes the first script that has a public method with that name and that number of
            // arguments. Unlike Engine.Send, it does not check whether the script is enabled.
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // Each typed word is converted to its parameter's type with the invariant culture, so
            // "3" becomes an int and "0.5" a float.
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                object r = m.Invoke(c, values);
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { UnityEngine.Debug.LogException(ex.InnerException); }
            return "";
        }
        return "no method " + method + " on " + go.name;
    }

    static string Tree(GameObject g, string indent) =>
        indent + g.name + string.Concat(g.transform.Cast<Transform>().Select(t => "\n" + Tree(t.gameObject, indent + "  ")));

    // The Inspector: the public fields of the scripts, and the text of a TextMesh.
    static string Show(GameObject go)
    {
        var o = new List<string> { go.name, "Transform: position " + go.transform.position + " rotation " + go.transform.eulerAngles + " scale " + go.transform.localScale };
        foreach (var c in go.GetComponents(typeof(Component)))
        {
            if (c is TextMesh tm) o.Add("TextMesh.text = " + tm.text);
            if (!(c is MonoBehaviour)) continue;
            // Leaves out fields declared on Behaviour and Component, so only each script's own
            // public fields are listed.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Behaviour) && f.DeclaringType != typeof(Component)))
                o.Add(c.GetType().Name + "." + f.Name + " = " + Value(f.GetValue(c)));
        }
        return string.Join("\n", o);
    }

    static string Value(object v) =>
        v is string s ? s : v is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>().Take(64).Select(Value)) + "]"
        : v is Object u ? (u ? u.name : "null") : v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v?.ToString() ?? "null";

    public static void Main()
    {
        Launch(Directory.GetCurrentDirectory());
        // Stops when a script calls Application.Quit or when input ends; empty replies print
        // nothing.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string output = Do(line);
            if (output != "") Console.WriteLine(output);
        }
        Application.Quit();
    }
}
