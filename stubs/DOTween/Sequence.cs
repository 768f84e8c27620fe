// Stand-in for DOTween's Sequence (DOTween can't be had here).
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private readonly List<float> starts = new List<float>();

        internal Sequence()
        {
            DOTweenComponent.Add(this);
        }

        // Places t at an absolute time; children are kept in order of start time.
        internal void Place(float at, Tween t)
        {
            t.parent = this;
            int i = 0;
            while (i < starts.Count && starts[i] <= at)
            {
                i++;
            }
            children.Insert(i, t);
            starts.Insert(i, at);
            if (at + t.FullDuration > duration)
            {
                duration = at + t.FullDuration;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float position)
        {
            for (int i = 0; i < children.Count && active; i++)
            {
                if (children[i].active && position >= starts[i])
                {
                    children[i].Goto(position - starts[i]);
                }
            }
        }

        internal void KillChildren()
        {
            foreach (Tween t in children)
            {
                t.active = false;
            }
        }
    }
}
