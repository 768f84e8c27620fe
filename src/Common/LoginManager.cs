using UnityEngine;

/// <summary>
/// The player's account, as the server's login message gives it, and the build's settings.
/// </summary>
public class LoginManager : LMMonoSingleton<LoginManager>
{
    /// <summary>The app id of the normal live build (it has its own bank page).</summary>
    public const string NORMAL_APP_LIVE_ID = "com.valravik.poker.live";

    /// <summary>The client follows the device between portrait and landscape.</summary>
    public static bool IsVerticalMode = false;
    /// <summary>The bank page is the vertical one (GameCommon.GetBankPageName).</summary>
    public static bool IsBankRequireRule = false;
    /// <summary>Chips may be brought into a room (the table shows its cashier).</summary>
    public static bool ChipsEnterRoom = true;
    /// <summary>The logo-release build (no cashier on the table).</summary>
    public static bool ReleaseLogoVersion = false;

    public ClientProto.AccountBaseInfo mAccountBaseInfo = new ClientProto.AccountBaseInfo();

    /// <summary>
    /// No account until the server's login message; the settings back to their defaults.
    /// </summary>
    public void Init()
    {
        mAccountBaseInfo = new ClientProto.AccountBaseInfo();
        IsVerticalMode = false;
        IsBankRequireRule = false;
        ChipsEnterRoom = true;
        ReleaseLogoVersion = false;
    }

    /// <summary>The login message: the account (ClientProto.AccountBaseInfo as JSON).</summary>
    internal void OnLoginMessage(string json)
    {
        mAccountBaseInfo = JsonUtility.FromJson<ClientProto.AccountBaseInfo>(json);
    }

    public void SetMyCoinInLin(long coin)
    {
        mAccountBaseInfo.coin = coin;
    }

    public bool CanChipsEnterRoom()
    {
        return ChipsEnterRoom;
    }

    public bool isReleaseLogoVersion()
    {
        return ReleaseLogoVersion;
    }
}
