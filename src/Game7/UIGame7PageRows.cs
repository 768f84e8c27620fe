using System;

namespace Game7
{
    /// <summary>
    /// Data of the payout, statistic and limit pages: one string per row, shown one per Text.
    /// </summary>
    [Serializable]
    public class UIGame7PageRows
    {
        public string[] rows;
    }
}
