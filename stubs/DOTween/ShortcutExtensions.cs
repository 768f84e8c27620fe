// Stand-in for DOTween's shortcut extensions on Transform, RectTransform and UI Graphic (DOTween can't be had here).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut here eases linearly unless SetEase is called, while DOTween's default ease is
    /// OutQuad.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.position, k => target.position = Lerp(from, endValue, k));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localPosition, k => target.localPosition = Lerp(from, endValue, k));
        }

        // Each angle turns the short way round, as DOTween's default rotate mode.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            Vector3 delta = default(Vector3);
            return new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                delta = new Vector3(ShortAngle(endValue.x - from.x), ShortAngle(endValue.y - from.y), ShortAngle(endValue.z - from.z));
            }, k => target.eulerAngles = new Vector3(from.x + delta.x * k, from.y + delta.y * k, from.z + delta.z * k));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localScale, k => target.localScale = Lerp(from, endValue, k));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x, k =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = Snap(from + (endValue - from) * k, snapping);
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y, k =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = Snap(from + (endValue - from) * k, snapping);
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default(Color);
            return new Tweener(target, duration, () => from = target.color, k => target.color = new Color(
                from.r + (endValue.r - from.r) * k,
                from.g + (endValue.g - from.g) * k,
                from.b + (endValue.b - from.b) * k,
                from.a + (endValue.a - from.a) * k));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
        }

        private static float ShortAngle(float d)
        {
            d %= 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        private static float Snap(float v, bool snapping)
        {
            return snapping ? (float)System.Math.Round(v) : v;
        }
    }
}
