using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// One domino view: the face or the back on one Image, the hint mark (the card fits the
    /// chain), the effect frame, and the enabled state (a disabled card is drawn grey).
    /// </summary>
    internal class UIGame42Card : MonoBehaviour
    {
        [SerializeField]
        private Image m_CardImg;
        [SerializeField]
        private GameObject m_HintMark;
        [SerializeField]
        private Image m_EffectImg;

        private int _value = -1;       // -1: the back is shown

        internal int Value
        {
            get { return _value; }
        }

        /// <summary>Shows the card's face, or the back for a value below 0.</summary>
        internal void SetValue(int value)
        {
            _value = value;
            m_CardImg.sprite = value < 0 ? UIGame42ResHelper.GetInstance().GetCardBackSprite() : UIGame42ResHelper.GetInstance().GetCardSprite(value);
        }

        /// <summary>True when one of the card's two pips is one of the chain's ends.</summary>
        internal bool Fits(int head, int tail)
        {
            if (_value < 0)
                return false;
            int high = _value / 10;
            int low = _value % 10;
            return high == head || high == tail || low == head || low == tail;
        }

        internal void SetHint(bool show)
        {
            m_HintMark.SetActive(show);
        }

        internal void SetEnabled(bool enabled)
        {
            m_CardImg.color = enabled ? Color.white : Color.gray;
        }

        /// <summary>Shows the effect's frame over the card, or hides the effect for a frame below 0.</summary>
        internal void SetEffect(int frame)
        {
            m_EffectImg.gameObject.SetActive(frame >= 0);
            if (frame >= 0)
            {
                m_EffectImg.sprite = UIGame42ResHelper.GetInstance().GetEffectSprite(frame);
            }
        }
    }
}
