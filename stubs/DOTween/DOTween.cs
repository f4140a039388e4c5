// Stand-in for the DOTween tweening library (DG.Tweening): only what the game calls. Tweens run on game
// time, driven by the Update of a "[DOTween]" object kept across scenes.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum PathType { Linear }
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, started, killed;
        internal TweenCallback onComplete;
        internal Func<Tween, Action<float>> starter; // reads the start value, returns the setter for a 0..1 position
        Action<float> apply;

        internal bool Gone => target is Object o && o == null;

        void Begin()
        {
            if (!started) { started = true; apply = starter?.Invoke(this); }
        }

        // Advances by dt; returns the time left over once finished, -1 while running or killed.
        internal virtual float Step(float dt)
        {
            if (Gone) { killed = true; return -1; }
            Begin();
            elapsed += dt;
            if (duration <= 0 || loops >= 0 && elapsed >= duration * loops) { Finish(); return elapsed - duration * loops; }
            int n = (int)(elapsed / duration);
            float f = elapsed / duration - n;
            apply?.Invoke(Eased(loopType == LoopType.Yoyo && n % 2 == 1 ? 1 - f : f));
            return -1;
        }

        // Jumps to the end value and fires OnComplete.
        internal virtual void Finish()
        {
            killed = true;
            if (Gone) return;
            Begin();
            apply?.Invoke(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
            onComplete?.Invoke();
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : -1 + (4 - 2 * p) * p;
                case Ease.OutBack: p -= 1; return p * p * (2.70158f * p + 1.70158f) + 1;
                default: return p * (2 - p);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Tween, Action<float>> starter)
        {
            this.target = target; this.duration = duration; this.starter = starter;
        }
    }

    /// <summary>
    /// In this stub a Sequence ignores its own SetLoops and SetEase values: Step plays the items
    /// once in order with no easing, whereas DOTween loops and eases a sequence's whole timeline.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        internal Sequence() { }

        public Sequence Append(Tween t) { DOTween.active.Remove(t); items.Add(t); return this; }
        public Sequence AppendInterval(float interval) => Append(new Tweener(null, interval, null));
        public Sequence AppendCallback(TweenCallback callback) => Append(new Tweener(null, 0, null) { onComplete = callback });

        internal override float Step(float dt)
        {
            if (Gone) { killed = true; return -1; }
            for (; index < items.Count; index++)
            {
                dt = items[index].Step(dt);
                if (dt < 0) { killed = items[index].killed; return -1; }
            }
            Finish();
            return dt;
        }

        internal override void Finish()
        {
            while (index < items.Count) items[index++].Finish();
            base.Finish();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent ticker;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            if (ticker == null)
            {
                GameObject go = new GameObject("[DOTween]");
                ticker = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
            active.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in active.ToArray()) if (!t.killed) t.Step(dt);
            active.RemoveAll(t => t.killed);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.target != target) continue;
                n++;
                if (complete && t.loops >= 0) t.Finish();
                t.killed = true;
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float p) => a + (b - a) * p;
        static Vector2 L(Vector2 a, Vector2 b, float p) => a + (b - a) * p;
        static Vector3 L(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
        static Color L(Color a, Color b, float p) => a + (b - a) * p;
        static float A(float a, float b) => a + b;
        static Vector2 A(Vector2 a, Vector2 b) => a + b;
        static Vector3 A(Vector3 a, Vector3 b) => a + b;
        static Color A(Color a, Color b) => a + b;
        static float W(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

        static Tweener To<T>(object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp, Func<T, T, T> add)
            => DOTween.Add(new Tweener(target, duration, t =>
            {
                T s = get(), e = t.isRelative ? add(s, end) : end;
                return p => set(lerp(s, e, p));
            }));

        public static Tweener DOFade(this Image target, float endValue, float duration)
            => To(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, L, A);
        public static Tweener DOColor(this Image target, Color endValue, float duration)
            => To(target, duration, () => target.color, c => target.color = c, endValue, L, A);
        public static Tweener DOColor(this Material target, Color endValue, float duration)
            => To(target, duration, () => target.color, c => target.color = c, endValue, L, A);
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
            => To(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue, L, A);
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
            => To(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, L, A);
        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => To(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), L, A);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => To(target, duration, () => target.position.y, y => { Vector3 v = target.position; v.y = y; target.position = v; }, endValue, L, A);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(target, endValue, duration, mode, false);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rotate(target, endValue, duration, mode, true);

        static Tweener Rotate(Transform target, Vector3 end, float duration, RotateMode mode, bool local)
            => DOTween.Add(new Tweener(target, duration, t =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Quaternion q = target.localRotation;
                    return p => target.localRotation = q * Quaternion.Euler(end * p);
                }
                Vector3 s = local ? target.localEulerAngles : target.eulerAngles, d = end - s;
                Vector3 e = t.isRelative ? s + end : s + new Vector3(W(d.x), W(d.y), W(d.z));
                return p => { if (local) target.localEulerAngles = L(s, e, p); else target.eulerAngles = L(s, e, p); };
            }));

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Sequence s = DOTween.Sequence();
            s.target = target;
            return s.Append(new Tweener(target, duration, t =>
            {
                Vector3 a = target.position;
                return p =>
                {
                    float f = p * numJumps % 1;
                    target.position = L(a, endValue, p) + new Vector3(0, jumpPower * 4 * f * (1 - f), 0);
                };
            }));
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTo(target, path, duration, () => target.position, v => target.position = v);
        /// <summary>
        /// This stub writes Rigidbody.position directly on the normal update; DOTween's Rigidbody
        /// path tween moves the body with MovePosition on the fixed update.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Rigidbody target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => PathTo(target, path, duration, () => target.position, v => target.position = v);

        static TweenerCore<Vector3, Path, PathOptions> PathTo(object target, Vector3[] wps, float duration, Func<Vector3> get, Action<Vector3> set)
            => DOTween.Add(new TweenerCore<Vector3, Path, PathOptions>(target, duration, t =>
            {
                Path path = new Path(get(), wps);
                return p => set(path.Point(p));
            }));

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal TweenerCore(object target, float duration, Func<Tween, Action<float>> starter) : base(target, duration, starter) { }
    }

    // Calls DOTween's update every frame.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A polyline from the start position through the waypoints, walked at constant speed.
    public class Path
    {
        readonly Vector3[] wps;
        readonly float length;

        internal Path(Vector3 start, Vector3[] points)
        {
            wps = new Vector3[points.Length + 1];
            wps[0] = start;
            points.CopyTo(wps, 1);
            for (int i = 1; i < wps.Length; i++) length += Vector3.Distance(wps[i - 1], wps[i]);
        }

        internal Vector3 Point(float p)
        {
            float d = p * length;
            for (int i = 1; i < wps.Length; i++)
            {
                float l = Vector3.Distance(wps[i - 1], wps[i]);
                if (d <= l || i == wps.Length - 1) return l > 0 ? wps[i - 1] + (wps[i] - wps[i - 1]) * (d / l) : wps[i];
                d -= l;
            }
            return wps[0];
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions { }
}
