using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// A number drawn in image digits: one Image per digit, left to right, each showing the sprite of
    /// its digit.
    /// </summary>
    internal class UIGame42ImageText : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_DigitSprites;      // the sprites of 0 to 9
        [SerializeField]
        private Image[] m_Digits;

        internal void SetNumber(int n)
        {
            string digits = n.ToString();
            for (int i = 0; i < m_Digits.Length; i++)
            {
                m_Digits[i].gameObject.SetActive(i < digits.Length);
                if (i < digits.Length)
                {
                    m_Digits[i].sprite = m_DigitSprites[digits[i] - '0'];
                }
            }
        }
    }
}
