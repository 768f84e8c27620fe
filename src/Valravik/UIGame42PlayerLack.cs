using System;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// The pips (0-6) a seat has shown it lacks: one die mark per pip, the mark at index n for pip n.
    /// </summary>
    internal class UIGame42PlayerLack : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_DiceMarks;

        /// <summary>Shows the marks of the lacked pips only; null shows none.</summary>
        internal void SetLack(int[] lack)
        {
            for (int i = 0; i < m_DiceMarks.Length; i++)
            {
                m_DiceMarks[i].gameObject.SetActive(lack != null && Array.IndexOf(lack, i) >= 0);
            }
        }
    }
}
