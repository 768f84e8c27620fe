// Stand-in for DOTween's Tween base class (DOTween can't be had here).
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        // Absorbs float drift when frame steps are summed (50 x 0.02 s must end a 1 s tween).
        private const float Epsilon = 0.0001f;

        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal Object target;
        internal Sequence parent;
        internal float elapsed;
        internal bool active = true;
        internal bool started;
        internal bool completed;

        internal float FullDuration => duration * loops;

        // Called once, at the first update: captures the start values.
        internal abstract void Startup();

        // Shows the tween at position (0..duration) inside one loop.
        internal abstract void Apply(float position);

        // Shows the tween at time since its start (all loops); completes it at the end.
        internal void Goto(float time)
        {
            // As DOTween's safe mode: a tween whose target was destroyed is dropped silently.
            if ((object)target != null && target == null)
            {
                active = false;
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = time >= FullDuration - Epsilon;
            float position;
            if (done)
            {
                position = (loopType == LoopType.Yoyo && loops % 2 == 0) ? 0f : duration;
            }
            else
            {
                int loop = duration > 0f ? (int)(time / duration) : 0;
                position = time - loop * duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1)
                {
                    position = duration - position;
                }
            }
            Apply(position);
            if (done && active)
            {
                active = false;
                completed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly System.Action startup;
        private readonly System.Action<float> setter;
        internal Ease ease = Ease.Linear;

        // startup captures the start values; setter shows the eased fraction (0 = start, 1 = end).
        internal Tweener(Object target, float duration, System.Action startup, System.Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
            DOTweenComponent.Add(this);
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float position)
        {
            setter(duration > 0f ? EaseCurve.Evaluate(ease, position / duration) : 1f);
        }
    }
}
