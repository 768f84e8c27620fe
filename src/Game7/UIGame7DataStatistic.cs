using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Statistic page: one Text per row; the data is a UIGame7PageRows.
    /// </summary>
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField]
        private Text[] mRowTexts;

        /// <summary>
        /// Clears the rows until the server's statistic arrives.
        /// </summary>
        public void Init()
        {
            UIGame7Config.ShowRows(mRowTexts, new string[0]);
        }

        public void SetData(object data)
        {
            UIGame7Config.ShowRows(mRowTexts, ((UIGame7PageRows)data).rows);
        }
    }
}
