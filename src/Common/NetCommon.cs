using System;
using UnityEngine;

/// <summary>
/// One message between the client and the server, either way: the command, the game it is for,
/// the game's sub-command, and the message class as JSON.
/// </summary>
[Serializable]
public class NetMessage
{
    public int cmd;
    public string gameid;
    public int subCmd;
    public string data;
}

/// <summary>
/// The client's network layer. Sends go out through OnSend (whoever carries them to the server
/// listens there); the server's messages come in through Receive.
/// </summary>
public static class NetCommon
{
    public static event Action<string> OnSend;

    static float mLastSendTime;

    /// <summary>Stamps when the client last sent, in Time.realtimeSinceStartup seconds.</summary>
    public static void SetLastSendTime(float time)
    {
        mLastSendTime = time;
    }

    internal static void Send(int cmd, string gameId, int subCmd, string json)
    {
        NetMessage msg = new NetMessage();
        msg.cmd = cmd;
        msg.gameid = gameId;
        msg.subCmd = subCmd;
        msg.data = json;
        string envelope = JsonUtility.ToJson(msg);
        if (OnSend != null)
        {
            OnSend(envelope);
        }
    }

    /// <summary>
    /// Asks the server to send the current game's room again (it answers with a room-enter
    /// message marked isReconnect).
    /// </summary>
    public static void RevertGame()
    {
        Send(GlogalGMCommand.CMD_REVERT_GAME, LMMonoSingleton<GameManager>.GetInstance().CurGameId, 0, string.Empty);
    }

    /// <summary>
    /// Sends the back-to-lobby request (ClientProto.CS_CMD_ROOM_BACKLOBBY as JSON) for the current
    /// game. The request is the same whatever isForce says.
    /// </summary>
    public static void RoomBackLobbyMessageRequest(string json, bool isForce)
    {
        Send(GlogalGMCommand.CMD_ROOM_BACKLOBBY, LMMonoSingleton<GameManager>.GetInstance().CurGameId, 0, json);
    }

    /// <summary>
    /// A message from the server: login and room enter go to their managers; game messages go to
    /// Game7's screen when it is open and the message is Game7's, else to Game6 through
    /// GlobalEventNotify as a Poker7MsgData.
    /// </summary>
    public static void Receive(string envelopeJson)
    {
        NetMessage msg = JsonUtility.FromJson<NetMessage>(envelopeJson);
        switch (msg.cmd)
        {
            case GlogalGMCommand.CMD_LOGIN:
                LMMonoSingleton<LoginManager>.GetInstance().OnLoginMessage(msg.data);
                break;
            case GlogalGMCommand.CMD_ROOM_ENTER:
                LMMonoSingleton<LobbyManager>.GetInstance().OnRoomEnterMessage(msg.data);
                break;
            case GlogalGMCommand.CMD_GAME_MESSAGE:
                if (msg.gameid == Game7.UIGame7Config.GAME_ID && Game7.UIGame7Root.Instance != null)
                {
                    Game7.UIGame7Root.Instance.OnServerMessage(msg.subCmd, msg.data);
                }
                else
                {
                    Poker7Proto.Poker7MsgData data = Poker7Proto.Poker7MsgData.Parse(msg.subCmd, msg.data);
                    if (data != null)
                    {
                        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GlobalEventNotify.enEvent.GlobalEvent_Poker7_Message, data);
                    }
                }
                break;
            default:
                Debug.LogWarning("NetCommon: unknown command " + msg.cmd);
                break;
        }
    }
}
