// Stand-in for the Unity player's frame loop: fixed 1/60 s steps of game time running input,
// physics, scripts (Start, Update), coroutines, OnGUI and delayed destroys; scene loads handed to
// the host program; the device outputs (log, screen, audio, Android calls) printed as they come.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> _Doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool AwakeSuspended;
        static string _PendingScene;

        /// <summary>Builds the objects of the named scene (the host program's part).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Where the devices print.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }

        internal static void Print(string line) => Output?.Invoke(line);

        /// <summary>Destroys every object and starts time again (a new run of the player).</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToList()) DestroyNow(go);
            _Doomed.Clear();
            _PendingScene = null;
            QuitRequested = false;
            Time.Reset();
            Input.SetMouse(Vector3.zero, false);
            Physics.Contacts.Clear();
        }

        public static void LoadSceneNow(string name)
        {
            _PendingScene = null;
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o._KeepOnLoad).ToList()) DestroyNow(go);
            SceneName = name;
            SceneBuilder?.Invoke(name);
        }

        internal static void RequestScene(string name) => _PendingScene = name;

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            Physics.Simulate(Time.deltaTime);
            var live = Behaviours.ToList();
            foreach (var mb in live)
                if (!mb._Started && mb._Awoken && mb.isActiveAndEnabled) { mb._Started = true; Call(mb, "Start", null); }
            foreach (var mb in live)
                if (mb._Started && mb.isActiveAndEnabled) Call(mb, "Update", null);
            foreach (var mb in Behaviours.ToList())
                foreach (var co in mb._Coroutines.ToList())
                    if (mb.isActiveAndEnabled) co.Tick();
            foreach (var mb in Behaviours.ToList())
                if (mb._Started && mb.isActiveAndEnabled) Call(mb, "OnGUI", null);
            foreach (var d in _Doomed.Where(d => d.Value <= Time.time).ToList())
            {
                _Doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (_PendingScene != null) LoadSceneNow(_PendingScene);
        }

        /// <summary>Runs frames for that much game time; realTime paces them with the clock.</summary>
        public static void Run(float seconds, bool realTime = false)
        {
            int frames = (int)Math.Round(seconds / Time.FixedStep);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
                if (realTime)
                {
                    int ahead = (int)((i + 1) * Time.FixedStep * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0) System.Threading.Thread.Sleep(ahead);
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb._Awoken)
            {
                mb._Awoken = true;
                Call(mb, "Awake", null);
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (var c in go.GetComponentsInChildren<Component>()) Awake(c);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!(obj is null) && !obj._Destroyed) _Doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._Destroyed) return;
            if (obj is GameObject go)
            {
                var t = go.transform;
                foreach (var child in t._Children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go._Components.Skip(1).ToList()) DestroyNow(c);
                t._Parent?._Children.Remove(t);
                go._Destroyed = t._Destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb._Awoken) Call(mb, "OnDestroy", null);
                    Behaviours.Remove(mb);
                }
                c._Destroyed = true;
                c.gameObject._Components.Remove(c);
            }
            else obj._Destroyed = true;
        }

        /// <summary>Calls a script's message method by name (private ones too); false when it has none.</summary>
        internal static bool Call(MonoBehaviour mb, string method, object arg)
        {
            var key = (mb.GetType(), method);
            if (!_Methods.TryGetValue(key, out var mi))
            {
                for (var t = mb.GetType(); mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                _Methods[key] = mi;
            }
            if (mi == null) return false;
            try
            {
                mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static IEnumerable<Transform> UITree()
        {
            var canvas = Objects.FirstOrDefault(o => o.transform.parent == null && o.GetComponent<Canvas>() != null && o.activeInHierarchy);
            if (canvas == null) yield break;
            var stack = new Stack<Transform>(canvas.transform._Children.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!t.gameObject.activeInHierarchy) continue;
                yield return t;
                foreach (var c in t._Children.AsEnumerable().Reverse()) stack.Push(c);
            }
        }

        static string PathOf(Transform t) => t.parent == null || t.parent.GetComponent<Canvas>() != null ? t.name : PathOf(t.parent) + "/" + t.name;

        /// <summary>The screen: every active UI object under the Canvas and the last GUI box.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var t in UITree())
            {
                sb.Append(PathOf(t));
                var text = t.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
                var toggle = t.GetComponent<Toggle>();
                if (toggle != null) sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
                else if (t.GetComponent<Button>() != null) sb.Append(t.GetComponent<Button>().interactable ? " [button]" : " [button disabled]");
                sb.AppendLine();
            }
            if (GUI.LastBox != null) sb.AppendLine("GUI: " + GUI.LastBox);
            return sb.ToString();
        }

        /// <summary>Clicks the active object with pointer handlers (button, toggle...) whose path ends with the given one; false when none.</summary>
        public static bool Click(string path)
        {
            var t = UITree().LastOrDefault(x => x.GetComponent<IEventSystemHandler>() != null
                && ("/" + PathOf(x)).EndsWith("/" + path));
            if (t == null) return false;
            var e = new PointerEventData { position = Input.mousePosition };
            foreach (var h in t.gameObject.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(e);
            foreach (var h in t.gameObject.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
            foreach (var h in t.gameObject.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
            foreach (var h in t.gameObject.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
            foreach (var h in t.gameObject.GetComponents<IPointerExitHandler>()) h.OnPointerExit(e);
            return true;
        }

        /// <summary>Sends a message to the named object's scripts, as the Android side does.</summary>
        public static bool Send(string objectName, string method, string text)
        {
            var go = GameObject.Find(objectName);
            if (go == null) return false;
            go.SendMessage(method, text);
            return true;
        }
    }

    public static class Time
    {
        internal const float FixedStep = 1f / 60f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance() { deltaTime = FixedStep; time += FixedStep; frameCount++; }
        internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("[log] " + message);
        public static void LogWarning(object message) => Host.Print("[warning] " + message);
        public static void LogError(object message) => Host.Print("[error] " + message);
        public static void LogException(Exception e) => Host.Print("[exception] " + e);
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static void Quit()
        {
            Host.Print("[app] quit");
            Host.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-" + Environment.MachineName;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class GUI
    {
        internal static string LastBox;
        public static void Box(Rect position, string text) { LastBox = text; }
    }

    public static class LayerMask
    {
        static readonly List<string> _Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        /// <summary>Built-in layers, then the project's own layers from 8 on, in the order first asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (!_Layers.Contains(layerName)) _Layers.Add(layerName);
            return _Layers.IndexOf(layerName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}
