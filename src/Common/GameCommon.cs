using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages (prefabs from Resources, opened under the UI root "UIRoot") and the game messages.
/// </summary>
public static class GameCommon
{
    public const string S_WAITPAGE = "UIWaitPage";
    public const string S_REFRESHPAGE = "UIRefreshPage";

    const string UI_ROOT = "UIRoot";
    const string BANK_PAGE = "UIBankPage";
    const string BANK_PAGE_VERTICAL = "UIBankPageForVertical";
    const string BANK_PAGE_WLUNIX = "UIBankWlunixPage";

    static GameObject mUIRoot;
    /// <summary>The open pages, the last opened on top.</summary>
    static readonly List<GameObject> mOpenPages = new List<GameObject>();

    /// <summary>
    /// The open page of that name, else a new one from the prefab of that name, on top of the
    /// others; null when there is no such prefab. Pages always open at once, whatever isAsync says.
    /// </summary>
    public static GameObject OpenUI(string name, bool isAsync)
    {
        GameObject page = FindOpenPage(name);
        if (page != null)
        {
            return page;
        }
        GameObject prefab = Resources.Load<GameObject>(name);
        if (prefab == null)
        {
            Debug.LogError("GameCommon.OpenUI: no page " + name);
            return null;
        }
        if (mUIRoot == null)
        {
            mUIRoot = new GameObject(UI_ROOT);
        }
        page = Object.Instantiate(prefab, mUIRoot.transform);
        page.name = name;
        mOpenPages.Add(page);
        return page;
    }

    /// <summary>
    /// Closes the page of that name, if open: it is no longer open at once, and destroyed at the
    /// end of the frame.
    /// </summary>
    public static void HideUI(string name)
    {
        GameObject page = FindOpenPage(name);
        if (page == null)
        {
            return;
        }
        mOpenPages.Remove(page);
        page.SetActive(false);
        Object.Destroy(page);
    }

    /// <summary>The page on top, or an empty string.</summary>
    public static string TopPageName
    {
        get
        {
            mOpenPages.RemoveAll(page => page == null);
            return mOpenPages.Count == 0 ? string.Empty : mOpenPages[mOpenPages.Count - 1].name;
        }
    }

    public static string GetBankPageName()
    {
        return LoginManager.IsBankRequireRule ? BANK_PAGE_VERTICAL : BANK_PAGE;
    }

    public static string GetWlunixBankPageName()
    {
        return BANK_PAGE_WLUNIX;
    }

    public static void SendGameMessage(int cmd, string gameId, int subCmd, string json)
    {
        NetCommon.Send(cmd, gameId, subCmd, json);
    }

    static GameObject FindOpenPage(string name)
    {
        // A page destroyed some other way (or by the engine's reset) is no longer open.
        mOpenPages.RemoveAll(page => page == null);
        return mOpenPages.Find(page => page.name == name);
    }
}

/// <summary>
/// The envelope's command numbers.
/// </summary>
public static class GlogalGMCommand
{
    public const int CMD_LOGIN = 1;
    public const int CMD_ROOM_ENTER = 2;
    public const int CMD_GAME_MESSAGE = 3;
    public const int CMD_REVERT_GAME = 4;
    public const int CMD_ROOM_BACKLOBBY = 32;
}
