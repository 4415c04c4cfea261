/*
 * Stand-in for the Spine runtime (namespaces Spine and Spine.Unity): only the members the game
 * calls. Nothing is drawn. A skeleton data asset is blank unless its Animations are filled in (the
 * runner gives a CG's skeleton the animations its data row names); an animation the data does not
 * list lasts 1 second. Each SkeletonGraphic whose object is active and
 * enabled advances its AnimationState on UnityEngine.EngineLoop.Frame by Time.deltaTime: an entry
 * fires Complete when its time reaches the animation's end (each pass for a looping one), and an
 * entry queued by AddAnimation takes over the track once its delay has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class ExposedList<T> : List<T>
    {
    }

    public class Animation
    {
        private readonly string name;
        private readonly float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name { get { return name; } }

        public float Duration { get { return duration; } }
    }

    public class SkeletonData
    {
        private readonly ExposedList<Animation> animations = new ExposedList<Animation>();

        public ExposedList<Animation> Animations { get { return animations; } }

        internal Animation FindAnimation(string animationName)
        {
            return animations.Find(p => p.Name == animationName);
        }
    }

    public class TrackEntry
    {
        internal Animation animation;
        internal bool loop;
        internal double delay;
        internal double trackTime;
        internal TrackEntry next;
        internal bool completeFired;

        public event AnimationState.TrackEntryDelegate Complete;

        internal void OnComplete()
        {
            if (Complete != null)
                Complete(this);
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();
        private readonly List<TrackEntry> completed = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        internal SkeletonData Data { get { return data; } }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Replaces the entry on the track and drops what was queued behind it.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues an entry behind the last one on the track. A delay of 0 or less counts from the
        /// end of the last entry (its next loop end for a looping one); a positive delay counts
        /// from the last entry's start.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            double wait = delay;
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.delay = wait;
                return first;
            }
            while (last.next != null)
                last = last.next;
            TrackEntry entry = NewEntry(animationName, loop);
            if (wait <= 0)
            {
                double duration = last.animation.Duration;
                if (duration > 0 && last.loop)
                    wait += duration * (1 + (int)(last.trackTime / duration));
                else
                    wait += Math.Max(duration, last.trackTime);
            }
            entry.delay = wait;
            last.next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        /// <summary>Advances every track by delta seconds, then fires the Complete events.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                double left = delta;
                if (entry.delay > 0)
                {
                    entry.delay -= left;
                    if (entry.delay > 0)
                        continue;
                    left = -entry.delay;
                    entry.delay = 0;
                }
                Advance(i, entry, left);
            }
            TrackEntry[] fired = completed.ToArray();
            completed.Clear();
            foreach (TrackEntry entry in fired)
            {
                entry.OnComplete();
                if (Complete != null)
                    Complete(entry);
            }
        }

        private void Advance(int trackIndex, TrackEntry entry, double delta)
        {
            double before = entry.trackTime;
            double after = before + delta;
            entry.trackTime = after;
            double duration = entry.animation.Duration;
            if (entry.loop && duration > 0)
            {
                int passes = (int)(after / duration) - (int)(before / duration);
                for (int n = 0; n < passes; n++)
                    completed.Add(entry);
            }
            else if (!entry.completeFired && after >= duration)
            {
                entry.completeFired = true;
                completed.Add(entry);
            }
            TrackEntry next = entry.next;
            if (next != null && after >= next.delay)
            {
                double over = after - next.delay;
                next.delay = 0;
                tracks[trackIndex] = next;
                Advance(trackIndex, next, over);
            }
        }

        private TrackEntry NewEntry(string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName) ?? new Animation(animationName, 1f);
            return new TrackEntry { animation = animation, loop = loop };
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A blank skeleton data asset; its name is the one the loader gives it.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        /// <summary>
        /// Stand-in only: fills a blank skeleton with the animations its file holds (set by the
        /// runner).
        /// </summary>
        public static Action<SkeletonDataAsset, SkeletonData> BuildData;

        private SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new SkeletonData();
                BuildData?.Invoke(this, skeletonData);
            }
            return skeletonData;
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        private static readonly List<SkeletonGraphic> live = new List<SkeletonGraphic>();

        public SkeletonDataAsset skeletonDataAsset;

        private Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get
            {
                if (state == null)
                    Initialize(true);
                return state;
            }
        }

        public SkeletonData SkeletonData { get { return AnimationState.Data; } }

        /// <summary>With overwrite, or when not built yet, builds a fresh state for the data asset.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
                return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData();
            state = new Spine.AnimationState(data);
            if (!live.Contains(this))
                live.Add(this);
            // Removing first keeps one subscription.
            EngineLoop.Frame -= Tick;
            EngineLoop.Frame += Tick;
        }

        private static void Tick()
        {
            float delta = Time.deltaTime;
            foreach (SkeletonGraphic graphic in live.ToArray())
            {
                if (graphic == null)
                {
                    live.Remove(graphic);
                    continue;
                }
                if (graphic.enabled && graphic.gameObject.activeInHierarchy && graphic.state != null)
                    graphic.state.Update(delta);
            }
        }
    }
}
