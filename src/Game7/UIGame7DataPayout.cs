using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Payout page (also the limit page): one Text per row; the data is a UIGame7PageRows.
    /// </summary>
    public class UIGame7DataPayout : UIGame7DataBase
    {
        [SerializeField]
        private Text[] mRowTexts;

        public void SetData(object data)
        {
            UIGame7Config.ShowRows(mRowTexts, ((UIGame7PageRows)data).rows);
        }
    }
}
