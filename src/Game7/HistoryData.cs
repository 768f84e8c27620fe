using System;

namespace Game7
{
    /// <summary>
    /// One history entry; isAdd appends it to the list, otherwise it replaces the list.
    /// </summary>
    [Serializable]
    public class HistoryData
    {
        public bool isAdd;
        public string game;
        public string periode;
        public string type;
        public long amount;
        public long balance;
        public int roomId;
    }
}
