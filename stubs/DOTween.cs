// Stands in for DOTween (the tweening library): tweens interpolate in the frame loop of the UnityEngine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only Linear and OutCubic exist in this stub; DOTween offers many more ease types.
    /// </summary>
    public enum Ease { Linear, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal float delay, elapsed, lastLocal;
        internal int loops = 1, loop;
        internal LoopType loopType;
        /// <summary>
        /// New tweens start with Linear here, while DOTween's default ease is OutQuad unless its
        /// settings change it.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool relative, started, done, killed, active = true, hasTarget;
        internal UnityEngine.Object target;

        public abstract float Duration();

        public void Kill(bool complete = false)
        {
            if (complete && active && !killed && loops > 0) GotoTime(Duration() * loops);
            killed = true;
            active = false;
        }

        internal bool Gone => killed || hasTarget && target == null;
        internal float FullLen => delay + Duration() * Math.Max(loops, 1);
        internal virtual void Startup() { }
        internal abstract void Render(float p);

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (elapsed >= delay) GotoTime(elapsed - delay);
        }

        internal void Nested(float lt)
        {
            if (lt < delay && !started) return;
            lastLocal = lt;
            GotoTime(Math.Max(0f, lt - delay));
        }

        float Pos(int k, float local, float d) => loopType == LoopType.Yoyo && k % 2 == 1 ? d - local : local;

        internal void GotoTime(float t)
        {
            if (!started) { started = true; Startup(); }
            float d = Duration();
            bool fin = loops > 0 && t >= d * loops - 1e-4f;
            int k = fin ? loops - 1 : d > 0 ? (int)(t / d) : 0;
            float local = fin ? d : Math.Min(d, t - k * d);
            for (; loop < k; loop++)
            {
                Render(Pos(loop, d, d));
                if (loopType == LoopType.Restart) Render(0f);
            }
            loop = k;
            Render(Pos(k, local, d));
            onUpdate?.Invoke();
            if (!fin) { done = false; return; }
            if (done) return;
            done = true;
            active = false;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
        internal float dur;
        public override float Duration() => dur;
    }

    internal sealed class Tw<T> : Tweener
    {
        readonly DOGetter<T> get;
        readonly DOSetter<T> set;
        readonly T to;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add, fix;
        T a, b;

        internal Tw(DOGetter<T> get, DOSetter<T> set, T to, float dur, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> fix)
        {
            this.get = get; this.set = set; this.to = to; this.dur = dur; this.lerp = lerp; this.add = add; this.fix = fix;
        }

        internal override void Startup()
        {
            a = get();
            b = relative ? add(a, to) : fix != null ? fix(a, to) : to;
        }

        internal override void Render(float p) => set(lerp(a, b, dur > 0 ? DOTween.Eval(ease, p / dur) : 1f));
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween t, float at)> items = new List<(Tween, float)>();
        float tail, lastAt, pos;


        public override float Duration()
        {
            float e = tail;
            foreach (var (t, at) in items) e = Math.Max(e, at + t.FullLen);
            return e;
        }

        public Sequence Append(Tween t) => Add(t, Duration(), true);
        public Sequence Join(Tween t) => Add(t, lastAt, true);
        public Sequence Insert(float atPosition, Tween t) => Add(t, atPosition, false);

        public Sequence AppendInterval(float interval)
        {
            tail = Duration() + interval;
            return this;
        }

        Sequence Add(Tween t, float at, bool mark)
        {
            if (mark) lastAt = at;
            t.active = false;
            if (t.loops < 0) t.loops = 1;
            items.Add((t, at));
            return this;
        }

        internal override void Render(float p)
        {
            bool fwd = p >= pos;
            pos = p;
            for (int n = 0; n < items.Count; n++)
            {
                var (t, at) = items[fwd ? n : items.Count - 1 - n];
                if (t.Gone || p < at && !t.started) continue;
                float lt = Math.Clamp(p - at, 0f, t.FullLen);
                if (!t.started || lt != t.lastLocal) t.Nested(lt);
            }
        }
    }

    internal class DOTweenUpdater : MonoBehaviour
    {
        void Update() => DOTween.Tick(this, Time.deltaTime);
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenUpdater updater;

        /// <summary>
        /// The three arguments are ignored in this stub and nothing is returned, whereas DOTween
        /// applies them to recycling, safe mode and logging and returns an object for further
        /// setup.
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) => Ensure();

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new Tw<float>(getter, setter, endValue, duration, (a, b, x) => a + (b - a) * x, (a, b) => a + b, null));

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Add(new Tw<int>(getter, setter, endValue, duration, (a, b, x) => (int)Math.Round(a + (b - a) * (double)x), (a, b) => a + b, null));

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new Tw<Vector3>(getter, setter, endValue, duration, LerpV, AddV, null));

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Add(new Tw<Color>(getter, setter, endValue, duration,
                (a, b, x) => new Color(a.r + (b.r - a.r) * x, a.g + (b.g - a.g) * x, a.b + (b.b - a.b) * x, a.a + (b.a - a.a) * x),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a), null));

        internal static Tweener Rotation(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new Tw<Vector3>(getter, setter, endValue, duration, LerpV, AddV,
                (a, b) => new Vector3(a.x + Delta(a.x, b.x), a.y + Delta(a.y, b.y), a.z + Delta(a.z, b.z))));

        static Vector3 LerpV(Vector3 a, Vector3 b, float x) => new Vector3(a.x + (b.x - a.x) * x, a.y + (b.y - a.y) * x, a.z + (b.z - a.z) * x);
        static Vector3 AddV(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        internal static float Eval(Ease e, float x)
        {
            float r = 1f - x;
            return e == Ease.OutCubic ? 1f - r * r * r : x;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Ensure();
            tweens.Add(t);
            return t;
        }

        static void Ensure()
        {
            if (updater != null) return;
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            updater = go.AddComponent<DOTweenUpdater>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }

        internal static void Tick(DOTweenUpdater u, float dt)
        {
            if (!ReferenceEquals(u, updater)) return;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.Gone) { t.active = false; continue; }
                t.Advance(dt);
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int KillTarget(Component c, bool complete)
        {
            if (c == null) return 0;
            var tr = c.transform;
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && t.hasTarget && ReferenceEquals(t.target, tr)) { t.Kill(complete); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener On(Transform tr, Tweener t)
        {
            t.target = tr;
            t.hasTarget = true;
            return t;
        }

        /// <summary>
        /// The snapping argument is ignored by each shortcut that takes it; in DOTween, true rounds
        /// the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.position, x => t.position = x, endValue, duration));

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration));

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.position.y, x => { var p = t.position; p.y = x; t.position = p; }, endValue, duration));

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.localPosition, x => t.localPosition = x, endValue, duration));

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration));

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            On(t, DOTween.To(() => t.localPosition.y, x => { var p = t.localPosition; p.y = x; t.localPosition = p; }, endValue, duration));

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            On(t, DOTween.To(() => t.localScale, x => t.localScale = x, endValue, duration));

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            On(t, DOTween.To(() => t.localScale.y, x => { var s = t.localScale; s.y = x; t.localScale = s; }, endValue, duration));

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            On(t, DOTween.Rotation(() => t.eulerAngles, x => t.eulerAngles = x, endValue, duration));

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            On(t, DOTween.Rotation(() => t.localEulerAngles, x => t.localEulerAngles = x, endValue, duration));

        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);
    }
}
