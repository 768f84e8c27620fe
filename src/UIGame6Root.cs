/*
 * Drives a single-player seven-card poker table screen in Unity. Room state is read from the
 * lobby's room-enter data, and the same hand is drawn in two parallel poker views, a card view and
 * a sport view, that one button switches between; chips, user bar and result controls are kept in
 * step with them. Player actions leave as JSON protocol messages tagged with a command number, and
 * each bet advances a local logic sequence counter. Incoming game messages arrive through the
 * global event hub, are checked against that counter, and are then dispatched by command number.
 * Card and win animations run as coroutines kept in fields, so any handler can stop them before
 * redrawing.
 */
using System.Collections;
using System.Collections.Generic;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game6;

/// <summary>
/// Registers itself as the static instance in Awake. MyStart wires events and loads the room, and
/// OnDestroy undoes that wiring and releases references.
/// </summary>
public class UIGame6Root : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    Button mRulerButton;
    [SerializeField]
    Button mExitButton;
    [SerializeField]
    Button mSprotButton;
    [SerializeField]
    Button mWinEffectButton;
    [SerializeField]
    Button mCashierButton;
    [SerializeField]
    Button mStopWinButoon;
    [SerializeField]
    Text mRoomIdText;
    [SerializeField]
    Text mPlayerNameText;
    [SerializeField]
    Text mUniqueIdText;
    [SerializeField]
    Text mTishiText;
    [SerializeField]
    Text mViewModeText;
    [SerializeField]
    Animator mExitAni;
    /// <summary>
    /// Card-view poker control. Every hand update is applied to it and to mSprotPoker alike, so
    /// switching views never shows stale cards.
    /// </summary>
    [SerializeField]
    UIGame6Poker mCardPoker;
    [SerializeField]
    UIGame6Poker mSprotPoker;
    /// <summary>
    /// Root objects of the two views; ChangePoker keeps exactly one of them active.
    /// </summary>
    [SerializeField]
    GameObject mCardPokerRoot;
    [SerializeField]
    GameObject mSprotPokerRoot;
    [SerializeField]
    UIGame6Chips mGameChips;
    [SerializeField]
    UIGame6UserBar mUserBar;
    [SerializeField]
    UIGame6ResultControl mGameResulet;
    /// <summary>
    /// Indexed by the number and figure indices that UIGame6Config.GetSportModeImage returns; an
    /// index outside an array leaves that sprite null.
    /// </summary>
    [SerializeField]
    Sprite[] mLYMNumAry;
    [SerializeField]
    Sprite[] mLYMManAry;
    [SerializeField]
    Sprite mLYMBtnCardSpt;
    [SerializeField]
    Sprite mLYMBtnManSpt;
    /// <summary>
    /// Plays the hand-type voice clips; the win-effect button mutes it instead of stopping it.
    /// </summary>
    [SerializeField]
    AudioSource mEffectAudioSource;
    [SerializeField]
    AudioClip m4kAudioClip;
    [SerializeField]
    AudioClip m5kAudioClip;
    [SerializeField]
    AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    AudioClip mStrFlushAudioClip;
    [SerializeField]
    Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    Sprite mWinEffectBGMuteSprite;
    /// <summary>
    /// Exposed read-only through AllCardsSprites.
    /// </summary>
    [SerializeField]
    Sprite[] mAllCardsSpt;
    #endregion
    #region private data
    long mCurBonusCount = 0;
    int mCurState = 0;
    #endregion
    #region property
    /// <summary>
    /// Balance outside the table. It comes from allPacketJetton, or from the account coin when
    /// allPacketJetton is zero, and is refreshed by call-in and balance replies.
    /// </summary>
    public long CashValue { get; set; }
    /// <summary>
    /// Credit on the table. SendBet refuses to send while it is below BlindValue, and game-over
    /// handling either replaces it or adds the win to it.
    /// </summary>
    public long TotalJetton { get; set; }
    /// <summary>
    /// Blind, coin-to-cash rate and call-in size are loaded only by UpdateRoomData from the room's
    /// private JSON.
    /// </summary>
    public int BlindValue { get; private set; }
    public int RateValue { get; private set; }
    public int CallInValue { get; private set; }
    /// <summary>
    /// Logic sequence that every sequenced server message is checked against. AfterSendMessage adds
    /// one, an accepted message overwrites it, and a revert sets it to -1.
    /// </summary>
    public int LogicSeqId { get; private set; }
    public int UniqueId { get; private set; }
    /// <summary>
    /// Copy of the room's mWinGet array, later handed to mGameChips.SetJappyValue in JoionGame.
    /// </summary>
    public int[] WinedScale { get; private set; }
    /// <summary>
    /// Copy of the latest bet list. ShowPlayerOver draws the final chip counts from it, and
    /// UpdateRoomData keeps the old value when the room has no bet list.
    /// </summary>
    public int[] CurInvestedScale { get; private set; }
    public int[] CurWinScale { get; private set; }
    public string GameID { get; private set; }
    public string RoomID { get; private set; }
    public Sprite[] AllCardsSprites
    {
        get { return mAllCardsSpt; }
    }
    /// <summary>
    /// Hand being shown. It is replaced by deal messages, by the result card list on reload, and by
    /// every DoShowCard call.
    /// </summary>
    public int[] CurCard;
    /// <summary>
    /// Set in each Awake, so the most recently awoken root wins; it stays null before any Awake.
    /// </summary>
    static UIGame6Root _instance;
    #endregion
    #region ani
    /// <summary>
    /// Handles of running coroutines. They are kept so that ClearPokerUI and ClearNode can stop
    /// each one and null it before new animations start.
    /// </summary>
    Coroutine WaitAniCor;
    Coroutine ShowCardCor;
    Coroutine ShowCardCor2;
    Coroutine SelecCardCor;
    Coroutine SelecCardCor2;
    Coroutine EndWinCor;
    #endregion
    #region state
    /// <summary>
    /// Current multiplier setting. It is never 0, because SetFulScale maps 0 to 1, and it seeds the
    /// edit page.
    /// </summary>
    int CurFulVal = 1;
    /// <summary>
    /// Set when a round starts or cards are dealt. It is cleared by bet results, game over and the
    /// stop state, and OnMessageCallIn shows the bet/fold buttons only while it is true.
    /// </summary>
    bool IsStart = true;
    /// <summary>
    /// Gates the stop-win button: command 14 is sent only while this is true and the seat is the
    /// local player.
    /// </summary>
    bool IsCountWin = false;
    /// <summary>
    /// Toggled by the win-effect button. It decides whether PlaySound and PlayBGEffectSound drive
    /// the SoundManager's background sound.
    /// </summary>
    bool IsPlayBGEffectSound = true;
    #endregion
    /// <summary>
    /// NoPlayer when the seat has no player id, Player when the id equals the logged-in account id,
    /// and Watcher for any other id.
    /// </summary>
    public enum enPlayerState
    {
        NoPlayer = 0,
        Player = 1,
        Watcher = 2
    }
    /// <summary>
    /// Recomputed on every room load, join and deal. It decides whether the stop-win button appears
    /// and which controls the user bar offers.
    /// </summary>
    public enPlayerState mCurGameState = enPlayerState.Player;
    ChairStatus CurPlayerInfo;
    /// <summary>
    /// Which poker view is visible. MyStart sets SPROT and then calls ChangePoker, so the screen
    /// opens in the card view.
    /// </summary>
    internal enum enGameType
    {
        CARD,
        SPROT
    }
    private enGameType CurGameType;
    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static UIGame6Root GetInstance()
    {
        return _instance;
    }
    /// <summary>
    /// Runs before MyStart. An orientation read as anything other than the two portrait values,
    /// unknown or face up included, locks the screen to LandscapeLeft.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        // A device held in neither portrait orientation forces LandscapeLeft; one held in portrait
        // gets auto-rotation between the two landscape orientations.
        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }
    /// <summary>
    /// Runs every frame. Escape opens the same exit confirmation as the exit button, and on
    /// non-Windows platforms the accelerometer switches the layout.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitButtonClick();
        }
        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            // An x-axis reading at or beyond ±0.8 asks for the vertical layout, and a y-axis
            // reading beyond ±0.8 asks for the horizontal one. Because the y check runs second, it
            // wins when both axes pass the threshold.
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }
        // Called each frame so the SoundManager background sound keeps following the effect
        // source's playing state and the toggle.
        PlayBGEffectSound();
    }
    /// <summary>
    /// Entry point after the scene loads. The global handlers are registered before UpdateRoomData
    /// runs, so room updates or game messages raised from then on reach this screen.
    /// </summary>
    public void MyStart()
    {
        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
        LMMonoSingleton<SoundManager>.GetInstance().PlayBackGroudSound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_BG), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_GAME_IN));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RegeditEvent(GlobalEventNotify.enEvent.GlogalEvent_UpdateRoomData, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RegeditEvent(GlobalEventNotify.enEvent.GlobalEvent_Poker7_Message, HandleReciveMessage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RegeditEvent(GlobalEventNotify.enEvent.GlobalEvent_Enter_Room_Change_Data, HandleEnter_Room_Change_Data);
        RegEvent();
        // Result-control callbacks. mGameResulet calls these while it replays a settlement, and
        // they drive card highlights, chip effects and voices here.
        mGameResulet.mMurniWin = this.OnMurniWin;
        mGameResulet.mJpWin = this.OnJappyWin;
        mGameResulet.mFullWin = this.OnFullWin;
        mGameResulet.mOnlyWin = this.OnOnlyWin;
        mGameResulet.OnShowCard = this.OnShowCardImg;
        mGameResulet.mShadowWin = this.ShadowWin;
        // The cashier button shows only when LoginManager allows chips to enter the room, and it
        // is always hidden for the release-logo version.
        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanChipsEnterRoom());
        if (LMMonoSingleton<LoginManager>.GetInstance().isReleaseLogoVersion())
        {
            mCashierButton.gameObject.SetActive(false);
        }
        UpdateRoomData();
        // Empties the lobby's pending network message dictionary when the table opens.
        LMMonoSingleton<LobbyManager>.GetInstance().mWaitNetMessageDic.Clear();
        // Fills the scale tip by plain text replacement. With RateValue 100, {CASH} becomes "100"
        // and {CHIPS} becomes "1".
        SetInfoText(LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, RateValue.ToString()).Replace(INFO_CHIPS, "1"));
        CurGameType = enGameType.SPROT;
        ChangePoker();
    }
    /// <summary>
    /// Placeholder tokens replaced in the localized scale text.
    /// </summary>
    private readonly string INFO_CASH = "{CASH}";
    private readonly string INFO_CHIPS = "{CHIPS}";
    #region send
    /// <summary>
    /// Returns false without sending when the credit cannot cover the blind; for example,
    /// TotalJetton 40 with BlindValue 50 sends nothing. Otherwise it sends command 4 and returns
    /// true.
    /// </summary>
    public bool SendBet(int betType)
    {
        if (TotalJetton < BlindValue)
        {
            return false;
        }
        print(System.DateTime.Now.Second + ":" + System.DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        CS_SUBS_SEND_BET msg = new CS_SUBS_SEND_BET();
        msg.betType = betType;
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 4, json);
        AfterSendMessage();
        return true;
    }
    /// <summary>
    /// Same message as SendBet with no blind check, so it always sends and returns true.
    /// </summary>
    public bool SendBetDirect(int betType)
    {
        CS_SUBS_SEND_BET msg = new CS_SUBS_SEND_BET();
        msg.betType = betType;
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 4, json);
        AfterSendMessage();
        return true;
    }
    /// <summary>
    /// Sends command 1 with the current table credit and the requested count. It does not call
    /// AfterSendMessage, so LogicSeqId is not advanced.
    /// </summary>
    public void CallIn(int count)
    {
        CS_SUBS_CALL_IN msg = new CS_SUBS_CALL_IN();
        msg.nowCoin = TotalJetton;
        msg.callCoinCount = count;
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 1, json);
        print("call in + " + json);
    }
    /// <summary>
    /// Reuses the call-in message layout but sends it as command 2.
    /// </summary>
    public void CallOut(int count)
    {
        CS_SUBS_CALL_IN msg = new CS_SUBS_CALL_IN();
        msg.nowCoin = TotalJetton;
        msg.callCoinCount = count;
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 2, json);
        print("call out + " + json);
    }
    /// <summary>
    /// Sends command 3 with the chosen value. The reply comes back through OnMessageFul, which
    /// closes the edit page.
    /// </summary>
    public void SendFul(int card)
    {
        CS_SUBS_SET_FULL msg = new CS_SUBS_SET_FULL();
        msg.card = card;
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 3, json);
    }
    /// <summary>
    /// Sends a bet message with no fields set, as command 8.
    /// </summary>
    public void SendSave()
    {
        print("----------------------------send save-----------------------------");
        CS_SUBS_SEND_BET msg = new CS_SUBS_SEND_BET();
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 8, json);
    }
    /// <summary>
    /// Opens the refresh page before sending command 15. OnMessageRefreshBalance hides that page
    /// when the reply arrives.
    /// </summary>
    public void RefreshBalance()
    {
        GameCommon.OpenUI(GameCommon.S_REFRESHPAGE, false);
        SC_SUBS_REFRESH_BALANCE msg = new SC_SUBS_REFRESH_BALANCE();
        string json = JsonUtility.ToJson(msg);
        GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 15, json);
    }
    /// <summary>
    /// Type 2 means call out with the credit, and any other type means call in with the cash.
    /// </summary>
    public void OnCallButton(int type)
    {
        if (type == 2)
        {
            CallInOut(RateValue, CallInValue, TotalJetton, type);
        }
        else
        {
            CallInOut(RateValue, CallInValue, CashValue, type);
        }
    }
    /// <summary>
    /// Opens the buy-chips dialog with the rate, call-in size and coin; its confirm sends the count.
    /// </summary>
    void CallInOut(int rate, int callIn, long coin, int type)
    {
        GameObject page = GameCommon.OpenUI(UIGame6Config.S_GAME6_CHIPSPAGE, false);
        if (page != null)
        {
            page.GetComponent<UIGame6ButChipsPage>().OpenBuyChipPage(rate, callIn, coin, type);
        }
    }
    public void OnFulButtonClick()
    {
        OpenEditFulPage();
    }
    /// <summary>
    /// Opens the multiplier editor primed with CurFulVal. A missing page or component is skipped
    /// silently.
    /// </summary>
    void OpenEditFulPage()
    {
        GameObject page = GameCommon.OpenUI(UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (page != null)
        {
            UIGame6EditFULPage editPage = page.GetComponent<UIGame6EditFULPage>();
            if (editPage != null)
            {
                editPage.OpenEidtFULPage(CurFulVal);
            }
        }
    }
    public int GetLogicSeq()
    {
        return LogicSeqId;
    }
    public void ShowSaveButton()
    {
        mUserBar.ShowSaveButton();
    }
    void ShowBetFold()
    {
        mUserBar.ShowBetFoldButton(false, true, true, true);
    }
    /// <summary>
    /// Runs after each bet send. It hides the bet/fold buttons until a reply redraws them, advances
    /// LogicSeqId so the reply's sequence falls inside the accepted window, and stamps the send
    /// time.
    /// </summary>
    void AfterSendMessage()
    {
        mUserBar.HideBFButton();
        LogicSeqId = LogicSeqId + 1;
        NetCommon.SetLastSendTime(Time.realtimeSinceStartup);
    }
    /// <summary>
    /// Accepts a server sequence equal to LogicSeqId or up to two above it. With LogicSeqId 10,
    /// sequences 10, 11 and 12 are adopted, while 9 or 13 starts a revert.
    /// </summary>
    bool ProcessNeedRevertGame(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + LogicSeqId);
        if (LogicSeqId != seq && LogicSeqId != seq - 1 && LogicSeqId != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + LogicSeqId);
            // On a mismatch the counter is set to -1 and the last send time is pushed two seconds
            // ahead before the revert is requested. The caller then drops the message.
            LogicSeqId = -1;
            NetCommon.SetLastSendTime(Time.realtimeSinceStartup + 2f);
            NetCommon.RevertGame();
            return true;
        }
        LogicSeqId = seq;
        return false;
    }
    #endregion
    #region HandMassage
    /// <summary>
    /// Room data changed: stop animations, close popups and rebuild everything from the lobby's
    /// room-enter data.
    /// </summary>
    void HandleUpdateRoomDataEvent(int en, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        FlikerPokerUI();
    }
    /// <summary>
    /// Leave-room reply. A failure closes the waiting page and shows the server reason. A success
    /// acts only when the leaving player id equals the local account id.
    /// </summary>
    void HandleSC_CMD_ROOMBACKLOBBY(SC_SUBS_ROOM_BACKLOBBY recv)
    {
        if (!recv.result)
        {
            GameCommon.HideUI(GameCommon.S_WAITPAGE);
            GameManager.ShowMessage(recv.reason, GameManager.enMsgBox_Type.enType_Tip, string.Empty);
        }
        else
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(recv.levelPlayerId) == 0)
            {
                // The stored coin is updated only when jetton is above -999999999; anything at or
                // below that leaves it unchanged.
                if (recv.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoinInLin(recv.jetton);
                }
                // The home switch and back reason apply only while the game state is active. The
                // reason is cleared first and then set to the localized text.
                if (StateManager.GetCurStateName() == "CStateGame")
                {
                    StateManager.SwitchState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.GetLocText(recv.reason));
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                    // In vertical mode the orientation is restored for the lobby: a horizontal
                    // layout keeps landscape, and any other layout returns to Portrait.
                    if (LoginManager.IsVerticalMode)
                    {
                        if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen)
                        {
                            // A horizontal layout in vertical mode forces LandscapeLeft unless the
                            // device is held in portrait.
                            if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.LandscapeLeft;
                            }
                        }
                        else
                        {
                            Screen.orientation = ScreenOrientation.Portrait;
                        }
                    }
                }
                // The leave sound plays for the local player's departure even when the state was
                // not CStateGame.
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_GAME_OUT));
            }
        }
    }
    /// <summary>
    /// On a reconnect the redraw is skipped when the room's logic sequence is nonzero and equals
    /// LogicSeqId. For example, both at 12 means nothing changes, while a room sequence of 0 always
    /// redraws.
    /// </summary>
    void HandleEnter_Room_Change_Data(int en, object data)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body msg = LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomBodyData;
        if (msg == null)
        {
            return;
        }
        if (msg.isReconnect)
        {
            ClientProto.FixRoomInfo roomInfo = msg.roomInfo;
            Poker7Proto.PveRoomPoker7Info fixRoomPrivate = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
            if (fixRoomPrivate.gameStatus.logicSeq != 0 && fixRoomPrivate.gameStatus.logicSeq == LogicSeqId)
            {
                return;
            }
        }
        FlikerPokerUI();
    }
    /// <summary>
    /// Handles messages in two passes. The first validates the sequence of commands 1, 3, 4, 6, 7,
    /// 8, 9, 10 and 15, and a failed check drops the message. The second dispatches the message.
    /// Commands 2, 5 and 13 skip validation, command 10 is only validated, and unlisted commands
    /// are ignored.
    /// </summary>
    void HandleReciveMessage(int en, object data)
    {
        // The event payload must be a Poker7MsgData; any other type makes this cast throw.
        Poker7MsgData msg_data = (Poker7MsgData)data;
        bool isError = false;

        switch (msg_data.mCmd)
        {
            case 1:
                isError = ProcessNeedRevertGame(msg_data.mCallIn.logicSeq);
                break;
            case 3:
                isError = ProcessNeedRevertGame(msg_data.mSetFull.logicSeq);
                break;
            case 4:
                isError = ProcessNeedRevertGame(msg_data.mSendBet.logicSeq);
                break;
            case 6:
                isError = ProcessNeedRevertGame(msg_data.mSendHandCard.logicSeq);
                break;
            case 7:
                isError = ProcessNeedRevertGame(msg_data.mCompCards.logicSeq);
                break;
            case 9:
                isError = ProcessNeedRevertGame(msg_data.mGameStart.logicSeq);
                break;
            case 10:
                isError = ProcessNeedRevertGame(msg_data.mPlayerLeave.logicSeq);
                break;
            case 8:
                isError = ProcessNeedRevertGame(msg_data.mGameOver.logicSeq);
                break;
            case 15:
                isError = ProcessNeedRevertGame(msg_data.mRefreshBalance.logicSeq);
                break;
        }
        if (isError)
        {
            return;
        }

        switch (msg_data.mCmd)
        {
            case 1:
                OnMessageCallIn(msg_data.mCallIn);
                break;
            // Command 2 reuses the call-in payload and handler.
            case 2:
                OnMessageCallIn(msg_data.mCallIn);
                break;
            case 3:
                OnMessageFul(msg_data.mSetFull);
                break;
            case 4:
                OnMessageSendBet(msg_data.mSendBet);
                break;
            // Command 5 reuses the send-bet payload; OnMessageSendBet branches on betType inside
            // that payload.
            case 5:
                OnMessageSendBet(msg_data.mSendBet);
                break;
            case 6:
                OnMessageSendHand(msg_data.mSendHandCard);
                break;
            case 7:
                UpDatePlayerGameOver(msg_data.mCompCards, false);
                break;
            case 9:
                OnMessageGameStart(msg_data.mGameStart);
                break;
            case 13:
                HandleSC_CMD_ROOMBACKLOBBY(msg_data.mBackLobby);
                break;
            case 8:
                ShowPlayerOver(msg_data.mGameOver);
                break;
            case 15:
                OnMessageRefreshBalance(msg_data.mRefreshBalance);
                break;
        }

    }
    #endregion
    #region function
    /// <summary>
    /// Rebuilds all table state from the lobby's room-enter data and the room's private JSON. It
    /// returns early only when there is no room-enter data.
    /// </summary>
    void UpdateRoomData()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body msg = LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomBodyData;
        if (msg == null)
        {
            return;
        }

        ClientProto.FixRoomInfo roomInfo = msg.roomInfo;
        if (roomInfo == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string fixRoomPrivate = roomInfo.fixRoomPrivate;
        if (fixRoomPrivate == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        Poker7Proto.PveRoomPoker7Info PoketData = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(fixRoomPrivate);
        BlindValue = PoketData.blind;
        RateValue = PoketData.coinToCash;
        CallInValue = PoketData.callInCoin;
        LogicSeqId = PoketData.gameStatus.logicSeq;
        CurPlayerInfo = PoketData.gameStatus.nowPlayer;
        UniqueId = PoketData.gameStatus.gameUniqueId;
        GameID = msg.gameid;
        RoomID = msg.roomid;
        CurCard = CurPlayerInfo.holeCards;
        TotalJetton = CurPlayerInfo.totalJetton;
        // An allPacketJetton of zero falls back to the account coin, so CashValue is never read as
        // zero from a seat that has no packet value.
        if (CurPlayerInfo.allPacketJetton == 0)
        {
            CashValue = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
        }
        else
        {
            CashValue = CurPlayerInfo.allPacketJetton;
        }

        WinedScale = new int[PoketData.gameStatus.mWinGet.Length];

        for (int i = 0; i < PoketData.gameStatus.mWinGet.Length; ++i)
        {
            WinedScale[i] = PoketData.gameStatus.mWinGet[i];
        }
        // With no bet list, CurInvestedScale keeps its previous array rather than being cleared.
        if(PoketData.gameStatus.nowPlayer.betLists != null)
        {
            CurInvestedScale = new int[PoketData.gameStatus.nowPlayer.betLists.Length];
            for (int i = 0; i < CurInvestedScale.Length; ++i)
            {
                CurInvestedScale[i] = PoketData.gameStatus.nowPlayer.betLists[i];
            }
        }

        // Every status label is hidden first, and the seat classification below turns on only the
        // one that applies.
        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_INFO_ROOM) + " " + RoomID;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(UniqueId);
        // Seat classification: the local account becomes Player and sees cash, a missing id
        // becomes NoPlayer with the hint text, and any other id becomes Watcher with the viewing
        // label and the playing tip.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = UIGame6Root.enPlayerState.Player;
            mGameChips.ShowCash();
        }
        else
        {
            if (CurPlayerInfo.playerid == null)
            {
                mCurGameState = UIGame6Root.enPlayerState.NoPlayer;
                mTishiText.gameObject.SetActive(true);
                mGameChips.HideCash();
            }
            else
            {
                mGameChips.HideCash();
                mCurGameState = UIGame6Root.enPlayerState.Watcher;
                mViewModeText.gameObject.SetActive(true);
                SetInfoText(LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_INFO_PALYING));
            }
        }
        // Both views get the same hole cards, because only one root is active and either may be
        // shown later.
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(PoketData.gameStatus);
        mGameChips.SetTFBetValue(RateValue.ToString());
        mUserBar.Init(mCurGameState, true);
        // Branches on the saved game status. Compare-card replays the settlement through the
        // result control with the reconnect flag, compare-card 2 runs the live win sequence, stop
        // loops demo cards, wait-bet 1 opens betting, and any other status shows the bet/fold
        // buttons.
        if (PoketData.gameStatus.gameStatus == enGameState.enGameState_CompareCard)
        {
            CurCard = PoketData.gameStatus.gameResult.cardList;
            TotalJetton = PoketData.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS temp = PoketData.gameStatus;
            // Chip counts are drawn as wait-bet 3 using the player's saved bet list, with the
            // credit taken from the result's player.
            mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, temp.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(temp.gameResult.nowPlayer.totalJetton, false);
            UpDatePlayerGameOver(temp.gameResult, true);
        }
        else if (PoketData.gameStatus.gameStatus == enGameState.enGameState_CompareCard_2)
        {
            CurCard = PoketData.gameStatus.gameResult.cardList;
            TotalJetton = PoketData.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS temp = PoketData.gameStatus;
            mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, temp.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(temp.gameResult.nowPlayer.totalJetton, false);
            ShowPlayerOver(temp.gameResult);
        }
        else
        if (PoketData.gameStatus.gameStatus == enGameState.enGameState_Stop)
        {
            IsStart = false;
            // An empty array makes DelayShowCard use its built-in seven-card list for the idle
            // loop.
            DelayShowCard(new int[0]);
            mGameChips.HideCash();
            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        }
        else if (PoketData.gameStatus.gameStatus == enGameState.enGameState_waitBet_1)
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        }
        else
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }

        // The reconnect flag is cleared after the tip is shown, so a later reload of the same data
        // does not repeat it.
        if (msg.isReconnect)
        {
            SetInfoText(LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_REVERT_OVER));
            msg.isReconnect = false;
        }
        // With no seated player the room-level setting is used; otherwise the player's own setting
        // is used.
        if (CurPlayerInfo.playerid == null)
        {
            SetFulScale(PoketData.gameStatus.fullSet);
        }
        else
        {
            SetFulScale(CurPlayerInfo.fullSet);
        }
    }
    /// <summary>
    /// Normalizes and applies the multiplier: 0 becomes 1, and any other value, such as 3, passes
    /// through unchanged to CurFulVal and the chips display.
    /// </summary>
    void SetFulScale(int full)
    {
        full = full == 0 ? 1 : full;
        CurFulVal = full;
        mGameChips.SetFulShow(full);
    }
    /// <summary>
    /// New round with betting open. The table is rebuilt from CurPlayerInfo, then the coin,
    /// bet/fold and multiplier controls are enabled and the shadow bonus is reset to 0.
    /// </summary>
    void StartGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        JoionGame();
        mGameChips.SetTFCrditValue(TotalJetton, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0);
    }
    /// <summary>
    /// New round in the stop state. The table is rebuilt and then loops demo cards with only the
    /// restricted coin and bet/fold controls enabled.
    /// </summary>
    void EnterGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        JoionGame();
        DelayShowCard(new int[0]);
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }
    /// <summary>
    /// Shared reset for a new round. It stops animations, closes popups, clears win counting, and
    /// redraws names and both views from CurPlayerInfo. Unlike UpdateRoomData it has no NoPlayer
    /// branch, so CurPlayerInfo.playerid must be set.
    /// </summary>
    void JoionGame()
    {
        ClearPokerUI(true);
        ClearMessage();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_INFO_ROOM) + " " + RoomID;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(UniqueId);
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = enPlayerState.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = enPlayerState.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        mGameChips.SetJappyValue(WinedScale);
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        SetFulScale(CurPlayerInfo.fullSet);
    }
    /// <summary>
    /// Adopts the new player and credit first. Stop enters idle with the credit shown as 0,
    /// wait-bet 1 starts betting, and any other status does a full reload that rereads
    /// CurPlayerInfo from room data, overwriting the value taken from this message.
    /// </summary>
    void OnMessageGameStart(SC_SUBS_GAME_START recv)
    {
        CurPlayerInfo = recv.nowPlayer;
        TotalJetton = recv.nowPlayer.totalJetton;
        UniqueId = recv.gameUniqueId;
        mGameChips.SetChipsPrize(recv.murniWinGet);
        if (recv.gameStatus == enGameState.enGameState_Stop)
        {
            EnterGame();
            mGameChips.SetTFCrditValue(0, false);
        }
        else if (recv.gameStatus == enGameState.enGameState_waitBet_1)
        {
            IsStart = true;
            StartGame();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = recv.nowPlayer;
            FlikerPokerUI();
        }
    }
    /// <summary>
    /// A zero nowCoin plays the take-out sound and leaves the buttons as they are. A nonzero value
    /// restores bet/fold only while a round is open. Either way the credit and cash are taken from
    /// the reply.
    /// </summary>
    void OnMessageCallIn(SC_SUBS_CALL_IN recv)
    {
        if (recv.nowCoin == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CHIPS_TAKEOUT));
        }
        else if (IsStart)
        {
            mUserBar.ShowBFButton();
        }
        GameCommon.HideUI(GameCommon.S_WAITPAGE);
        TotalJetton = recv.nowCoin;
        CashValue = recv.allPacketJetton;
        mGameChips.SetTFCrditValue(recv.nowCoin, true);
        mGameChips.SetCash(recv.allPacketJetton, true);
    }
    /// <summary>
    /// Closes both the wait and edit pages and applies the value through SetFulScale, so a 0 from
    /// the server shows as 1.
    /// </summary>
    void OnMessageFul(SC_SUBS_SET_FULL recv)
    {
        GameCommon.HideUI(GameCommon.S_WAITPAGE);
        GameCommon.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        SetFulScale(recv.card);
    }
    /// <summary>
    /// Every bet reply stores the bet list, stops card animations, resets the chips and closes the
    /// round. Only betType 5 also updates credit, cash, chip counts and prizes; other bet types
    /// leave those values alone.
    /// </summary>
    void OnMessageSendBet(SC_SUBS_SEND_BET recv)
    {
        CurInvestedScale = new int[recv.betLists.Length];
        for (int i = 0; i < CurInvestedScale.Length; ++i)
        {
            CurInvestedScale[i] = recv.betLists[i];
        }

        ClearPokerUI(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        GameCommon.HideUI(GameCommon.S_WAITPAGE);
        if (recv.betType == 5)
        {
            TotalJetton = recv.totalJetton;
            CashValue = recv.allPacketJetton;
            mGameChips.SetTFCrditValue(recv.totalJetton, true);
            mGameChips.SetCash(recv.allPacketJetton, false);
            mGameChips.SetChipsCount((enGameState)recv.mGameState, true, recv.betLists);
            mGameChips.SetChipsPrize(recv.murniWinGet);
        }

    }
    /// <summary>
    /// Dealt cards clear the previous animations and popups and reclassify the seat. They then
    /// animate with 6.5 as the card-speed argument, and the multiplier button stays hidden once
    /// cards are out.
    /// </summary>
    void OnMessageSendHand(SC_SUBS_SEND_HAND_CARD recv)
    {
        ClearPokerUI();
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        ClearMessage();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = recv.cardList;
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = enPlayerState.Player;
        }
        else
        {
            mCurGameState = enPlayerState.Watcher;
        }
        IsStart = true;
        DoShowCard(6.5f, recv.cardList);
        mUserBar.ShowFulButton(false);
    }
    /// <summary>
    /// Closes the refresh page opened by RefreshBalance and updates the cash from the reply.
    /// </summary>
    void OnMessageRefreshBalance(SC_SUBS_REFRESH_BALANCE recv)
    {
        GameCommon.HideUI(GameCommon.S_REFRESHPAGE);
        CashValue = recv.allPacketJetton;
        mGameChips.SetCash(recv.allPacketJetton, false);
    }
    /// <summary>
    /// Settlement replayed by mGameResulet. The total win is the sum of five parts; for example,
    /// win 200 plus full 50 with the other parts at 0 gives 250. The credit is replaced with the
    /// server total, not added to.
    /// </summary>
    void UpDatePlayerGameOver(SC_SUBS_COMP_CARDS_RES recv, bool isReconnect = false)
    {
        ClearPokerUI(true);
        ClearMessage();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long TotalWin = recv.nowPlayer.jpWin + recv.nowPlayer.murniWin + recv.nowPlayer.winJetton + recv.nowPlayer.fullWin + recv.nowPlayer.shadowWin;
        TotalJetton = recv.nowPlayer.totalJetton;
        IsCountWin = false;
        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        // With nothing won there is no win sequence to wait for, so win counting is enabled at
        // once and the stop-win command can be sent right away.
        if (TotalWin <= 0)
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }
        mGameResulet.SetResultData(recv, this, isReconnect);
    }
    /// <summary>
    /// Live settlement. The stop-win button appears only for the local player. The total win is
    /// added to the local credit, so 1000 plus a win of 250 becomes 1250.
    /// </summary>
    void ShowPlayerOver(SC_SUBS_COMP_CARDS_RES recv)
    {
        if (mCurGameState == enPlayerState.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        ClearPokerUI(true);
        ClearMessage();
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long TotalWin = recv.nowPlayer.jpWin + recv.nowPlayer.murniWin + recv.nowPlayer.winJetton + recv.nowPlayer.fullWin + recv.nowPlayer.shadowWin;
        TotalJetton = TotalJetton + TotalWin;
        IsCountWin = true;
        mGameChips.Init(false);
        // Final chip counts are drawn as send-card 4 from the bets stored by the last bet reply.
        mGameChips.SetChipsCount(enGameState.enGameState_sendCard_4, false, CurInvestedScale);
        mUserBar.Init(enPlayerState.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        SelectWinCard(recv.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        if (recv.nowPlayer.jpWin > 0)
        {
            // Chip indices are 10 minus the card type; for example, card type 8 highlights index
            // 2.
            mGameChips.SetJappyValue(10 - recv.cardType);
        }
        if (recv.nowPlayer.shadowWin > 0)
        {
            mGameChips.SetShadowBonusValue(recv.nowPlayer.shadowWin);
        }
        if (recv.nowPlayer.murniWin > 0)
        {
            mGameChips.SetMurinWin(recv.nowPlayer.murniWin, recv.cardType, recv.nowPlayer.winJetton);
        }
        if (recv.nowPlayer.winJetton > 0)
        {
            mGameChips.SetValueRed(10 - recv.cardType, recv.nowPlayer.winJetton);
        }
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        PlayWinSound(TotalWin);
        // Win animations run in a coroutine kept in EndWinCor, so ClearPokerUI can cut them short.
        EndWinCor = StartCoroutine(EndWinAni(recv));
    }
    /// <summary>
    /// Plays the win steps in a fixed order: jackpot, full, Murni, shadow, plain. Each step waits
    /// for the duration returned by the chips control, and only steps with a positive amount run.
    /// </summary>
    IEnumerator EndWinAni(SC_SUBS_COMP_CARDS_RES recv)
    {
        if (recv.nowPlayer.jpWin > 0)
        {
            print("jppy win");
            // Card type 0 is treated as 1, and the line-win amount is folded into the jackpot
            // display and then zeroed. For example, jpWin 500 with winJetton 100 shows 600, and
            // the final plain-win step is skipped. The Murni step also sees 0.
            recv.cardType = recv.cardType == 0 ? 1 : recv.cardType;
            UIGame6Chips.enJoppyType ResultScore = (UIGame6Chips.enJoppyType)(10 - recv.cardType);
            UIGame6Chips.enJoppyType TopJapScore = (UIGame6Chips.enJoppyType)(10 - recv.jPCardType);
            float time = mGameChips.EndJappyWin(ResultScore, TopJapScore, recv.nowPlayer.jpWin + recv.nowPlayer.winJetton);
            recv.nowPlayer.winJetton = 0;
            yield return new WaitForSeconds(time);

        }
        if (recv.nowPlayer.fullWin > 0)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            float time = mGameChips.EndFullWIn(recv.nowPlayer.fullWin);
            yield return new WaitForSeconds(time);
        }
        if (recv.nowPlayer.murniWin > 0)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            float time = mGameChips.EndMurinWin(recv.nowPlayer.murniWin, recv.cardType, recv.nowPlayer.winJetton);
            yield return new WaitForSeconds(time);
        }
        if (recv.nowPlayer.shadowWin > 0)
        {
            float time = mGameChips.EndShadowWin(recv.nowPlayer.shadowWin);
            yield return new WaitForSeconds(time);
        }
        if (recv.nowPlayer.winJetton > 0)
        {
            float time = mGameChips.EndOnlyWin(recv.nowPlayer.winJetton, recv.cardType);
            yield return new WaitForSeconds(time);
        }
        yield return null;
    }
    /// <summary>
    /// Only totals above 100000 choose the big-win sound, so exactly 100000 plays the normal one.
    /// Zero and negative totals also play the normal sound.
    /// </summary>
    void PlayWinSound(long totalWin)
    {
        bool isBigWin = totalWin > 100000;
        if (isBigWin)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_GAME_WIN_BIG));
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_GAME_WIN));
        }
    }
    /// <summary>
    /// Button bindings, undone by UnRegEvent.
    /// </summary>
    void RegEvent()
    {
        mRulerButton.onClick.AddListener(OnRulerButtonClick);
        mSprotButton.onClick.AddListener(ChangePoker);
        mWinEffectButton.onClick.AddListener(OnWinEffectButtonClick);
        mExitButton.onClick.AddListener(OnExitButtonClick);
        mCashierButton.onClick.AddListener(CashierButtonClick);
        mStopWinButoon.onClick.AddListener(OnStopWinButtonClick);
    }
    /// <summary>
    /// Removes each listener and then nulls the button field. Because the fields are nulled, a
    /// second call would fail on a null button, so this runs once, from OnDestroy.
    /// </summary>
    void UnRegEvent()
    {
        mRulerButton.onClick.RemoveListener(OnRulerButtonClick);
        mRulerButton = null;
        mSprotButton.onClick.RemoveListener(ChangePoker);
        mSprotButton = null;
        mWinEffectButton.onClick.RemoveListener(OnWinEffectButtonClick);
        mWinEffectButton = null;
        mExitButton.onClick.RemoveListener(OnExitButtonClick);
        mExitButton = null;
        mCashierButton.onClick.RemoveListener(CashierButtonClick);
        mCashierButton = null;
        mStopWinButoon.onClick.RemoveListener(OnStopWinButtonClick);
        mStopWinButoon = null;
    }
    void NullObj()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }
    /// <summary>
    /// Teardown version of the coroutine cleanup. It stops and nulls all six coroutines but, unlike
    /// ClearPokerUI, leaves the result control and chips alone.
    /// </summary>
    void ClearNode()
    {
        mExitAni = null;
        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
        }
        WaitAniCor = null;
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
        }
        SelecCardCor = null;
        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
        }
        SelecCardCor2 = null;
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
        }
        EndWinCor = null;
    }
    void NullPoker()
    {
        mCardPoker = null;
        mSprotPoker = null;
        mGameChips = null;
    }
    /// <summary>
    /// Closes the four popups that can belong to a previous round.
    /// </summary>
    void ClearMessage()
    {
        GameCommon.HideUI(UIGame6Config.S_GAME6_TIPSPAGE);
        GameCommon.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        GameCommon.HideUI(UIGame6Config.S_GAME6_CHIPSPAGE);
        GameCommon.HideUI(GameCommon.S_WAITPAGE);
    }

    /// <summary>
    /// Stops every card and win coroutine and resets the shadow bonus. Passing false keeps
    /// mGameResulet running; OnShowCardImg does this because mGameResulet itself calls it
    /// mid-sequence.
    /// </summary>
    void ClearPokerUI(bool isResultNull = true)
    {
        if (mGameResulet != null && isResultNull)
        {
            mGameResulet.Stop();
        }

        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
        }
        WaitAniCor = null;
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
        }
        SelecCardCor = null;
        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
        }
        SelecCardCor2 = null;
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
        }
        EndWinCor = null;
        if (mGameChips != null)
        {
            mGameChips.SetShadowBonusValue(0);
        }
    }
    /// <summary>
    /// Full redraw in a fixed order: stop animations, close popups, then rebuild from room data, so
    /// no old coroutine draws over the new state.
    /// </summary>
    void FlikerPokerUI()
    {
        ClearPokerUI(true);
        ClearMessage();
        UpdateRoomData();
    }

    /// <summary>
    /// Callback from the result control. It redraws the server's cards with the last three visible
    /// and highlights the winning indices, without stopping the result sequence.
    /// </summary>
    void OnShowCardImg(int[] CardList, int[] winCardIndex)
    {
        ClearPokerUI(false);
        mCardPoker.GetPokerFromServer(CardList, false);
        mSprotPoker.GetPokerFromServer(CardList, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        SelectWinCard(winCardIndex);
    }
    /// <summary>
    /// Shows cards given by the server on both views and then offers the bet/fold buttons while
    /// hiding the multiplier button.
    /// </summary>
    void ShowServerCard(params int[] cardList)
    {
        ClearPokerUI(true);
        mCardPoker.GetPokerFromServer(cardList, true);
        mSprotPoker.GetPokerFromServer(cardList, true);
        mUserBar.ShowBetFoldButton(false, true, true, true);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// Records the current game and id, then asks for confirmation. Nothing is sent unless OK is
    /// pressed in the box.
    /// </summary>
    void OnExitButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CLICK));
        LMMonoSingleton<GameManager>.GetInstance().SetCurGame(FuncType.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(GameID);
        CustomBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(CommonLocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(CommonLocKey.KEY_ESCAPE_TABLE), OnExitBoxCallback);
    }

    void OnRulerButtonClick()
    {
        GameCommon.OpenUI(UIGame6Config.S_GAME6_RULERPAGE, false);
    }
    /// <summary>
    /// Sends command 14 with an empty set-full message, only while win counting is on and the seat
    /// is the local player.
    /// </summary>
    void OnStopWinButtonClick()
    {
        if (IsCountWin && mCurGameState == enPlayerState.Player)
        {
            Poker7Proto.CS_SUBS_SET_FULL temp = new Poker7Proto.CS_SUBS_SET_FULL();
            string json = JsonUtility.ToJson(temp);
            GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GameID, 14, json);
        }
    }
    /// <summary>
    /// Chooses the bank page. A build whose identifier differs from the live id, or any Windows
    /// player, opens the regular bank page, in its vertical variant when
    /// LoginManager.IsBankRequireRule is set. Otherwise the Wlunix bank page opens.
    /// </summary>
    void CashierButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CLICK));
        print("cashier button click");
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankObj = GameCommon.OpenUI(GameCommon.GetBankPageName(), false);
            if (bankObj != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical verticalPage = bankObj.GetComponent<UIBankPageForVertical>();
                    if (verticalPage != null)
                    {
                        verticalPage.OpenBankPage(true, false, RoomID, false);
                    }
                }
                else
                {
                    UIBankPage bankPage = bankObj.GetComponent<UIBankPage>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(true, false, RoomID);
                    }
                }
            }
        }
        else
        {
            GameObject wlunixObj = GameCommon.OpenUI(GameCommon.GetWlunixBankPageName(), false);
            if (wlunixObj != null)
            {
                UIBankWlunixPage wlunixPage = wlunixObj.GetComponent<UIBankWlunixPage>();
                if (wlunixPage != null)
                {
                    wlunixPage.OpenBankPage(true, false, RoomID);
                }
            }
        }
    }
    /// <summary>
    /// Toggles between the two views and swaps the button icon: the sport view shows the card icon
    /// and the card view shows the man icon. The second Image found under the button, its own Image
    /// included, is the one changed, so at least two must exist.
    /// </summary>
    void ChangePoker()
    {
        if (CurGameType == enGameType.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = enGameType.SPROT;
        }
        else if (CurGameType == enGameType.SPROT)
        {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = enGameType.CARD;
        }
    }
    /// <summary>
    /// UIGame6Config maps the card to a number index, a figure index and a colour. Indices outside
    /// the serialized arrays leave the matching sprite null.
    /// </summary>
    public void GetSportModeImage(int card, out Sprite manSprite, out Sprite numSprite, out Color color)
    {
        manSprite = null;
        numSprite = null;
        int numIndex, manIndex;
        UIGame6Config.GetSportModeImage(card, out numIndex, out manIndex, out color);
        if (0 <= numIndex && numIndex < mLYMNumAry.Length)
        {
            numSprite = mLYMNumAry[numIndex];
        }
        if (0 <= manIndex && manIndex < mLYMManAry.Length)
        {
            manSprite = mLYMManAry[manIndex];
        }
    }
    /// <summary>
    /// Cards use four blocks of thirteen values, sixteen apart, for D, H, C and S. For example, 20
    /// gives point 20 − 16 = 4 with suit H and loads "Poker/4H". Values outside the blocks, such as
    /// 0, 14 or 62, return null.
    /// </summary>
    public static Sprite GetPokerSprite(int card)
    {
        Sprite sprite = null;
        int point = 0;
        string suit = string.Empty;
        if (card >= 1 && card <= 13)
        {
            point = card;
            suit = "D";
        }
        else if (card >= 17 && card <= 29)
        {
            point = card - 16;
            suit = "H";
        }
        else if (card >= 33 && card <= 45)
        {
            point = card - 32;
            suit = "C";
        }
        else if (card >= 49 && card <= 61)
        {
            point = card - 48;
            suit = "S";
        }
        if (point == 0 || suit.Length == 0)
        {
            return null;
        }
        sprite = Resources.Load("Poker/" + point + suit, typeof(Sprite)) as Sprite;
        return sprite;
    }
    void WinRoomStatues()
    {

    }
    /// <summary>
    /// Hides the tips page before reopening it, so the new text replaces any tip already shown.
    /// </summary>
    void SetInfoText(string info)
    {
        GameCommon.HideUI(UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject page = GameCommon.OpenUI(UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (page != null)
        {
            UIGame6TipsPage tipsPage = page.GetComponent<UIGame6TipsPage>();
            if (tipsPage != null)
            {
                tipsPage.OpenTipsPage(info);
            }
        }
    }
    /// <summary>
    /// Opens the in-game message box and hands the button callback to it; the callback is
    /// responsible for closing the box.
    /// </summary>
    void CustomBox(enMessageBoxType type, string title, string content, MessageBoxCallback callback)
    {
        GameObject page = GameCommon.OpenUI(UIGame6Config.S_GAME6_TISHIPAGE, false);
        // This throws if the page fails to open, because page is not checked for null.
        UIGame6TishiPage tishiPage = page.GetComponent<UIGame6TishiPage>();
        if (tishiPage != null)
        {
            tishiPage.OpenMessageBox(type, title, content, callback);
        }
    }
    /// <summary>
    /// OK on the call-out prompt sends a call-out of 1.
    /// </summary>
    void CallOutBoxCallback(enMessageBoxButton button)
    {
        GameCommon.HideUI(UIGame6Config.S_GAME6_TISHIPAGE);
        if (button == enMessageBoxButton.enMessageBoxButton_OK)
        {
            CallOut(1);
        }
    }
    /// <summary>
    /// Closes the box. On OK it shows the waiting page and sends the back-to-lobby request, and its
    /// reply arrives as command 13 for HandleSC_CMD_ROOMBACKLOBBY.
    /// </summary>
    void OnExitBoxCallback(enMessageBoxButton button)
    {
        GameCommon.HideUI(UIGame6Config.S_GAME6_TISHIPAGE);
        if (button == enMessageBoxButton.enMessageBoxButton_OK)
        {
            LMMonoSingleton<GameManager>.GetInstance().SetCurGame(FuncType.enFunc_SevenPage);
            LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(GameID);
            GameCommon.OpenUI(GameCommon.S_WAITPAGE, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY roomBackLobbyMsgData = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            roomBackLobbyMsgData.cmd = GlogalGMCommand.CMD_ROOM_BACKLOBBY;
            string json = JsonUtility.ToJson(roomBackLobbyMsgData);
            NetCommon.RoomBackLobbyMessageRequest(json, false);
        }
    }
    /// <summary>
    /// Card type 0 is treated as 1, and both types map to 10 minus their value, so CardType 3
    /// becomes 7. The voice for the top card type plays only when the jackpot bonus effect calls
    /// back.
    /// </summary>
    void OnJappyWin(int CardType, int TipSCard, long Jappy)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        CardType = CardType == 0 ? 1 : CardType;
        UIGame6Chips.enJoppyType enCardType = (UIGame6Chips.enJoppyType)(10 - CardType);
        UIGame6Chips.enJoppyType enTipSCard = (UIGame6Chips.enJoppyType)(10 - TipSCard);
        mGameChips.PlayJappyBonus(enCardType, enTipSCard, Jappy, () => { PlayMurinVoice(enTipSCard); });
    }
    /// <summary>
    /// Plays the gold sound and marks both views before updating the full-win chips.
    /// </summary>
    void OnFullWin(long win)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_FUL_GOLD));
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(win);
    }
    void ShadowWin(long val)
    {
        mGameChips.SetShadowWin(val);
    }
    /// <summary>
    /// Marks both views as winning before updating the Murni chips.
    /// </summary>
    void OnMurniWin(long val, int MurType, long oval)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(val, MurType, oval);
    }
    /// <summary>
    /// The card-type sound is chosen by 10 − MurType: 0 plays royal flush, 1 five-of-a-kind, 2
    /// straight flush and 3 four-of-a-kind. For example, MurType 8 gives the straight flush sound,
    /// and other values play none here.
    /// </summary>
    void OnOnlyWin(long Val, int MurType)
    {
        if ((10 - MurType) == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CARDTYPE_ROYALFLUSH));
        }
        else if ((10 - MurType) == 1)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CARDTYPE_5OFKIND));
        }
        else if ((10 - MurType) == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
        }
        else if ((10 - MurType) == 3)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetString(GameSoundEnum.SevenPoker_CARDTYPE_4OFKIND));
        }
        PlayMurinVoice((UIGame6Chips.enJoppyType)(10 - MurType));
        mGameChips.SetOnlyWin(Val, MurType);
    }
    /// <summary>
    /// Only four hand types have voice clips; any other type plays nothing.
    /// </summary>
    void PlayMurinVoice(UIGame6Chips.enJoppyType type)
    {
        if (type == UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlaySound(mRoyalFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlaySound(m5kAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlaySound(mStrFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlaySound(m4kAudioClip);
        }
    }
    /// <summary>
    /// Accepts the listed codes, with or without the m prefix and f suffix, and maps them to a
    /// voice. Null, empty or unknown codes play nothing.
    /// </summary>
    internal void PlayCardTypeVoice(string cardType)
    {
        if (string.IsNullOrEmpty(cardType))
        {
            return;
        }
        if (cardType.CompareTo("mROYAL") == 0 || cardType.CompareTo("mROYALf") == 0 || cardType.CompareTo("ROYAL") == 0 || cardType.CompareTo("ROYALf") == 0)
        {
            PlayMurinVoice(UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (cardType.CompareTo("5K") == 0 || cardType.CompareTo("5Kf") == 0)
        {
            PlayMurinVoice(UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (cardType.CompareTo("mSTR") == 0 || cardType.CompareTo("mSTRf") == 0 || cardType.CompareTo("STR") == 0 || cardType.CompareTo("STRf") == 0)
        {
            PlayMurinVoice(UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (cardType.CompareTo("m4K") == 0 || cardType.CompareTo("m4Kf") == 0 || cardType.CompareTo("4K") == 0 || cardType.CompareTo("4Kf") == 0)
        {
            PlayMurinVoice(UIGame6Chips.enJoppyType.FourOfKind);
        }
    }
    /// <summary>
    /// The toggle mutes or unmutes the effect source rather than stopping it. If a clip is playing,
    /// the SoundManager background sound is stopped or resumed to match.
    /// </summary>
    void OnWinEffectButtonClick()
    {
        if (IsPlayBGEffectSound)
        {
            IsPlayBGEffectSound = false;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().StopBgSound();
            }
        }
        else
        {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayBgSound();
            }
        }
    }
    /// <summary>
    /// When effects are enabled the SoundManager background sound is triggered first. The clip then
    /// replaces whatever the effect source held, and it still plays while the source is muted.
    /// </summary>
    void PlaySound(AudioClip mSound)
    {
        if (IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBgSound();
        }
        mEffectAudioSource.clip = mSound;
        mEffectAudioSource.Play();
    }
    /// <summary>
    /// Stops the SoundManager background sound and clears the effect source's clip.
    /// </summary>
    void StopSound()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopBgSound();
        mEffectAudioSource.Stop();
        mEffectAudioSource.clip = null;
    }
    /// <summary>
    /// Touches SoundManager and GlobalEventNotify only when GetInstanceWithoutCreate returns an
    /// instance. It then unregisters all three handlers and releases button, text and coroutine
    /// references.
    /// </summary>
    private void OnDestroy()
    {
        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopBgSound();
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnRegeditEvent(GlobalEventNotify.enEvent.GlogalEvent_UpdateRoomData, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnRegeditEvent(GlobalEventNotify.enEvent.GlobalEvent_Poker7_Message, HandleReciveMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnRegeditEvent(GlobalEventNotify.enEvent.GlobalEvent_Enter_Room_Change_Data, HandleEnter_Room_Change_Data);
        }
        UnRegEvent();
        NullObj();
        ClearNode();
    }
    /// <summary>
    /// Steps through GameSoundEnum from GAME_IN upward, one sound every five seconds, and stops
    /// after JIPPY_LOOP has played. It ends only if JIPPY_LOOP comes after GAME_IN in the enum.
    /// </summary>
    IEnumerator PlaySoundTask()
    {
        GameSoundEnum mTempSound = GameSoundEnum.SevenPoker_GAME_IN;
        while (true)
        {
            string mSound = LMMonoSingleton<LocManager>.GetInstance().GetString(mTempSound);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(mSound);
            print("cur sound is " + mSound);
            yield return new WaitForSeconds(5F);
            if (mTempSound == GameSoundEnum.SevenPoker_JIPPY_LOOP)
            {
                break;
            }
            mTempSound++;
        }

        Debug.LogError("sound end");
        yield break;
    }
    /// <summary>
    /// Highlights the same card indices on both views and keeps both coroutine handles so they can
    /// be stopped later.
    /// </summary>
    void SelectWinCard(params int[] cards)
    {
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
    }
    void SelectWinTic(params int[] chips)
    {

    }

    /// <summary>
    /// An empty argument is replaced by a fixed seven-card list. The loop runs in WaitAniCor until
    /// ClearPokerUI or ClearNode stops it.
    /// </summary>
    void DelayShowCard(params int[] cardShow)
    {
        if (cardShow.Length == 0)
        {
            cardShow = new int[] { 0x42, 0x01, 0x41, 0x02, 0x0d, 0x3d, 0x2d };
        }
        WaitAniCor = StartCoroutine(DelayWaitFor(cardShow));
    }
    /// <summary>
    /// Stops any running deal animation before starting new ones. With other than seven cards, the
    /// after-deal bet/fold buttons appear immediately and the completion callbacks do nothing. With
    /// seven cards, completion sets the hand and reveals the last three.
    /// </summary>
    public void DoShowCard(float CardSpTime, params int[] cardShow)
    {
        CurCard = cardShow;
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        if (cardShow.Length != 7)
        {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }
        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, CardSpTime, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mCardPoker.SetHandCard(cardShow);
            mCardPoker.ShowLastThreeCard(true);
        }));
        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, CardSpTime, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mSprotPoker.SetHandCard(cardShow);
            mSprotPoker.ShowLastThreeCard(true);
        }));
    }
    /// <summary>
    /// Waits one interval, then shows prefixes of cardShow forever: 1, 2, … 7 cards, then 0, then 1
    /// again. Each prefix is copied with Array.Copy, so cardShow needs at least seven entries.
    /// </summary>
    IEnumerator DelayWaitFor(int[] cardShow)
    {
        int[] BeforCard = null;
        int index = 0;
        int TwinPiece = 0;
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            TwinPiece = tempIndex[(index++)];
            index %= tempIndex.Length;
            BeforCard = new int[TwinPiece];
            System.Array.Copy(cardShow, BeforCard, TwinPiece);
            mCardPoker.ShowPokerAni(BeforCard);
            mSprotPoker.ShowPokerAni(BeforCard);
            yield return new WaitForSeconds(waitTime);
        }
    }
    /// <summary>
    /// Seconds between idle-loop steps, also used for the first delay.
    /// </summary>
    private float waitTime = 1.0F;
    /// <summary>
    /// Prefix lengths shown by DelayWaitFor in turn; the 0 entry blanks the hand before the cycle
    /// restarts.
    /// </summary>
    private int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };
    #endregion
    #region audio
    /// <summary>
    /// Per-frame sync. With effects enabled, a playing effect source makes PlayBgSound run while
    /// IsPlayBgm is true, and a silent one makes StopBgSound run while IsPlayBgm is false. With
    /// effects disabled, StopBgSound runs whenever IsPlayBgm is false.
    /// </summary>
    void PlayBGEffectSound()
    {
        if (mEffectAudioSource == null)
        {
            return;
        }
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (LMMonoSingleton<SoundManager>.GetInstance().IsPlayBgm())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBgSound();
                }
            }
            else
            {
                if (!LMMonoSingleton<SoundManager>.GetInstance().IsPlayBgm())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().StopBgSound();
                }
            }
        }
        else
        {
            if (!LMMonoSingleton<SoundManager>.GetInstance().IsPlayBgm())
            {
                LMMonoSingleton<SoundManager>.GetInstance().StopBgSound();
            }
        }
    }
    #endregion
}
