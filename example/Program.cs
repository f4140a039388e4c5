// The host's part, standing in for what Unity's player does for this game: it builds the three
// scenes (there are no scene files), starts 01_Logo and runs the engine stand-in's frame loop with
// commands typed on standard input: screen, click PATH, drag DX, wait SECONDS, send OBJECT METHOD
// [TEXT], quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void BuildScene(string name)
    {
        new GameObject("Canvas").AddComponent<Canvas>();
        switch (name)
        {
            case "01_Logo":
                new GameObject("VJNIObject").AddComponent<VJNIObject>();
                new GameObject("Logo").AddComponent<VScene_Logo>();
                break;
            case "02_Main":
                new GameObject("Main").AddComponent<VScene_Main>();
                break;
            case "03_Game":
                var camera = new GameObject("Main Camera") { tag = "MainCamera" };
                camera.AddComponent<Camera>();
                camera.transform.position = new Vector3(0, 8, -6);
                camera.transform.eulerAngles = new Vector3(30, 0, 0);
                var sceneNode = new GameObject("SceneNode");
                new GameObject("Pillar").transform.SetParent(sceneNode.transform);
                var player = new GameObject("Player");
                player.transform.position = new Vector3(0, 3.5f, 2);
                player.transform.localScale = Vector3.one * 0.5f;
                player.AddComponent<SphereCollider>();
                player.AddComponent<Rigidbody>();
                player.AddComponent<VPlayer>();
                new GameObject("Game").AddComponent<VScene_Game>();
                break;
        }
    }

    /// <summary>Runs one typed command; false when the program should end.</summary>
    public static bool Command(string line)
    {
        var parts = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        switch (parts[0])
        {
            case "screen":
                Console.Write(Host.Screen());
                return true;
            case "click":
                if (parts.Length < 2 || !Host.Click(line.Trim().Substring(6).Trim())) Console.WriteLine("no such button");
                break;
            case "drag":
                Drag(float.Parse(parts[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Host.Run(float.Parse(parts[1], CultureInfo.InvariantCulture), true);
                return !Host.QuitRequested;
            case "send":
                if (parts.Length < 3 || !Host.Send(parts[1], parts[2], parts.Length > 3 ? parts[3] : null)) Console.WriteLine("no such object");
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: screen, click PATH, drag DX, wait SECONDS, send OBJECT METHOD [TEXT], quit");
                return true;
        }
        Host.Step();
        return !Host.QuitRequested;
    }

    /// <summary>Presses the mouse, moves it dx pixels sideways over ten frames and releases it.</summary>
    public static void Drag(float dx)
    {
        var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.SetMouse(start, true);
        Host.Step();
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMouse(start + Vector3.right * (dx * i / 10), true);
            Host.Step();
        }
        Input.SetMouse(start + Vector3.right * dx, false);
    }

    public static void Main()
    {
        Host.SceneBuilder = BuildScene;
        Host.LoadSceneNow("01_Logo");
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }
}
