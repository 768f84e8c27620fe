using System;

namespace Game7
{
    /// <summary>
    /// Server → client, UIGame7Config.SUB_GAME_STATUS.
    /// </summary>
    [Serializable]
    public class SC_GAME7_STATUS
    {
        public enGameStatus status;
    }

    /// <summary>
    /// Client → server, UIGame7Config.SUB_HISTORY_DETAIL.
    /// </summary>
    [Serializable]
    public class CS_GAME7_HISTORY_DETAIL
    {
        public int periode;
        public string type;
        public int roomId;
    }
}
