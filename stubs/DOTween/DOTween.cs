// Stand-in for DOTween: tweens, sequences, eases and the shortcuts the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }
    public enum Ease { Linear, InSine, InOutQuad, OutQuad, OutElastic }
    public enum LoopType { Restart, Incremental }
    public enum RotateMode { Fast }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration, delay, elapsed, at;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, autoKill, playing, active = true, nested, started, done;
        internal object target;
        internal TweenCallback onComplete;

        protected Tween(bool isSequence)
        {
            autoKill = DOTween.defaultAutoKill;
            var auto = DOTween.defaultAutoPlay;
            playing = auto == AutoPlay.All || auto == (isSequence ? AutoPlay.AutoPlaySequences : AutoPlay.AutoPlayTweeners);
            DOTween.Driver.tweens.Add(this);
        }

        // Delay plus all loops (one loop when infinite).
        internal float FullDuration { get { return delay + duration * Math.Max(loops, 1); } }

        internal abstract void Startup();
        internal abstract void Apply(float time, int loop);
        internal virtual void Rewind() { done = false; }
        internal virtual bool TargetGone() { return target is UnityEngine.Object o && o == null; }

        // Puts the tween at position p (seconds since it was played, delay included).
        internal void Goto(float p)
        {
            if (done || p < delay) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            bool end = loops >= 0 && p >= FullDuration;
            float t = p - delay;
            int loop = end ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
            Apply(end ? duration : t - loop * duration, loop);
            if (!end) return;
            done = true;
            DOTween.Call(onComplete);
            if (!nested && autoKill) active = false;
        }
    }

    public class Tweener : Tween
    {
        internal Func<V4> get;
        internal Action<V4> set;
        internal V4 end, start, change;

        internal Tweener() : base(false) { }

        internal override void Startup()
        {
            if (get == null) return;
            start = get();
            change = relative ? end : end - start;
        }

        internal override void Apply(float time, int loop)
        {
            if (set == null) return;
            float k = duration > 0 ? DOTween.Evaluate(ease, time / duration) : 1f;
            set(start + change * (k + (loopType == LoopType.Incremental ? loop : 0)));
        }
    }

    // Drives its children: each sits at its insert position, its own delay counting inside.
    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        float lastAt;
        int loopIndex = -1;

        internal Sequence() : base(true) { }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastAt, t); }

        Sequence Insert(float position, Tween t)
        {
            DOTween.Driver.tweens.Remove(t);
            t.nested = true;
            t.at = lastAt = position;
            children.Add(t);
            duration = Math.Max(duration, position + t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float time, int loop)
        {
            if (loop != loopIndex)
            {
                if (loopIndex >= 0)
                {
                    foreach (var c in children) c.Goto(c.FullDuration);
                    foreach (var c in children) c.Rewind();
                }
                loopIndex = loop;
            }
            foreach (var c in children) c.Goto(time >= duration ? c.FullDuration : time - c.at);
        }

        internal override void Rewind()
        {
            done = false;
            loopIndex = -1;
            foreach (var c in children) c.Rewind();
        }

        internal override bool TargetGone() { return children.Exists(c => c.TargetGone()); }
    }

    public static class DOTween
    {
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static bool defaultAutoKill = true;
        static DOTweenComponent driver;

        // Puts the driver into the current scene unless it is there already.
        public static void Init()
        {
            // No DontDestroyOnLoad is applied here, so loading another scene destroys the driver,
            // and its OnDestroy stops every running tween. DOTween keeps its own object across
            // scene loads.
            if (driver == null) driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }

        internal static DOTweenComponent Driver { get { Init(); return driver; } }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Alpha(null, getter, setter, endValue, duration);
        }

        // Safe mode: an exception in a callback is logged and the tween goes on.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case Ease.OutElastic: return t <= 0f ? 0f : t >= 1f ? 1f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return t * (2f - t);
            }
        }
    }

    // Advances the running tweens by Time.deltaTime each frame; they go with it when it is destroyed.
    internal class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetGone()) t.active = false;
                if (!t.active || !t.playing) continue;
                try
                {
                    t.elapsed += dt;
                    t.Goto(t.elapsed);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        void OnDestroy()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            // This tween is driven by Time.deltaTime, so it stalls while Time.timeScale is 0.
            // DOTween's DelayedCall ignores the time scale by default.
            return new Tweener { delay = delay, onComplete = callback };
        }
    }

    // Chain settings and controls; each keeps the caller's type and does nothing on null.
    public static class TweenExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { if (t != null) t.relative = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // Kill(true) completes it first (callbacks included).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && t.loops >= 0) t.Goto(t.FullDuration);
            t.active = false;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(object target, Func<V4> get, Action<V4> set, V4 end, float duration)
        {
            return new Tweener { target = target, get = get, set = set, end = end, duration = duration };
        }

        // Tweens only the alpha of a colour.
        internal static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return To(target, () => new V4(get().a), v => { var c = get(); c.a = v.x; set(c); }, new V4(endValue), duration);
        }

        static V4 V(Vector3 v) { return new V4(v.x, v.y, v.z); }
        static V4 V(Color c) { return new V4(c.r, c.g, c.b, c.a); }
        static Vector3 ToVector3(V4 v) { return new Vector3(v.x, v.y, v.z); }
        static Color ToColor(V4 v) { return new Color(v.x, v.y, v.z, v.w); }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return To(target, () => new V4(target.volume), v => target.volume = v.x, new V4(endValue), duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => new V4(target.alpha), v => target.alpha = v.x, new V4(endValue), duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, () => V(target.color), v => target.color = ToColor(v), V(endValue), duration);
        }

        // Image and Text.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, () => V(target.color), v => target.color = ToColor(v), V(endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => V(target.localScale), v => target.localScale = ToVector3(v), V(endValue), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => V(target.position), v => target.position = ToVector3(v), V(endValue), duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => new V4(target.position.x), v => { var p = target.position; p.x = v.x; target.position = p; }, new V4(endValue), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => new V4(target.position.y), v => { var p = target.position; p.y = v.x; target.position = p; }, new V4(endValue), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => new V4(target.localPosition.y), v => { var p = target.localPosition; p.y = v.x; target.localPosition = p; }, new V4(endValue), duration);
        }

        // Euler angles from the start to endValue.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored, and each Euler angle moves straight from its start
            // value, so going from 350 to 10 degrees turns 340 degrees backwards. DOTween's Fast
            // mode takes the short way.
            return To(target, () => V(target.localEulerAngles), v => target.localEulerAngles = ToVector3(v), V(endValue), duration);
        }
    }

    // Up to four floats, so one tween type covers floats, vectors and colours.
    internal struct V4
    {
        public float x, y, z, w;

        public V4(float x, float y = 0f, float z = 0f, float w = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static V4 operator +(V4 a, V4 b) { return new V4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
        public static V4 operator -(V4 a, V4 b) { return new V4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
        public static V4 operator *(V4 a, float k) { return new V4(a.x * k, a.y * k, a.z * k, a.w * k); }
    }
}
