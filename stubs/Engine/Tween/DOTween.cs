// Plain stand-in for DOTween's static entry point (DG.Tweening.DOTween): creates value tweens
// and sequences, kills them by target or id, and advances every live tween once a frame
// (EngineLoop.Tick calls Step after LateUpdate). As DOTween's default safe mode, a tween that
// throws is killed and the error logged as a warning.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();

        internal static void Add(Tween t) => live.Add(t);
        internal static void Remove(Tween t) => live.Remove(t);
        /// <summary>A new scene of a new process: no tween lives.</summary>
        internal static void Clear() => live.Clear();

        /// <summary>Advances every live tween by the frame's scaled time.</summary>
        public static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in live.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed) { t.active = false; t.playing = false; continue; }
                if (!t.playing) continue;
                try { t.Goto(t.elapsed + (deltaTime) * t.timeScale); }
                catch (Exception e) { Debug.LogWarning("DOTween safe mode: a tween that threw was killed: " + e); t.active = false; t.playing = false; }
            }
            live.RemoveAll(t => !t.active);
        }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new ValueTweener<float>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            new ValueTweener<int>(getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * (double)p));
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) =>
            new ValueTweener<long>(getter, setter, endValue, duration, (a, b, p) => (long)Math.Round(a + (b - a) * (double)p));
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            new ValueTweener<Color>(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        /// <summary>A virtual tween: calls the setter with a float going from start to end.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new ValueTweener<float>(() => startValue, setter, endValue, duration, (a, b, p) => a + (b - a) * p).WithStart(startValue);
        /// <summary>Tweens only the alpha of a colour.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            new ValueTweener<Color>(getter, setter, new Color(0, 0, 0, endValue), duration,
                (a, b, p) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * p));

        /// <summary>Kills every tween whose target or id is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            if (targetOrId == null) return n;
            foreach (var t in live.ToArray())
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) { t.Kill(complete); n++; }
            return n;
        }
    }
}
