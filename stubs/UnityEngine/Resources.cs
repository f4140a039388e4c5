// Stand-in for Unity's asset loading: Resources.Load reads the files of the build's Resources
// folder (.json/.txt as TextAsset, .prefab as a GameObject tree, .obj as Mesh, a sprite atlas as a
// list of named sprites, materials and audio clips as named placeholders), plus JsonUtility (handed
// on to System.Text.Json) and WWW (handed on to HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Material(string name) { this.name = name; }
        /// <summary>
        /// The copy takes only the name and colour; Unity's copy constructor also copies the shader
        /// and every other property of the source material.
        /// </summary>
        public Material(Material source) : this(source.name) { color = source.color; }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> _Cache = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FindFile(string path, params string[] exts)
        {
            var dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)
                    && (exts.Length == 0 || exts.Contains(Path.GetExtension(f).ToLowerInvariant())));
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (_Cache.TryGetValue((path, type), out var hit)) return hit;
            Object asset = null;
            string name = Path.GetFileName(path), file;
            if (type.IsAssignableFrom(typeof(GameObject)) && (file = FindFile(path, ".prefab")) != null)
            {
                var json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
                asset = new GameObject(name, false) { _Prefab = json };
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)) && (file = FindFile(path, ".json", ".txt", ".bytes")) != null)
                asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            else if (type.IsAssignableFrom(typeof(Mesh)) && (file = FindFile(path, ".obj")) != null)
                asset = Mesh.FromObj(name, File.ReadAllLines(file));
            else if (type.IsAssignableFrom(typeof(Material)) && FindFile(path, ".mat") != null)
                asset = new Material(name);
            else if (type.IsAssignableFrom(typeof(AudioClip)) && FindFile(path, ".mp3", ".wav", ".ogg") != null)
                asset = new AudioClip { name = name };
            if (asset != null) _Cache[(path, type)] = asset;
            return asset;
        }

        /// <summary>The sprites of an atlas file: one sprite name a line.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Only Sprite is served, as nameless-texture sprites read one name a line from a file
            // with any extension; any other T gives an empty array, unlike Unity, which returns
            // every asset of that type at the path.
            var file = FindFile(path);
            if (file == null || typeof(T) != typeof(Sprite)) return new T[0];
            return File.ReadAllLines(file).Where(l => l.Trim().Length > 0)
                .Select(l => (T)(Object)new Sprite { name = l.Trim() }).ToArray();
        }

        /// <summary>
        /// This only empties the load cache, so later loads build new objects, and it returns
        /// nothing, where Unity's UnloadUnusedAssets returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() => _Cache.Clear();
    }

    /// <summary>Builds GameObject trees from the prefab JSON format.</summary>
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> _Types = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            if (!_Types.TryGetValue(name, out var t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                _Types[name] = t ?? throw new ArgumentException("unknown component type " + name);
            }
            return t;
        }

        internal static GameObject Build(JsonElement node, Transform parent, bool root)
        {
            bool outer = !Host.AwakeSuspended;
            Host.AwakeSuspended = true;
            var name = node.GetProperty("name").GetString();
            var go = new GameObject(root ? name + "(Clone)" : name);
            if (node.TryGetProperty("components", out var comps))
                foreach (var p in comps.EnumerateObject())
                {
                    var c = go.AddComponent(FindType(p.Name));
                    foreach (var f in p.Value.EnumerateObject()) Set(c, f.Name, f.Value);
                }
            var t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (node.TryGetProperty("position", out var v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3));
            if (node.TryGetProperty("rotation", out v)) t.localEulerAngles = (Vector3)Convert(v, typeof(Vector3));
            if (node.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3));
            if (node.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, t, false);
            if (outer)
            {
                Host.AwakeSuspended = false;
                if (go.activeInHierarchy) Host.AwakeTree(go);
            }
            return go;
        }

        static void Set(object target, string member, JsonElement value)
        {
            var type = target.GetType();
            var field = type.GetField(member);
            if (field != null) { field.SetValue(target, Convert(value, field.FieldType)); return; }
            var prop = type.GetProperty(member) ?? throw new ArgumentException(type.Name + " has no member " + member);
            prop.SetValue(target, Convert(value, prop.PropertyType));
        }

        static object Convert(JsonElement v, Type type)
        {
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type == typeof(string)) return v.GetString();
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v.GetString(), type);
            var n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            throw new ArgumentException("cannot read a " + type.Name + " from a prefab");
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also reads and writes public properties, where Unity's JsonUtility
        /// handles only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions _Options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonSerializer.Deserialize<T>(json, _Options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), _Options);
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient _Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> _Task;
        readonly int _Frame = Time.frameCount;
        string _Error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            _Task = Fetch(url, postData);
        }

        async Task<byte[]> Fetch(string url, byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring(7));
                var response = postData == null ? await _Client.GetAsync(url) : await _Client.PostAsync(url, new ByteArrayContent(postData));
                if (!response.IsSuccessStatusCode) _Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                _Error = e.Message;
                return new byte[0];
            }
        }

        public string url { get; }
        // As in Unity, a request is done on a later frame than the one that made it, never at once.
        public bool isDone => _Task.IsCompleted && Time.frameCount > _Frame;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? _Error : null;
        public byte[] bytes => isDone ? _Task.Result : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        /// <summary>The picture's size read from its PNG header.</summary>
        public Texture2D texture
        {
            get
            {
                var b = bytes;
                bool png = b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                int Read(int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
                return png ? new Texture2D(Read(16), Read(20)) { name = url } : new Texture2D(8, 8) { name = url };
            }
        }

        public void Dispose() { }
    }
}
