// Stand-in for DOTween (DG.Tweening): the tweens the scripts start move their value linearly over
// the simulated time (scaled, or unscaled with SetUpdate(true)), with delay, loops, Yoyo and From;
// DOKill stops them. Engine.Step moves them once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InOutSine,
        OutSine
    }

    public class Tweener
    {
        internal object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Func<Vector3, Vector3, float, Vector3> evaluate = (a, b, p) => Vector3.Lerp(a, b, p);
        internal Vector3 start, end;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, started, killed;

        internal void Step()
        {
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (killed || elapsed < delay)
                return;
            if (!started)
            {
                start = getter();
                started = true;
            }
            float t = (elapsed - delay) / duration;
            int loop = (int)t;
            if (loops >= 0 && loop >= loops)
            {
                killed = true;
                setter(loopType == LoopType.Yoyo && loops % 2 == 0 ? start : evaluate(start, end, 1f));
                return;
            }
            float p = t - loop;
            setter(evaluate(start, end, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener To(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            Tweener t = new Tweener { target = target, getter = getter, setter = setter, end = end, duration = Math.Max(duration, 1e-4f) };
            tweens.Add(t);
            return t;
        }

        internal static void Step()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!(t.target as UnityEngine.Object))
                    t.killed = true;
                t.Step();
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Moves randomly within strength (fading out if asked), then ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // vibrato, randomness and snapping are ignored here: each frame picks a fresh random
            // offset within strength, whereas DOTween spaces its shakes by vibrato and limits
            // direction changes by randomness.
            System.Random random = new System.Random();
            Tweener t = DOTween.To(target, () => target.localPosition, v => target.localPosition = v, strength, duration);
            t.evaluate = (a, s, p) => p >= 1f ? a : a + new Vector3(s.x * (float)(random.NextDouble() * 2 - 1), s.y * (float)(random.NextDouble() * 2 - 1), s.z * (float)(random.NextDouble() * 2 - 1)) * (fadeOut ? 1f - p : 1f);
            return t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => new Vector3(target.color.a, 0), v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0), duration);
        }

        /// <summary>
        /// The complete argument is ignored: tweens are only marked killed and stay where they are,
        /// whereas DOTween's DOKill(true) first sends them to their end values.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (Tweener t in DOTween.tweens)
            {
                if (t.target == (object)target && !t.killed)
                {
                    t.killed = true;
                    n++;
                }
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>Kept linear here.</summary>
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            return t;
        }

        public static Tweener SetDelay(this Tweener t, float delay)
        {
            t.delay = delay;
            return t;
        }

        public static Tweener SetUpdate(this Tweener t, bool isIndependentUpdate)
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        /// <summary>Jumps to the end value now and tweens back to where the target was.</summary>
        public static Tweener From(this Tweener t)
        {
            t.start = t.end;
            t.end = t.getter();
            t.setter(t.start);
            t.started = true;
            return t;
        }
    }
}
