using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The room the server put the client in, and why the client last came back to the lobby.
/// </summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>The last room-enter message.</summary>
    public ClientProto.SC_CMD_ROOM_ENTER_body EnterRoomBodyData;
    /// <summary>Requests waiting for their answer: command → send time.</summary>
    public Dictionary<int, float> mWaitNetMessageDic = new Dictionary<int, float>();

    string mBackReason = string.Empty;

    /// <summary>
    /// No room, no reason, nothing waiting; the client in its home state.
    /// </summary>
    public void Init()
    {
        EnterRoomBodyData = null;
        mWaitNetMessageDic.Clear();
        mBackReason = string.Empty;
        StateManager.SwitchState(StateManager.STATE_HOME, false);
    }

    public void SetBackReason(string reason)
    {
        mBackReason = reason;
    }

    public string GetBackReason()
    {
        return mBackReason;
    }

    /// <summary>
    /// The room-enter message (ClientProto.SC_CMD_ROOM_ENTER_body as JSON): kept for the table,
    /// whose game becomes the current one. An open table rebuilds from it
    /// (GlobalEvent_Enter_Room_Change_Data); otherwise the client goes to the game state, which
    /// opens the table.
    /// </summary>
    internal void OnRoomEnterMessage(string json)
    {
        EnterRoomBodyData = JsonUtility.FromJson<ClientProto.SC_CMD_ROOM_ENTER_body>(json);
        LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(EnterRoomBodyData.gameid);
        if (StateManager.GetCurStateName() == StateManager.STATE_GAME && UIGame6Root.GetInstance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GlobalEventNotify.enEvent.GlobalEvent_Enter_Room_Change_Data, EnterRoomBodyData);
        }
        else
        {
            StateManager.SwitchState(StateManager.STATE_GAME, false);
        }
    }
}
