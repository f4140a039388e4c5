/*
 * Checks startup and the Android calls. It covers login and the main menu, switching to a lobby
 * account, volume changes, ad relife and the ad loading screen on the way back to the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsLogoLogsInAndOpensMainMenu()
    {
        StartToMain();
        Assert.True(Logged("action=login"));
        Assert.Equal(10, VDataManager.GameConfig.reborn);
        Assert.Contains("BtnArea/Rank [button]", Screen);
    }

    [Fact]
    public void LobbyAccountFromAndroidLogsInAsThatPlayer()
    {
        StartToMain();
        string id = "a" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
        // A lobby account arriving after startup brings back the logo and logs in again under the
        // new id.
        Host.Send("VJNIObject", "OnSYTATRODataRecevied", "{\"user_id\":\"" + id + "\",\"user_name\":\"Ann\"}");
        Assert.Contains("UI_Logo", Screen);
        Assert.True(RunUntil(() => Logged("action=login&id=" + id) && !Screen.Contains("UI_Logo") && Screen.Contains("StartGame")));
        // The name sent from Android reaches the server.
        Assert.Contains("\"name\":\"Ann\"", ServerTests.Post("toplist", id, "{}"));
    }

    [Fact]
    public void AndroidCallsInGame()
    {
        StartToGame();
        Host.Send("VJNIObject", "OnVoiceVolumeChange", "3,10");
        // Volume "3,10" gives a ratio of 0.3.
        Assert.True(Logged("the curr volume = 3/10 ratio=0.3"));
        VGame.Instance.Die();
        Host.Send("VJNIObject", "AdRelife", null);
        Host.Step();
        Assert.True(VGame.Instance.IsGameRunning);
    }

    [Fact]
    public void AdOnTheWayBackToMenu()
    {
        StartToGame();
        for (int round = 1; round <= 2; round++)
        {
            VGame.Instance.Die();
            Click("Return");
            Assert.True(RunUntil(() => Host.SceneName == "02_Main" && Screen.Contains("StartGame")));
            Assert.Contains("Back/content \"广告加载中...\"", Screen);
            // Each return to the menu asks Android for one more ad.
            Assert.Equal(round, Log.Count(l => l.StartsWith("[android]") && l.EndsWith("ShowInsertAD()")));
            // In round one the loading screen is still up at 4.9 seconds and gone by 5.1. In round
            // two the Android call closes it.
            if (round == 1) { Host.Run(4.9f); Assert.Contains("UI_Loading", Screen); Host.Run(0.2f); }
            else Host.Send("VJNIObject", "DisableGoogleLoading", null);
            Host.Step();
            Assert.DoesNotContain("UI_Loading", Screen);
            Click("StartGame");
            Assert.True(RunUntil(() => Host.SceneName == "03_Game" && VGame.Instance.IsGameRunning));
        }
        Assert.DoesNotContain("UI_Loading", Screen);
    }
}
