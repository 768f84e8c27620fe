using System;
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

    // Job 1: the build's game list comes from the first id table holding the app id, row 0 of
    // Config_Gol.bgx when none does.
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

    // Job 2: a box notice shows the notice title and the text; its OK closes it.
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

    // Job 2: a tip notice shows the tips page with the text, the prefix first.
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
    [InlineData("1", "", "Notice")]
    [InlineData("1", "Why: ", "Why: Notice")]
    [InlineData("0", "", "")]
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
    [InlineData("", "")]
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
        host.Execute("wait 0.02");
        string shown = host.Execute("show");
        Assert.Contains(Box + "/mContentText text: Second", shown);
        Assert.DoesNotContain("First", shown);
        Assert.Equal("pages: UIMessageBoxPage", Last(shown));
        host.Execute("click " + Box + "/mOkButton");
        Assert.Equal("pages: ", Last(host.Execute("show")));
    }

    // Pages: an open page is opened once; the last opened is on top; HideUI forgets it at once.
    [Fact]
    public void PagesOpenOnceAndTheLastIsOnTop()
    {
        Start();
        var wait = GameCommon.OpenUI(GameCommon.S_WAITPAGE, false);
        Assert.Same(wait, GameCommon.OpenUI(GameCommon.S_WAITPAGE, false));
        GameCommon.OpenUI(GameCommon.S_REFRESHPAGE, false);
        Assert.Equal("UIRefreshPage", mt.bas());
        GameCommon.HideUI(GameCommon.S_REFRESHPAGE);
        Assert.Equal("UIWaitPage", mt.bas());
        Assert.Null(GameCommon.OpenUI("NoSuchPage", false));
    }

    // Every key has its line; sound keys are resource paths; the rate text has both fields.
    [Fact]
    public void TextTableHoldsEveryKey()
    {
        Start();
        var loc = LMMonoSingleton<LocManager>.GetInstance();
        var enums = new[] { typeof(Spt_Loc_Common), typeof(CommonLocKey), typeof(Game6LocKey), typeof(LocKeys), typeof(Loc), typeof(GameSoundEnum), typeof(AudioKeys) };
        foreach (Enum key in enums.SelectMany(e => Enum.GetValues(e).Cast<Enum>()))
        {
            string text = loc.GetString(key);
            Assert.NotEqual(key.ToString(), text);
            if (key is GameSoundEnum || key is AudioKeys)
            {
                Assert.Equal("Sound/" + key, text);
            }
        }
        string scale = loc.GetString(Game6LocKey.KEY_GAME6_INFO_SCALE);
        Assert.Contains("{CASH}", scale);
        Assert.Contains("{CHIPS}", scale);
        for (var s = GameSoundEnum.SevenPoker_GAME_IN; s <= GameSoundEnum.SevenPoker_JIPPY_LOOP; s++)
        {
            Assert.True(Enum.IsDefined(s));
        }
        Assert.Equal("Sound/SevenPoker_CLOSE", loc.GetAudioClip(AudioKeys.SevenPoker_CLOSE).name);
    }

    // StopSound(name) stops the effect only when that sound is the one playing; music has its own
    // source.
    [Fact]
    public void SoundsPlayOnTheirOwnSources()
    {
        var host = Start();
        var sound = LMMonoSingleton<SoundManager>.GetInstance();
        sound.PlayBackGroudSound("Sound/SevenPoker_BG", true);
        sound.PlaySound("Sound/SevenPoker_CLICK");
        sound.StopSound("Sound/SevenPoker_GAME_IN");
        string shown = host.Execute("show SoundManager");
        Assert.Contains("SoundManager audio: Sound/SevenPoker_BG", shown);
        Assert.Contains("SoundManager audio: Sound/SevenPoker_CLICK", shown);
        sound.StopSound("Sound/SevenPoker_CLICK");
        sound.StopBgSound();
        Assert.DoesNotContain("audio:", host.Execute("show SoundManager"));
        sound.PlayBgSound();
        Assert.Contains("audio: Sound/SevenPoker_BG", host.Execute("show SoundManager"));
    }

    [Theory]
    [InlineData(0, "0")]
    [InlineData(999, "999")]
    [InlineData(1000, "1,000")]
    [InlineData(1234567, "1,234,567")]
    [InlineData(-1234, "-1,234")]
    public void NumberStringsGroupThousands(long value, string expected)
    {
        Assert.Equal(expected, StringUtility.GetNumberString(value));
    }
}
