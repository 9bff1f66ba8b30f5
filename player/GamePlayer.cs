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
        kept = Frames.Roots;
        if (!Scenes.Objects.TryGetValue(scene, out string[] entries)) return;
        foreach (string entry in entries)
        {
            string[] parts = entry.Split(':');
            GameObject go = Make(parts[0].Trim());
            foreach (string cls in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                // "Class{field=value; ...}": its values as a shape gives them, a reference naming the scene's object by its path
                string[] spec = cls.Trim().TrimEnd('}').Split('{');
                GameObject.SetValues(go.AddComponent(FindType(spec[0].Trim())), spec.Length > 1 ? spec[1] : "", Make);
            }
        }
        if (!Scenes.Wiring.TryGetValue(scene, out string[] wires)) return;
        foreach (string wire in wires)
        {
            string[] ends = wire.Split("->");
            string[] target = ends[1].Trim().Split(':');
            GameObject.Wire(Make(ends[0].Trim()), Make(target[0]), target[1]);
        }
    }

    // The roots kept from the scene before (DontDestroyOnLoad): the new scene holds its own, as Unity's does.
    static GameObject[] kept;

    static GameObject Make(string path)
    {
        string[] names = path.Split('/');
        GameObject root = Frames.Roots.FirstOrDefault(r => r.name == names[0] && !kept.Contains(r));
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
                    PrintAll(Frames.Roots, 0, output);
                    break;
                case "click":
                    Press(Find(words[1]), null);
                    RunFrames(1);
                    Release(null);
                    RunFrames(1);
                    break;
                case "press":
                    Press(Find(words[1]), Cell(words));
                    RunFrames(1);
                    break;
                case "drag":
                    Drag(Find(words[1]), Cell(words));
                    RunFrames(1);
                    break;
                case "release":
                    Release(words.Length > 1 ? Find(words[1]) : null);
                    RunFrames(1);
                    break;
                case "type":
                    // a slider takes a value
                    Slider slider = Find(words[1]).GetComponents<Slider>().FirstOrDefault();
                    if (slider != null) { slider.value = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture); RunFrames(1); break; }
                    InputField field = Find(words[1]).GetComponent<InputField>();
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    RunFrames(1);
                    break;
                case "open":
                    // the screen's prefab (by its name where the table has it) under the canvas, with the screen's class
                    GameObject parent = Frames.Roots.FirstOrDefault(r => r.name == "Canvas");
                    GameObject panel = Frames.Placeholder(Prefabs.Screens.TryGetValue(words[1], out string prefab) ? prefab : words[1], parent?.transform);
                    panel.GetComponent(FindType(words[1]));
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
            else if (ch == ' ' && !quoted && (words.Count < 2 || words[0] != "type"))
            {
                if (current.Length > 0) words.Add(current.ToString());
                current.Clear();
            }
            else current.Append(ch);
        }
        if (current.Length > 0) words.Add(current.ToString());
        return words.ToArray();
    }

    // A path of object names from a root; "Name#2" is the second of several of that name.
    public static GameObject Find(string path)
    {
        Transform t = null;
        foreach (string part in path.Split('/'))
        {
            string[] named = part.Split('#');
            int nth = named.Length > 1 ? int.Parse(named[1]) : 1;
            var all = t == null ? Frames.Roots.Select(r => r.transform) : t.Cast<Transform>();
            t = all.Where(c => c.name == named[0]).Skip(nth - 1).FirstOrDefault();
            if (t == null) throw new ArgumentException("no object " + path);
        }
        return t.gameObject;
    }

    // The board cell "X Y" after a path, if given.
    static Vector2? Cell(string[] words)
    {
        return words.Length > 3 ? new Vector2(int.Parse(words[2]), int.Parse(words[3])) : (Vector2?)null;
    }

    // Where the pointer is over an object: a cell of the battle's board through the camera that draws it, else the object's
    // place through the main camera.
    static Vector2 ScreenPoint(GameObject go, Vector2? cell)
    {
        BlockEvent board = go.GetComponents<BlockEvent>().FirstOrDefault();
        if (cell != null && board != null)
        {
            Camera view = board.blockManager.battleLogic.downCamera ?? Camera.main;
            return view.WorldToScreenPoint(board.blockManager.blocksParent.TransformPoint(board.GetPositionOfBlockPosition(cell.Value)));
        }
        return Camera.main == null ? Vector2.zero : (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
    }

    // The object that Unity's event system gives an event: the nearest one up from the pointed object with a handler of it.
    static GameObject Handler<T>(GameObject go)
    {
        for (Transform t = go?.transform; t != null; t = t.parent)
        {
            if (t.GetComponents<T>().Length > 0) return t.gameObject;
        }
        return null;
    }

    // The scene's touch panel behind a world object that takes no press itself.
    static GameObject Behind(GameObject go)
    {
        if (go == null || go.GetComponents<Collider>().Length == 0) return null;
        return Scenes.Behind.TryGetValue(Application.loadedLevelName, out string path) ? Find(path) : null;
    }

    // A click without frames between the press and the release.
    public static void Click(GameObject go)
    {
        Press(go, null);
        Release(null);
    }

    static PointerEventData pointer;
    static GameObject pressed, dragged, mouseDown;

    // A press: the mouse goes down there, the selection leaves what is not pressed, and the press handler gets it; a world
    // object with a collider hears OnMouseDown, as Unity tells the collider under the mouse.
    public static void Press(GameObject go, Vector2? cell)
    {
        pointer = new PointerEventData(EventSystem.current) { position = ScreenPoint(go, cell) };
        Input.mousePosition = pointer.position;
        Input.SetMouseButton(0, true);
        mouseDown = go != null && go.GetComponents<Collider>().Length > 0 ? go : null;
        mouseDown?.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        pressed = Handler<IPointerDownHandler>(go) ?? Handler<IPointerClickHandler>(go) ?? Behind(go);
        dragged = Handler<IDragHandler>(go);
        if (EventSystem.current.currentSelectedGameObject != pressed) EventSystem.current.SetSelectedGameObject(null);
        foreach (var h in pressed?.GetComponents<IPointerDownHandler>() ?? new IPointerDownHandler[0]) h.OnPointerDown(pointer);
    }

    // A drag over another object or cell: the object that took the press follows the pointer.
    public static void Drag(GameObject go, Vector2? cell)
    {
        if (pointer == null) return;
        pointer.position = ScreenPoint(go, cell);
        Input.mousePosition = pointer.position;
        foreach (var h in dragged?.GetComponents<IDragHandler>() ?? new IDragHandler[0]) h.OnDrag(pointer);
    }

    // The release: the pressed object hears it, and is clicked when the pointer is still over it; the collider that heard the
    // mouse go down hears OnMouseUp.
    public static void Release(GameObject go)
    {
        if (pointer == null) return;
        Input.SetMouseButton(0, false);
        mouseDown?.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        foreach (var h in pressed?.GetComponents<IPointerUpHandler>() ?? new IPointerUpHandler[0]) h.OnPointerUp(pointer);
        if (pressed != null && (go == null || Handler<IPointerClickHandler>(go) == pressed))
            foreach (var h in pressed.GetComponents<IPointerClickHandler>()) h.OnPointerClick(pointer);
        pointer = null;
        pressed = dragged = mouseDown = null;
    }

    static void Print(GameObject go, int depth, StringBuilder output, int nth = 1)
    {
        output.Append(new string(' ', depth * 2)).Append(go.name).Append(nth > 1 ? "#" + nth : "");
        if (!go.activeSelf)
        {
            output.AppendLine(" (inactive)");
            return;
        }
        Text text = go.GetComponents<Text>().FirstOrDefault();
        if (text != null && text.text.Length > 0) output.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        // the sprite an image or a drawn sprite shows, by its name
        Sprite sprite = go.GetComponents<Image>().Select(i => i.overrideSprite).Concat(go.GetComponents<SpriteRenderer>().Where(r => r.enabled).Select(r => r.sprite)).FirstOrDefault(s => s != null);
        if (sprite != null && sprite.name.Length > 0) output.Append(" <").Append(sprite.name).Append('>');
        // a block of the battle's board: the cell it is drawn on, as `press` names cells
        Block block = go.GetComponents<Block>().FirstOrDefault();
        if (block != null && block.blockManager != null)
        {
            Vector2 cell = block.blockManager.blockEvent.GetBlockPositionOfPosition(block.transform.localPosition);
            output.Append(" @").Append(cell.x).Append(',').Append(cell.y);
        }
        if (go.GetComponents<Button>().Length > 0) output.Append(" [button]");
        output.AppendLine();
        PrintAll(go.transform.Cast<Transform>().Select(t => t.gameObject), depth + 1, output);
    }

    // Objects side by side, the second and later of one name numbered as a path names them ("#2").
    static void PrintAll(IEnumerable<GameObject> objects, int depth, StringBuilder output)
    {
        var seen = new Dictionary<string, int>();
        foreach (GameObject go in objects)
        {
            string key = go.name ?? "";
            seen[key] = seen.TryGetValue(key, out int n) ? n + 1 : 1;
            Print(go, depth, output, seen[key]);
        }
    }
}
