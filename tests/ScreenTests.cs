/*
 * Walks the menu and game screens by clicking through them, checking the text dump after each
 * step. It covers the help, rank, task and event panels, the quit confirmation and the result and
 * pay pad screens. It also checks the common popup's button sets, the store counter and the music
 * toggle. The music toggle's saved file and its effect on sound are checked as well.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DrareRo;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void EveryScreenOpensWhereTheGameOpensItAndCloses()
    {
        StartToMain();
        foreach (var (button, texts) in new[] {
            ("Help", new[] { "Content \"左右拖动旋转高塔" }),
            ("Rank", new[] { "MyRank \"0\"", "BestScore \"0\"" }),
            ("Task", new[] { "TargetScore \"0 / 100\"", "ScoreCount \"10\"", "NotReach \"未达成\"" }),
            ("Event", new[] { "MyRank \"未上榜\"", "MyCanGetScore \"不可领取\"", "GetAward [button disabled]" }) })
        {
            Click("BtnArea/" + button);
            // Each panel may fill in later, so this waits until every expected text appears.
            Assert.True(RunUntil(() => texts.All(Screen.Contains)), button + "\n" + Screen);
            Click("Close");
            // Close must remove the panel itself, not just hide its texts.
            Assert.DoesNotContain("UI_" + button, Screen);
        }
        Click("Quit");
        Assert.Contains("Panel/Content \"确定离开游戏吗？\"", Screen);
        Click("Btn_Cancel");
        Click("StartGame");
        Assert.True(RunUntil(() => Host.SceneName == "03_Game" && VGame.Instance.IsGameRunning));
        Assert.Contains("UI_Game(Clone)/Score \"0\"", Screen);
        // Sets the score directly before death so the game and result screens can be compared.
        VGame.Instance.NowMissionScore = 25;
        VGame.Instance.Die();
        Host.Step();
        Assert.Contains("UI_Game(Clone)/Score \"25\"", Screen);
        Assert.Contains("UI_Result(Clone)/Score \"25\"", Screen);
        Assert.Contains("UI_Result(Clone)/Relife/CostMoney \"10\"", Screen);
        Click("Relife");
        // Clicking Relife opens the pay pad with the relife cost as its total.
        Assert.Contains("Panel/Txt_Total \"10 星悦币\"", Screen);
    }

    [Fact]
    public void PayPadTakesSixDigitsAndHandsThemOn()
    {
        StartToGame();
        VGame.Instance.Die();
        Click("Relife");
        // Seven digits are entered; the pad holds six, so Txt_6 is the last shown.
        for (int i = 1; i <= 7; i++) Click("Btn_" + i);
        Assert.Contains("Panel/Txt_6", Screen);
        Click("Btn_Del");
        Assert.DoesNotContain("Panel/Txt_6", Screen);
        Assert.Contains("Panel/Txt_5", Screen);
        // With five digits, OK leaves the pad open.
        Click("Btn_OK");
        Assert.Contains("UI_Pay", Screen);
        Click("Btn_9");
        Click("Btn_OK");
        Assert.DoesNotContain("UI_Pay", Screen);
        // The six digits 1 to 5 then 9 are sent as the lowercase hex MD5 of "123459".
        string md5 = System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("123459"))).ToLower();
        Assert.True(Logged("\"password\":\"" + md5 + "\""));
        Click("Relife");
        // A reopened pad starts empty.
        Assert.DoesNotContain("Panel/Txt_1", Screen);
        Click("Btn_1");
        Click("Panel/Quit");
        Assert.DoesNotContain("UI_Pay", Screen);
        // Leaving by Quit sends nothing, so only the first, confirmed entry logs a resurrection.
        Assert.Equal(1, Log.Count(l => l.Contains("action=resurrection")));
    }

    [Fact]
    public void PopupButtonsFollowItsTypeAndQuitNeedsOk()
    {
        StartToMain();
        bool? answer = null;
        // The OK_ONLY type shows just Btn_IKnow, which reports true.
        VUI_CommonPopUp.Show("Hi", EPopupButtonType.OK_ONLY, ok => answer = ok);
        Assert.Contains("Panel/Btn_IKnow [button]", Screen);
        Assert.DoesNotContain("Btn_OK", Screen);
        Click("Btn_IKnow");
        Assert.True(answer);
        Click("Quit");
        // The quit popup has OK and Cancel; only OK sets QuitRequested.
        Assert.Contains("Panel/Btn_OK [button]", Screen);
        Assert.DoesNotContain("Btn_IKnow", Screen);
        Click("Btn_Cancel");
        Assert.DoesNotContain("UI_CommonPopUp", Screen);
        Assert.False(Host.QuitRequested);
        Click("Quit");
        Click("Btn_OK");
        Assert.DoesNotContain("UI_CommonPopUp", Screen);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void StoreCountStaysAtLeastOne()
    {
        StartToMain();
        Click("BtnArea/Store");
        Click("Add");
        Click("Add");
        Assert.Contains("BuyNum \"3\"", Screen);
        // Reduce is clicked three times from 3, yet the count stops at 1.
        for (int i = 0; i < 3; i++) Click("Reduce");
        Assert.Contains("BuyNum \"1\"", Screen);
        Click("Panel/Close");
        Assert.DoesNotContain("UI_Store", Screen);
    }

    [Fact]
    public void MusicOffIsSavedSilencesSoundsAndIsRemembered()
    {
        StartToMain();
        string file = CLocalizeData.GAME_FOLDER + "DISABLE_MUSIC.txt";
        Click("Toggle");
        Assert.Contains("Toggle [toggle off]", Screen);
        Assert.DoesNotContain("Checkmark", Screen);
        // Turning music off writes "1" to the file in the game folder.
        Assert.Equal("1", File.ReadAllText(file));
        Click("StartGame");
        Assert.True(RunUntil(() => Host.SceneName == "03_Game" && VGame.Instance.IsGameRunning));
        VGame.Instance.Die();
        // The relife call from Android resumes the game. The test then checks that no audio was
        // logged.
        Host.Send("VJNIObject", "AdRelife", null);
        Assert.True(VGame.Instance.IsGameRunning);
        Assert.False(Logged("[audio]"));
        VGame.Instance.Die();
        Click("Return");
        // The off state survives a trip through the game and back to the menu.
        Assert.True(RunUntil(() => Host.SceneName == "02_Main" && Screen.Contains("Toggle [toggle off]")));
        Click("Toggle");
        // Turning music back on writes "0".
        Assert.Equal("0", File.ReadAllText(file));
    }
}
