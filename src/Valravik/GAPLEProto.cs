using System;
using Valravik;

// The domino table's messages, as JsonUtility reads and writes them.
namespace GAPLEProto
{
    /// <summary>
    /// One seat of the table. A card is two pips (0-6) written as tens and units: 63 is the 6|3
    /// domino. notHaveDice holds the pips the seat has shown it lacks.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public bool bIsSet;
        public string playerid = string.Empty;
        public string playerNickName = string.Empty;
        public long totalJetton;
        public long allPacketJetton;
        public int cardCount;
        public bool isPlaying;
        public int[] holeCards = new int[0];
        public int[] notHaveDice = new int[0];
        public enTPBetState playerAction;
        public bool willLobby;
        public bool willStandUp;
    }

    /// <summary>
    /// One seat's line of the round's result.
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public long finalJetton;
        public long allPacketJetton;
    }

    /// <summary>
    /// Client → server, UIGame42Root.SUB_SITDOWN: sit down on the chair.
    /// </summary>
    [Serializable]
    public class CS_SUBS_SITDOWN
    {
        public int type;
        public int chair;
    }

    /// <summary>
    /// Client → server, UIGame42Root.SUB_ROBOT: auto-play on or off.
    /// </summary>
    [Serializable]
    public class CS_SUBS_ROBOT
    {
        public bool isRobot;
    }
}
