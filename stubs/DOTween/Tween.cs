// Stand-in for DOTween (DG.Tweening): the tween classes; tweens are advanced by the engine stand-in's frame loop.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these seven eases exist here; DOTween itself also offers cubic, elastic, bounce and
    /// other curves.
    /// </summary>
    public enum Ease { Linear, OutQuad, InOutQuad, InOutSine, InBack, OutBack, InOutBack }

    /// <summary>
    /// DOTween also has an Incremental loop type, which is absent here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, waited, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started, killed;
        internal TweenCallback onUpdate, onComplete;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                if (loops < 0)
                {
                    loops = loopsDone + 1;
                }
                delay = 0;
                Step(float.PositiveInfinity);
            }
            killed = true;
        }

        internal bool TargetGone() => (object)target != null && target == null;

        // Reads the start value (false when the target is gone), sets the eased value, jumps for From().
        internal abstract bool Begin();
        internal abstract bool Apply(float t);
        internal abstract void DoFrom();

        internal void Step(float dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited < delay)
                {
                    return;
                }
                dt = waited - delay;
                started = true;
                if (!Begin())
                {
                    killed = true;
                    return;
                }
            }
            elapsed += dt;
            int total = Math.Max(loops, 1);
            bool done = duration <= 0 || (loops >= 0 && elapsed >= (total - loopsDone) * duration);
            if (done)
            {
                loopsDone = total - 1;
                elapsed = duration;
            }
            else if (elapsed >= duration)
            {
                int n = (int)(elapsed / duration);
                loopsDone += n;
                elapsed -= n * duration;
            }
            float t = duration <= 0 ? 1 : elapsed / duration;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1)
            {
                t = 1 - t;
            }
            if (!Apply(DOTween.Evaluate(ease, t)))
            {
                killed = true;
                return;
            }
            onUpdate?.Invoke();
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration)
        {
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly Func<T1, T1, float, T1> lerp;
        T1 start, end;
        bool fromDone;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T1 end, float duration, Func<T1, T1, float, T1> lerp) : base(duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.lerp = lerp;
            target = getter.Target as UnityEngine.Object;
        }

        internal override bool Begin() => fromDone || Safely(() => start = getter());

        internal override bool Apply(float t) => Safely(() => setter(lerp(start, end, t)));

        internal override void DoFrom()
        {
            if (started || fromDone)
            {
                return;
            }
            fromDone = true;
            if (!Safely(() => { start = end; end = getter(); setter(start); }))
            {
                killed = true;
            }
        }

        // A getter or setter that throws is logged and its tween killed; the frame goes on.
        bool Safely(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct NoOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
}
