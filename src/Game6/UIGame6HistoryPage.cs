using UnityEngine;

namespace Game6
{
    /// <summary>
    /// The history page of the table. Its rows (UIGame6HistoryPageItem) are filled from HistoryItem.
    /// </summary>
    public class UIGame6HistoryPage : MonoBehaviour
    {
        /// <summary>
        /// One history row's data: the card values of the round.
        /// </summary>
        [System.Serializable]
        public class HistoryItem
        {
            public int[] Card;
        }
    }
}
