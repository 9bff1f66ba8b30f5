// Stand-in for the game's PHP server: on 127.0.0.1 only, each POST to /<Controller>/<action>/ is answered with
// DATA_DIR/<Controller>/<action>.json (404 when there is none), each GET of a file under DATA_DIR with that file,
// each POST of the older binary protocol (/?commandID=N) with the file DATA_DIR/N, and each request's form fields are logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string dataDir;

    // Each request as it came: the action's path and its form fields.
    public readonly List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public GameServer(int port, string dataDir)
    {
        this.dataDir = dataDir;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        string dir = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
        var server = new GameServer(port, dir);
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ answering from " + dir);
        Task.Delay(-1).Wait();
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Stop();
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.Trim('/');
        // the older binary protocol posts to the address with ?commandID=N (its field "post" is binary): logged as N
        string command = context.Request.QueryString["commandID"];
        path = command ?? path;
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        var fields = new Dictionary<string, string>();
        foreach (string pair in command != null ? new string[0] : body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            fields[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        lock (Requests)
        {
            Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, fields));
        }
        var log = new StringBuilder(context.Request.HttpMethod + " /" + path + "/");
        foreach (KeyValuePair<string, string> f in fields)
        {
            log.Append(' ').Append(f.Key).Append('=').Append(f.Value);
        }
        Console.WriteLine(log);

        string[] parts = path.Split('/');
        string file = parts.Length == 2 ? Path.Combine(dataDir, parts[0], parts[1] + ".json") : null;
        string download = Path.Combine(dataDir, path);
        byte[] answer;
        if (context.Request.HttpMethod == "POST" && file != null && File.Exists(file))
        {
            answer = File.ReadAllBytes(file);
            context.Response.ContentType = "application/json; charset=utf-8";
        }
        else if ((context.Request.HttpMethod == "GET" || command != null) && File.Exists(download))
        {
            // a file the game downloads (the asset list the login answer names), or the binary answer DATA_DIR/N to command N
            answer = File.ReadAllBytes(download);
        }
        else
        {
            context.Response.StatusCode = 404;
            answer = Encoding.UTF8.GetBytes("no answer for /" + path + "/");
        }
        context.Response.OutputStream.Write(answer, 0, answer.Length);
        context.Response.Close();
    }
}
