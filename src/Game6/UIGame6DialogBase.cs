using DG.Tweening;
using UnityEngine;

namespace Game6
{
    /// <summary>
    /// Base of the Game6 dialog pages. A page pops in from a slightly smaller scale when it starts;
    /// a page closed before the pop-in ends stops it, so the tween never touches a destroyed page.
    /// </summary>
    public class UIGame6DialogBase : MonoBehaviour
    {
        private const float OPEN_SCALE = 0.8f;
        private const float OPEN_TIME = 0.2f;

        private Tween mOpenTween;

        protected void Start()
        {
            transform.localScale = Vector3.one * OPEN_SCALE;
            mOpenTween = transform.DOScale(1f, OPEN_TIME);
        }

        protected void OnDestroy()
        {
            if (mOpenTween != null)
            {
                mOpenTween.Kill();
                mOpenTween = null;
            }
        }
    }
}
