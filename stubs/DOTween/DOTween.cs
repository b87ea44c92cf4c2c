// Stand-in for DOTween (DG.Tweening): DOTween.To and friends, the settings and shortcut extensions, the per-frame update.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() => HostPlayer.Tick += Update;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3.LerpUnclamped);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, Color.LerpUnclamped);
        }

        // Tweens only the alpha; the colour's other channels stay as the getter has them.
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration, (a, b, t) =>
            {
                Color c = getter();
                c.a = a.a + (b.a - a.a) * t;
                return c;
            });
        }

        // Moves about the start value: vibrato shakes a second, each turning back within randomness degrees, back at the end.
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            float angle = UnityEngine.Random.Range(0f, 360f);
            int shake = -1;
            var tween = new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, strength, duration, (a, s, t) =>
            {
                if (t >= 1)
                {
                    return a;
                }
                int k = (int)(t * duration * vibrato);
                if (k != shake)
                {
                    shake = k;
                    angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
                }
                float r = angle * Mathf.PI / 180, f = fadeOut ? 1 - t : 1;
                return a + new Vector3(Mathf.Cos(r) * s.x, Mathf.Sin(r) * s.y, Mathf.Sin(r) * s.z) * f;
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1)
                    {
                        return 0.5f * t * t * ((s2 + 1) * t - s2);
                    }
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                default: return t;
            }
        }

        // Once a frame: steps each live tween; a tween whose target is gone or whose callback throws is killed.
        static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                if (tween.TargetGone())
                {
                    tween.killed = true;
                    continue;
                }
                try
                {
                    tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        // Jumps to the given value at once and tweens back to the current one.
        public static T From<T>(this T t) where T : Tween
        {
            t.DoFrom();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        // Tweens play as soon as they are made.
        public static T Play<T>(this T t) where T : Tween => t;
    }

    /// <summary>
    /// Only DOScale and DOLocalMove exist here; DOTween's shortcuts cover many more properties and
    /// components.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var tween = DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
            tween.target = target;
            return tween;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var tween = DOTween.To(() => target.localPosition, x => target.localPosition = snapping ? new Vector3((float)Math.Round(x.x), (float)Math.Round(x.y), (float)Math.Round(x.z)) : x, endValue, duration);
            tween.target = target;
            return tween;
        }
    }
}
