// The game as the player program runs it: the server stand-in on loopback, a fresh save folder, and the start-up
// scene; a test logs in once and then drives the game through the player's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using WelroTro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameFixture : IDisposable
{
    public readonly GamePlayer Player;
    public readonly GameServer Server;
    public readonly string DataDir;

    public GameFixture() : this(false, null)
    {
    }

    // device: the player's device mode (the platform SDK answers through the Java bridge); prepare: changes the copied
    // server answers before the login (another player's data)
    protected GameFixture(bool device, Action<string> prepare)
    {
        string root = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
        Resources.SourceRoot = root;
        // The server's answers are copied so that a test may change one.
        DataDir = Path.Combine(Path.GetTempPath(), "lines-tests-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(root, "stubs", "GameServer", "data"), Path.Combine(DataDir, "server"));
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // the login answer names the stand-in's default port for the asset list
        string login = Path.Combine(DataDir, "server", "LoginGame", "login.json");
        File.WriteAllText(login, File.ReadAllText(login).Replace("127.0.0.1:8080", "127.0.0.1:" + port));
        prepare?.Invoke(Path.Combine(DataDir, "server"));
        Server = new GameServer(port, Path.Combine(DataDir, "server"));
        Server.Start();
        Player = new GamePlayer("http://127.0.0.1:" + port + "/", Path.Combine(DataDir, "save"), device);
        Player.Do("frames 5");
        Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MapScene" && Frames.frameCount > 0, 900));
        Player.Do("frames 10");
    }

    static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "")
    {
        return path;
    }

    static void Copy(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
    }

    // Frames until the condition holds (the server's answers take real time to come back).
    public bool RunUntil(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames && !done(); i++) GamePlayer.RunFrames(1);
        return done();
    }

    // The map as its button shows it, and a tap on a level or star box: the level's story (the first time) is tapped through.
    public void Tap(string target)
    {
        Player.Do("click Canvas/MainMap/MapButton");
        Player.Do("frames 30");
        Player.Do("press MainMap_0/" + target);
        Player.Do("release");
        Player.Do("frames 10");
        for (int i = 0; i < 10 && Screen().Contains("StoryBoardPrefab(Clone)"); i++) Player.Do("click StoryBoardPrefab(Clone)");
        Player.Do("frames 60");
    }

    // Level n as a user starts it: a tap on the map, the entry dialog's start; the board after its start animation.
    public BattleLogic EnterLevel(int level)
    {
        Tap("Levels/" + level);
        return StartLevel("Canvas/MainMap/bigmapmain/CheckpointDialogCanvas/NewCheckpointDialogPrefabs2(Clone)/_StartButton");
    }

    // A level's start by its button, until the board takes lines after its start animation.
    public BattleLogic StartLevel(string button, int frames = 600)
    {
        Player.Do("click " + button);
        Assert.True(RunUntil(() => BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().PlayerEventEnable, frames));
        Player.Do("frames 150");
        return BlockManager.GetBlockManager().battleLogic;
    }

    // A line drawn over the battle board's cells and let go; the board settles.
    public void Draw(params (int x, int y)[] cells)
    {
        Link(cells);
        BattleLogic logic = BlockManager.GetBlockManager().battleLogic;
        RunUntil(() => logic.blockManager.PlayerEventEnable || logic.losterstart.gameObject.activeSelf || logic.targetComplete, 1500);
    }

    // A line drawn over the battle board's cells and let go.
    public void Link(params (int x, int y)[] cells)
    {
        const string board = "BattleScene(Clone)/DownScene/blockManager/blockEvent ";
        Player.Do("press " + board + cells[0].x + " " + cells[0].y);
        foreach (var c in cells.Skip(1)) Player.Do("drag " + board + c.x + " " + c.y);
        Player.Do("release");
    }

    // Each block of the battle's board ("blockPrefabs(Clone) @x,y": its cell) and the colour its sprite shows ("showSprite <Red>"),
    // as `tree` shows the board; a block under an attachment (mucus) takes no line.
    public Dictionary<(int x, int y), string> Board()
    {
        var board = new Dictionary<(int x, int y), string>();
        (int x, int y) cell = (-1, -1);
        string tree = Screen();
        foreach (string line in tree.Substring(tree.IndexOf("blocksParent")).Split('\n'))
        {
            Match block = Regex.Match(line, @"^ *blockPrefabs\(Clone\)\S* @(\d+),(\d+)"), sprite = Regex.Match(line, @"^ *showSprite <(\w+)>");
            if (block.Success) cell = (int.Parse(block.Groups[1].Value), int.Parse(block.Groups[2].Value));
            if (sprite.Success) board[cell] = sprite.Groups[1].Value;
            if (line.Contains("blockAttachmentPrefabs")) board[cell] = "";
        }
        return board;
    }

    // The longest line, up to that many cells, of the first of these colours that the board holds a line of three of; else null.
    public (int x, int y)[] Line(int length, params string[] colours)
    {
        Dictionary<(int x, int y), string> board = Board();
        foreach (string colour in colours)
        {
            (int x, int y)[] line = board.Keys.Where(c => board[c] == colour).Select(c => Extend(board, new[] { c }, length)).OrderByDescending(l => l.Length).FirstOrDefault();
            if (line != null && line.Length >= 3) return line;
        }
        return null;
    }

    // The longest line, up to that many cells, that goes on from these over neighbouring cells of their colour.
    static (int x, int y)[] Extend(Dictionary<(int x, int y), string> board, (int x, int y)[] line, int length)
    {
        (int x, int y) last = line[line.Length - 1];
        if (line.Length == length) return line;
        return board.Keys.Where(c => board[c] == board[last] && !line.Contains(c) && Math.Abs(c.x - last.x) <= 1 && Math.Abs(c.y - last.y) <= 1)
            .Select(c => Extend(board, line.Append(c).ToArray(), length)).OrderByDescending(l => l.Length).FirstOrDefault() ?? line;
    }

    // Logs out (the settings' account tab) and in again, the sync answering with these changes (from, to, ...); none: as it was.
    public void LogInAgain(params string[] changes)
    {
        string sync = File.ReadAllText(Path.Combine(DataDir, "server", "SynchroDataAction/index.json"));
        Player.Do("click Canvas/MainMap/GoToSetting");
        Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/TopBtns/UserBtn");
        Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/ObjUser/BtnQuit");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Loading" && GameObject.Find("StartButton") != null));
        // what was asked before takes its answer first, which a late sync would otherwise undo
        Assert.True(Answered());
        // the last energy point came just now
        string answer = sync.Replace("2026-12-10 08:00:00", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        for (int i = 0; i + 1 < changes.Length; i += 2) answer = answer.Replace(changes[i], changes[i + 1]);
        Answer("SynchroDataAction/index", answer);
        Player.Do("frames 5");
        Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MapScene" && GameObject.Find("Canvas/MainMap/MapButton") != null, 900));
        Restore("SynchroDataAction/index");
        Player.Do("frames 30");
    }

    // Sets the server's answer to one action (a test's own change of the example data).
    public void Answer(string action, string json)
    {
        string file = Path.Combine(DataDir, "server", action + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json);
    }

    public void Restore(string action)
    {
        string source = Path.Combine(Resources.SourceRoot, "stubs", "GameServer", "data", action + ".json");
        string file = Path.Combine(DataDir, "server", action + ".json");
        if (File.Exists(source)) File.Copy(source, file, true);
        else File.Delete(file);
    }

    public List<Dictionary<string, string>> Sent(string action)
    {
        lock (Server.Requests)
        {
            return Server.Requests.Where(r => r.Key == action).Select(r => r.Value).ToList();
        }
    }

    // Frames until the game has taken the server's answers (the game's WelrotroHttp keeps a request until it hands its answer
    // on): with an action, until the server has been asked for it that many times in all and no request for it waits; without,
    // until no request waits.
    public bool Answered(string action = null, int asked = 0)
    {
        FieldInfo list = typeof(WelrotroHttp).GetField("m_HttpRequestList", BindingFlags.NonPublic | BindingFlags.Instance);
        return RunUntil(() =>
        {
            var waiting = (ArrayList)list.GetValue(WelrotroHttp.instance()) ?? new ArrayList();
            return (action == null || Sent(action).Count >= asked)
                && !waiting.Cast<WelrotroHttpRequest>().Any(r => action == null || r.m_requestURL.Contains("/" + action + "/"));
        });
    }

    // The texts the screen shows under an object path (its line and those under it; "" when it isn't there), or everywhere.
    public string Screen(string path = null)
    {
        string tree = Player.Do("tree");
        if (path == null) return tree;
        var names = new List<string>();
        var shown = new System.Text.StringBuilder();
        int depth = -1;
        foreach (string line in tree.Split('\n'))
        {
            string name = line.TrimStart(' ');
            int level = (line.Length - name.Length) / 2;
            if (depth >= 0 && level <= depth) break;
            if (depth >= 0)
            {
                shown.AppendLine(line);
                continue;
            }
            names.RemoveRange(level, names.Count - level);
            names.Add(Regex.Replace(name, @" (\(inactive\)|[""<@\[]).*$", ""));
            if (string.Join("/", names) == path)
            {
                depth = level;
                shown.AppendLine(line);
            }
        }
        return shown.ToString();
    }

    public void Dispose()
    {
        Server.Stop();
    }
}

public sealed class DeviceFixture : GameFixture
{
    public DeviceFixture() : base(true, null)
    {
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
