/*
 * Holds the session state that other code reads and sets (login token, cipher, platform type,
 * auto-login flag, JSON and asset-bundle config) and owns the list of games enabled for this
 * build. Init starts the localization, login and lobby managers in that order, then calls
 * SelectGameList, so the game list stays null until Init has run. HasGame and IsInOBBList both
 * check names against that one list. The static message helpers turn numeric strings into
 * localized text and then show either a modal box or a tip page.
 */
using UnityEngine;
using DG.Tweening;
using System.Security.Cryptography;

public partial class GameManager : LMMonoSingleton<GameManager>
{
    public bool mFirstLogin = false;
    string mLoginToken = string.Empty;
    private int mPlatformType = 2;
	Cipher mCipher;
	private bool mAutoLogin = true;
	private JosnConfigData mConfigData;
	private AssetBundleJson mAssetBundleData;
    /// <summary>
    /// Set only by SelectGameList through SetGameList, and it refers to one row of a config table.
    /// </summary>
    string[] mGameList;
    string[] mExtraList;

    public enum enMsgBox_Type
    {
        enType_Box = 0,
        enType_Tip = 1,
    }
	public void Init(){
		LocManager.GetInstance ().Init ();
		LoginManager.GetInstance ().Init ();
		LobbyManager.GetInstance ().Init ();
		SelectGameList ();
    }
    public bool FirstLogin
    {
        get { return mFirstLogin; }
        set { mFirstLogin = value; }
    }
    public string LoginToken
    {
        get { return mLoginToken; }
        set { mLoginToken = value; }
    }
    public Cipher CurrentCipher
    {
        get { return mCipher; }
        set { mCipher = value; }
    }
    public int PlatformType
    {
        get { return mPlatformType; }
        set { mPlatformType = value; }
    }

	public bool AutoLogin
	{
		get { return mAutoLogin; }
		set { mAutoLogin = value; }
	}

	/// <summary>
	/// Empty or "0" yields an empty string, a numeric string such as "12" is looked up as a
	/// Spt_Loc_Common key, and any other text such as "abc" is returned unchanged.
	/// </summary>
	public static string GetLocText(string value)
	{
		if (string.IsNullOrEmpty (value)) {
			return string.Empty;
		}
		string text = string.Empty;
		if (value != "0") {
			int key = 0;
			if(int.TryParse(value , out key))
			{
				text = LocManager.GetInstance ().GetString ((Spt_Loc_Common)key);
			}else{
				text = value;
			}
		}
		return text;
	}

	public static void ShowMessage(string message , enMsgBox_Type type , string prefix = "")
	{
		// Calls GameCommon.HideUI when GameCommon.TopPageName matches the target page, before the page is shown again.
		switch (type) {
		case enMsgBox_Type.enType_Box:
			if (GameCommon.TopPageName.CompareTo (CommonUI.MessageBoxPageName ()) == 0) {
				GameCommon.HideUI (CommonUI.MessageBoxPageName ());
			}	
			break;
		case enMsgBox_Type.enType_Tip:
			if (GameCommon.TopPageName.CompareTo (CommonUI.TipsPageName ()) == 0) {
				GameCommon.HideUI (CommonUI.TipsPageName ());
			}	
			break;
		default:
			break;
		}

		string title = LocManager.GetInstance ().GetString (Spt_Loc_Common.KEY_NOTICE_TITLE);
		// Resolves content the same way as GetLocText, but a null message fails TryParse and
		// leaves content null. For example, a null message with prefix "Err: " ends up as "Err: ".
		string content = string.Empty;
		if (message != "0") {
			int key = 0;
			if (int.TryParse (message, out key)) {
				content = LocManager.GetInstance ().GetString ((Spt_Loc_Common)key);
			} else {
				content = message;
			}
		}
		if (!string.IsNullOrEmpty (prefix)) {
			content = prefix + content;
		}
		// Only the box shows the localized notice title; a tip shows the content alone.
		switch (type) {
		case enMsgBox_Type.enType_Box:
			ShowMessageBox (title, content);
			break;
		case enMsgBox_Type.enType_Tip:
			ShowTips (content);
			break;
		default:
			break;
		}

	}

