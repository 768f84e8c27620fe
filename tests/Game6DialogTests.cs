/*
 * Tests the Game6 dialogs through a Host that runs text commands: the buy-chips page in coin-in
 * and coin-out, a history row, the tishi message box, the FUL editor, both bank pages and the
 * ruler page. Start optionally feeds the login account and then the room from Room, both with the
 * same balance. Text reads one object's own text from the show output, and Pages reads its final
 * "pages:" line. Sent picks out the single "send: " line of a click and parses its nested data.
 * The buy-chips tests trace amounts and balances through the step buttons at a ratio of 100.
 */
using System.Collections.Generic;
using System.Linq;
using Game6;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game6DialogTests
{
    /// <summary>
    /// Full paths of pages as the show output names them.
    /// </summary>
    const string Chips = "UIRoot/UIGame6ButChipsPage";
    const string Row = "UIRoot/UIGame6HistoryPageItem";
    const string Ful = "UIRoot/UIGame6EditFULPage";
    // A table in its first betting round whose seat is the login's account (coin and credit
    // balance), FUL 12.
    static string Room(int rate, int callIn, long balance) => $$$"""{"gameid":"game6","roomid":"r1","isReconnect":false,"roomInfo":{"fixRoomPrivate":"{\"blind\":10,\"coinToCash\":{{{rate}}},\"callInCoin\":{{{callIn}}},\"gameStatus\":{\"gameStatus\":1,\"nowPlayer\":{\"playerid\":\"u1\",\"fullSet\":12,\"totalJetton\":{{{balance}}}},\"mWinGet\":[],\"murniWinGet\":[]}}"}}""";

    /// <summary>
    /// With enter, the first recv gives the account u1 with the coin balance and the second the
    /// room. The output of entering must hold no "error".
    /// </summary>
    static Host Start(bool enter, int rate = 100, int callIn = 1, long balance = 5000)
    {
        var host = new Host();
        host.Start();
        if (enter)
        {
            host.Execute($"recv 1 0 {{\"id\":\"u1\",\"coin\":{balance}}}");
            Assert.DoesNotContain("error", host.Execute("recv 2 0 " + Room(rate, callIn, balance)));
        }
        return host;
    }

    /// <summary>
    /// Takes any enum, so the LocKeys, Loc and Game6LocKey keys all go through it.
    /// </summary>
    static string L(System.Enum key) => LMMonoSingleton<LocManager>.GetInstance().GetString(key);

    // The text of the object at path itself.
    static string Text(Host host, string path)
    {
        // A child's line starts with "path/…", not "path text: ", so only the object itself
        // matches; First throws when it has no text line.
        var prefix = path + " text: ";
        return host.Execute("show " + path).Split('\n').First(l => l.StartsWith(prefix)).Substring(prefix.Length);
    }

    /// <summary>
    /// The final line of show lists the open pages, "pages: " followed by their names.
    /// </summary>
    static string Pages(Host host) => host.Execute("show").Split('\n').Last();

    // Clicks the button m<name>Button of a page.
    static string Click(Host host, string page, string name) => host.Execute($"click {page}/m{name}Button");

    // The one message an output sent: its sub-command and its data as T.
    static (int, T) Sent<T>(string output)
    {
        // Single throws on no "send: " line or on more than one, so each use also checks that
        // exactly one message went out. Substring(6) skips "send: ", and the data field, itself
        // JSON, is parsed a second time as T.
        var msg = JsonUtility.FromJson<NetMessage>(output.Split('\n').Single(l => l.StartsWith("send: ")).Substring(6));
        return (msg.subCmd, JsonUtility.FromJson<T>(msg.data));
    }

    // Opens the dialog with the table's coin-in (type 1) or coin-out (type 2) button.
    static Host OpenChips(int rate, int callIn, long balance, int type)
    {
        var host = Start(true, rate, callIn, balance);
        // Type 2 clicks the coin-out button and any other type clicks coin-in.
        host.Execute("click UIRoot/UIGame6Root/mUserBar/mButtonRoot/" + (type == 2 ? "mCoinOutButton" : "mCoinInButton"));
        return host;
    }

    static void AssertAmount(Host host, string count, string cash, LocKeys label)
    {
        // The cash line is the label's text followed by the balance after the amount, with
        // thousands separators.
        Assert.Equal(count, Text(host, Chips + "/mBuyCountText"));
        Assert.Equal(L(label) + cash, Text(host, Chips + "/mCashText"));
    }

    [Fact]
    public void BuyChipsDialogStepsAndSendsCoinIn()
    {
        var host = OpenChips(100, 1, 5000, 1);
        const LocKeys cash = LocKeys.KEY_GAME6_BUYCHIPS_CASH;
        Assert.Equal(L(LocKeys.KEY_GAME6_BUYCHIPS_TITLE_COININ), Text(host, Chips + "/mTitleText"));
        Assert.Equal(L(LocKeys.KEY_GAME6_BUYCHIPS_COIN) + " = 100: 1", Text(host, Chips + "/mRatioText"));
        AssertAmount(host, "0", "5,000", cash);
        // In coin-in one unit costs 100 coins: AddTen then ReduceOne gives 9 units, so 5000 - 900
        // = 4,100.
        Click(host, Chips, "AddTen");
        Click(host, Chips, "ReduceOne");
        AssertAmount(host, "9", "4,100", cash);
        // From 9, AddOne gives 10 and ReduceTen brings it back to 0 and 5,000.
        Click(host, Chips, "AddOne");
        Click(host, Chips, "ReduceTen");
        AssertAmount(host, "0", "5,000", cash);
        // A step below zero resets the amount and the balance.
        Click(host, Chips, "AddOne");
        Click(host, Chips, "ReduceTen");
        AssertAmount(host, "0", "5,000", cash);
        // Confirm on zero sends nothing and keeps the dialog.
        Assert.DoesNotContain("send:", Click(host, Chips, "Confirm"));
        Assert.Contains("UIGame6ButChipsPage", Pages(host));
        // One unit sends subCmd 1 with callCoinCount 1 and closes the dialog.
        Click(host, Chips, "AddOne");
        var (subCmd, data) = Sent<Poker7Proto.CS_SUBS_CALL_IN>(Click(host, Chips, "Confirm"));
        Assert.Equal((1, 1), (subCmd, data.callCoinCount));
        Assert.DoesNotContain("UIGame6ButChipsPage", Pages(host));
    }

    // Outside coin-in a step moves the amount by the ratio and one below zero resets; coin-out
    // sends coin-out.
    [Fact]
    public void BuyChipsCoinOutStepsByTheRatio()
    {
        var host = OpenChips(100, 1, 5000, 2);
        const LocKeys coin = LocKeys.KEY_GAME6_BUYCHIPS_COIN;
        Assert.Equal(L(LocKeys.KEY_GAME6_BUYCHIPS_TITLE_COINOUT), Text(host, Chips + "/mTitleText"));
        // In coin-out a step is the ratio: AddOne gives 100 and a balance of 4,900. ReduceTen
        // would give 100 - 1000 < 0, so it resets to 0 and 5,000.
        Click(host, Chips, "AddOne");
        AssertAmount(host, "100", "4,900", coin);
        Click(host, Chips, "ReduceTen");
        AssertAmount(host, "0", "5,000", coin);
        Click(host, Chips, "AddOne");
        // Coin-out sends subCmd 2 with the 100 coins.
        var (subCmd, data) = Sent<Poker7Proto.CS_SUBS_CALL_IN>(Click(host, Chips, "Confirm"));
        Assert.Equal((2, 100), (subCmd, data.callCoinCount));
    }

    // A step the balance doesn't cover takes the whole units it still covers, and none when it
    // covers none; confirm sends what the balance paid for.
    [Theory]
    [InlineData(1, "9", 9)]
    [InlineData(2, "900", 900)]
    public void BuyChipsStepStopsAtTheBalance(int type, string count, int sent)
    {
        // The balance is 950 at ratio 100. AddTen needs 1000 and takes the 9 units that 900
        // covers, leaving 50; AddOne needs 100 and takes none.
        var host = OpenChips(100, 1, 950, type);
        Click(host, Chips, "AddTen");
        Click(host, Chips, "AddOne");
        AssertAmount(host, count, "50", type == 2 ? LocKeys.KEY_GAME6_BUYCHIPS_COIN : LocKeys.KEY_GAME6_BUYCHIPS_CASH);
        var (subCmd, data) = Sent<Poker7Proto.CS_SUBS_CALL_IN>(Click(host, Chips, "Confirm"));
        Assert.Equal((type, sent), (subCmd, data.callCoinCount));
    }

    [Fact]
    public void BuyChipsCloseSendsNothing()
    {
        var host = OpenChips(100, 1, 5000, 1);
        Click(host, Chips, "AddOne");
        // Close drops the amount with nothing sent and closes the page.
        Assert.DoesNotContain("send:", Click(host, Chips, "Close"));
        Assert.DoesNotContain("UIGame6ButChipsPage", Pages(host));
    }

    [Fact]
    public void HistoryRowShowsCardsAndTexts()
    {
        // The row is opened without entering a room.
        var host = Start(false);
        host.Execute("open UIGame6HistoryPageItem");
        // An item without cards leaves the row as it was.
        host.Execute($"call {Row} SetHistoryItem {{}}");
        Assert.Equal("", Text(host, Row + "/mBetText"));
        // Cards 1 and 20 fill the type, bet, score and date texts, each behind its label.
        host.Execute($"call {Row} SetHistoryItem {{\"Card\":[1,20]}}");
        Assert.Equal(L(Loc.KEY_GAME6_HISTORYPAGE_TIPE) + L(Loc.KEY_GAME6_HISTORY_4Kf), Text(host, Row + "/mTypeText"));
        Assert.Equal(L(Loc.KEY_GAME6_HISTORYPAGE_BET) + "20,181,123", Text(host, Row + "/mBetText"));
        Assert.Equal(L(Loc.KEY_GAME6_HISTORYPAGE_SCORE) + "2,200", Text(host, Row + "/mScoreText"));
        Assert.Equal(L(Loc.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28", Text(host, Row + "/mDateText"));
        var player = GameCommon.OpenUI("UIGame6HistoryPageItem", false).transform.Find("mPlayerText").GetComponent<Text>();
        // The player text is sized to its preferred width, which the stub takes as characters ×
        // half the font size.
        Assert.Equal(player.preferredWidth, player.rectTransform.sizeDelta.x);
        // Two cards draw Card0 and Card1 and no Card2; seven cards draw seven images.
        var cards = host.Execute($"show {Row}/mCardImage");
        Assert.Contains("Card0 image: Poker/1D", cards);
        Assert.Contains("Card1 image: Poker/4H", cards);
        Assert.DoesNotContain("Card2", cards);
        host.Execute($"call {Row} SetHistoryItem {{\"Card\":[1,17,33,49,13,29,61]}}");
        cards = host.Execute($"show {Row}/mCardImage");
        Assert.Equal(7, cards.Split('\n').Count(l => l.Contains(" image: Poker/")));
        Assert.Contains("Card6 image: Poker/13S", cards);
    }

    [Fact]
    public void TishiPageCallsBackWithItsButtons()
    {
        var host = Start(false);
        const string box = "UIRoot/UIGame6TishiPage";
        var pressed = new List<enMessageBoxButton>();
        // The box gets an OK/Cancel type, the texts, and pressed.Add as the callback for each
        // button press.
        GameCommon.OpenUI("UIGame6TishiPage", false).GetComponent<UIGame6TishiPage>().OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Title", "Body", pressed.Add);
        // The texts are read after 0.02 s has passed.
        host.Execute("wait 0.02");
        Assert.Equal("Title", Text(host, box + "/mTitleText"));
        Assert.Equal("Body", Text(host, box + "/mContentText"));
        // OK then Cancel both reach the callback, in that order, named by the last part of the
        // enum name after "_".
        Click(host, box, "Ok");
        Click(host, box, "Cancel");
        Assert.Equal("OK,Cancel", string.Join(",", pressed.Select(b => b.ToString().Split('_').Last())));
    }

    [Fact]
    public void FulPageStepsStopAtTheEndsAndClose()
    {
        var host = Start(true);
        // The FUL page opens from the root page's FUL button with the room's fullSet, 12.
        host.Execute("call UIRoot/UIGame6Root OnFulButtonClick");
        host.Execute("wait 0.02");
        Assert.Equal("12", Text(host, Ful + "/mValueText"));
        // Two Adds from 12 stop at 13. Opened at 1, Reduce keeps 1.
        Click(host, Ful, "Add");
        Click(host, Ful, "Add");
        Assert.Equal("13", Text(host, Ful + "/mValueText"));
        host.Execute($"call {Ful} OpenEidtFULPage 1");
        Click(host, Ful, "Reduce");
        Assert.Equal("1", Text(host, Ful + "/mValueText"));
        Click(host, Ful, "Close");
        Assert.DoesNotContain("UIGame6EditFULPage", Pages(host));
    }

    [Theory]
    [InlineData("UIBankPage", "")]
    [InlineData("UIBankPageForVertical", " True")]
    public void BankPageShowsCoinAndRoom(string name, string extra)
    {
        var host = Start(true);
        var page = "UIRoot/" + name;
        // The static IsBankRequireRule flag is set before the page opens: true only for the
        // vertical page.
        LoginManager.IsBankRequireRule = name == "UIBankPageForVertical";
        host.Execute("open " + name);
        host.Execute("wait 0.02");
        // The vertical page takes one more argument, True, from extra.
        host.Execute($"call {page} OpenBankPage True False r1{extra}");
        // The coin comes from the login's balance, 5,000, and the room line is the label followed
        // by " r1".
        Assert.Equal("5,000", Text(host, page + "/mCoinText"));
        Assert.Equal(L(Game6LocKey.KEY_GAME6_INFO_ROOM) + " r1", Text(host, page + "/mRoomText"));
        // The host ignores a click on the mask; Close closes the page.
        Assert.StartsWith("click ignored", Click(host, page, "Mask"));
        Click(host, page, "Close");
        Assert.DoesNotContain(name, Pages(host));
    }

    [Fact]
    public void RulerPageCloses()
    {
        var host = Start(false);
        host.Execute("open UIGame6RulerPage");
        host.Execute("wait 0.02");
        // Close removes the ruler page from the open pages.
        Click(host, "UIRoot/UIGame6RulerPage", "Close");
        Assert.DoesNotContain("UIGame6RulerPage", Pages(host));
    }
}
