// Plain stand-in for DOTween's Sequence (DG.Tweening): a timeline of nested tweens that plays
// them at their positions as the sequence's own time passes.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; }
        readonly List<Item> items = new List<Item>();
        int lastLoop = -1;
        float lastLocal;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween tween)
        {
            DOTween.Remove(tween);
            tween.owner = this;
            duration = Math.Max(duration, at + tween.FullDuration);
            items.Add(new Item { at = at, tween = tween });
        }

        internal float End => duration;

        internal override void Startup() { }

        internal override void Apply(float progress, int loop)
        {
            float local = progress * duration;
            if (loop != lastLoop)
            {
                if (lastLoop >= 0 && loopType == LoopType.Restart) foreach (var i in items) i.tween.completed = false;
                lastLoop = loop;
            }
            foreach (var i in items.ToArray())
            {
                if (!active) return;
                var tw = i.tween;
                if (!tw.active || !tw.playing) continue;
                if (tw.TargetDestroyed) { tw.active = false; continue; }
                float t = local - i.at;
                if (t < 0f) { if (tw.started) tw.Goto(0f); continue; }
                if (t > tw.FullDuration && tw.completed && local >= lastLocal) continue;
                tw.completed = tw.completed && t >= tw.FullDuration;
                tw.Goto(Math.Min(t, tw.FullDuration));
            }
            lastLocal = local;
        }

        internal void KillNested()
        {
            foreach (var i in items) if (i.tween.active) { i.tween.active = false; i.tween.Fire(i.tween.onKill); }
        }
    }
}
