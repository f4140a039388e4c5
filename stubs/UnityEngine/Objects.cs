// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's rules (a destroyed object compares
// equal to null, Awake inside AddComponent of an active object, messages by method name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _Destroyed;
        string _Name;
        public virtual string name { get => _Name; set => _Name = value; }

        static bool IsNull(Object o) => o is null || o._Destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject._KeepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static Object Instantiate(Object original, Transform parent)
        {
            var source = original is Component c ? c.gameObject : (GameObject)original;
            // Builds the copy from the source's stored _Prefab data and does not clone the
            // object's current state as Unity does, so changes made to the source at run time are
            // not carried into the copy in this stub.
            var go = Prefab.Build(source._Prefab, parent, true);
            return original is Component ? go.GetComponent(original.GetType()) : go;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _Components = new List<Component>();
        internal bool _ActiveSelf = true, _KeepOnLoad;
        internal System.Text.Json.JsonElement _Prefab;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            _Components.Add(new Transform { _GameObject = this });
            if (inScene) Host.Objects.Add(this);
        }

        public Transform transform => (Transform)_Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _ActiveSelf;
        public bool activeInHierarchy => !_Destroyed && _ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            _ActiveSelf = value;
            if (!was && activeInHierarchy) Host.AwakeTree(this);
            if (was && !activeInHierarchy)
                foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                var old = transform;
                var rt = (Transform)Activator.CreateInstance(type, true);
                rt._GameObject = this;
                rt.CopyFrom(old);
                _Components[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c._GameObject = this;
            _Components.Add(c);
            if (c is MonoBehaviour mb) Host.Behaviours.Add(mb);
            if (activeInHierarchy && !Host.AwakeSuspended) Host.Awake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => _Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._Destroyed);
        public T[] GetComponents<T>() => _Components.Where(c => c is T && !c._Destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool all)
        {
            if (!all && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform._Children) Collect(child.gameObject, list, all);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in GetComponents<MonoBehaviour>())
                Host.Call(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string first = name.Split('/')[0];
                var root = Host.Objects.FirstOrDefault(o => o.transform.parent == null && o.name == first && o.activeInHierarchy);
                var t = root?.transform.Find(name.Substring(first.Length + 1));
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Every type other than Sphere gets a BoxCollider here, while Unity gives Capsule and
            // Cylinder a CapsuleCollider and Plane and Quad a MeshCollider. The MeshFilter is also
            // left without a mesh in this stub.
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject _GameObject;
        public GameObject gameObject => _GameObject;
        public Transform transform => _GameObject.transform;
        public override string name { get => _GameObject.name; set => _GameObject.name = value; }
        public string tag { get => _GameObject.tag; set => _GameObject.tag = value; }
        public T GetComponent<T>() => _GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _GameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => _GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _GameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => _GameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _Awoken, _Started;
        internal readonly List<Coroutine> _Coroutines = new List<Coroutine>();

        /// <summary>
        /// Starts the routine even when the object is inactive. Unity logs an error in that case
        /// and does not start it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            _Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in _Coroutines) co.Done = true;
            _Coroutines.Clear();
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _Owner;
        readonly IEnumerator _Routine;
        object _Wait;
        float _Until;
        int _Frame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _Owner = owner; _Routine = routine; }

        bool Ready()
        {
            switch (_Wait)
            {
                case null: return Time.frameCount > _Frame;
                case WaitForSeconds _: return Time.time >= _Until;
                case Coroutine co: return co.Done;
                // A yielded IEnumerator is only advanced one step per check until it ends, and the
                // values it yields are ignored. Unity instead runs it as a nested coroutine that
                // waits on each of those values.
                case IEnumerator e: return !e.MoveNext();
                // Any other yielded value resumes the routine at the next check without waiting,
                // unlike Unity.
                default: return true;
            }
        }

        internal void Tick()
        {
            if (!Done && Ready()) Step();
        }

        internal void Step()
        {
            if (_Owner == null || !_Routine.MoveNext())
            {
                Done = true;
                _Owner?._Coroutines.Remove(this);
                return;
            }
            _Wait = _Routine.Current;
            _Frame = Time.frameCount;
            if (_Wait is WaitForSeconds w) _Until = Time.time + w.Seconds;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _Parent;
        internal readonly List<Transform> _Children = new List<Transform>();
        Vector3 _LocalPosition, _LocalScale = Vector3.one;
        Quaternion _LocalRotation = Quaternion.identity;

        internal void CopyFrom(Transform t)
        {
            _Parent = t._Parent;
            _Children.AddRange(t._Children);
            foreach (var c in _Children) c._Parent = this;
            if (_Parent != null) _Parent._Children[_Parent._Children.IndexOf(t)] = this;
            _LocalPosition = t._LocalPosition; _LocalRotation = t._LocalRotation; _LocalScale = t._LocalScale;
        }

        public Transform parent { get => _Parent; set => SetParent(value); }
        public Transform root => _Parent == null ? this : _Parent.root;
        public int childCount => _Children.Count;
        public Transform GetChild(int index) => _Children[index];
        public IEnumerator GetEnumerator() => _Children.ToList().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            _Parent?._Children.Remove(this);
            _Parent = p;
            p?._Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                _LocalScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        }

        public void SetSiblingIndex(int index)
        {
            // Root objects keep their order here, while Unity also reorders objects at the scene
            // root.
            if (_Parent == null) return;
            _Parent._Children.Remove(this);
            _Parent._Children.Insert(Math.Max(0, Math.Min(index, _Parent._Children.Count)), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t._Children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 localPosition { get => _LocalPosition; set => _LocalPosition = value; }
        public Quaternion localRotation { get => _LocalRotation; set => _LocalRotation = value; }
        public Vector3 localScale { get => _LocalScale; set => _LocalScale = value; }
        public Vector3 localEulerAngles { get => _LocalRotation.eulerAngles; set => _LocalRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => _Parent == null ? _LocalPosition : _Parent.localToWorldMatrix.MultiplyPoint(_LocalPosition);
            set => _LocalPosition = _Parent == null ? value : _Parent.worldToLocalMatrix.MultiplyPoint(value);
        }

        public Quaternion rotation
        {
            get => _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation;
            set => _LocalRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value;
        }

        public Vector3 lossyScale => _Parent == null ? _LocalScale : Vector3.Scale(_Parent.lossyScale, _LocalScale);

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(_LocalPosition, _LocalRotation, _LocalScale);
                return _Parent == null ? m : _Parent.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint(p);

        public void Rotate(Vector3 axis, float angle) => _LocalRotation = _LocalRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Equals the local position in this stub, whereas Unity's anchoredPosition also depends on
        /// the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// Always centred as if the pivot were (0.5, 0.5), while Unity offsets the rect by the
        /// actual pivot.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