	static void ShowMessageBox (string title , string content)
	{
		// Hides the box even when it is not the top page, so the page is always reopened before
		// Show is called.
		GameCommon.HideUI (CommonUI.MessageBoxPageName ());
		GameObject page = GameCommon.OpenUI (CommonUI.MessageBoxPageName (), false);
		// If the page fails to open or has no UIMessageBoxPage component, nothing is shown and no
		// error is raised.
		if (page != null) {
			UIMessageBoxPage messageBox = page.GetComponent<UIMessageBoxPage> ();
			if (messageBox != null) {
				// The OK callback closes the page, so every box closes itself when the user
				// dismisses it.
				messageBox.Show (UIMessageBoxPage.Show_Type.MB_OK, title, content , (result) => {
					GameCommon.HideUI (CommonUI.MessageBoxPageName ());
				});
			}
		}
	}

	static void ShowTips (string content)
	{
		GameObject page = GameCommon.OpenUI (CommonUI.TipsPageName (), false);
		if (page != null) {
			UITipsPage tips = page.GetComponent<UITipsPage> ();
			if (tips != null) {
				tips.ShowTips (content);
			}
		}
	}

	/// <summary>
	/// Picks this build's game list by matching Application.identifier against four id tables in a
	/// fixed order; the first exact match wins and its position selects the row of the paired GameLists
	/// table. An unmatched id falls back to row 0 of Config_Gol.GameLists.
	/// </summary>
	void SelectGameList() {
		string identifier = Application.identifier;
		for (int i = 0; i < Config_Gaz.AppIds.Length; i++) {
			if (Config_Gaz.AppIds [i].CompareTo (identifier) == 0) {
				SetGameList (i, Config_Gaz.GameLists);
				return;
			}
		}
		// HD ids index the same GameLists rows as the ordinary ids, so an identifier found at
		// Config_Gaz.HdAppIds[1] selects Config_Gaz.GameLists[1].
		for (int i = 0; i < Config_Gaz.HdAppIds.Length; i++) {
			if (Config_Gaz.HdAppIds [i].CompareTo (identifier) == 0) {
				SetGameList (i, Config_Gaz.GameLists);
				return;
			}
		}

		for (int i = 0; i < Config_Gol.AppIds.Length; i++) {
			if (Config_Gol.AppIds [i].CompareTo (identifier) == 0) {
				SetGameList (i, Config_Gol.GameLists);
				return;
			}
		}
		for (int i = 0; i < Config_Gol.HdAppIds.Length; i++) {
			if (Config_Gol.HdAppIds [i].CompareTo (identifier) == 0) {
				SetGameList (i, Config_Gol.GameLists);
				return;
			}
		}
		SetGameList (0, Config_Gol.GameLists);
	}
	/// <summary>
	/// Index must be within the bounds of lists; a table with more ids than GameLists rows would throw
	/// here.
	/// </summary>
	void SetGameList(int index , string[][] lists){
		mGameList = lists [index];
	}

	internal bool HasGame(string gameName){
		bool found = false;
        // Needs Init to have run first: while mGameList is still null, reading Length throws.
        for (int i = 0; i < mGameList.Length; i++) {
			if (mGameList[i].CompareTo (gameName) == 0) {
				found = true;
				break;
			}
		}
        // Logs the result on every call.
        Debug.Log("----------------have game --------" + found);
		return found;
	}

	public JosnConfigData ConfigData
	{
		get { return mConfigData; }
		set { mConfigData = value; }
	}

	public AssetBundleJson AssetBundleData
	{
		get { return mAssetBundleData; }
		set { mAssetBundleData = value; }
	}

    internal bool IsInOBBList(string gameName)
    {
        // Reads the same list as HasGame through G_OBBNameList, but compares with Equals and
        // returns false instead of throwing when the list is still null.
        string[] g_OBBList = G_OBBNameList;

        bool found = false;
        if (g_OBBList != null)
        {
            for (int i = 0; i < g_OBBList.Length; i++)
            {
                if (g_OBBList[i].Equals(gameName))
                {
                    found = true;
                    break;
                }
            }
        }
        return found;
    }



	// 获得列表
	internal string[] G_OBBNameList
	{
		// Returns the selected list itself rather than a copy, so changes made by a caller also
		// affect HasGame.
		get { return mGameList; }
	}
}
