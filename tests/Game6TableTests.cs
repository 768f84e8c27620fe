/*
 * Drives a scripted Host through text commands such as recv, click, wait, show, key and tilt, then
 * checks the UIGame6Root table's UI state and the messages it sends back. Every test first runs
 * Enter, which feeds a login message and then a room-join message built by Room. After that, the
 * tests read widgets through path helpers relative to the table singleton. Outgoing traffic is
 * read from the "send: " lines of the command output and parsed into NetMessage objects. Tests
 * also check server sequence numbers, where a message too far ahead is not applied and makes the
 * table send a message of its own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game6TableTests
{
    /// <summary>
    /// T is the absolute table path that click commands need; Bar, Chips, Cash and CP are relative
    /// to the table transform for Obj, so clicks prepend T to them.
    /// </summary>
    const string T = "UIRoot/UIGame6Root/";
    const string Bar = "mUserBar/mButtonRoot/";
    const string Chips = "mGameChips/";
    const string Cash = Chips + "mCashRoot/mCashText";
    const string CP = "mCardPokerRoot/mCardPoker/";

    // Login as u1 (5000 coin), then the room: blind 50, rate 100, call-in 1, FUL 5, credit 1000, round 12.
    static Host Enter(string room = null)
    {
        var host = new Host();
        host.Start();
        Run(host, "recv 1 0 {'id':'u1','coin':5000}");
        Run(host, room ?? Room(1));
        return host;
    }

    /// <summary>
    /// Builds a room-join line whose fixRoomPrivate value is itself JSON held in a string, so the
    /// inner quotes become \" before Run turns the remaining outer single quotes into double
    /// quotes. The player default carries its own quotes so that "null" yields a JSON null instead
    /// of a string.
    /// </summary>
    static string Room(int state, string player = "'u1'", int seq = 3, long credit = 1000, bool reconnect = false)
    {
        string room = "{'blind':50,'coinToCash':100,'callInCoin':1,'gameStatus':{'logicSeq':" + seq + ",'gameUniqueId':12,'gameStatus':" + state
            + ",'nowPlayer':{'playerid':" + player + ",'playerNickName':'Ann','betLists':[50,0,0],'totalJetton':" + credit
            + ",'fullSet':5},'mWinGet':[9000,8000,7000,6000],'murniWinGet':[500,400,300,200]}}";
        return "recv 2 0 {'gameid':'game6','roomid':'101','isReconnect':" + (reconnect ? "true" : "false")
            + ",'roomInfo':{'fixRoomPrivate':'" + room.Replace("'", "\\\"") + "'}}";
    }

    static UIGame6Root Table => UIGame6Root.GetInstance();
    /// <summary>
    /// Transform.Find returns null for an unknown path, so a wrong path fails here with a
    /// NullReferenceException rather than an assertion message.
    /// </summary>
    static GameObject Obj(string path) => Table.transform.Find(path).gameObject;
    /// <summary>
    /// activeInHierarchy is also false when any parent is hidden, which is how the watcher test
    /// sees bar buttons as off once mButtonRoot is hidden.
    /// </summary>
    static bool On(string path) => Obj(path).activeInHierarchy;
    static string Txt(string path) => Obj(path).GetComponent<Text>().text;
    /// <summary>
    /// Yields null instead of throwing when the Image has no sprite.
    /// </summary>
    static string Sprite(string path) => Obj(path).GetComponent<Image>().sprite?.name;

    /// <summary>
    /// Substring(6) drops the six characters of "send: " before the JSON is parsed.
    /// </summary>
    static NetMessage[] Sends(string output) => output.Split('\n').Where(l => l.StartsWith("send: "))
        .Select(l => JsonUtility.FromJson<NetMessage>(l.Substring(6))).ToArray();
    /// <summary>
    /// Assert.Single fails unless the action produced exactly one outgoing message.
    /// </summary>
    static NetMessage Sent(string output) => Assert.Single(Sends(output));
    /// <summary>
    /// Treats the last line of the show output as the list of open pages.
    /// </summary>
    static string Pages(Host host) => Run(host, "show").Split('\n').Last();
    static string Q(string json) => json.Replace('\'', '"');
    /// <summary>
    /// Every command goes through Q, so any single quote in a JSON payload is sent as a double
    /// quote.
    /// </summary>
    static string Run(Host host, string line) => host.Execute(Q(line));
    static string Tap(Host host, string path) => Run(host, "click " + T + path);
    /// <summary>
    /// Tap plus a check that exactly one message was sent.
    /// </summary>
    static NetMessage Click(Host host, string path) => Sent(Tap(host, path));

    [Fact]
    public void EnterTable_ShowsRoomPlayerAndFirstBettingRound()
    {
        var host = Enter();
        var screen = Run(host, "show");
        foreach (var line in new[] { "mRoomIdText text: Room 101", "mPlayerNameText text: Ann", "mUniqueIdText text: No.00000012",
            Chips + "mCreditText text: 1,000", Cash + " text: 5,000", Chips + "mFulText text: 5", Chips + "mJappyTexts/RoyalFlush text: 9,000" })
        {
            // The credit and cash values use digit grouping, and game id 12 is zero-padded to
            // eight digits; the RoyalFlush jackpot shows the first mWinGet entry, 9000.
            Assert.Contains(T + line, screen);
        }
        Assert.Contains("UIRoot/UIGame6TipsPage/mTipsText text: Rate: 100 cash buys 1 credit.", screen);
        Assert.True(On(Bar + "mBetButton") && On(Bar + "mFoldButton") && On(Bar + "mFulButton") && On(CP + "mLogo"));
        // The player seat is the logged-in user, so the watcher and empty-seat texts stay hidden.
        Assert.False(On(Bar + "mSaveButton") || On("mViewModeText") || On("mTishiText"));
    }

    [Fact]
    public void BetAndDeal()
    {
        var host = Enter();
        var bet = Click(host, Bar + "mBetButton");
        // A bet goes out as subCmd 4 with betType 1, and the button hides until the server
        // answers.
        Assert.Equal((4, Q("{'betType':1}")), (bet.subCmd, bet.data));
        Assert.False(On(Bar + "mBetButton"));
        Run(host, "recv 3 4 {'logicSeq':4,'betType':1,'betLists':[50,0,0]}");
        // Two messages share logicSeq 4, so the table accepts a repeated sequence number.
        Run(host, "recv 3 5 {'logicSeq':4,'betType':5,'betLists':[50,0,0],'totalJetton':950,'allPacketJetton':5000,'mGameState':2,'murniWinGet':[500]}");
        Run(host, "recv 3 6 {'logicSeq':5,'cardList':[1,17,33]}");
        Assert.True(On(Bar + "mSaveButton") && On(Bar + "mBetButton"));
        // The credit and bet texts are checked only after this wait, so they are updated later and
        // not when the message arrives.
        Run(host, "wait 7");
        Assert.Equal("950", Txt(Chips + "mCreditText"));
        // Bet3 is inactive rather than showing 0.
        Assert.Equal(("50", "0", false), (Txt(Chips + "mBetTexts/Bet1"), Txt(Chips + "mBetTexts/Bet2"), On(Chips + "mBetTexts/Bet3")));
        Assert.Equal("Poker/1D Poker/1H Poker/1C", string.Join(" ", Enumerable.Range(0, 3).Select(i => Sprite(CP + "Card" + i))));
        Assert.False(On(CP + "Card3"));
        Assert.Equal("Sport/ManH", Sprite("mSprotPokerRoot/mSprotPoker/Card1/Man"));
        var save = Click(host, Bar + "mSaveButton");
        Assert.Equal((8, Q("{'betType':0}")), (save.subCmd, save.data));
        // A new round with id 13 resets the table: bet and logo return, while save and the dealt
        // cards disappear.
        Run(host, "recv 3 9 {'logicSeq':5,'gameUniqueId':13,'gameStatus':1,'nowPlayer':{'playerid':'u1','totalJetton':950},'murniWinGet':[500]}");
        Assert.Equal("No.00000013", Txt("mUniqueIdText"));
        Assert.True(On(Bar + "mBetButton") && On(CP + "mLogo"));
        Assert.False(On(Bar + "mSaveButton") || On(CP + "Card0"));
    }

    [Fact]
    public void ResultThenGameOver()
    {
        var host = Enter();
        // The result message sets TotalJetton right away; ShowKeyCard [0,1] marks cards 0 and 1.
        Run(host, "recv 3 7 {'logicSeq':3,'nowPlayer':{'totalJetton':1200,'winJetton':200},'cardList':[1,2,3,4,5,6,7],'ShowKeyCard':[0,1],'cardType':7}");
        Assert.Equal("Poker/7D", Sprite(CP + "Card6"));
        Assert.True(On(CP + "Card0/Mark"));
        Run(host, "wait 2");
        // The single-win text appears only after the wait.
        Assert.Equal("200", Txt(Chips + "mOnlyWinText"));
        Assert.Equal(1200L, Table.TotalJetton);
        Run(host, "recv 3 8 {'logicSeq':3,'nowPlayer':{'fullWin':100,'winJetton':200},'ShowKeyCard':[2,3],'cardType':7}");
        // Game over adds fullWin 100 and winJetton 200 to the 1200 taken from the result message:
        // 1200 + 100 + 200 = 1500.
        Assert.Equal(1500L, Table.TotalJetton);
        Assert.Contains("audio: Sound/SevenPoker_GAME_WIN", Run(host, "show"));
        // The new ShowKeyCard list replaces the old marks instead of adding to them.
        Assert.True(On(CP + "mFulWinImg") && On(CP + "Card2/Mark") && !On(CP + "Card0/Mark"));
        Run(host, "wait 4");
        Assert.Equal(("100", "200"), (Txt(Chips + "mFullWinText"), Txt(Chips + "mOnlyWinText")));
        Assert.Equal(14, Click(host, "mStopWinButoon").subCmd);
    }

    [Fact]
    public void CoinInOutRefreshAndFul()
    {
        var host = Enter();
        const string Dialog = "UIRoot/UIGame6ButChipsPage/";
        Tap(host, Bar + "mCoinInButton");
        var dialog = Run(host, "show UIRoot/UIGame6ButChipsPage");
        // The ratio comes from coinToCash 100, and the cash is the login coin of 5000.
        foreach (var line in new[] { "mTitleText text: Coin In", "mRatioText text: Coin = 100: 1", "mCashText text: Cash5,000" })
        {
            Assert.Contains(Dialog + line, dialog);
        }
        Run(host, "click " + Dialog + "mAddOneButton");
        Run(host, "click " + Dialog + "mAddOneButton");
        Assert.Contains(Dialog + "mBuyCountText text: 2", Run(host, "show " + Dialog + "mBuyCountText"));
        // Each unit costs 100 cash: 5000 - 2 * 100 = 4800.
        Assert.Contains(Dialog + "mCashText text: Cash4,800", Run(host, "show " + Dialog + "mCashText"));
        var coinIn = Sent(Run(host, "click " + Dialog + "mConfirmButton"));
        // nowCoin carries the current credit of 1000, and callCoinCount carries the chosen count.
        Assert.Equal((1, Q("{'nowCoin':1000,'callCoinCount':2}")), (coinIn.subCmd, coinIn.data));
        Assert.DoesNotContain("UIGame6ButChipsPage", Pages(host));
        Tap(host, Bar + "mCoinOutButton");
        Assert.Contains(Dialog + "mTitleText text: Coin Out", Run(host, "show " + Dialog + "mTitleText"));
        // Coin out shows the table credit instead of the cash.
        Assert.Contains(Dialog + "mCashText text: Coin1,000", Run(host, "show " + Dialog + "mCashText"));
        Run(host, "recv 3 1 {'logicSeq':3,'nowCoin':1100,'allPacketJetton':4900}");
        // The credit and cash texts show the message's values only after a wait.
        Run(host, "wait 1");
        Assert.Equal(("1,100", "4,900"), (Txt(Chips + "mCreditText"), Txt(Cash)));
        Run(host, "recv 3 2 {'logicSeq':3,'nowCoin':0,'allPacketJetton':6000}");
        Assert.Contains("audio: Sound/SevenPoker_CHIPS_TAKEOUT", Run(host, "show"));
        Assert.Equal(15, Click(host, Bar + "mRefreshButton").subCmd);
        // The refresh page stays open until the matching subCmd 15 reply arrives.
        Assert.Contains("UIRefreshPage", Pages(host));
        Run(host, "recv 3 15 {'logicSeq':3,'allPacketJetton':4800}");
        Assert.Equal("4,800", Txt(Cash));
        Assert.DoesNotContain("UIRefreshPage", Pages(host));
        Tap(host, Bar + "mFulButton");
        // One add step raises FUL from 5 to 6, and confirming sends the new value as card.
        Run(host, "click UIRoot/UIGame6EditFULPage/mAddButton");
        var ful = Sent(Run(host, "click UIRoot/UIGame6EditFULPage/mConfirmButton"));
        Assert.Equal((3, Q("{'card':6}")), (ful.subCmd, ful.data));
        Run(host, "recv 3 3 {'logicSeq':3,'card':6}");
        Assert.Equal("6", Txt(Chips + "mFulText"));
        // The editor closes on the server's confirmation.
        Assert.DoesNotContain("UIGame6EditFULPage", Pages(host));
    }

    [Fact]
    public void OutOfStepMessageRevertsAndReconnectRebuilds()
    {
        var host = Enter();
        // Local seq is 3, and 7 is four ahead, so the message is not applied and one cmd 4 message
        // for game6 goes out instead.
        var revert = Sent(Run(host, "recv 3 15 {'logicSeq':7,'allPacketJetton':1}"));
        Assert.Equal((4, "game6"), (revert.cmd, revert.gameid));
        // The cash text is unchanged and the counter drops to -1.
        Assert.Equal(("5,000", -1), (Txt(Cash), Table.LogicSeqId));
        // A reconnect room message sets the counter to 9 and the credit to 700 again, and shows a
        // tip.
        Run(host, Room(1, seq: 9, credit: 700, reconnect: true));
        Assert.Equal((9, "700"), (Table.LogicSeqId, Txt(Chips + "mCreditText")));
        Assert.Contains("mTipsText text: Reconnected. The table is up to date again.", Run(host, "show UIRoot/UIGame6TipsPage"));
    }

    [Fact]
    public void LeaveTable()
    {
        var host = Enter();
        Tap(host, "mExitButton");
        Assert.Contains("Leave the table and go back to the lobby?", Run(host, "show UIRoot/UIGame6TishiPage"));
        var leave = Sent(Run(host, "click UIRoot/UIGame6TishiPage/mOkButton"));
        // Leaving sends cmd 32, and the wait page goes on top.
        Assert.Equal((32, Q("{'cmd':32}")), (leave.cmd, leave.data));
        Assert.EndsWith("UIWaitPage", Pages(host));
        // A failed leave shows the reason text and removes the wait page.
        Run(host, "recv 3 13 {'result':false,'reason':'Busy'}");
        Assert.Contains("text: Busy", Run(host, "show"));
        Assert.DoesNotContain("UIWaitPage", Pages(host));
        Run(host, "key Escape");
        Run(host, "click UIRoot/UIGame6TishiPage/mOkButton");
        // A successful leave for u1 returns to the home state, sets the account coin to the jetton
        // value and closes all table pages.
        Run(host, "recv 3 13 {'result':true,'reason':'1','levelPlayerId':'u1','jetton':4500}");
        Assert.Equal("CStateHome", StateManager.GetCurStateName());
        Assert.DoesNotMatch("UIGame6|UIWaitPage", Pages(host));
        Assert.Equal(4500, LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin);
        Assert.Equal("Notice", LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason());
    }

    [Fact]
    public void TableControls()
    {
        var host = Enter();
        Tap(host, "mSprotButton");
        Assert.True(On("mSprotPokerRoot") && !On("mCardPokerRoot"));
        // The toggle also swaps the button icon sprite.
        Assert.Equal("mLYMBtnCardSpt", Sprite("mSprotButton/Icon"));
        Tap(host, "mSprotButton");
        Assert.True(On("mCardPokerRoot") && !On("mSprotPokerRoot"));
        var effect = Obj("mEffectAudioSource").GetComponent<AudioSource>();
        Tap(host, "mWinEffectButton");
        // The win-effect button mutes and unmutes the effect AudioSource, swapping its icon.
        Assert.True(effect.mute);
        Assert.Equal("mWinEffectBGMuteSprite", Sprite("mWinEffectButton/Icon"));
        Tap(host, "mWinEffectButton");
        Assert.False(effect.mute);
        Tap(host, "mRulerButton");
        Tap(host, "mCashierButton");
        // The cashier page receives the current room id.
        Assert.Contains("UIRoot/UIBankPage/mRoomText text: Room 101", Run(host, "show"));
        Assert.Contains("UIGame6RulerPage", Pages(host));
        Run(host, "tilt 0.9 0");
        // A tilt of 0.9 on the first axis switches the screen to portrait.
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    // The local counter is 3: 5 (two ahead) is taken, 6 starts a revert.
    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void SequenceWindow_AcceptsUpToTwoAhead(int ahead, bool taken)
    {
        var host = Enter();
        // Local seq is 3: ahead 2 gives 5 and is applied, while ahead 3 gives 6 and is not.
        var output = Run(host, "recv 3 15 {'logicSeq':" + (3 + ahead) + ",'allPacketJetton':777}");
        Assert.Equal(taken, Txt(Cash) == "777");
        // A taken message moves the counter to its own value; a rejected one sets it to -1 and
        // sends one message.
        Assert.Equal(taken ? 3 + ahead : -1, Table.LogicSeqId);
        Assert.Equal(taken ? 0 : 1, Sends(output).Length);
    }

    [Fact]
    public void BetUnderOneBlind_SendsNothing()
    {
        // Credit 40 is below the 50 blind, so betting sends nothing and leaves the counter at 3.
        var host = Enter(Room(1, credit: 40));
        Assert.Empty(Sends(Tap(host, Bar + "mBetButton")));
        Assert.Equal(3, Table.LogicSeqId);
    }

    [Fact]
    public void GameOver_AddsEveryWinPartToCredit()
    {
        var host = Enter();
        // Every win part is added to the 1000 credit: 1000 + 1000 + 100 + 50 + 20 + 200 = 2370.
        Run(host, "recv 3 8 {'logicSeq':3,'nowPlayer':{'jpWin':1000,'fullWin':100,'murniWin':50,'shadowWin':20,'winJetton':200},'ShowKeyCard':[0],'cardType':9,'jPCardType':9}");
        Assert.Equal(2370L, Table.TotalJetton);
        // The credit and win texts are checked only after the wait.
        Run(host, "wait 8");
        Assert.Equal("2,370", Txt(Chips + "mCreditText"));
        Assert.Equal(("1,200", "50", "20"), (Txt(Chips + "mJpWinText"), Txt(Chips + "mMurniWinText"), Txt(Chips + "mShadowWinText")));
        // The single-win text stays hidden when the other win parts are shown.
        Assert.False(On(Chips + "mOnlyWinText"));
        Assert.Equal(Color.red, Obj(Chips + "mJappyTexts/FiveOfKind").GetComponent<Text>().color);
    }

    // Watcher; empty seat; stopped table: demo cards cycle.
    [Fact]
    public void EnterTable_SeatRolesAndStoppedTable()
    {
        // Seat player u2 is not the logged-in u1, so the table shows watcher mode without cash or
        // buttons.
        Enter(Room(1, player: "'u2'"));
        Assert.True(On("mViewModeText") && !On(Chips + "mCashRoot") && !On("mUserBar/mButtonRoot"));
        // A null seat player shows the empty-seat text instead.
        Enter(Room(1, player: "null"));
        Assert.True(On("mTishiText") && !On("mViewModeText"));
        // At table state 0, demo cards appear one at a time: Card0 after about a second, Card1 a
        // second later, and betting stays disabled.
        var host = Enter(Room(0));
        Run(host, "wait 1.1");
        Assert.True(On(CP + "Card0") && !On(CP + "Card1"));
        Run(host, "wait 1");
        Assert.True(On(CP + "Card1"));
        Assert.False(Obj(Bar + "mBetButton").GetComponent<Button>().interactable);
    }
}
