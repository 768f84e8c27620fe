// Stand-in for DOTween's TweenExtensions (DOTween can't be had here).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // complete: jump to the end values and run OnComplete. A finished or killed tween is left as it is.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active)
            {
                return;
            }
            if (complete)
            {
                t.Goto(t.FullDuration);
            }
            t.active = false;
            if (t is Sequence s)
            {
                s.KillChildren();
            }
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTween(t);
        }

        private class WaitForTween : CustomYieldInstruction
        {
            private readonly Tween tween;

            internal WaitForTween(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting => tween.active && !tween.completed;
        }
    }
}
