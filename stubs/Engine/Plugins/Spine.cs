// Stand-in for the Spine runtime (Spine.AnimationState, TrackEntry; Spine.Unity.SkeletonGraphic,
// SkeletonAnimation). There is no skeleton data and nothing is drawn: every animation name is
// accepted and lasts DefaultDuration seconds. The skeleton components advance their
// AnimationState in Update as frames pass, so a track's Complete event fires at the end of each
// play (every loop of a looping one), and a queued AddAnimation entry follows the current one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public partial class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() => Name;
    }

    public partial class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float TrackTime { get; set; }
        public bool IsComplete => !Loop && TrackTime >= Animation.Duration;
        public TrackEntry Next { get; internal set; }
        /// <summary>
        /// Only Start, End and Complete exist here; the Spine runtime's TrackEntry also raises
        /// Interrupt, Dispose and Event.
        /// </summary>
        public event AnimationState.TrackEntryDelegate Start, End, Complete;
        internal void OnStart() => Start?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        public override string ToString() => Animation?.Name ?? "<none>";
    }

    public partial class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        /// <summary>Length given to every animation, as no skeleton data is loaded.</summary>
        public static float DefaultDuration = 1f;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public float TimeScale { get; set; } = 1f;
        public event TrackEntryDelegate Start, End, Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // The old entry ends at once and its End fires here, with no mixing; the Spine runtime
            // interrupts it, blends into the new entry and fires the old one's End only after the
            // mix.
            ClearTrack(trackIndex);
            var entry = NewEntry(trackIndex, animationName, loop, 0f);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Queues an animation after the track's last entry; a delay of 0 or less counts from that entry's end.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) return SetAnimationDelayed(trackIndex, animationName, loop, delay);
            while (last.Next != null) last = last.Next;
            // A delay of 0 or less counts from one play of the last entry plus the delay, with no
            // mix subtracted and no regard for loops already played; the Spine runtime adds the
            // whole loops a looping entry has played and subtracts the mix duration.
            var entry = NewEntry(trackIndex, animationName, loop, delay <= 0f ? Math.Max(0f, last.Animation.Duration + delay) : delay);
            last.Next = entry;
            return entry;
        }

        TrackEntry SetAnimationDelayed(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = SetAnimation(trackIndex, animationName, loop);
            entry.TrackTime = -Math.Max(0f, delay);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        public void ClearTrack(int trackIndex)
        {
            var current = GetCurrent(trackIndex);
            if (current == null) return;
            tracks[trackIndex] = null;
            current.OnEnd();
            End?.Invoke(current);
        }

        /// <summary>Advances every track by delta seconds (times TimeScale), firing Complete, End and Start.</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta * entry.TimeScale;
                float after = entry.TrackTime;
                if (duration > 0f && after > 0f)
                {
                    if (entry.Loop)
                    {
                        for (int n = (int)(Math.Max(before, 0f) / duration) + 1; n <= (int)(after / duration) && tracks[i] == entry; n++)
                            FireComplete(entry);
                    }
                    else if (before < duration && after >= duration) FireComplete(entry);
                }
                var next = entry.Next;
                if (next != null && tracks[i] == entry && entry.TrackTime >= next.Delay)
                {
                    float over = entry.TrackTime - next.Delay;
                    ClearTrack(i);
                    SetCurrent(i, next);
                    next.TrackTime = over;
                }
            }
        }

        void FireComplete(TrackEntry entry)
        {
            entry.OnComplete();
            Complete?.Invoke(entry);
        }

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop, float delay)
            => new TrackEntry { Animation = new Animation(animationName, DefaultDuration), TrackIndex = trackIndex, Loop = loop, Delay = delay };

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            entry.OnStart();
            Start?.Invoke(entry);
        }
    }
}

namespace Spine.Unity
{
    public partial class SkeletonGraphic : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        void Update() => AnimationState.Update(Time.deltaTime);
    }

    public partial class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        void Update() => AnimationState.Update(Time.deltaTime);
    }
}
