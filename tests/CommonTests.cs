using System.Linq;
using UnityEngine;
using Xunit;

public class CommonTests
{
    const string Box = "UIRoot/UIMessageBoxPage";
    const string Tips = "UIRoot/UITipsPage";

    static Host Start(string identifier = null)
    {
        var host = new Host();
        host.Start(identifier);
        return host;
    }

    static string Last(string output) => output.Split('\n').Last();

    // The build's game list comes from the first id table holding the app id, row 0 of
    // Config_Gol.GameLists when none does.
    [Theory]
    [InlineData("com.valravik.poker.live", "Game6,Game7")]
    [InlineData("com.valravik.poker.hd", "Game6,Game7,Game42")]
    [InlineData("com.valravik.domino.live", "Game42,Game6")]
    [InlineData("com.valravik.domino.hd", "Game42")]
    [InlineData("org.example.unknown", "Game42")]
    public void StartUpPicksTheGameListOfTheAppId(string identifier, string games)
    {
        var host = Start(identifier);
        var manager = LMMonoSingleton<GameManager>.GetInstance();
        Assert.Equal(games, string.Join(",", manager.G_OBBNameList));
        foreach (var game in new[] { "Game6", "Game7", "Game42" })
        {
            bool listed = games.Split(',').Contains(game);
            Assert.Equal("called GameManager.HasGame = " + listed, host.Execute("call Client HasGame " + game));
            Assert.Equal(listed, manager.IsInOBBList(game));
        }
        Assert.False(manager.HasGame("game6"));
    }

    // A box notice shows the notice title and the text; its OK closes it.
    [Fact]
    public void BoxNoticeShowsTitleAndTextAndOkClosesIt()
    {
        var host = Start();
        host.Execute("call Client ShowMessage Table-closed enType_Box");
        string shown = host.Execute("show " + Box);
        Assert.Contains(Box + "/mTitleText text: Notice", shown);
        Assert.Contains(Box + "/mContentText text: Table-closed", shown);
        Assert.Equal("pages: UIMessageBoxPage", Last(shown));

        Assert.Equal("clicked " + Box + "/mOkButton", host.Execute("click " + Box + "/mOkButton"));
        Assert.Equal("pages: ", Last(host.Execute("show")));
        Assert.Equal("", GameCommon.TopPageName);
    }

    // A tip notice shows the tips page with the text, the prefix first.
    [Fact]
    public void TipNoticeShowsTheTipsPage()
    {
        var host = Start();
        host.Execute("call Client ShowMessage Seat-taken enType_Tip Room-");
        string shown = host.Execute("show " + Tips);
        Assert.Contains(Tips + "/mTipsText text: Room-Seat-taken", shown);
        Assert.Equal("pages: UITipsPage", Last(shown));
    }

    // The text rules of ShowMessage: an integer is a Spt_Loc_Common key, "0" is no text, anything
    // else is shown as given; the prefix goes first even before no text.
    [Theory]
    [InlineData("1", "Why: ", "Why: Notice")]
    [InlineData("0", "Why: ", "Why: ")]
    [InlineData("Plain words", "", "Plain words")]
    [InlineData("99", "", "99")]
    public void NoticeTextRules(string message, string prefix, string expected)
    {
        var host = Start();
        GameManager.ShowMessage(message, GameManager.enMsgBox_Type.enType_Tip, prefix);
        Assert.Contains(Tips + "/mTipsText text: " + expected, host.Execute("show " + Tips).Split('\n'));
    }

    [Theory]
    [InlineData(null, "")]
    [InlineData("0", "")]
    [InlineData("1", "Notice")]
    [InlineData("Kicked by the host", "Kicked by the host")]
    public void GetLocTextFollowsTheNoticeRules(string value, string expected)
    {
        Start();
        Assert.Equal(expected, GameManager.GetLocText(value));
    }

    // A notice of the same kind while one is on top replaces it; one page stays, with the new text.
    [Fact]
    public void SecondNoticeReplacesTheFirst()
    {
        var host = Start();
        GameManager.ShowMessage("First", GameManager.enMsgBox_Type.enType_Box);
        GameManager.ShowMessage("Second", GameManager.enMsgBox_Type.enType_Box);
        string shown = host.Execute("show");
        Assert.Contains(Box + "/mContentText text: Second", shown);
        Assert.DoesNotContain("First", shown);
        Assert.Equal("pages: UIMessageBoxPage", Last(shown));
        host.Execute("click " + Box + "/mOkButton");
        Assert.Equal("pages: ", Last(host.Execute("show")));
    }
}
