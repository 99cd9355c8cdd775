// Replacement for the tween library (DG.Tweening): the calls that the game makes, doing the real work.
// A tween takes its start value when it starts, moves its target each frame along its ease, ends on the
// end value and then calls OnComplete once. Tweens advance through a runner behaviour kept over scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutQuint, OutElastic, InOutElastic }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, inSequence, captured;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal Action capture;
        internal Action<float> apply;

        internal Tween()
        {
            Runner.tweens.Add(this);
            Runner.Wake();
        }

        internal virtual bool targetGone { get { return !(target is null) && !target; } }

        // Puts the target at time t of one pass.
        internal virtual void Goto(float t)
        {
            if (!captured)
            {
                captured = true;
                capture();
            }
            apply(Evaluate(ease, duration <= 0 ? 1 : t / duration));
        }

        // False once the tween has ended or its target is gone.
        internal bool Advance(float deltaTime)
        {
            if (targetGone)
            {
                return false;
            }
            if (delay > 0)
            {
                delay -= deltaTime;
                if (delay > 0)
                {
                    return true;
                }
                deltaTime = -delay;
            }
            elapsed += deltaTime;
            if (loops >= 0 && elapsed >= duration * loops)
            {
                Goto(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : duration);
                onComplete?.Invoke();
                return false;
            }
            int pass = (int)(elapsed / duration);
            float t = elapsed - pass * duration;
            Goto(loopType == LoopType.Yoyo && pass % 2 == 1 ? duration - t : t);
            return true;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t >= 1)
            {
                return 1;
            }
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.OutQuint:
                    return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.OutElastic:
                    return t <= 0 ? 0 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
                case Ease.InOutElastic:
                    double s = Math.Sin((20 * t - 11.125) * 2 * Math.PI / 4.5);
                    return t <= 0 ? 0 : (float)(t < 0.5 ? -Math.Pow(2, 20 * t - 10) * s / 2 : Math.Pow(2, -20 * t + 10) * s / 2 + 1);
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            tween.inSequence = true;
            items.Add(tween);
            duration += tween.duration;
            return this;
        }

        internal override bool targetGone { get { return items.Any(i => i.targetGone); } }

        // Items play one after another; the one that holds t is applied last, so it sets the target.
        internal override void Goto(float t)
        {
            Tween current = null;
            float offset = 0, currentTime = 0;
            foreach (Tween item in items)
            {
                if (current == null && t >= offset && t <= offset + item.duration)
                {
                    current = item;
                    currentTime = t - offset;
                }
                else if (t > offset)
                {
                    item.Goto(item.duration);
                }
                else if (item.captured)
                {
                    item.Goto(0);
                }
                offset += item.duration;
            }
            current?.Goto(currentTime);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween { tween.delay = delay; return tween; }

        // true: unscaled time, so it plays while the game is paused.
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween { tween.unscaled = isIndependentUpdate; return tween; }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }
    }

    public static class ShortcutExtensions
    {
        static Tweener to(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            return new Tweener { target = target, duration = duration, capture = capture, apply = apply };
        }

        static Vector3 lerp(Vector3 from, Vector3 to, float f) { return from + (to - from) * f; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.position, f => target.position = lerp(start, endValue, f));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.position,
                      f => target.position = new Vector3(target.position.x, start.y + (endValue - start.y) * f, target.position.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.localPosition,
                      f => target.localPosition = new Vector3(target.localPosition.x, start.y + (endValue - start.y) * f, target.localPosition.z));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.eulerAngles, f => target.eulerAngles = lerp(start, endValue, f));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.localScale, f => target.localScale = lerp(start, Vector3.one * endValue, f));
        }

        // Shakes around the start scale, vibrato times, fading out when asked; it ends on the start scale.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 start = default(Vector3);
            return to(target, duration, () => start = target.localScale, f =>
            {
                float amount = f >= 1 ? 0 : strength * (fadeOut ? 1 - f : 1) * (float)Math.Sin(f * vibrato * 2 * Math.PI);
                target.localScale = start + Vector3.one * amount;
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0;
            return to(target, duration, () => start = target.color.a,
                      f => target.color = new Color { r = target.color.r, g = target.color.g, b = target.color.b, a = start + (endValue - start) * f });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0;
            return to(target, duration, () => start = target.alpha, f => target.alpha = start + (endValue - start) * f);
        }
    }

    // The behaviour through which tweens advance each frame; it lives on an object kept over scene loads.
    class Runner : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        internal static void Wake()
        {
            if (runner == null)
            {
                var holder = new GameObject("[DOTween]");
                DontDestroyOnLoad(holder);
                runner = holder.AddComponent<Runner>();
            }
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (tween.inSequence || !tween.Advance(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
