/*
 * Stand-in for the DOTween tweening library (namespace DG.Tweening): only the calls the game
 * makes. A tween moves its value from the value it finds on its first frame to the end value as
 * its duration passes, with the library's default ease (OutQuad). The tweens advance on
 * UnityEngine.EngineLoop.Frame by Time.deltaTime; when the time is up the end value is set
 * exactly and OnComplete runs. A tween whose target object has been destroyed is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut wraps its target's getter and setter in a Tweener and hands it to
    /// TweenManager.Add, whose Tick advances every live tween until Finish removes it and runs
    /// OnComplete. DOKill matches tweens by reference to the component it is called on. Kill with
    /// complete set finishes the tween and runs OnComplete first, as DOTween does.
    /// </summary>
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal double elapsed;
        internal bool started;
        internal bool killed;
        internal TweenCallback onComplete;

        /// <summary>Reads the start value; runs on the tween's first frame.</summary>
        internal abstract void Startup();

        /// <summary>Sets the value for the eased position t (0 to 1).</summary>
        internal abstract void Apply(float t);

        internal void Advance(float delta)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += delta;
            if (elapsed >= duration)
            {
                Finish();
                return;
            }
            float t = (float)(elapsed / duration);
            Apply(t * (2f - t));
        }

        internal void Finish()
        {
            if (killed)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            killed = true;
            Apply(1f);
            TweenManager.Remove(this);
            if (onComplete != null)
                onComplete();
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<float[]> getter;
        private readonly Action<float[]> setter;
        private readonly float[] end;
        private float[] start;

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        internal override void Startup()
        {
            start = getter();
        }

        internal override void Apply(float t)
        {
            float[] value = new float[end.Length];
            for (int i = 0; i < end.Length; i++)
                value[i] = t >= 1f ? end[i] : start[i] + (end[i] - start[i]) * t;
            setter(value);
        }
    }

    /// <summary>The running tweens, advanced once a frame.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> active = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            // Removing first keeps one subscription.
            EngineLoop.Frame -= Tick;
            EngineLoop.Frame += Tick;
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            active.Remove(tween);
        }

        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in active.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, target))
                    continue;
                count++;
                Kill(tween, complete);
            }
            return count;
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (tween.killed)
                return;
            if (complete)
            {
                tween.Finish();
                return;
            }
            tween.killed = true;
            active.Remove(tween);
        }

        private static void Tick()
        {
            float delta = Time.deltaTime;
            foreach (Tween tween in active.ToArray())
            {
                if (tween.killed)
                    continue;
                if (tween.target is UnityEngine.Object unityTarget && unityTarget == null)
                {
                    Kill(tween, false);
                    continue;
                }
                tween.Advance(delta);
            }
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
                return;
            TweenManager.Kill(t, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here; in DOTween, true rounds the moved values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new Tweener(target,
                () => { Vector3 v = target.position; return new[] { v.x, v.y, v.z }; },
                v => target.position = new Vector3(v[0], v[1], v[2]),
                new[] { endValue.x, endValue.y, endValue.z }, duration));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target,
                () => { Vector2 v = target.anchoredPosition; return new[] { v.x, v.y }; },
                v => target.anchoredPosition = new Vector2(v[0], v[1]),
                new[] { endValue.x, endValue.y }, duration));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target,
                () => { Color c = target.color; return new[] { c.r, c.g, c.b, c.a }; },
                v => target.color = new Color(v[0], v[1], v[2], v[3]),
                new[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target,
                () => new[] { target.alpha },
                v => target.alpha = v[0],
                new[] { endValue }, duration));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(target,
                () => new[] { target.color.a },
                v => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, v[0]); },
                new[] { endValue }, duration));
        }

        /// <summary>Kills the tweens started on this target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillTarget(target, complete);
        }
    }
}
