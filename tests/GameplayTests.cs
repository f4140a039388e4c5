/*
 * Plays the game through its singletons and checks what it does: falling through gaps, bouncing,
 * dying on biscuits, super jumps, relife and the floor maker's gap and moving-biscuit rules. Each
 * test starts the game, then drives it with tower drags, direct calls on VGame and VPlayer, or
 * frame steps. It reads results from the ball's transform, the scene's floor children, the text
 * dump in Screen and the log.
 */
using System.Linq;
using DrareRo;
using UnityEngine;
using Xunit;

// The ball sits at tower angle 0 (world +z) over floor 1 (y = 2, gap [140,180]); dragging DX turns the tower by -DX degrees.
public class GameplayTests : GameTest
{
    static Transform Ball => VPlayer.Instance.transform;
    /// <summary>
    /// Children of SceneNode, skipping its first child; each remaining child is a floor.
    /// </summary>
    static Transform[] Floors => GameObject.Find("SceneNode").transform.Cast<Transform>().Skip(1).ToArray();
    /// <summary>
    /// Takes the first `Game(Clone)/Score "n"` entry in the dump. The pattern is not anchored, so
    /// "UI_Game(Clone)/Score" also matches. int.Parse throws if no score is shown.
    /// </summary>
    int Score => int.Parse(System.Text.RegularExpressions.Regex.Match(Screen, "Game\\(Clone\\)/Score \"(\\d+)").Groups[1].Value);

    /// <summary>Puts a biscuit covering tower angles [pos-30, pos] on the floor and runs until the ball dies.</summary>
    void DieOnBiscuit(string floor, float pos)
    {
        var coca = CResourcesManager.CreatePrefab("Resources/Prefab/Coca_30").transform;
        coca.SetParent(GameObject.Find(floor).transform, false);
        // The yaw places the biscuit at tower angle pos. For pos 175 it covers [145,175].
        coca.localEulerAngles = new Vector3(-90, pos, 0);
        Assert.True(RunUntil(() => !VGame.Instance.IsGameRunning, 5));
    }

