/*
 * Builds each level procedurally. CreateFloor picks a main gap and may add one or two more gaps.
 * It turns the arcs between consecutive gaps into floor pieces, may add obstacles, and
 * instantiates prefabs under a new root that carries VFloor. Random angles come in steps of 10
 * degrees. Static state (_LastGap, _SameGapCount, _FRand) carries over between calls, so level 1
 * or 2 must be built before any higher level.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DrareRo;

public class VFloorInfo
{
    /// <summary>
    /// Pos is the angle where the arc ends and PreAngle is its width going back, as
    /// GetFloorInfoByTwoGapInfo derives them; the width also selects the Floor_ prefab.
    /// </summary>
    public int Pos;
    public int PreAngle;

    public VFloorInfo(int pos, int angle)
    {
        this.Pos = pos;
        this.PreAngle = angle;
    }
    public override string ToString()
    {
        return "[Floor] pos:" + Pos + " angle:" + PreAngle;
    }
}

public class VGapInfo
{
    /// <summary>
    /// Gaps use the same convention: a gap spans from Pos - PreAngle up to Pos.
    /// </summary>
    public int Pos;
    public int PreAngle;

    public VGapInfo(int pos, int angle)
    {
        this.Pos = pos;
        this.PreAngle = angle;
    }
    public override string ToString()
    {
        return "[Gap] pos:" + Pos + " angle:" + PreAngle;
    }
}

public class VCocaInfo
{
    public int Pos;
    public int PreAngle;

    public bool CanMove;
    public int MoveDis;
    public ECocaType CocaType;

    public VCocaInfo(int pos, int angle,bool canmove, int movedis, ECocaType cocaType)
    {
        this.Pos = pos;
        this.PreAngle = angle;
        this.CanMove = canmove;
        this.MoveDis = movedis;
        this.CocaType = cocaType;
    }

    public override string ToString()
    {
       return "[Coca] pos:" + Pos + " angle:" + PreAngle + " move:" + CanMove + " movedis:" + MoveDis + " cocatype:" + CocaType;
    }
}

public static class VFloorMaker
{
    /// <summary>
    /// Counts the consecutive levels that reused and widened the previous gap; each repeat lowers
    /// the odds of another.
    /// </summary>
    private static int _SameGapCount = 0;
    private static CFakeRand _FRand;
    //************************创建一整层*****************//
    public static VFloor CreateFloor(int index)
    {
        VGapInfo gi = GetGapByLevel(index);
        VGapInfo[] gis = MakeGapsByOneGap(index, gi); 
        VFloorInfo[] fis = MakeFloorsByGaps(index, gis);
        VCocaInfo[] cis = MakeCoca(index, fis);
        return MakeFloorByInfos(index, fis,cis);
    }

    public static VGapInfo GetGapByLevel(int index)
    {
        VGapInfo vcs = null;
        JSON_Config config = VDataManager.Config;
        switch (index)
        {
            case 1:
                vcs = new VGapInfo(config.FirstGap.Pos, config.FirstGap.PreAngle);
                break;
            case 2:
                vcs = new VGapInfo(RandAngleIn360(), RandAngleInRange(config.RandGapSize.Min, config.RandGapSize.Max));
                _SameGapCount = 0;
                break;
            default:
                // Widens the previous gap: the new size lies in [last size, last size +
                // SameGapSizeAddRandMax), clamped to RandGapSize, and the end moves by less than
                // the growth. For example, a last gap with Pos 120 and size 40, and an add max of
                // 20, gives a size of 40 or 50; at 50, Up is 10 and Pos =
                // RandAngleInRange(120,130) = 120.
                if (CanMakeSameGapFloor(index))
                {
                    int Pre = RandAngleInRange(_LastGap.PreAngle, _LastGap.PreAngle + config.SameGapSizeAddRandMax);
                    Pre = CMath.Clamp(Pre,config.RandGapSize.Min,config.RandGapSize.Max);

                    int Up = Pre - _LastGap.PreAngle;
                    int Pos = RandAngleInRange(_LastGap.Pos,_LastGap.Pos + Up);

                    vcs = new VGapInfo(Pos,Pre);

                    _SameGapCount++;
                }
                else
                {
                    vcs = new VGapInfo(RandAngleIn360(), RandAngleInRange(config.RandGapSize.Min, config.RandGapSize.Max));
                    _SameGapCount = 0;
                }

                
                break;
        }

        _LastGap = vcs;
        return vcs;

    }


    private static bool CanMakeSameGapFloor(int Level)
    {
        float ratio = 1.2f;
        // This is 100 with no streak, drops by 10 for each repeated level, and reaches 0 after
        // ten.
        int SameRatio = CMath.Clamp((10 - _SameGapCount), 0, 10) * 10;
        // The level factor is 1 while sin(Level/10) is non-negative and drops toward 0.1
        // otherwise. For example, level 45 with a streak of 3 gives 70 × 0.1 × 1.2 = 8, while
        // level 20 with no streak gives 120, which is clamped to 100.
        float ratioOfIndex = CMath.Clamp((float)(Math.Sin(Level / 10d) + 1d), 0.1f, 1f);
        int finalRatio = CMath.Clamp((int)(SameRatio * ratioOfIndex * ratio), 0, 100);
        return CMath.CanRatioBingo(finalRatio);
    }
    private static VGapInfo _LastGap = null;

    public static VGapInfo[] MakeGapsByOneGap(int index, VGapInfo vc)
    {
        List<VGapInfo> list = new List<VGapInfo>();
        list.Add(vc);
        JSON_Config config = VDataManager.Config;
        // The thresholds are cumulative: below Type_1U gives one gap, below Type_1U + Type_2C
        // gives two, and anything higher gives three. Levels 1 and 2 always keep a single gap.
        int Ratio = CMath.Rand(100);

        if (Ratio < config.Ratio.Type_1U || index < 3)
        {
            //do nothing
        }
        else if (Ratio < config.Ratio.Type_1U + config.Ratio.Type_2C)
        {
            int Offset = CMath.MakeAngleNormalize(RandAngleInRange(config.Offset.Type_2C.OffsetMin, config.Offset.Type_2C.OffsetMax) + vc.Pos);
            int Size = RandAngleInRange(config.Offset.Type_2C.SizeMin, config.Offset.Type_2C.SizeMax);
            list.Add(new VGapInfo(Offset, Size));
        }
        else
        {
            for (int i = 1; i < 3; i++)
            {
                // Each extra gap is offset from the gap before it, so the gaps chain around the
                // ring.
                int Offset = CMath.MakeAngleNormalize(RandAngleInRange(config.Offset.Type_3R.OffsetMin, config.Offset.Type_3R.OffsetMax) + list[i - 1].Pos);
                int Size = RandAngleInRange(config.Offset.Type_3R.SizeMin, config.Offset.Type_3R.SizeMax);
                list.Add(new VGapInfo(Offset, Size));
            }
        }

        return list.ToArray();
    }

    public static VFloorInfo GetFloorInfoByTwoGapInfo(VGapInfo A, VGapInfo B)
    {
        // The floor ends where gap B starts and begins where gap A ends; for example, A.Pos 90,
        // B.Pos 200 and B.PreAngle 40 give a floor ending at 160 with width 70.
        int fpos = CMath.MakeAngleNormalize(B.Pos - B.PreAngle);
        int preAngle = CMath.MakeAngleNormalize(fpos - A.Pos);
        return new VFloorInfo(fpos, preAngle);
    }

    public static VFloorInfo[] MakeFloorsByGaps(int index, VGapInfo[] gis)
    {
        VFloorInfo[] fis = new VFloorInfo[gis.Length];
        for (int i = 0; i < fis.Length; i++)
        {
            // The last floor wraps around to the first gap. With a single gap, A and B are the
            // same gap, so the one floor runs from that gap's end around to its start.
            if (i == (fis.Length - 1))
            {
                fis[i] = GetFloorInfoByTwoGapInfo(gis[i], gis[0]);
            }
            else
            {
                fis[i] = GetFloorInfoByTwoGapInfo(gis[i], gis[i + 1]);
            }
        }
        return fis;
    }

    public static VCocaInfo[] MakeCoca(int index,VFloorInfo[] vfis)
    {
        if (_FRand == null)
        {
            _FRand = new CFakeRand(0);
        }
        VCocaInfo[] cis = null;
        // Levels up to 15 get no obstacles; MakeFloorByInfos accepts the null result.
        if (index <= 15)
        {
            return cis;
        }
        
        //生成几率
        _FRand.SourceChance = CMath.Clamp((index - 16) / 10 + 10, 0, 30);
        if (_FRand.Check(-1))
        {
            //根据几率产生数量
            int Count = CMath.Clamp((index - 16) / 40 + 1, 0, 4);
            cis = new VCocaInfo[Count];
            for (int i = 0; i < Count; i++)
            {
                cis[i] = MakeOneCoca(index, vfis);
            }
        }

        return cis;
    }

    private static VCocaInfo MakeOneCoca(int index, VFloorInfo[] vfis)
    {
        // This is 10 at level 51 and rises by 1 every 5 levels to 30 at level 151. Below 51,
        // division truncates toward zero, so level 16 gives -7 + 10 = 3.
        int HighRatio = CMath.Clamp(((index - 51) / 5 + 10), 0, 30);
        ECocaType CType = CMath.CanRatioBingo(HighRatio) ? ECocaType.HIGH : ECocaType.LOW;
       
        // Each obstacle picks its floor independently, so several may share one floor.
        VFloorInfo vfi = vfis[CMath.Rand(vfis.Length)];

        //大小
        int Size =  RandAngleInRange(10,70) /2;
        int Pos = 0;
        bool CanMove = false;
        int MoveDis = 0;
        switch (CType)
        {
            case ECocaType.LOW:
                {
                    // Pos is drawn between the floor start plus 2×Size and the floor end minus
                    // Size.
                    Pos = RandAngleInRange(vfi.Pos - vfi.PreAngle + Size * 2, vfi.Pos - Size);
                    // The move chance is 15 up to level 100, then 30, 45, and finally 60 from
                    // level 201.
                    int Ratio = CMath.Clamp(((index - 51) / 50+1) * 15, 0, 60);
                    CanMove = CMath.CanRatioBingo(Ratio);

                    if (CanMove)
                    {
                        if (CMath.CanRatioBingo(50))
                        {
                            int Right = vfi.Pos - Size - Pos;
                            // If the room left is under 10, the swapped bounds give zero motion;
                            // for example, a room of 5 yields Range(0,1), so MoveDis is 0.
                            MoveDis = RandAngleInRange(10, Right);
                        }
                        else
                        {
                            int Left = vfi.Pos - vfi.PreAngle + Size * 2 - Pos;
                            MoveDis = RandAngleInRange(-10, Left);
                        } 
                    }
                   
                    break;
                }
            case ECocaType.HIGH:
                {
                   
                    // High obstacles sit just inside either edge of the floor and never move.
                    Pos = CMath.CanRatioBingo(50) ? (vfi.Pos + 1) : (vfi.Pos - vfi.PreAngle + Size - 1);

                    break;
                }
            default:
                break;
        }

        return new VCocaInfo(Pos,Size,CanMove,MoveDis, CType);
    }

    //***************创建一层***************//
    public static VFloor MakeFloorByInfos(int index, VFloorInfo[] vfis,VCocaInfo[] vcis)
    {
        GameObject go = new GameObject("Floor_" + index);

        // Null arrays are skipped, which covers the null obstacle list from MakeCoca.
        for (int i = 0; vfis != null && i < vfis.Length; i++)
        {
            VFloorInfo fi = vfis[i];
            CreateFloor(fi, go.transform);
        }


        for (int i = 0; vcis != null && i < vcis.Length; i++)
        {
            VCocaInfo ci = vcis[i];
            CreateCoca(ci, go.transform);
        }


        // VFloor is added last because AddComponent runs its Awake at once, and Awake captures the
        // child colliders.
        VFloor vf = go.AddComponent<VFloor>();
        vf.Level = index;
        return vf;
    }
     private static GameObject CreateFloor(VFloorInfo vfi,Transform Parent)
    {
        string floorPath = "Resources/Prefab/Floor_" + vfi.PreAngle;
        GameObject go = CResourcesManager.CreatePrefab(floorPath);
        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // The yaw turns the arc to its end angle. SetParent keeps world pose by default, and the
        // root is still at the origin.
        go.transform.localEulerAngles = new Vector3(-90.00001f, vfi.Pos, 0.0f);
        go.transform.SetParent(Parent);
        return go;
    }

    public static GameObject CreateCoca(VCocaInfo vci,Transform parent)
    {
        string cocaPath = null;
        switch (vci.CocaType)
        {
            case ECocaType.LOW:
                cocaPath = "Resources/Prefab/Coca_" + vci.PreAngle;
                break;
            case ECocaType.HIGH:
                cocaPath = "Resources/Prefab/CocaHigh_" + vci.PreAngle;
                break;
        }

        GameObject go = CResourcesManager.CreatePrefab(cocaPath);
        // If no prefab can be created, the obstacle is logged and skipped.
        if (go == null)
        {
            CLOG.E("the cocainfo can not create gameobject !  info:{0}",vci);
            return null;
        }

        go.transform.position = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = new Vector3(-90.00001f, vci.Pos, 0.0f);

        if (vci.CanMove)
        {
            // VCoca reads MoveDis in Start, which runs after this assignment.
            VCoca vc = go.AddComponent<VCoca>();
            vc.MoveDis = vci.MoveDis;
        }
       

        go.transform.SetParent(parent);
        return go;
    }

    //***************rand***************//

    public static int RandAngleIn360()
    {
        // Returns 0–350 in steps of 10, because the int overload of Random.Range excludes its
        // upper bound.
        return UnityEngine.Random.Range(0, 36) * 10;
    }

    public static int RandAngleInRange(int Range360_up, int Range360_down)
    {
        if (Range360_up <= Range360_down)
        {
            // The bounds may come in either order. Each is divided by 10 with truncation, and the
            // upper bound is exclusive, so (10,70) gives 10–60 and equal bounds return that value.
            return UnityEngine.Random.Range(Range360_up / 10, Range360_down / 10) * 10;
        }
        else
        {
            return UnityEngine.Random.Range(Range360_down / 10, Range360_up / 10) * 10;
        }
    }
}
