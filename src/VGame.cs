/*
 * Runs a round as a scene singleton. StartGame resets state and stacks seven generated floors
 * under the scene root, and touch drags rotate that root. Each floor the player drops past is
 * exploded, replaced by a new one at the bottom, and scored. A linked list keeps live floors
 * ordered top to bottom, so its first entry is the next floor to clear. Cleared floors also charge
 * an energy meter that triggers the player's super jump.
 */
using UnityEngine;
using System.Collections.Generic;
using DrareRo;
using DG.Tweening;
public class VGame : CSingletonMono<VGame>
{
    private Transform _SceneRoot;
    private Transform _Pillar;
    private LinkedList<VFloor> _Floors;
    private int _MaxLevel = 0;
    public int NowMissionScore
    {
        get { return _NowMissionScore; }
        // Every score change is pushed to the game UI.
        set { _NowMissionScore = value;
            CUIBase<VUI_Game>.UIInstance.UpdateScore(_NowMissionScore);
        }
    }
    public int NowAddScore { get { return _NowAddScore; } }

    public void ResetAddScore()
    {
        _NowAddScore = 5;
    }
    public bool NeedInsertAD { get; set; }
    private void Init()
    {
        if (_SceneRoot == null)
        {
            _SceneRoot = GameObject.Find("SceneNode").transform;
            _Pillar = _SceneRoot.GetChild(0);
        }
        _Floors = new LinkedList<VFloor>();
        _MaxLevel = 0;
        _NowAddScore = 5;
        _NowMissionScore = 0;
  

        // Removing the handler first keeps repeated StartGame calls from stacking duplicate
        // handlers.
        CSingletonMono<CTouchManager>.Instance.OnTouching -= Instance_OnTouching;
        CSingletonMono<CTouchManager>.Instance.OnTouching += Instance_OnTouching;
    }

    private void Instance_OnTouching(CTouchData touchData)
    {
        if (IsGameRunning)
        {
            _SceneRoot.Rotate(Vector3.up, -CTouchManager.DetlaHorizontal);
        }
    }


    public Transform Pillar
    {
        get { return _Pillar; }
    }

    public void StartGame()
    {
        Init();
        IsGameRunning = true;
        CreateBornFloor();
    }

    public void Relife()
    {
        IsGameRunning = true;
        VFloor[] Floors = new VFloor[_Floors.Count];
        _Floors.CopyTo(Floors, 0);
        for (int i = 0; i < Floors.Length; i++)
        {
            // Floors above the player are exploded from the front until one at or below the player
            // is reached; at least one such floor must remain.
            if (Floors[i].transform.position.y > VPlayer.Instance.transform.position.y)
            {
                Floors[i].BoomIt(true);
                _Floors.RemoveFirst();
            }
            else
            {
                break;
            }
        }

        // The floor under the player is replaced by a level-1 floor at the same height, which also
        // resets VFloorMaker's last gap to the configured first gap.
        VFloor vf = _Floors.First.Value;
        vf.BoomIt(true);
        _Floors.RemoveFirst();
        VFloor newFloor = VFloorMaker.CreateFloor(1);
        newFloor.transform.SetPosY(vf.transform.position.y);
        newFloor.transform.SetParent(_SceneRoot);
        _Floors.AddFirst(newFloor);
       
    }

    public void Die()
    {
        IsGameRunning = false;
        EndGame();
    }
    public void EndGame()
    {
        IsGameRunning = false;
        VMission_EndGame.Run(NowMissionScore);
        CUIBase<VUI_Result>.CreateUI();
       
    }

    public void CreateBornFloor()
    {
        for (int i = 0; i < 7; i++)
        {
            CreateAnFloor();
        }
    }

    public void CreateAnFloor()
    {
        _MaxLevel++;
        VFloor vf = VFloorMaker.CreateFloor(_MaxLevel);
        // Each level sits LevelOffset lower; for example, with LevelOffset 3, level 1 is at y 2
        // and level 7 at y -16.
        vf.transform.SetPosY(-_MaxLevel * VDataManager.Config.LevelOffset + 5.0f);
        vf.transform.SetParent(_SceneRoot);
        _Floors.AddLast(vf);
    }
    private int _NowMissionScore = 0;
    private int _NowAddScore = 5;
    public void CheckFloorBoom(Vector3 PlayerPos)
    {

        // A floor exactly level with the player counts as passed.
        if (_Floors.First.Value.transform.position.y >= PlayerPos.y)
        {
            BoomFloor(true, true);
        }
    }

    public void BoomFloor(bool fade,bool boom)
    {
        _Floors.First.Value.BoomIt(fade,boom);
        _Floors.RemoveFirst();
        CreateAnFloor();

        if (CMath.CanRatioBingo(50))
        {
            VUI_AddScore.ShowRandPos(("+" + _NowAddScore), Vector2.up * 200 + Vector2.right * 150);
        }
        else
        {
            VUI_AddScore.ShowRandPos(("+" + _NowAddScore), Vector2.up * 200 + Vector2.left * 150);
        }

        // Rewards grow by 5 per floor (5, 10, 15…) until ResetAddScore.
        NowMissionScore += _NowAddScore;
        _NowAddScore += 5;

        //超级跳大招

        if (!CSingletonMono<VGame>.Instance.InSuperJump)
        {
            // Energy builds only outside a super jump; 40 floors fill it, which triggers the jump
            // and restarts the count at 0.
            _Energy++;
            if (_Energy > _MaxEnergy)
            {
                _Energy = _MaxEnergy;
            }

            float per = (float)_Energy / _MaxEnergy;
            CUIBase<VUI_Game>.UIInstance.UpdateEnergy(per);
            if (per >= 1.0f)
            {
                VPlayer.Instance.SetSuperJump(true);
                _Energy = 0;
            }
        }
       
    }
    public bool InSuperJump = false;
    public bool IsGameRunning = false;
    private int _Energy = 0;
    private int _MaxEnergy = 40;
}
