/*
 * Declares the seven-card table's message types and parses a server game message by sub-command.
 * Parse records the sub-command on a new Poker7MsgData and reads the JSON into at most one of its
 * fields, the one that sub-command selects. The other fields stay null, so a caller must check
 * mCmd or null before reading a field. ChairStatus and SC_SUBS_GAME_STATUS are nested inside other
 * messages, so one parse can fill a player, a status and a past result together.
 */
using System;
using UnityEngine;

// The seven-card poker table's messages, as JsonUtility reads and writes them.
namespace Poker7Proto
{
    /// <summary>
    /// JsonUtility reads and writes enums as their integer values, so these numbers are the values
    /// on the wire. UIGame6Chips.SetChipsCount also uses the number as a count of bet slots:
    /// waitBet_2 shows the first two bets, and CompareCard (5) shows up to five.
    /// </summary>
    public enum enGameState
    {
        enGameState_Stop = 0,
        enGameState_waitBet_1 = 1,
        enGameState_waitBet_2 = 2,
        enGameState_waitBet_3 = 3,
        enGameState_sendCard_4 = 4,
        enGameState_CompareCard = 5,
        enGameState_CompareCard_2 = 6,
    }

    /// <summary>
    /// JsonUtility reads and writes only classes marked Serializable, and only their public fields.
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }

    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public int logicSeq;
        public long nowCoin;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int logicSeq;
        public int card;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList;
    }

    /// <summary>The seat's player; the win fields are filled in a result.</summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        /// <summary>
        /// These are the card codes that UIGame6Root.GetPokerSprite and
        /// UIGame6Config.GetSportModeImage decode.
        /// </summary>
        public int[] holeCards;
        /// <summary>
        /// Holds one bet per betting round and is indexed by round. SetChipsCount shows only the
        /// entries the game state has reached.
        /// </summary>
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int fullSet;
        /// <summary>
        /// UIGame6ResultControl plays each win part only when it is above zero. A nonzero jpWin
        /// takes winJetton into the jackpot amount, so the plain win is then not played separately.
        /// </summary>
        public long jpWin;
        public long murniWin;
        public long winJetton;
        public long fullWin;
        public long shadowWin;
    }

    /// <summary>A round's result (sub-command 7) and the game over (8). ShowKeyCard holds the slot indexes of the winning cards.</summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public ChairStatus nowPlayer;
        public int[] cardList;
        /// <summary>
        /// Lists slot indexes (0–6) into cardList, not card codes.
        /// </summary>
        public int[] ShowKeyCard;
        /// <summary>
        /// The chips panel turns this into a pay-table row as 10 - cardType. For example, cardType
        /// 10 gives row 0 (RoyalFlush), and cardType 1 gives row 9 (OnePair).
        /// </summary>
        public int cardType;
        public int jPCardType;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int gameUniqueId;
        public enGameState gameStatus;
        public ChairStatus nowPlayer;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public int gameUniqueId;
        public enGameState gameStatus;
        public ChairStatus nowPlayer;
        /// <summary>
        /// Holds the jackpot value per hand type, used by SetJappyValue. murniWinGet holds the
        /// prize per hand type, used by SetChipsPrize. Both are in enJoppyType order.
        /// </summary>
        public int[] mWinGet;
        public int[] murniWinGet;
        public int fullSet;
        public SC_SUBS_COMP_CARDS_RES gameResult;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }

    /// <summary>The room's own data inside the room-enter message (FixRoomInfo.fixRoomPrivate).</summary>
    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        /// <summary>
        /// Holds the table's status at the moment the player enters, which is used to restore the
        /// table.
        /// </summary>
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>One game message from the server: mCmd is its sub-command, and the field that sub-command names holds it.</summary>
    public class Poker7MsgData
    {
        public int mCmd;
        public SC_SUBS_CALL_IN mCallIn;
        public SC_SUBS_SET_FULL mSetFull;
        public SC_SUBS_SEND_BET mSendBet;
        public SC_SUBS_SEND_HAND_CARD mSendHandCard;
        public SC_SUBS_COMP_CARDS_RES mCompCards;
        /// <summary>
        /// Uses the same type as mCompCards. Which field is set tells a round result (7) apart from
        /// the game over (8).
        /// </summary>
        public SC_SUBS_COMP_CARDS_RES mGameOver;
        public SC_SUBS_GAME_START mGameStart;
        public SC_SUBS_GAME_STATUS mPlayerLeave;
        public SC_SUBS_ROOM_BACKLOBBY mBackLobby;
        public SC_SUBS_REFRESH_BALANCE mRefreshBalance;

        public static Poker7MsgData Parse(int subCmd, string json)
        {
            Poker7MsgData msg = new Poker7MsgData();
            msg.mCmd = subCmd;
            // Sub-commands 1 and 2 share a field, as do 4 and 5, so mCmd is the only way to tell
            // them apart. Any sub-command not listed returns a message with mCmd set and every
            // field null.
            switch (subCmd)
            {
                case 1:
                case 2:
                    msg.mCallIn = JsonUtility.FromJson<SC_SUBS_CALL_IN>(json);
                    break;
                case 3:
                    msg.mSetFull = JsonUtility.FromJson<SC_SUBS_SET_FULL>(json);
                    break;
                case 4:
                case 5:
                    msg.mSendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(json);
                    break;
                case 6:
                    msg.mSendHandCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(json);
                    break;
                case 7:
                    msg.mCompCards = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json);
                    break;
                case 8:
                    msg.mGameOver = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json);
                    break;
                case 9:
                    msg.mGameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
                    break;
                case 10:
                    // A player-leave message carries a whole game status.
                    msg.mPlayerLeave = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(json);
                    break;
                case 13:
                    msg.mBackLobby = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(json);
                    break;
                case 15:
                    msg.mRefreshBalance = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(json);
                    break;
            }
            return msg;
        }
    }
}
