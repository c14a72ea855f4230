// Stand-in for DOTween (DG.Tweening): tweens that move their value on the engine's frame clock
// (EngineLoop.OnUpdate, scaled time) and call back when done; a new scene kills them all.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tween of one value, from what the getter gives when the tween starts (after its delay) to the end value.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add, resolve;
        private readonly T changeValue;
        private T startValue, endValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> resolve = null)
        {
            this.getter = getter; this.setter = setter; changeValue = endValue; this.duration = duration;
            this.lerp = lerp; this.add = add; this.resolve = resolve;
        }

        internal override void Startup()
        {
            startValue = getter();
            endValue = isRelative && add != null ? add(startValue, changeValue) : resolve != null ? resolve(startValue, changeValue) : changeValue;
        }

        internal override void Apply(float t) { setter(lerp(startValue, endValue, t)); }
    }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    /// <summary>
    /// DOTween has many more eases, such as cubic, back, elastic and bounce; this stub has only
    /// these.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }
    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween also has WorldAxisAdd and LocalAxisAdd; this stub supports only these two modes.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal float duration, delay, elapsed, delayElapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, autoKill = true, playing = true, started, completed, killed;
        internal TweenCallback onComplete, onKill;
        internal object target;

        internal abstract void Startup();
        internal abstract void Apply(float t);

        internal void Update(float dt)
        {
            if (!playing || completed || killed) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            Goto(elapsed);
        }

        /// <summary>Sets the value for a time since the start; at the end of the last loop the tween completes.</summary>
        internal void Goto(float time)
        {
            bool done = loops >= 0 && (duration <= 0 || time >= duration * loops);
            if (done) time = duration * Math.Max(loops, 1);
            int loop = duration > 0 ? (int)(time / duration) : 0;
            float pos = duration > 0 ? time - loop * duration : duration;
            if (done && loop > 0 && pos <= 0) { loop--; pos = duration; }
            float t = duration > 0 ? pos / duration : 1f;
            Apply(Eval(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t));
            if (!done) return;
            completed = true;
            onComplete?.Invoke();
            if (autoKill) this.Kill();
        }

        internal void Rewind()
        {
            if (started) Apply(Eval(0f));
            elapsed = delayElapsed = 0;
            completed = false;
        }

        private float Eval(float t)
        {
            const float half = (float)Math.PI / 2;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * half);
                case Ease.OutSine: return (float)Math.Sin(t * half);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default: return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.OnUpdate += Update;
            EngineLoop.OnReset += () => { foreach (var t in tweens) t.killed = true; tweens.Clear(); };
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b), null);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<Color>(getter, setter, new Color(0, 0, 0, endValue), duration, Color.Lerp, null,
                (s, e) => new Color(s.r, s.g, s.b, e.a)), null);
        }

        internal static T Add<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) { tweens.Remove(tween); }

        private static void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                // Safe mode: a tween whose target was destroyed is killed.
                if (t.target is UnityEngine.Object o && o == null) t.Kill();
                else t.Update(Time.deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }

        public static void Restart(this Tween t)
        {
            if (t == null || t.killed) return;
            t.Rewind();
            t.playing = true;
        }

        /// <summary>Sends the tween to its end and calls OnComplete; no effect on endless loops or killed tweens.</summary>
        public static void Complete(this Tween t)
        {
            if (t == null || t.killed || t.completed || t.loops < 0) return;
            if (!t.started) { t.started = true; t.Startup(); }
            t.Goto(t.duration * t.loops);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) t.Complete();
            if (t.killed) return;
            t.killed = true;
            DOTween.Remove(t);
            t.onKill?.Invoke();
        }
    }
}
