/*
 * xUnit tests of the game framework. Each test starts from the fresh engine GameTest builds,
 * advances simulated frames with Host.Step and Host.Run, and then checks what became visible:
 * event orders collected in lists, log lines through Logged, and the screen text. The tests cover
 * message dispatch, timed missions, touch and pointer events, a growing random chance, time and
 * hash helpers, Bézier paths and tweens, HTTP order, resource and JSON loading, one-instance UI,
 * sound settings and mesh combining. After every Destroy a frame is stepped before the result is
 * checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DrareRo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests : GameTest
{
    [Fact]
    public void MessagesReachEveryReceiverUntilRemoved()
    {
        Host.LoadSceneNow("01_Logo");
        Host.Step();
        Assert.Contains("UI_Logo", Screen); // GAME_START from VJNIObject reached VScene_Logo
        var a = CResourcesManager.CreatePrefab("Resources/Prefab/Floor_40").AddComponent<VFloor>();
        var b = CResourcesManager.CreatePrefab("Resources/Prefab/Floor_40").AddComponent<VFloor>();
        // A null sender is accepted; on SUPER_JUMP_START both floors switch their MeshCollider off
        // and their BoxCollider on.
        CMsgDispatcher.DispatchMessage(null, ECustomMessageType.SUPER_JUMP_START);
        Assert.All(new[] { a, b }, f => Assert.False(f.GetComponent<MeshCollider>().enabled));
        Assert.All(new[] { a, b }, f => Assert.True(f.GetComponent<BoxCollider>().enabled));
        // The destroyed floor's collider is kept so that, after the step that removes it,
        // SUPER_JUMP_END can be shown to skip it: it stays disabled while b's comes back on.
        var gone = a.GetComponent<MeshCollider>();
        Object.Destroy(a.gameObject);
        Host.Step();
        CMsgDispatcher.DispatchMessage(null, ECustomMessageType.SUPER_JUMP_END);
        Assert.True(b.GetComponent<MeshCollider>().enabled);
        Assert.False(gone.enabled);
    }

    [Fact]
    public void MissionsCallBackThenRunJoinedAndHeapWaitsForEveryMember()
    {
        var done = new List<string>();
        var delay = CMissionInteval.Create(0.5f);
        delay.Join(CMissionCallFunc.Create(() => done.Add("joined")));
        delay.Start(() => done.Add("delay"));
        var heap = CMissionHeap.Create(CMissionCallFunc.Create(() => done.Add("func")));
        heap.Join(CMissionInteval.Create(1f));
        heap.Start(() => done.Add("heap"));
        // Timeline in simulated seconds: at 0.45 only the heap's call-function member has run; at
        // 0.55 the 0.5 s delay ends and its Start callback runs before the joined mission; at 0.95
        // the heap still waits on its 1 s member; by 1.05 it is done.
        Host.Run(0.45f);
        Assert.Equal(new[] { "func" }, done);
        Host.Run(0.1f);
        Assert.Equal(new[] { "func", "delay", "joined" }, done);
        Host.Run(0.4f);
        Assert.False(heap.HasFinish);
        Host.Run(0.1f);
        Assert.Equal("heap", done.Last());
        Assert.True(heap.HasFinish);
        // A zero-length interval has completed within one step.
        CMissionInteval.Create(0f).Start(() => done.Add("no delay"));
        Host.Step();
        Assert.Equal("no delay", done.Last());
    }

    [Fact]
    public void TouchTellsClickFromDragFromLongTouch()
    {
        var tm = CTouchManager.Instance;
        tm.Init();
        var seen = new List<string>();
        tm.OnTouchBegan += d => seen.Add("began");
        tm.OnTouching += d => seen.Add("move " + CTouchManager.DetlaHorizontal);
        tm.OnLongTouch += d => seen.Add("long");
        tm.OnClick += d => seen.Add("click");
        tm.OnTouchEnd += d => seen.Add("end " + d.DetlaTotal.x);
        var at = new Vector3(100, 100);
        // Pressing for one frame and then releasing gives just began and click, with no move or
        // end event.
        Input.SetMouse(at, true);
        Host.Step();
        Assert.True(tm.IsTouch);
        Input.SetMouse(at, false);
        Host.Step();
        Assert.Equal(new[] { "began", "click" }, seen);
        seen.Clear();
        // Move and end events repeat across frames, hence Distinct; for this drag of 50 the
        // expected DetlaHorizontal is 5 while d.DetlaTotal.x is 50.
        Program.Drag(50);
        Host.Step();
        Assert.Equal(new[] { "began", "move 5", "end 50" }, seen.Distinct());
        seen.Clear();
        Input.SetMouse(at, true);
        // The long touch must fire between 1.4 and 1.6 seconds of holding still, and the release
        // after it still counts as a click, with a horizontal move of 0.
        Host.Run(1.4f);
        Assert.DoesNotContain("long", seen);
        Host.Run(0.2f);
        Input.SetMouse(at, false);
        Host.Step();
        Assert.Equal(new[] { "began", "move 0", "long", "click" }, seen.Distinct());
        Assert.False(tm.IsTouch);
    }

    [Fact]
    public void PointerEventsReachTouchEventsOfButtonAndImage()
    {
        var canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        var seen = new List<string>();
        var button = new GameObject("Btn").AddComponent<Button>();
        var image = new GameObject("Img").AddComponent<Image>();
        foreach (var (name, e) in new[] { ("b", button.GetTouchEventModule()), ("i", image.GetTouchEventModule()) })
        {
            e.transform.SetParent(canvas);
            e.OnTouchEnter += d => seen.Add(name + " enter");
            e.OnTouchDown += d => seen.Add(name + " down");
            e.OnTouchUp += d => seen.Add(name + " up");
            e.OnTouchExit += d => seen.Add(name + " exit");
        }
        Assert.Same(button.GetTouchEventModule(), button.GetComponent<CTouchEvent>());
        // Host.Click finds each object by name and raises enter, down, up and exit on it before
        // the next click begins.
        Assert.True(Host.Click("Btn"));
        Assert.True(Host.Click("Img"));
        Assert.Equal(new[] { "b enter", "b down", "b up", "b exit", "i enter", "i down", "i up", "i exit" }, seen);
    }

    [Fact]
    public void FakeChanceGrowsAfterMissAndFallsBackAfterHit()
    {
        var fake = new CFakeRand(0);
        Assert.False(fake.Check()); // 0% grows by its own 0
        // Worked numbers: Check(100) misses at the current 0% and raises the chance by 100, so the
        // next Check() hits, and that hit sets it back to the starting 0.
        Assert.False(fake.Check(100));
        Assert.True(fake.Check()); // 0 + 100
        Assert.False(fake.Check()); // back to 0
        var half = new CFakeRand(50);
        bool missed = false;
        // At 50% a miss adds another 50 to make 100%, so two misses in a row must never occur in
        // the 200 tries; hits may repeat.
        for (int i = 0; i < 200; i++)
        {
            bool hit = half.Check();
            Assert.False(missed && !hit, "a miss at 50% makes the next try 100%");
            missed = !hit;
        }
    }

    [Fact]
    public void TimeTextsAndMD5()
    {
        // Setting TZ and clearing TimeZoneInfo's cache makes .NET on Linux and macOS take that
        // zone as local time; the finally block restores the default for later tests.
        System.Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
        System.TimeZoneInfo.ClearCachedData();
        try
        {
            // summer time: UTC+2, where January 1970 had UTC+1
            Assert.Equal("2016-07-01 02:00:00", CTime.TimeStampToTimeString(1467331200, "yyyy-MM-dd HH:mm:ss"));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("TZ", null);
            System.TimeZoneInfo.ClearCachedData();
        }
        // Worked numbers: 59 shows seconds only; 60 and 3600 end in 分钟; 3725 = 3600 + 2×60 + 5 and
        // 90061 = 86400 + 3600 + 60 + 1 use the short 分 once seconds appear.
        Assert.Equal("59秒", CTime.GetSecondText(59));
        Assert.Equal("1分钟", CTime.GetSecondText(60));
        Assert.Equal("1小时0分钟", CTime.GetSecondText(3600));
        Assert.Equal("1小时2分5秒", CTime.GetSecondText(3725));
        Assert.Equal("1天1小时1分1秒", CTime.GetSecondText(90061));
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", " abc ".MD5());
    }

    [Fact]
    public void MemoryAddressesDifferForLiveObjects()
    {
        object a = new object(), b = "b";
        string ia = CMemory.GetMemoryAddress(a), ib = CMemory.GetMemoryAddress(b);
        Assert.NotEqual(ia, ib);
        Assert.Matches("^0x[0-9A-F]+$", ia);
        Assert.Matches("^0x[0-9A-F]+$", ib);
    }

    [Fact]
    public void BezierPointsAndTweensAlongThem()
    {
        Vector3 s = Vector3.zero, c = new Vector3(1, 2, 0), e = new Vector3(2, 0, 0);
        // Worked numbers: at t = 0.5 the weights 0.25, 0.5 and 0.25 give (0,0) + (0.5,1) + (0.5,0)
        // = (1,1); t = 3 is expected to give the end point, not one past it.
        Assert.Equal(new Vector3(1, 1, 0), CBezierUtils.CalculateCubicBezierPoint(0.5f, s, c, e));
        Assert.Equal(e, CBezierUtils.CalculateCubicBezierPoint(3f, s, c, e));
        // Five samples are t = 0, 0.25, 0.5, 0.75 and 1; at 0.25 the weights 0.5625, 0.375 and
        // 0.0625 give (0.375 + 0.125, 0.75) = (0.5, 0.75).
        Assert.Equal(new[] { s, new Vector3(0.5f, 0.75f, 0), new Vector3(1, 1, 0), new Vector3(1.5f, 0.75f, 0), e },
            CBezierUtils.SampleBeizer(s, c, e, 5));
        var curve = new CBezierCubic { start_pos = s, control_pos = c, end_pos = e, sample_count = 9 };
        var t = new GameObject("t").transform;
        var rb = new GameObject("rb").AddComponent<Rigidbody>();
        rb.isKinematic = true;
        t.DOBezierCubic(curve, 1f);
        rb.DOBezierCubic(curve, 1f);
        // Halfway through the one-second tweens the point lies inside the curve and the Transform
        // and Rigidbody agree; at 1.05 s both sit exactly on e.
        Host.Run(0.5f);
        Assert.True(t.position.y > 0.5f && t.position.x > 0.5f && t.position.x < 2);
        Assert.Equal(t.position, rb.position);
        Host.Run(0.55f);
        Assert.Equal(e, t.position);
        Assert.Equal(e, rb.position);
    }

    [Fact]
    public void HttpSequenceLoadsOneAtATimeInOrder()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "local");
        var done = new List<string>();
        int loading = 0;
        var seq = CHttpSequence.Instance;
        // The local file is queued first; inside its callback no log line yet holds "url=" with
        // the server address, so the three remote requests have not begun.
        seq.CreateHttpLoader(file, (w, ok) =>
        {
            done.Add(w.text);
            Assert.False(Logged("url=" + Server.BaseUrl)); // the remote ones wait their turn
        }, null, EHttpLocation.LOCAL);
        seq.CreateHttpLoader(Server.BaseUrl + "config.json", (w, ok) => done.Add("config " + ok), w => loading++);
        seq.CreateHttpLoader(Server.BaseUrl + "avatar/x.png", (w, ok) => done.Add("avatar " + ok));
        seq.CreateHttpLoader(Server.BaseUrl + "nothing", (w, ok) => done.Add("nothing " + ok));
        // Completion order equals queue order, the request for nothing reports ok false, and
        // config.json's progress callback ran at least once.
        Assert.True(RunUntil(() => done.Count == 4));
        Assert.Equal(new[] { "local", "config True", "avatar True", "nothing False" }, done);
        Assert.True(loading > 0);
    }

    [Fact]
    public void ResourcePathsAndJsonLoading()
    {
        // A leading "Resources/" and a ".prefab" extension are both dropped, and "a.b/c" shows
        // that a dot in a folder name is kept.
        foreach (var p in new[] { "Resources/Prefab/UI/UI_Help.prefab", "Prefab/UI/UI_Help.prefab", "Resources/Prefab/UI/UI_Help", "Prefab/UI/UI_Help" })
            Assert.Equal("Prefab/UI/UI_Help", CResourcesManager.ToResourcesPath(p));
        Assert.Equal("Music/Jump", CResourcesManager.ToResourcesPath(VSoundData.EFFECT_JUMP));
        Assert.Equal("a.b/c", CResourcesManager.ToResourcesPath("Resources/a.b/c"));
        Assert.NotNull(CResourcesManager.CreatePrefab("Resources/Prefab/Floor_40"));
        Assert.Null(CResourcesManager.CreatePrefab("Resources/Prefab/Floor_41"));
        Assert.NotNull(CResourcesManager.LoadMaterial("Resources/Model/Material/Gray", true));
        Assert.Equal(6, CJsonLoader.LoadJsonFromResources<JSON_Config>("Resources/Config/config.json").JumpForce);
        var local = Path.GetTempFileName();
        bool saved = false;
        CJXMHttp.Instance.DownloadRes(Server.BaseUrl + "config.json", local, () => saved = true);
        Assert.True(RunUntil(() => saved));
        Assert.Equal(6, CJsonLoader.LoadJsonFromFile<JSON_Config>(local).JumpForce);
        Assert.Equal(3, CJsonLoader.ParseJsonString<JSON_Config>("{\"JumpForce\":3}").JumpForce);
        Assert.False(Logged("[error]"));
        // A failed download logs an error, never runs its callback (saved stays true) and leaves
        // the earlier file content, whose JumpForce is still 6.
        CJXMHttp.Instance.DownloadRes(Server.BaseUrl + "nothing", local, () => saved = false);
        Assert.True(RunUntil(() => Logged("[error]")));
        Assert.True(saved);
        Assert.Equal(6, CJsonLoader.LoadJsonFromFile<JSON_Config>(local).JumpForce);
        Assert.Null(CJsonLoader.ParseJsonString<JSON_Config>("{bad"));
        Assert.Null(CJsonLoader.LoadJsonFromFile<JSON_Config>(local + ".none"));
        Assert.Null(CJsonLoader.LoadJsonFromResources<JSON_Config>("Config/none"));
        // After the error-free check above, the four failing calls together log exactly four error
        // lines.
        Assert.Equal(4, Log.Count(l => l.StartsWith("[error]")));
    }

    [Fact]
    public void SingletonUIIsMadeOnceUntilDestroyedOrSceneChanges()
    {
        Host.LoadSceneNow("02_Main");
        var help = CUIBase<VUI_Help>.CreateUI();
        // A second CreateUI returns the same instance, and the screen lists a single
        // UI_Help(Clone) root.
        Assert.Same(help, CUIBase<VUI_Help>.CreateUI());
        Assert.Single(Screen.Split('\n'), l => l == "UI_Help(Clone)");
        // After DestroyUI and one step the panel is gone, and the next CreateUI makes a new
        // instance instead of returning the destroyed one.
        CUIBase<VUI_Help>.DestroyUI();
        Host.Step();
        Assert.DoesNotContain("UI_Help", Screen);
        var again = CUIBase<VUI_Help>.CreateUI();
        Assert.NotSame(help, again);
        Host.LoadSceneNow("02_Main");
        Assert.NotSame(again, CUIBase<VUI_Help>.CreateUI());
        Assert.Contains("UI_Help", Screen);
        // VUI_RankItem gives a new object on each call, unlike VUI_Help.
        Assert.NotSame(CUIBase<VUI_RankItem>.CreateUI(), CUIBase<VUI_RankItem>.CreateUI());
    }

    [Fact]
    public void MusicChoiceIsKeptForANewManager()
    {
        // The sound setting outlives the manager: with sound off, a manager rebuilt after the
        // destroy prints no [audio] line; after AbleSound and another rebuild the jump effect
        // prints its clip name.
        CSoundManager.Instance.DisableSound();
        Object.Destroy(CSoundManager.Instance.gameObject);
        Host.Step();
        CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_JUMP);
        Assert.False(Logged("[audio]"));
        CSoundManager.Instance.AbleSound();
        Object.Destroy(CSoundManager.Instance.gameObject);
        Host.Step();
        CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_JUMP);
        Assert.True(Logged("[audio] Jump"));
    }

    [Fact]
    public void CombinedMeshHasOneMaterialPerChildMeshAndHidesChildren()
    {
        var root = new GameObject("root");
        // The root is at z 5 and the children sit in world space at x 0 and 10 with z 0, so
        // TransformPoint must give back z 0 for every combined vertex.
        root.transform.position = new Vector3(0, 0, 5);
        var names = new[] { "Gray", "NoGray" };
        for (int i = 0; i < 2; i++)
        {
            var child = new GameObject("c" + i);
            child.transform.SetParent(root.transform);
            child.transform.position = new Vector3(10 * i, 0, 0);
            child.AddComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Model/Floor_" + (10 + 10 * i));
            child.AddComponent<MeshRenderer>().sharedMaterial = CResourcesManager.LoadMaterial("Resources/Model/Material/" + names[i], false);
        }
        root.AddComponent<CUtilAutoCombineMesh>();
        Host.Step();
        var mesh = root.GetComponent<MeshFilter>().sharedMesh;
        var mats = root.GetComponent<MeshRenderer>().sharedMaterials;
        Assert.Equal(mesh.subMeshCount, mats.Length);
        // Only submeshes with triangles are matched, in child order: Gray for Floor_10, then
        // NoGray for Floor_20.
        var used = Enumerable.Range(0, mesh.subMeshCount).Where(i => mesh.GetTriangles(i).Length > 0).ToList();
        Assert.Equal(names, used.Select(i => mats[i].name));
        Assert.Equal(Resources.Load<Mesh>("Model/Floor_10").vertexCount + Resources.Load<Mesh>("Model/Floor_20").vertexCount, mesh.vertexCount);
        Assert.Contains(mesh.vertices, v => v.x > 9);
        Assert.All(mesh.vertices, v => Assert.Equal(0, root.transform.TransformPoint(v).z, 3));
        Assert.False(Logged("[error]"));
        Assert.True(root.activeSelf);
        // Skip(1) drops the root, which GetComponentsInChildren lists first; each child is
        // deactivated while the root stays active.
        Assert.All(root.GetComponentsInChildren<Transform>(true).Skip(1), c => Assert.False(c.gameObject.activeSelf));
    }
}
