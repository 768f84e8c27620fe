using System;
using System.Collections.Generic;

/// <summary>
/// Hands the server's data on to the screens that registered for it.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    public enum enEvent
    {
        GlogalEvent_UpdateRoomData = 0,
        GlobalEvent_Poker7_Message = 1,
        GlobalEvent_Enter_Room_Change_Data = 2,
    }

    readonly Dictionary<enEvent, List<Action<int, object>>> mHandlers = new Dictionary<enEvent, List<Action<int, object>>>();

    public void RegeditEvent(enEvent ev, Action<int, object> handler)
    {
        List<Action<int, object>> list;
        if (!mHandlers.TryGetValue(ev, out list))
        {
            list = new List<Action<int, object>>();
            mHandlers[ev] = list;
        }
        list.Add(handler);
    }

    public void UnRegeditEvent(enEvent ev, Action<int, object> handler)
    {
        List<Action<int, object>> list;
        if (mHandlers.TryGetValue(ev, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Calls every handler of the event with ((int)ev, data). A handler may register or remove
    /// handlers while it runs; the call goes to the ones registered when the event was sent.
    /// </summary>
    public void SendEvent(enEvent ev, object data)
    {
        List<Action<int, object>> list;
        if (!mHandlers.TryGetValue(ev, out list))
        {
            return;
        }
        foreach (Action<int, object> handler in list.ToArray())
        {
            handler((int)ev, data);
        }
    }
}
