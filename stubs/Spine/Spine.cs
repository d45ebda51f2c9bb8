// Stand-in for the Spine runtime (Spine, Spine.Unity): the members that src/ calls, written for this project;
// not Spine's code. No skeleton or drawing: a track only counts time and reports Complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration;
    }

    public class EventData { public string Name; }
    public class Event { public EventData Data; }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TimeScale = 1;
        public float TrackTime;
        int completed;
        public event TrackEntryDelegate Complete;

        // Complete fires each time the track passes the animation's duration (once when it doesn't loop).
        internal void Advance(float delta)
        {
            TrackTime += delta * TimeScale;
            while (Animation.Duration > 0 && (Loop || completed == 0) && TrackTime >= (completed + 1) * Animation.Duration)
            {
                completed++;
                Complete?.Invoke(this);
            }
        }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop) =>
            tracks[trackIndex] = new TrackEntry { Animation = animation, Loop = loop };

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var t) ? t : null;
        public void ClearTracks() => tracks.Clear();

        public void Update(float delta)
        {
            foreach (var t in new List<TrackEntry>(tracks.Values)) t.Advance(delta);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
        public Spine.AnimationState AnimationState => state;
        internal override void Cloned() { base.Cloned(); state = new Spine.AnimationState(); }
        void Update() => state.Update(Time.deltaTime);
    }

    // An animation asset; its duration is a placeholder of 1 s (there is no skeleton data).
    public class AnimationReferenceAsset : UnityEngine.Object
    {
        public float duration = 1;
        public static implicit operator Spine.Animation(AnimationReferenceAsset a) => new Spine.Animation { Name = a.name, Duration = a.duration };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute { }
}
