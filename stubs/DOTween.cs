// Stand-in for the DG.Tweening library: tweens that move a transform's value over their duration
// with their ease, in scaled time, and call onComplete at the end; sequences that append and join
// tweens and complete when their parts have.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutBack, InOutBack }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool killed, complete;

        internal bool Active => !killed && !complete;
        internal virtual void Kill() => killed = true;
    }

    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object target;
        private readonly Action startup;
        private readonly Action<float> apply;
        private bool started;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        /// <summary>Moves the value on; true when the tween has just reached its end.</summary>
        internal bool Step(float deltaTime)
        {
            if (!target)
            {
                Kill();
                return false;
            }
            elapsed += deltaTime;
            if (elapsed < delay) return false;
            if (!started)
            {
                started = true;
                startup();
            }
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            apply(Evaluate(ease, t));
            return t >= 1;
        }

        private static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                default:
                    return -t * (t - 2);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> parts = new List<Tween>();
        private float lastStart;

        internal Sequence() { DOTween.tweens.Add(this); }

        internal void Add(Tween tween, bool join)
        {
            float start = join ? lastStart : duration;
            lastStart = start;
            tween.delay += start;
            duration = Math.Max(duration, tween.delay + tween.duration);
            parts.Add(tween);
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (var part in parts) part.Kill();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills every tween without completing it.</summary>
        public static int KillAll(bool complete = false)
        {
            int count = tweens.Count(t => t.Active);
            Clear();
            return count;
        }

        public static int TotalPlayingTweens() => tweens.Count(t => t.Active);

        public static void Clear(bool destroy = false)
        {
            foreach (var t in tweens) t.Kill();
            tweens.Clear();
        }

        /// <summary>
        /// Moves every tween on by the scaled frame time. Every value is set before any onComplete
        /// runs, and a sequence completes after its parts.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            var finished = new List<Tween>();
            foreach (var t in tweens.OfType<Tweener>().Where(t => t.Active).ToList())
            {
                if (t.Step(deltaTime)) finished.Add(t);
            }
            foreach (var t in finished) t.complete = true;
            foreach (var s in tweens.OfType<Sequence>().Where(s => s.Active && s.parts.Any(p => p.killed)).ToList()) s.Kill();
            foreach (var s in tweens.OfType<Sequence>().Where(s => s.Active && s.parts.All(p => p.complete)).ToList())
            {
                s.complete = true;
                finished.Add(s);
            }
            tweens.RemoveAll(t => !t.Active);
            foreach (var t in finished)
            {
                if (t.killed) continue;
                try
                {
                    t.onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>False for null, finished or killed tweens.</summary>
        public static bool IsActive(this Tween t) => t != null && t.Active;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t, false);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(t, true);
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// LocalAxisAdd turns by the given angles about the transform's own axes; the other modes
        /// turn its world rotation to the given angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = default;
            if (mode == RotateMode.LocalAxisAdd)
                return new Tweener(target, duration, () => from = target.localRotation, e => target.localRotation = from * Quaternion.Euler(endValue * e));
            var to = Quaternion.Euler(endValue);
            return new Tweener(target, duration, () => from = target.rotation, e => target.rotation = Quaternion.SlerpUnclamped(from, to, e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.localScale, e => target.localScale = Vector3.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position, e => target.position = Vector3.LerpUnclamped(from, endValue, e));
        }

        /// <summary>Shakes the rotation by punch, vibrato times, dying away to the start by the end.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Quaternion from = default;
            return new Tweener(target, duration, () => from = target.localRotation, e =>
            {
                float swing = MathF.Sin(e * vibrato * 2 * MathF.PI) * (1 - e);
                target.localRotation = from * Quaternion.Euler(punch * (swing < 0 ? swing * elasticity : swing));
            }).SetEase(Ease.Linear);
        }
    }
}
