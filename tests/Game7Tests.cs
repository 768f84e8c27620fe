/*
 * Checks the UIGame7 data-page container by calling its methods through the Host's "call" command
 * on DataPages. Calls can return a value, which the output shows as "= value". Each test opens
 * UIGame7Root first, then reads the active pages and the row texts straight from the scene. The
 * tests cover four things: pages open one at a time, data reaches the page of its type, the two
 * history lists fill and clear after a short delay, and clicking a history row sends a detail
 * request.
 */
using System.Linq;
using Game7;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game7Tests
{
    const string Root = "UIRoot/UIGame7Root/";
    const string Pages = Root + "DataPages";
    const string ListH = "DataPages/History/ScrollH/Viewport/Content";
    const string ListV = "DataPages/History/ScrollV/Viewport/Content";
    /// <summary>
    /// Shown lists the open pages in this order, joined by commas, and gives "" when none is open.
    /// </summary>
    static readonly string[] Names = { "Payout", "Statistic", "History", "Limit" };

    static Host Open()
    {
        var host = new Host();
        host.Start();
        host.Execute("open UIGame7Root");
        host.Execute("wait 0.1");
        return host;
    }

    static string Call(Host host, string args)
    {
        var output = host.Execute("call " + Pages + " " + args);
        // Call fails the test if the output mentions an error.
        Assert.DoesNotContain("error", output);
        return output;
    }

    static Transform Find(string path) => UIGame7Root.Instance.transform.Find(path);

    static UIGame7DataBase Container() => Find("DataPages").GetComponent<UIGame7DataBase>();

    /// <summary>
    /// Uses activeSelf, so a page counts as open by its own flag even if a parent is hidden.
    /// </summary>
    static string Shown() => string.Join(",", Names.Where(n => Find("DataPages/" + n).gameObject.activeSelf));

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so only active Text components
    /// are returned, in hierarchy order.
    /// </summary>
    static string[] Rows(string page) =>
        Find("DataPages/" + page).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    static int Count(string list) => Find(list).childCount;

    /// <summary>
    /// Walks up from Content through Viewport to the ScrollRect.
    /// </summary>
    static ScrollRect Scroll(string list) => Find(list).parent.parent.GetComponent<ScrollRect>();

    // A history entry as the host's call takes it for an object parameter.
    static string Entry(string periode, bool isAdd, long amount = 1234) =>
        "HistoryData:" + JsonUtility.ToJson(new HistoryData
        {
            isAdd = isAdd, game = "Dice", periode = periode, type = "Big", amount = amount, balance = 56789, roomId = 12
        });

    static string RowsOf(params string[] rows) => "UIGame7PageRows:" + JsonUtility.ToJson(new UIGame7PageRows { rows = rows });

    [Fact]
    public void PagesShowOneAtATime()
    {
        var host = Open();
        Assert.Equal("", Shown());
        // SwitchPage with false opens the page and returns True, meaning a page is now shown.
        Assert.Contains("= True", Call(host, "SwitchPage Payout false"));
        Assert.Equal("Payout", Shown());
        Assert.Contains("= True", Call(host, "ShowDataPage History false"));
        Assert.Equal("History", Shown());
        // With true, switching to the page already open closes it and returns False.
        Assert.Contains("= False", Call(host, "SwitchPage History true"));
        Assert.Equal("", Shown());
        // TryOpenPage and SpecialOpen open a page only when none is open, so both later calls fail
        // while Statistic is shown.
        Assert.Contains("= True", Call(host, "TryOpenPage Statistic"));
        Assert.Contains("= False", Call(host, "SpecialOpen Limit"));
        Assert.Contains("= False", Call(host, "TryOpenPage Payout"));
        Assert.Equal("Statistic", Shown());
        Call(host, "CloseAllPage");
        Assert.Equal("", Shown());
        Assert.Contains("= True", Call(host, "SpecialOpen Limit"));
        Assert.Equal("Limit", Shown());
        Assert.Contains("= False", Call(host, "ShowDataPage Limit true"));
        Assert.Equal("", Shown());
    }

    [Fact]
    public void HistoryEntriesFillBothListsAndAskForDetail()
    {
        var host = Open();
        // Set to the bottom so the later reset to 1 can be seen.
        Scroll(ListH).verticalNormalizedPosition = 0f;
        Call(host, "SetData History " + Entry("701", true));
        Call(host, "SetData History " + Entry("702", true));
        // Rows are built after a short delay, so counts are read only after a wait.
        host.Execute("wait 0.02");
        Assert.Equal(2, Count(ListH));
        Assert.Equal(2, Count(ListV));
        // An entry with isAdd false replaces both lists with itself and scrolls back to the top.
        Call(host, "SetData History " + Entry("703", false));
        host.Execute("wait 0.02");
        Assert.Equal(1, Count(ListH));
        Assert.Equal(1, Count(ListV));
        Assert.Equal(1f, Scroll(ListH).verticalNormalizedPosition);

        Call(host, "SwitchPage History false");
        var shown = host.Execute("show " + Pages + "/History");
        foreach (var list in new[] { ListH, ListV })
        {
            Assert.Contains(Root + list + "/12/text_game text: Dice", shown);
            Assert.Contains(Root + list + "/12/text_periode text: 703", shown);
            Assert.Contains(Root + list + "/12/text_type text: Big", shown);
            // The underline image shows none.
            Assert.Contains(Root + list + "/12/text_type/xiahuaxian image: none", shown);
            Assert.Contains(Root + list + "/12/text_amount text: 1,234", shown);
            Assert.Contains(Root + list + "/12/text_balance text: 56,789", shown);
        }

        var sent = host.Execute("click " + Root + ListV + "/12").Split('\n').Single(l => l.StartsWith("send: "));
        var msg = JsonUtility.FromJson<NetMessage>(sent.Substring("send: ".Length));
        Assert.Equal(GlogalGMCommand.CMD_GAME_MESSAGE, msg.cmd);
        Assert.Equal(UIGame7Config.GAME_ID, msg.gameid);
        Assert.Equal(UIGame7Config.SUB_HISTORY_DETAIL, msg.subCmd);
        var req = JsonUtility.FromJson<CS_GAME7_HISTORY_DETAIL>(msg.data);
        // The detail request carries periode parsed to the number 703, with type and roomId.
        Assert.Equal((703, "Big", 12), (req.periode, req.type, req.roomId));
    }

    [Fact]
    public void DefaultPageOpensOnlyWhileBettingAndNothingIsOpen()
    {
        var host = Open();
        // Before the status messages below, the default page stays closed.
        Call(host, "OpenDefaultPage");
        Assert.Equal("", Shown());
        host.Execute("recv 3 1 {\"status\":2}");
        Call(host, "OpenPayoutPage");
        Assert.Equal("", Shown());
        host.Execute("recv 3 1 {\"status\":1}");
        host.Execute("recv 3 2 {\"status\":2}");
        // After these two status messages the root reports OnBetting, and the default page becomes
        // Payout.
        Assert.Contains("= OnBetting", host.Execute("call UIRoot/UIGame7Root GetCurScenceStatus"));
        Call(host, "OpenDefaultPage");
        Assert.Equal("Payout", Shown());
        Call(host, "HideAllPages");
        Assert.Equal("", Shown());
        Call(host, "OpenPayoutPage");
        Assert.Equal("Payout", Shown());
        Assert.Contains("= True", Call(host, "SwitchPage Statistic true"));
        // Neither OpenPayoutPage nor OpenDefaultPage replaces a page that is already open.
        Call(host, "OpenPayoutPage");
        Call(host, "OpenDefaultPage");
        Assert.Equal("Statistic", Shown());
    }

    [Fact]
    public void StatusQueriesFollowTheOpenPage()
    {
        var host = Open();
        var history = new[] { "CurIsHistoryPageOpen", "IsHistoryOpen" };
        var statistic = new[] { "CurIsStatisticPageOpen", "IsStatisticOpen" };
        Call(host, "SwitchPage History false");
        var pages = Container();
        // Both properties and both query methods agree on the open page.
        Assert.True(pages.CurPageIsHistory && pages.IsShowingHistory);
        Assert.All(history, q => Assert.Contains("= True", Call(host, q)));
        Assert.All(statistic, q => Assert.Contains("= False", Call(host, q)));
        Call(host, "SwitchPage Statistic false");
        Assert.False(pages.CurPageIsHistory || pages.IsShowingHistory);
        Assert.All(history, q => Assert.Contains("= False", Call(host, q)));
        Assert.All(statistic, q => Assert.Contains("= True", Call(host, q)));
    }

    [Fact]
    public void DataReachesThePageOfEachType()
    {
        var host = Open();
        Call(host, "SetData Payout " + RowsOf("x2", "x5", "x10"));
        Call(host, "SetData Statistic " + RowsOf("Big=12", "Small=9"));
        // SetData and ApplyPageData both send data to the page named by its first argument.
        Call(host, "ApplyPageData Limit " + RowsOf("min=10", "max=500"));
        Call(host, "ApplyPageData History " + Entry("801", true));
        Assert.Equal(new[] { "x2", "x5", "x10" }, Rows("Payout"));
        // Statistic and Limit have three text slots, and unused slots stay blank.
        Assert.Equal(new[] { "Big=12", "Small=9", "" }, Rows("Statistic"));
        Assert.Equal(new[] { "min=10", "max=500", "" }, Rows("Limit"));
        Assert.Equal(1, Count(ListH));
        Call(host, "ApplyPageData Statistic " + RowsOf("Odd=3"));
        // New rows replace old ones, and slots beyond them are blanked.
        Assert.Equal(new[] { "Odd=3", "", "" }, Rows("Statistic"));

        // Init (run by MyStart) clears the statistic rows.
        Assert.DoesNotContain("error", host.Execute("call " + Pages + "/Statistic Init"));
        Assert.Equal(new[] { "", "", "" }, Rows("Statistic"));
        Assert.Equal(new[] { "x2", "x5", "x10" }, Rows("Payout"));
    }

    [Fact]
    public void HistorySkipsEntriesWithoutRoundAndClears()
    {
        var host = Open();
        // Entries with an empty or null round add no row.
        Call(host, "SetData History " + Entry("", true));
        Call(host, "SetData History " + Entry(null, true));
        Assert.Equal(0, Count(ListH));
        Call(host, "SetData History " + Entry("901", true, 1234567890123));
        var amount = Find(ListH + "/12/text_amount").GetComponent<Text>();
        Assert.Equal("1,234,567,890,123", amount.text);
        // The long amount keeps digit grouping, and the font drops below 18 so the text fits the
        // row width.
        Assert.True(amount.fontSize < 18 && amount.preferredWidth <= amount.rectTransform.sizeDelta.x);

        // A round that is not a number sends nothing on click.
        Call(host, "SetData History " + Entry("R9", false));
        host.Execute("wait 0.02");
        Call(host, "SwitchPage History false");
        Assert.DoesNotContain("send:", host.Execute("click " + Root + ListH + "/12"));

        Call(host, "SetData History " + Entry("902", true));
        // The clear takes effect only after the short wait; right after the call, the list still
        // holds the two rows.
        Call(host, "ClearData");
        Assert.Equal(2, Count(ListV));
        host.Execute("wait 0.02");
        Assert.Equal(0, Count(ListH));
        Assert.Equal(0, Count(ListV));
    }
}
