// Stand-in for the game's HTTP server (the PHP endpoint, config.json and avatar pictures): in-memory players on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    const int RebornCost = 10;
    static readonly int[][] TaskTable = { new[] { 100, 10 }, new[] { 300, 20 }, new[] { 600, 30 }, new[] { 1000, 50 }, new[] { 2000, 100 } };
    static readonly int[] EventAwards = { 100, 50, 30 };
    static readonly string[] Actions = { "login", "start", "result", "resurrection", "toplist", "querytask", "taskaward", "queryactivity", "activityaward" };
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAADklEQVR42mNoAAMGCAUAKg4GAQj2DKEAAAAASUVORK5CYII=");
    static readonly JsonSerializerOptions Opt = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    class Player { public string Id, Name, ShopId, ShopName, HeadUrl, Device; public int? Best; public bool[] Taken = new bool[TaskTable.Length]; public bool EventTaken; }

    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly HttpListener listener = new HttpListener();
    public Func<string, int, bool> Charge = (id, cost) => false;
    public string BaseUrl { get; }

    public GameServer(int port)
    {
        if (port == 0) { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); }
        BaseUrl = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(BaseUrl);
    }

    public void Start()
    {
        listener.Start();
        new Thread(() => { try { while (true) { var c = listener.GetContext(); Task.Run(() => Handle(c)); } } catch (Exception) { } }) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Stop();

    void Handle(HttpListenerContext c)
    {
        string path = c.Request.Url.AbsolutePath, action = c.Request.QueryString["action"], id = c.Request.QueryString["id"] ?? "";
        string type = "application/json; charset=utf-8", file = Path.Combine(AppContext.BaseDirectory, "config.json");
        int status = 200;
        byte[] body = new byte[0];
        Console.WriteLine(action != null ? action + " " + id : c.Request.HttpMethod + " " + path);
        try
        {
            if (path.EndsWith("/config.json")) { if (File.Exists(file)) body = File.ReadAllBytes(file); else status = 404; }
            else if (path.StartsWith("/avatar/")) { body = Png; type = "image/png"; }
            else
            {
                object r;
                if (action == null) { status = 404; r = Err(1, "未知请求"); }
                else
                {
                    string text = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var req = (text.Trim().Length > 0 ? JsonNode.Parse(text) : null) as JsonObject ?? new JsonObject();
                    lock (players) r = Answer(action, id, req, ref status);
                }
                body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(r, Opt));
            }
        }
        catch (Exception e) { status = 400; body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Err(1, e.Message), Opt)); }
        c.Response.StatusCode = status;
        c.Response.ContentType = type;
        c.Response.ContentLength64 = body.Length;
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    object Answer(string action, string id, JsonObject req, ref int status)
    {
        if (Array.IndexOf(Actions, action) < 0) { status = 404; return Err(1, "未知请求: " + action); }
        players.TryGetValue(id, out Player p);
        if (action == "login")
        {
            if (p == null) players[id] = p = new Player { Id = id };
            p.Name = Str(req, "name"); p.ShopId = Str(req, "shopid"); p.ShopName = Str(req, "shopname"); p.HeadUrl = Str(req, "headurl"); p.Device = Str(req, "device");
            return new { config = new { reborn = RebornCost }, error = 0, msg = "" };
        }
        if (p == null) return Err(1, "玩家未登录");
        string dev = Str(req, "device");
        if (!string.IsNullOrEmpty(dev) && dev != p.Device) return Err(999, "你的账号在其他设备登陆!");
        var top = players.Values.Where(q => q.Best != null).OrderByDescending(q => q.Best).ToList();
        int my = top.IndexOf(p) + 1, flag = p.Best == null ? 0 : p.EventTaken ? 2 : 1;
        switch (action)
        {
            case "result":
                int s = (int?)req["score"] ?? 0;
                if (p.Best == null || s > p.Best) p.Best = s;
                return Err(0, "");
            case "resurrection":
                return Charge(id, RebornCost) ? new { cost = RebornCost, error = 0, msg = "" } : Err(1, "星悦币不足，支付失败");
            case "toplist":
                return new { data = new { top = top.Select((q, i) => new { rank = i + 1, name = q.Name, headurl = Head(q), score = q.Best.Value }).ToArray(),
                    my = new[] { new { rank = my, name = p.Name, headurl = Head(p), score = p.Best ?? 0 } } }, error = 0, msg = "" };
            case "querytask":
                return new { config = TaskTable.Select(t => new { score = t[0], award = t[1] }).ToArray(), taskscore = p.Best ?? 0,
                    taskflag = string.Concat(p.Taken.Select(b => b ? '1' : '0')), error = 0, msg = "" };
            case "taskaward":
                int k = (int?)req["taskid"] ?? -1;
                if (k < 0 || k >= TaskTable.Length) return Err(1, "任务不存在");
                if ((p.Best ?? 0) < TaskTable[k][0]) return Err(1, "任务未达成");
                if (p.Taken[k]) return Err(1, "奖励已领取");
                p.Taken[k] = true;
                return new { award = TaskTable[k][1], error = 0, msg = "" };
            case "queryactivity":
                return new { getflag = flag, top = top.Select((q, i) => new { name = q.Name, headurl = Head(q), rank = i + 1, award = Award(i + 1) }).ToArray(),
                    myrank = my, myaward = my == 0 ? 0 : Award(my), error = 0, msg = "" };
            case "activityaward":
                if (flag != 1) return Err(1, flag == 0 ? "没有成绩，不能领取" : "奖励已领取");
                p.EventTaken = true;
                return new { award = Award(my), error = 0, msg = "" };
        }
        return Err(0, "");
    }

    static object Err(int error, string msg) => new { error, msg };
    static int Award(int rank) => rank <= EventAwards.Length ? EventAwards[rank - 1] : 10;
    static string Str(JsonObject o, string key) => o[key] is JsonValue v && v.TryGetValue(out string s) ? s : null;
    string Head(Player q) => string.IsNullOrEmpty(q.HeadUrl) ? BaseUrl + "avatar/" + Uri.EscapeDataString(q.Id) + ".png" : q.HeadUrl;

    static void Main(string[] args)
    {
        var server = new GameServer(int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8077"));
        server.Start();
        Console.WriteLine(server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }
}
