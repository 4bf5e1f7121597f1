// Plain stand-in for the DOTween library (DG.Tweening): the tween, the value tweener and the
// enums and delegates the game names. Tweens move their value from start to end over their
// duration as the engine's frames pass; DOTween.Step advances them.
using System;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InCubic, OutCubic, OutQuart, OutQuint, InExpo, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1f;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool active = true, playing = true, started, completed;
        internal Sequence owner;
        internal float elapsed;   // time since creation or last rewind, delay included
        internal TweenCallback onStart, onComplete, onKill;

        internal Tween() { DOTween.Add(this); }

        /// <summary>Delay plus all loops; an infinite loop counts once inside a sequence.</summary>
        internal float FullDuration => delay + duration * Math.Max(1, loops);
        internal bool TargetDestroyed => target is UnityEngine.Object o && !o;

        internal void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogWarning("DOTween safe mode: an error inside a tween callback was taken care of: " + e); }
        }

        /// <summary>Moves the tween to the given time (delay included) and fires what it passes.</summary>
        internal void Goto(float time)
        {
            elapsed = time;
            if (time < delay && !started) return;
            if (!started) { started = true; Startup(); Fire(onStart); if (!active) return; }
            float t = Math.Max(0f, time - delay);
            bool done = loops >= 0 && t >= duration * loops;
            int loop; float local;
            if (duration <= 0f) { loop = Math.Max(0, loops - 1); local = 1f; done = loops >= 0; }
            else if (done) { loop = loops - 1; local = 1f; }
            else { loop = (int)(t / duration); local = (t - loop * duration) / duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1f - local;
            Apply(EaseManager.Evaluate(ease, local), loop);
            if (!active) return;
            if (done && !completed)
            {
                completed = true;
                Fire(onComplete);
                if (autoKill && owner == null && active) Kill(false);
            }
        }

        internal abstract void Startup();
        internal abstract void Apply(float progress, int loop);

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !completed && loops >= 0) Goto(FullDuration);
            if (!active) return;
            active = false; playing = false;
            (this as Sequence)?.KillNested();
            Fire(onKill);
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tweener of one value of type T through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T startValue, endValue;
        bool hasStart;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
        }

        internal ValueTweener<T> WithStart(T start) { startValue = start; hasStart = true; return this; }

        internal override void Startup()
        {
            if (!hasStart) startValue = getter();
        }

        internal override void Apply(float progress, int loop) => setter(lerp(startValue, endValue, progress));
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>Turns the linear progress of a loop into the eased one.</summary>
    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                default: return 1f - (1f - t) * (1f - t); // OutQuad, DOTween's default
            }
        }
    }
}
