using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// A number drawn in image digits: one Image per digit, left to right, each showing the sprite of
    /// its digit. More digits than Images adds Images like the first.
    /// </summary>
    internal class UIGame42ImageText : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_DigitSprites;      // the sprites of 0 to 9
        [SerializeField]
        private Image[] m_Digits;

        internal void grd(int n)
        {
            string digits = n.ToString();
            if (digits.Length > m_Digits.Length)
            {
                int had = m_Digits.Length;
                System.Array.Resize(ref m_Digits, digits.Length);
                for (int i = had; i < m_Digits.Length; i++)
                {
                    m_Digits[i] = Instantiate(m_Digits[0], transform);
                    m_Digits[i].name = "Digit" + i;
                }
            }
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
