using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// The seat's talk bubble: the text on the bubble's sprite.
    /// </summary>
    internal class UIGame42PlayerTalk : MonoBehaviour
    {
        [SerializeField]
        private Image m_BubbleImg;
        [SerializeField]
        private Text m_TalkTxt;

        internal void Show(bool show, string text, Sprite bubble)
        {
            m_BubbleImg.gameObject.SetActive(show);
            if (show)
            {
                m_BubbleImg.sprite = bubble;
                m_TalkTxt.text = text;
            }
        }
    }
}
