// Stand-in for DOTween's DOTween class and its hidden updater (DOTween can't be had here).
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            // Tweens made here ease linearly unless SetEase is called, while DOTween's default
            // ease is OutQuad.
            return new Tweener(null, duration, () => from = getter(), k => setter(from + (endValue - from) * k));
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    // The hidden "[DOTween]" object's component: advances every running tween each frame.
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.parent == null)
                {
                    t.elapsed += dt;
                    t.Goto(t.elapsed);
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
