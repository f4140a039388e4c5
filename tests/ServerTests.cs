/*
 * Checks the game's exchanges with the game server, posting to it directly as other clients would.
 * Tests seed scores or logins through Post, open a screen and compare what it shows with the
 * server's data or answers. Server.Charge decides whether a relife payment succeeds. The config
 * loader is run against three saved states of the local config file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using DrareRo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : GameTest
{
    /// <summary>
    /// One client is shared by all tests.
    /// </summary>
    static readonly HttpClient Http = new HttpClient();
    string Id => CUserData.Instance.SYTATROData.user_id;

    /// <summary>A request to the server as another client would send it.</summary>
    internal static string Post(string action, string id, string json) =>
        Http.PostAsync(Server.BaseUrl + "game.php?action=" + action + "&id=" + id, new StringContent(json)).Result.Content.ReadAsStringAsync().Result;

    [Fact]
    public void RankShowsMyRankBestScoreAndTopListWithAvatars()
    {
        // Three other users, Id+"1" to Id+"3", score just above 2000000000 (all below
        // int.MaxValue). They outrank the player's own 2000000000, putting the player 4th.
        for (int i = 1; i <= 3; i++)
        {
            Post("login", Id + i, "{\"name\":\"Top" + i + "\"}");
            Post("result", Id + i, "{\"score\":" + (2000000000 + i) + "}");
        }
        StartToMain();
        Post("result", Id, "{\"score\":2000000000}");
        Click("BtnArea/Rank");
        Assert.True(RunUntil(() => Screen.Contains("BestScore \"2000000000\"")));
        Assert.Contains("MyRank \"4\"", Screen);
        // The player's own row shows rank 4.
        Assert.Contains("/RankNum \"4\"\n", Screen);
        Assert.Contains("Name \"Top3\"", Screen);
        Assert.Contains("Score \"2000000003\"", Screen);
        // The top three show badge images rather than rank numbers.
        Assert.DoesNotContain("/RankNum \"1\"", Screen);
        var heads = GameObject.Find("Canvas").GetComponentsInChildren<Image>().Where(x => x.name == "HeadImg").Take(4).ToList();
        Assert.True(RunUntil(() => heads.All(h => h.sprite?.texture?.width == 2)));
        // By descending score the list runs Top3, Top2, Top1, so index 2 holds Id+"1"'s avatar.
        Assert.EndsWith("/avatar/" + Id + "1.png", heads[2].sprite.name);
        var badges = GameObject.Find("Canvas").GetComponentsInChildren<Image>().Where(x => x.name == "Rank123");
        Assert.Equal(new[] { "img_Rank_1", "img_Rank_2", "img_Rank_3" }, badges.Select(b => b.sprite?.name));
    }

    [Fact]
    public void TasksShowProgressGiveAwardsAndRefuseOnesNotReached()
    {
        StartToMain();
        Post("result", Id, "{\"score\":350}");
        Click("BtnArea/Task");
        // A score of 350 against a target of 300 leaves two awards open and three tasks not
        // reached.
        Assert.True(RunUntil(() => Screen.Contains("TargetScore \"350 / 300\"")));
        Assert.Equal(2, Count("GetAward [button]"));
        Assert.Equal(3, Count("NotReach \"未达成\""));
        Click("GetAward");
        // Claiming the first award shows a hint worth 20. That award then shows as taken.
        Assert.True(RunUntil(() => Screen.Contains("SYTATROScore \"20\"")));
        Assert.Equal(1, Count("GetAward [button]"));
        Assert.Equal(1, Count("HasGeted \"已领取\""));
        Click("Ok");
        Assert.DoesNotContain("UI_ScoreHint", Screen);
        // Asks directly for an award whose target is not reached. The server's refusal shows as a
        // popup, not a hint.
        VMission_GetTaskAward.Run(2, 30, null);
        Assert.True(RunUntil(() => Screen.Contains("Panel/Content \"任务未达成\"")));
        Assert.DoesNotContain("UI_ScoreHint", Screen);
    }

    [Fact]
    public void EventAwardIsTakenOnceByGetflag()
    {
        StartToMain();
        Post("result", Id, "{\"score\":5}");
        // Reads the expected rank and award from the server itself.
        var info = JsonNode.Parse(Post("queryactivity", Id, "{}"));
        Click("BtnArea/Event");
        Assert.True(RunUntil(() => Screen.Contains("GetAward [button]\n")));
        Assert.Contains("MyRank \"" + info["myrank"] + "\"", Screen);
        Assert.Contains("MyCanGetScore \"" + info["myaward"] + "\"", Screen);
        Assert.Equal("img_Rank_1", GameObject.Find("Canvas").GetComponentsInChildren<Image>().First(x => x.name == "Rank123").sprite?.name);
        Click("GetAward");
        Assert.True(RunUntil(() => Screen.Contains("SYTATROScore \"" + info["myaward"] + "\"")));
        // getflag 2 marks the award as taken.
        Assert.Equal(2, VDataManager.EventData.getflag);
        Click("Ok");
        Click("Close");
        Click("BtnArea/Event");
        // Reopening shows the button disabled with the taken sprite.
        Assert.True(RunUntil(() => Screen.Contains("GetAward [button disabled]")));
        Assert.Equal("btn_HasGetEventAward", GameObject.Find("GetAward").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ResultIsSentAtTheEnd()
    {
        StartToGame();
        VGame.Instance.NowMissionScore = 40;
        VGame.Instance.Die();
        // The toplist's last entry must become this player's score of 40.
        Assert.True(RunUntil(() => Post("toplist", Id, "{}").EndsWith("\"score\":40}]},\"error\":0,\"msg\":\"\"}")));
    }

    [Fact]
    public void RelifeIsPaidThroughThePayPad()
    {
        StartToGame();
        VGame.Instance.Die();
        foreach (bool paid in new[] { false, true })
        {
            // The foreach variable is fresh each pass, so each lambda sees its own paid value.
            // Only a charge of 10 to this player succeeds.
            Server.Charge = (id, cost) => paid && id == Id && cost == 10;
            Click("Relife");
            for (int i = 0; i < 6; i++) Click("Btn_1");
            Click("Btn_OK");
            Assert.True(RunUntil(() => Screen.Contains("Content \"星悦币不足，支付失败\"") || VGame.Instance.IsGameRunning));
            Assert.Equal(paid, VGame.Instance.IsGameRunning);
            Assert.Equal(paid, !Screen.Contains("UI_Result"));
            // A failed payment leaves the result screen and its popup, which is dismissed before
            // the next try.
            if (!paid) Click("Btn_IKnow");
        }
    }

    [Fact]
    public void GameStartsOnlyWhenTheServerAgreesAndAnotherDeviceEndsThisOne()
    {
        StartToMain();
        // A login from another device with the same id makes this client's start request fail.
        Post("login", Id, "{\"device\":\"other\"}");
        Click("StartGame");
        Assert.True(Logged("action=start&id=" + Id));
        Assert.True(RunUntil(() => Screen.Contains("Content \"你的账号在其他设备登陆!\"")));
        Assert.Equal("02_Main", Host.SceneName);
        Click("Btn_IKnow");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ConfigIsFetchedWhenMissingOrStale()
    {
        string path = CLocalizeData.GAME_FOLDER + "config.json", served = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json"));
        // Local config states: missing, stale version, and current version with JumpForce 99.
        foreach (var local in new[] { null, "{\"Version\":\"old\"}", "{\"Version\":\"" + VDataManager.ServerConfigVersion + "\",\"JumpForce\":99}" })
        {
            if (local == null) File.Delete(path); else File.WriteAllText(path, local);
            // Cleared so the loader cannot reuse a config from an earlier pass.
            VDataManager.Config = null;
            bool done = false;
            new VMission_LoadConfig().Start(() => done = true);
            Assert.True(RunUntil(() => done));
            // Only the current-version file is kept; the others are replaced by the served copy,
            // whose JumpForce is 6.
            Assert.Equal(local != null && local.Contains("99") ? local : served, File.ReadAllText(path));
            Assert.Equal(local != null && local.Contains("99") ? 99 : 6, VDataManager.Config.JumpForce);
        }
    }

    /// <summary>
    /// Counts dump lines ending with part.
    /// </summary>
    int Count(string part) => Screen.Split('\n').Count(l => l.EndsWith(part));
}
