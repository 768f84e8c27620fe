using Game6;
using UnityEngine;

/// <summary>
/// The client's state: at home (no table) or in the game (the Game6 table open).
/// </summary>
public static class StateManager
{
    public const string STATE_HOME = "CStateHome";
    public const string STATE_GAME = "CStateGame";
    const string TABLE_PAGE = "UIGame6Root";

    static string mCurStateName = STATE_HOME;

    public static string GetCurStateName()
    {
        return mCurStateName;
    }

    /// <summary>
    /// CStateGame opens the table and starts it; CStateHome closes it and the pages over it. The
    /// flag changes nothing.
    /// </summary>
    public static void SwitchState(string name, bool isForce)
    {
        mCurStateName = name;
        if (name == STATE_GAME)
        {
            GameObject page = GameCommon.OpenUI(TABLE_PAGE, false);
            if (page != null)
            {
                page.GetComponent<UIGame6Root>().MyStart();
            }
        }
        else if (name == STATE_HOME)
        {
            foreach (string page in new[] { TABLE_PAGE, UIGame6Config.S_GAME6_CHIPSPAGE, UIGame6Config.S_GAME6_EDITFULPAGE,
                UIGame6Config.S_GAME6_TIPSPAGE, UIGame6Config.S_GAME6_TISHIPAGE, UIGame6Config.S_GAME6_RULERPAGE, GameCommon.S_WAITPAGE })
            {
                GameCommon.HideUI(page);
            }
        }
    }
}
