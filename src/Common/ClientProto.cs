using System;

// The lobby's messages, as JsonUtility reads and writes them.
namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        public string id = string.Empty;
        public long coin;
    }

    [Serializable]
    public class FixRoomInfo
    {
        /// <summary>The game's own room data, as JSON (Poker7Proto.PveRoomPoker7Info for Game6).</summary>
        public string fixRoomPrivate;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public string gameid;
        public string roomid;
        public bool isReconnect;
        public FixRoomInfo roomInfo;
    }

    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }

    [Serializable]
    public class RoomMember
    {
        public int chair;
        public bool bReady;
        public string id;
        public string name;
        public long jetton;
        public string icon;
    }
}
