// Stand-in for DOTween's Ease enum and curves (DOTween can't be had here).
namespace DG.Tweening
{
    public enum Ease { Linear, InOutQuint }

    internal static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.InOutQuint)
            {
                if (t < 0.5f)
                {
                    return 16f * t * t * t * t * t;
                }
                float u = 2f - 2f * t;
                return 1f - u * u * u * u * u / 2f;
            }
            return t;
        }
    }
}
