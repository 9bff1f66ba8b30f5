// The start: builds a scene's root objects from the game's own classes, runs frames, and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePlayer
{
    static readonly Assembly[] assemblies = { typeof(WelrotroEngine).Assembly, typeof(GameObject).Assembly };

    public static void Main(string[] args)
    {
        string server = null, data = null;
        bool device = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
            else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--device") device = true;
        }
        var player = new GamePlayer(server, data, device);
        Console.Write(player.Do("frames 30"));
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.Write(player.Do(line));
        }
    }

    // device: run as on an Android device, whose Java bridge (the platform SDK) answers the game's calls.
    public GamePlayer(string server, string data, bool device = false)
    {
        if (device) Application.platform = RuntimePlatform.Android;
        if (data != null) Application.persistentDataPath = data;
        if (server != null)
        {
            // The game's own settings: its server, and the login host it asks for the server list.
            server = server.TrimEnd('/') + "/";
            WelroTro.WelrotroSave.SetString("ADDRESS_SERVER", server);
            WelroTro.WelrotroSave.SetString("ADDRESS_LOGIN", server + "LoginGame/getRequestAdress/");
            // and the host of the start screen's notice
            WelroTro.WelrotroSave.SetString("ADDRESS_NOTICE", server);
        }
        Frames.SceneLoader = Build;
        Frames.LoadScene(Scenes.First);
    }

    // Builds a scene's root objects as placeholders holding the game's classes, then wires its buttons.
    public static void Build(string scene)
    {
        if (!Scenes.Objects.TryGetValue(scene, out string[] entries)) return;
        foreach (string entry in entries)
        {
            string[] parts = entry.Split(':');
            GameObject go = Make(parts[0].Trim());
            foreach (string cls in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
                go.AddComponent(FindType(cls.Trim()));
        }
        if (!Scenes.Wiring.TryGetValue(scene, out string[] wires)) return;
        foreach (string wire in wires)
        {
            string[] ends = wire.Split("->");
            string[] target = ends[1].Trim().Split(':');
            string[] method = target[1].Split('.');
            Component c = Make(target[0]).GetComponent(FindType(method[0]));
            MethodInfo m = c.GetType().GetMethod(method[1]);
            Make(ends[0].Trim()).GetComponent<Button>().onClick.AddListener(() =>
            {
                try { m.Invoke(c, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            });
        }
    }

    static GameObject Make(string path)
    {
        string[] names = path.Split('/');
        GameObject root = Frames.Roots.FirstOrDefault(r => r.name == names[0]);
        if (root == null)
        {
            root = Frames.Placeholder(names[0]);
            if (root.name == "Main Camera") root.tag = "MainCamera";
        }
        return names.Length == 1 ? root : root.transform.Find(string.Join("/", names.Skip(1))).gameObject;
    }

    static Type FindType(string name)
    {
        foreach (Assembly a in assemblies)
        {
            Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
            if (t != null) return t;
        }
        throw new ArgumentException("no class " + name);
    }

    public string Do(string line)
    {
        var output = new StringBuilder();
        string[] words = Split(line);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "frames":
                    RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "tree":
                    foreach (GameObject root in Frames.Roots) Print(root, 0, output);
                    break;
                case "click":
                    Click(Find(words[1]));
                    RunFrames(1);
                    break;
                case "type":
                    InputField field = Find(words[1]).GetComponent<InputField>();
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    RunFrames(1);
                    break;
                case "open":
                    GameObject parent = Frames.Roots.FirstOrDefault(r => r.name == "Canvas");
                    GameObject panel = Frames.Placeholder(words[1]);
                    if (parent != null) panel.transform.SetParent(parent.transform, false);
                    panel.AddComponent(FindType(words[1]));
                    RunFrames(1);
                    break;
                case "scene":
                    Application.LoadLevel(words[1]);
                    RunFrames(1);
                    break;
                default:
                    output.AppendLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            output.AppendLine("error: " + e.Message);
        }
        return output.ToString();
    }

    // Frames as the game would get them; a short real pause each lets the server's answers arrive.
    public static void RunFrames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Frames.Step();
            Thread.Sleep(5);
        }
    }

    static string[] Split(string line)
    {
        var words = new List<string>();
        var current = new StringBuilder();
        bool quoted = false;
        foreach (char ch in line.Trim())
        {
            if (ch == '"') quoted = !quoted;
            else if (ch == ' ' && !quoted && words.Count < 2)
            {
                if (current.Length > 0) words.Add(current.ToString());
                current.Clear();
            }
            else current.Append(ch);
        }
        if (current.Length > 0) words.Add(current.ToString());
        return words.ToArray();
    }

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in Frames.Roots.Where(r => r.name == names[0]))
        {
            Transform t = root.transform;
            foreach (string name in names.Skip(1))
            {
                t = t?.Cast<Transform>().FirstOrDefault(c => c.name == name);
            }
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object " + path);
    }

    // A click goes where Unity's event system sends it: the object's pointer click handlers (a Button invokes onClick).
    public static void Click(GameObject go)
    {
        var data = new PointerEventData(EventSystem.current);
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            handler.OnPointerClick(data);
    }

    static void Print(GameObject go, int depth, StringBuilder output)
    {
        output.Append(new string(' ', depth * 2)).Append(go.name);
        if (!go.activeSelf)
        {
            output.AppendLine(" (inactive)");
            return;
        }
        Text text = go.GetComponents<Text>().FirstOrDefault();
        if (text != null && text.text.Length > 0) output.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        if (go.GetComponents<Button>().Length > 0) output.Append(" [button]");
        output.AppendLine();
        foreach (Transform child in go.transform) Print(child.gameObject, depth + 1, output);
    }
}
