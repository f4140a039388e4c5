// Test base: one server stand-in for the whole run (the settings point the game at it), the scenes
// that example/ builds, and a fresh engine for every test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DrareRo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    public static GameServer Server;

    [ModuleInitializer]
    internal static void StartServer()
    {
        Server = new GameServer(0);
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.BaseUrl + "game.php");
        Environment.SetEnvironmentVariable("GAME_CONFIG_URL", Server.BaseUrl);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Host.Reset();
        Host.SceneBuilder = Program.BuildScene;
        Host.Output = line => { lock (Log) Log.Add(line); };
        Server.Charge = (id, cost) => false;
        // 静态的消息处理与账户跨越一次运行，每个测试重新开始
        ((System.Collections.IList)typeof(CMsgDispatcher).GetField("_Handlers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        CUserData.Instance.SYTATROData = new SYTATRODataInfo { user_id = "u" + Guid.NewGuid().ToString("N").Substring(0, 8), user_name = "Tester", localID = "CN" };
    }

    public void Dispose() => Host.Reset();

    protected string Screen => Host.Screen();
    protected bool Logged(string part) { lock (Log) return Log.Any(l => l.Contains(part)); }

    /// <summary>Runs frames until the condition holds, pacing them so HTTP replies arrive; false on time-out.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 10)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Host.Step();
            System.Threading.Thread.Sleep(1);
        }
        return true;
    }

    protected static void Click(string path)
    {
        Assert.True(Host.Click(path), "no button " + path);
        Host.Step();
    }

    /// <summary>From the logo to the main menu, logged in.</summary>
    protected void StartToMain()
    {
        Host.LoadSceneNow("01_Logo");
        Assert.True(RunUntil(() => Host.SceneName == "02_Main" && Screen.Contains("StartGame")), string.Join("\n", Log));
    }

    /// <summary>From the main menu into a running game.</summary>
    protected void StartToGame()
    {
        StartToMain();
        Click("StartGame");
        Assert.True(RunUntil(() => Host.SceneName == "03_Game" && VGame.Instance.IsGameRunning), string.Join("\n", Log));
    }
}