    /// <summary>Runs until the ball has bounced off the floor at y; false if it fell through or never bounced.</summary>
    bool BouncesOn(float y)
    {
        // fall starts at 0, so a rise on the very first step never counts as a bounce.
        float last = Ball.position.y, fall = 0;
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            float move = Ball.position.y - last;
            // A bounce is a downward step followed by an upward one; last is then the lowest
            // point. That point must lie within 0.4 above the floor, with the ball still exactly
            // at x 0, z 2.
            if (fall < 0 && move > 0) return last > y && last < y + 0.4f && Ball.position.x == 0 && Ball.position.z == 2;
            fall = move;
            last = Ball.position.y;
        }
        return false;
    }

    [Fact]
    public void TurningTheGapUnderTheBallDropsItThroughAndScores()
    {
        StartToGame();
        // Turns the gap from [140,180] to [-20,20], which covers the ball's angle 0, so the ball
        // drops to floor 2.
        Program.Drag(160);
        Assert.True(RunUntil(() => Screen.Contains("UI_AddScore(Clone)/Content \"+5\""), 3), Screen);
        Assert.True(Score >= 5, Screen);
    }

    [Fact]
    public void BallBouncesOnTheFloorAndOnBothEdgesOfItsGap()
    {
        StartToGame();
        Assert.True(BouncesOn(2));
        // A bounce plays the Jump sound.
        Assert.True(Logged("[audio] Jump"));
        Assert.True(BouncesOn(2));
        // the gap turned to [5,45], then to [-45,-5]: the ball's centre stays over the piece
        Program.Drag(135);
        Assert.True(BouncesOn(2));
        Program.Drag(50);
        Assert.True(BouncesOn(2));
        // No floor was passed, so the score stays 0.
        Assert.Equal(0, Score);
    }

    [Fact]
    public void LandingOnABiscuitKillsTheBallAndShowsTheResult()
    {
        StartToGame();
        // After the -160 turn, angle 160 of floor 2 lies under the ball. That angle falls inside
        // the biscuit's [145,175].
        Program.Drag(160);
        DieOnBiscuit("Floor_2", 175);
        Assert.True(Logged("[audio] Dead"));
        Assert.True(RunUntil(() => Screen.Contains("UI_Result(Clone)/Relife/CostMoney \"10\""), 2), Screen);
        // Passing one floor is worth 5.
        Assert.Contains("UI_Result(Clone)/Score \"5\"", Screen);
        float y = Ball.position.y;
        Host.Run(1);
        // After death the ball stays frozen for at least a second.
        Assert.Equal(y, Ball.position.y);
        Assert.True(RunUntil(() => Logged("action=result"), 5));
    }

    [Fact]
    public void FullEnergyBarStartsASuperJumpThatSmashesFloorsUntilSlashTimeEnds()
    {
        StartToGame();
        // Sets the private energy to 39 by reflection before calling BoomFloor.
        typeof(VGame).GetField("_Energy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(VGame.Instance, 39);
        VGame.Instance.BoomFloor(true, true);
        Assert.True(VGame.Instance.InSuperJump && Logged("[audio] SuperJump"));
        // During the super jump each floor's mesh collider is off and its box collider on.
        Assert.All(Floors, f => Assert.True(!f.GetComponentInChildren<MeshCollider>().enabled && f.GetComponentInChildren<BoxCollider>().enabled));
        var second = GameObject.Find("Floor_2");
        Host.Run(0.5f);
        // Unity's == treats a destroyed object as null, so either a destroyed or a detached floor
        // passes.
        Assert.True(second == null || second.transform.parent == null, "floor 2 not broken");
        // The ball smashed through rather than bouncing: it is below -3, has scored more than 5
        // and made no Jump sound.
        Assert.True(Ball.position.y < -3 && Score > 5 && !Logged("[audio] Jump"));
        Assert.True(RunUntil(() => !VGame.Instance.InSuperJump, 2));
        // Once the super jump ends, the colliders are swapped back.
        Assert.All(Floors, f => Assert.True(f.GetComponentInChildren<MeshCollider>().enabled && !f.GetComponentInChildren<BoxCollider>().enabled));
    }

    [Fact]
    public void RelifeReplacesTheDeadlyFloorWithAFirstFloorAndTheBallLandsOnIt()
    {
        StartToGame();
        Program.Drag(160);
        DieOnBiscuit("Floor_2", 175);
        // Waits a second before relife.
        Host.Run(1); // the player reads the result screen
        VPlayer.Instance.Relife();
        Host.Step();
        Assert.DoesNotContain("UI_Result", Screen);
        Assert.True(VGame.Instance.IsGameRunning && Logged("[audio] Relife"));
        // Relife rebuilds the floors below the ball; the top one is a new Floor_1 at y -1.
        Assert.All(Floors, f => Assert.True(f.position.y < Ball.position.y));
        var top = Floors.OrderBy(f => -f.position.y).First();
        Assert.True(top.name == "Floor_1" && top.position.y == -1, top.name);
        Assert.True(BouncesOn(-1));
        Assert.True(VGame.Instance.IsGameRunning);
    }

    [Fact]
    public void SameGapFloorCoversTheGapAboveAndMovingBiscuitSwingsByItsDistance()
    {
        VDataManager.Config = CJsonLoader.LoadJsonFromResources<JSON_Config>("Config/config");
        for (int i = 0; i < 20; i++)
        {
            VGapInfo last = VFloorMaker.GetGapByLevel(2);
            VGapInfo gap = VFloorMaker.GetGapByLevel(3); // after a new gap, level 3 always takes the same-gap branch
            // The level 3 gap must contain the level 2 gap: it ends no earlier and starts no
            // later.
            Assert.True(gap.Pos >= last.Pos && gap.Pos - gap.PreAngle <= last.Pos - last.PreAngle, last + " " + gap);
        }
        var coca = VFloorMaker.CreateCoca(new VCocaInfo(100, 30, true, -30, ECocaType.LOW), new GameObject("Floor_16").transform).transform;
        // localEulerAngles.y stays within [0,360), so these starting values are overwritten by the
        // first reading.
        float min = 360, max = 0;
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            min = System.Math.Min(min, coca.localEulerAngles.y);
            max = System.Math.Max(max, coca.localEulerAngles.y);
        }
        // The biscuit built at 100 with distance -30 must swing between 70 and 100, within 1
        // degree.
        Assert.True(System.Math.Abs(min - 70) < 1 && System.Math.Abs(max - 100) < 1, min + " " + max);
    }
}
