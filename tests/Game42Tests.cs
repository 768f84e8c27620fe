/*
 * Tests the UIGame42Player seat view through a Host that runs text commands: "open" shows a page,
 * "wait" moves time forward, "call" runs a page method by name with text arguments, "show" lists
 * objects by full path with their text or image, and "click" presses a button. Each test opens the
 * page with Open and seats a player with Seat. It then drives the view through page calls and
 * checks two things: the lines that show prints, and the objects that T finds under Horizontal.
 * Timed effects such as count-ups, flights, countdowns and card effects are checked before and
 * after a "wait".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Valravik;
using Xunit;

public class Game42Tests
{
    /// <summary>
    /// The show output names objects by these full paths: P is the page under UIRoot, H its
    /// Horizontal layout and S the seated view inside it.
    /// </summary>
    const string P = "UIRoot/UIGame42Player";
    const string H = P + "/Horizontal";
    const string S = H + "/m_SitdownRoot";

    /// <summary>
    /// Every test starts here: a started host with the page open, 0.1 s passed, and InitData called
    /// on it.
    /// </summary>
    static Host Open()
    {
        var host = new Host();
        host.Start();
        host.Execute("open UIGame42Player");
        host.Execute("wait 0.1");
        host.Execute("call " + P + " InitData");
        return host;
    }

    /// <summary>
    /// The output of such a call carries "= value" when the method returns something, which
    /// FlyChips and GetDisplayCards are checked against.
    /// </summary>
    static string Call(Host host, string args) => host.Execute("call " + P + " " + args);

    // Seat 2, "Ana", 1000 chips, head icon 7, plus the given status fields.
    static void Seat(Host host, string status, bool mine) =>
        Call(host, "SetSeat {\"charId\":2,\"bIsSet\":true,\"playerid\":\"p1\",\"playerNickName\":\"Ana\",\"totalJetton\":1000," + status + "} {\"chair\":2,\"icon\":\"7\"} " + mine);

    /// <summary>
    /// Paths are relative to Horizontal, so T("m_SitdownRoot") is the object S names in the show
    /// output.
    /// </summary>
    static Transform T(string path) => GameCommon.OpenUI("UIGame42Player", false).transform.Find("Horizontal/" + path);

    /// <summary>
    /// activeInHierarchy counts an object as off when any parent is off, so a child of a hidden
    /// root reads false even when it is itself active.
    /// </summary>
    static bool On(string path) => T(path).gameObject.activeInHierarchy;

    /// <summary>
    /// A new scene object at (300, 400, 0) that the "Pot,Pot" arguments refer to by name; chip and
    /// card world positions are compared with it.
    /// </summary>
    static Transform Pot() => new GameObject("Pot") { transform = { position = new Vector3(300, 400, 0) } }.transform;

    /// <summary>
    /// The sound path for a key, matched against the "audio: " lines of show.
    /// </summary>
    static string Sound(SoundKey key) => LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(key);

    [Fact]
    public void SeatShowsThePlayerAndItsMarks()
    {
        var host = Open();
        // Before any seat is set, only the empty-seat button shows.
        Assert.True(On("m_NoSitdownRoot/m_NoSeatBtn"));
        Seat(host, "\"isPlaying\":false", false);
        var shown = host.Execute("show " + H);
        Assert.Contains(S + "/m_NicknameTxt text: Ana", shown);
        // 1000 chips are shown with a thousands separator, and head icon "7" gives the sprite
        // Head/7.
        Assert.Contains(S + "/m_ChipsRootRtf/m_ChipsTxt text: 1,000", shown);
        Assert.Contains(S + "/m_HeadBtn image: Head/7", shown);
        // A player with isPlaying false is expected to have a gray head and no wait mark.
        Assert.Equal(Color.gray, T("m_SitdownRoot/m_HeadBtn").GetComponent<Image>().color);
        Assert.False(On("m_SitdownRoot/m_WaitRoot") || On("m_NoSitdownRoot"));

        // Seated as mine and not playing, the seat shows the wait mark, hides the nickname and
        // lowers the chips to y = -69.
        Seat(host, "\"isPlaying\":false", true);
        Assert.True(On("m_SitdownRoot/m_WaitRoot"));
        Assert.False(On("m_SitdownRoot/m_NicknameTxt"));
        Assert.Equal(-69f, ((RectTransform)T("m_SitdownRoot/m_ChipsRootRtf")).anchoredPosition.y);
        Call(host, "SetDealer true");
        Call(host, "SetRobot true");
        Call(host, "SetWillLobby true");
        Assert.True(On("m_SitdownRoot/m_DRoot") && On("m_SitdownRoot/m_RobotRootForPlayer") && On("m_SitdownRoot/m_WillLobbyRoot"));

        // ClearRound takes the dealer and robot marks off. SetResult then takes the nickname from
        // its own data, so the seat reads Bo.
        Call(host, "ClearRound");
        Assert.False(On("m_SitdownRoot/m_DRoot") || On("m_SitdownRoot/m_RobotRootForPlayer"));
        Call(host, "SetResult {\"CharId\":2,\"playerid\":\"p1\",\"nickName\":\"Bo\",\"finalJetton\":5}");
        Assert.Equal("Bo", T("m_SitdownRoot/m_NicknameTxt").GetComponent<Text>().text);
        Call(host, "ClearSeat");
        Assert.True(On("m_NoSitdownRoot/m_NoSeatBtn"));
        Assert.False(On("m_SitdownRoot"));
    }

    [Fact]
    public void ChipsCountUpShowTheWinAndFly()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true", true);
        var chips = T("m_SitdownRoot/m_ChipsRootRtf/m_ChipsTxt").GetComponent<Text>();
        // The count-up from 1000 to 2000 is strictly between the two after 0.26 s and reads 2,000
        // after 0.56 s in all.
        Call(host, "UpdateJetton 2000 true");
        host.Execute("wait 0.26");
        var midway = long.Parse(chips.text.Replace(",", ""));
        Assert.InRange(midway, 1001, 1999);
        host.Execute("wait 0.3");
        Assert.Equal("2,000", chips.text);

        // The win text keeps the sign of the amount and is empty again 2.6 s later.
        Call(host, "ShowJetton -500");
        Assert.Equal("-500", T("m_SitdownRoot/m_ChipsWinTxt").GetComponent<Text>().text);
        host.Execute("wait 2.6");
        Assert.Equal("", T("m_SitdownRoot/m_ChipsWinTxt").GetComponent<Text>().text);

        var pot = Pot();
        // FlyChips returns 1.6, and its chips are drawn with the sprite Game42/Chip/0.
        Assert.Contains("= 1.6", Call(host, "FlyChips Pot,Pot"));
        Assert.Contains(S + "/m_FlyChips/Chip0 image: Game42/Chip/0", host.Execute("show " + S + "/m_FlyChips"));
        var wait = GameCommon.OpenUI("UIGame42Player", false).GetComponent<UIGame42Player>().WaitFlyChips();
        // MoveNext runs WaitFlyChips to its first yield, whose instruction keeps waiting while the
        // chips fly.
        wait.MoveNext();
        Assert.True(((CustomYieldInstruction)wait.Current).keepWaiting);
        // After 1 s Chip4 is still away from the pot; after 2.5 s it sits on the pot, is hidden,
        // and the wait has ended.
        host.Execute("wait 1");
        var chip = T("m_SitdownRoot/m_FlyChips/Chip4");
        Assert.NotEqual(pot.position, chip.position);
        host.Execute("wait 1.5");
        Assert.Equal(pot.position, chip.position);
        Assert.False(chip.gameObject.activeSelf);
        Assert.False(((CustomYieldInstruction)wait.Current).keepWaiting);
    }

    [Fact]
    public void CountdownFillsRoundsUpWarnsOnceAndClears()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true", true);
        // 4000 of 10000 ms with 0.5 s passed leaves 3500 ms: the fill is 3500 / 10000 = 0.35 and
        // the digit rounds 3.5 s up to 4.
        Call(host, "StartCountdown 4000 10000");
        host.Execute("wait 0.5");
        var shown = host.Execute("show " + S + "/m_CountdownRootGo");
        Assert.Contains("m_CountdownImg image: Game42/CountdownBar fill 0.35", shown);
        Assert.Contains("m_CountdownTxt/Digit0 image: Game42/Num/4", shown);
        Assert.True(On("Card/m_TurnRoot"));
        // At 2.5 s left the last-five-seconds sound plays; one second later no audio line is
        // expected, so it plays once.
        host.Execute("wait 1");
        Assert.Contains("audio: " + Sound(SoundKey.PLAYER_LAST5S), host.Execute("show"));
        host.Execute("wait 1");
        Assert.DoesNotContain("audio: ", host.Execute("show"));
        // With 4.1 s passed of the 4 s, both the countdown and the turn mark are off.
        host.Execute("wait 1.6");
        Assert.False(On("m_SitdownRoot/m_CountdownRootGo") || On("Card/m_TurnRoot"));
    }

    [Fact]
    public void DealtCardFliesFromTheTargetIntoItsSlot()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true", true);
        // Two ready cards and the hole cards 63 and 41 are set, but no card is drawn in a slot
        // until it is dealt.
        Call(host, "AddReadyCard Horizontal");
        Call(host, "AddReadyCard Horizontal");
        Call(host, "SetHoleCards [63,41]");
        Assert.False(On("Card/m_HandRoot/Slot0/Card") || On("Card/m_HandRoot/Slot1/Card"));
        var pot = Pot();
        // DealHoleCard 0 shows card 0 at the pot's world position. After 0.2 s the card rests at
        // its slot's origin with face 63, slot 1 is still empty, and the back count reads 1.
        Call(host, "DealHoleCard 0 Pot,Pot");
        var card = T("Card/m_HandRoot/Slot0/Card");
        Assert.True(card.gameObject.activeSelf);
        Assert.Equal(pot.position, card.position);
        host.Execute("wait 0.2");
        Assert.Equal(Vector3.zero, card.localPosition);
        Assert.Contains("Slot0/Card image: Game42/Card/63", host.Execute("show " + H + "/Card"));
        Assert.False(On("Card/m_HandRoot/Slot1/Card"));
        Assert.Equal("1", T("Card/m_BackRoot/m_CountTxt").GetComponent<Text>().text);
    }

    [Fact]
    public void HandHintsRemovesPlaysTheWaveAndShowsOpenCards()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true,\"cardCount\":3,\"holeCards\":[63,41,22]", true);
        // With SetCardHint true 6 2 the hint mark is on in slots 0 and 2 and off in slot 1.
        Call(host, "SetCardHint true 6 2");
        Assert.True(On("Card/m_HandRoot/Slot0/Card/m_HintMark") && On("Card/m_HandRoot/Slot2/Card/m_HintMark"));
        Assert.False(On("Card/m_HandRoot/Slot1/Card/m_HintMark"));
        Call(host, "SetCardsEnabled false");
        // Cards disabled with SetCardsEnabled false are tinted gray.
        Assert.Equal(Color.gray, T("Card/m_HandRoot/Slot0/Card").GetComponent<Image>().color);
        // Removing 63 from [63, 41, 22] leaves [41, 22] in order.
        Call(host, "RemoveCard 63");
        Assert.Contains("= [41, 22]", Call(host, "GetDisplayCards"));
        // The count follows the hand, so a refresh draws no card in the emptied slot.
        Call(host, "SetResult {\"CharId\":2,\"playerid\":\"p1\"}");
        var hand = host.Execute("show " + H + "/Card");
        Assert.Contains("Slot0/Card image: Game42/Card/41", hand);
        Assert.DoesNotContain("Slot2", hand);

        // After 0.04 s slot 0 shows frame 1 of the card effect; 0.2 s later the effect image is
        // gone from the hand.
        Call(host, "PlayCardsEffect [41,22]");
        host.Execute("wait 0.04");
        Assert.Contains("Slot0/Card/m_EffectImg image: Game42/CardEffect/1", host.Execute("show " + H + "/Card"));
        host.Execute("wait 0.2");
        Assert.DoesNotContain("m_EffectImg", host.Execute("show " + H + "/Card"));

        // Seated as another player, the open cards 12 and 34 fill slots 0 and 1, and SetLack [3]
        // draws only Dice3.
        Seat(host, "\"isPlaying\":true", false);
        Call(host, "ShowOpenCards [12,34]");
        Call(host, "SetLack [3]");
        var shown = host.Execute("show " + H);
        Assert.Contains("Card/m_OpenRoot/Slot1/Card image: Game42/Card/34", shown);
        Assert.Contains("Lack/Dice3 image: Game42/Dice/3", shown);
        Assert.DoesNotContain("Dice2", shown);
    }

    [Fact]
    public void SeatButtonsOpenTheProfileSitDownCancelTheRobotAndTalk()
    {
        var host = Open();
        // Chair 3 is unseated, so a click on the empty seat sends a sit-down request: cmd 3,
        // subCmd 1, with data that is itself JSON holding type 1 and chair 3.
        Call(host, "SetMember {\"chair\":3,\"bReady\":false,\"id\":\"p3\",\"name\":\"Cy\",\"jetton\":50,\"icon\":\"4\"} false");
        var sent = host.Execute("click " + H + "/m_NoSitdownRoot/m_NoSeatBtn");
        Assert.Contains("send: {\"cmd\":3,\"gameid\":\"game42\",\"subCmd\":1,\"data\":\"{\\\"type\\\":1,\\\"chair\\\":3}\"}", sent);

        Seat(host, "\"isPlaying\":true,\"allPacketJetton\":9000", true);
        // The head click opens the profile page with the nickname, allPacketJetton as 9,000 and
        // "You" for the player's own seat.
        host.Execute("click " + S + "/m_HeadBtn");
        var page = host.Execute("show UIRoot/UIGame42ProfilePage");
        Assert.Contains("m_NicknameTxt text: Ana", page);
        Assert.Contains("m_PacketJettonTxt text: 9,000", page);
        Assert.Contains("m_MySeatRoot text: You", page);

        Call(host, "SetRobot true");
        // The first robot-cancel click sends subCmd 2; the host ignores a second click.
        Assert.Contains("\"subCmd\":2", host.Execute("click " + S + "/m_RobotRootForPlayer/m_RobortCancelBtn"));
        Assert.StartsWith("click ignored", host.Execute("click " + S + "/m_RobotRootForPlayer/m_RobortCancelBtn"));

        // Talk true shows the bubble with the text; Talk false hides the bubble.
        Call(host, "Talk true hello");
        Assert.Contains("Talk/m_BubbleImg/m_TalkTxt text: hello", host.Execute("show " + H + "/Talk"));
        Call(host, "Talk false x");
        Assert.False(On("Talk/m_BubbleImg"));
    }

    [Fact]
    public void HandKeepsTheDraggedOrderUntilTheCardsChange()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true,\"cardCount\":3,\"holeCards\":[11,22,33]", true);
        var hand = T("Card").GetComponent<UIGame42PlayerCard>();
        // Dragging slot 0 to slot 2 moves 11 to the end, [22, 33, 11], and the dragged card is put
        // back at its slot's origin.
        hand.BeginDrag(0);
        hand.EndDrag(2);
        Assert.Contains("= [22, 33, 11]", Call(host, "GetDisplayCards"));
        Assert.Equal(Vector3.zero, hand.GetCardView(0).transform.localPosition);
        // The same three cards in another order keep the dragged order. A changed set, [11, 22,
        // 44], is shown in the order given.
        Call(host, "SetHoleCards [33,11,22]");
        Assert.Contains("= [22, 33, 11]", Call(host, "GetDisplayCards"));
        Call(host, "SetHoleCards [11,22,44]");
        Assert.Contains("= [11, 22, 44]", Call(host, "GetDisplayCards"));
        Assert.Contains("Slot2/Card image: Game42/Card/44", host.Execute("show " + H + "/Card"));
    }

    [Fact]
    public void CountdownClampsTheFillAndShowsWholeSeconds()
    {
        var host = Open();
        Seat(host, "\"isPlaying\":true", true);
        // SetCountdown is called on Horizontal itself: 12 of 10 clamps the fill to 1, and the
        // digits read 1 then 0.
        host.Execute("call " + H + " SetCountdown 12 10");
        Assert.Equal(1f, T("m_SitdownRoot/m_CountdownRootGo/m_CountdownImg").GetComponent<Image>().fillAmount);
        Assert.Contains("Digit0 image: Game42/Num/1\n" + S + "/m_CountdownRootGo/m_CountdownTxt/Digit1 image: Game42/Num/0", host.Execute("show " + S + "/m_CountdownRootGo"));
    }
}
