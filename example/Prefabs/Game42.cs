using UnityEngine;
using UnityEngine.UI;
using Valravik;

/// <summary>
/// The domino seat as its screen's prefab holds it: UIGame42Player with one child per screen
/// layout ("Horizontal", "Vertical"), each the seat's UIGame42PlayerUI with its cards ("Card"),
/// lacked pips ("Lack") and talk bubble ("Talk"); and the profile page. Children are named after
/// the fields that hold them.
/// </summary>
public static class Game42Prefabs
{
    const int HandSize = 7;
    const int FlyChipCount = 5;
    const int Pips = 7;

    public static void Register()
    {
        var root = Prefab.Root("UIGame42Player");
        var player = Prefab.Add<UIGame42Player>(root);
        foreach (var layout in new[] { "H", "V" })
        {
            var seat = Prefab.Child(root, layout == "H" ? "Horizontal" : "Vertical");
            Prefab.Set(player, "m_UIScp" + layout, Seat(seat));
            Prefab.Set(player, "m_CardScp" + layout, Cards(Prefab.Child(seat, "Card")));
            Prefab.Set(player, "m_LackScp" + layout, Lack(Prefab.Child(seat, "Lack")));
            Prefab.Set(player, "m_TalkScp" + layout, Talk(Prefab.Child(seat, "Talk")));
        }
        Prefab.Fill(root);
        Prefab.Register(root);

        var profile = Prefab.Root(UIGame42ProfilePage.PAGE_NAME);
        Prefab.Add<UIGame42ProfilePage>(profile);
        Prefab.Fill(profile);
        Prefab.Add<Text>(profile.transform.Find("m_MySeatRoot").gameObject).text = "You";
        Prefab.Register(profile);
    }

    // The seat: the seated player's display under m_SitdownRoot, the sit-down button under
    // m_NoSitdownRoot. Marks and effects start hidden.
    static UIGame42PlayerUI Seat(GameObject seat)
    {
        var ui = Prefab.Add<UIGame42PlayerUI>(seat);
        var sitdown = Node(seat, ui, "m_SitdownRoot", false);
        var noSitdown = Node(seat, ui, "m_NoSitdownRoot", true);
        var head = Prefab.Child(sitdown, "m_HeadBtn");
        Prefab.Set(ui, "m_HeadImg", Prefab.Add<Image>(head));
        Prefab.Set(ui, "m_HeadBtn", Prefab.Add<Button>(head));
        Prefab.Set(ui, "m_NicknameTxt", Prefab.Add<Text>(Prefab.Child(sitdown, "m_NicknameTxt")));
        var chipsRoot = Prefab.Child(sitdown, "m_ChipsRootRtf");
        Prefab.Set(ui, "m_ChipsRootRtf", chipsRoot.transform);
        Prefab.Set(ui, "m_ChipsTxt", Prefab.Add<Text>(Prefab.Child(chipsRoot, "m_ChipsTxt")));
        Prefab.Set(ui, "m_ChipsWinTxt", Prefab.Add<Text>(Prefab.Child(sitdown, "m_ChipsWinTxt")));
        Prefab.Set(ui, "m_SeatNumTxt", Prefab.Add<Text>(Prefab.Child(sitdown, "m_SeatNumTxt")));
        // A mark: a blank Image named after it.
        GameObject Mark(string name)
        {
            var mark = Node(sitdown, ui, name, false);
            Prefab.Add<Image>(mark).sprite = Resources.Load<Sprite>("Game42/" + name);
            return mark;
        }
        foreach (var mark in new[] { "m_DRoot", "m_PassRoot", "m_WillLobbyRoot", "m_WillStandupRoot", "m_WaitRoot" })
        {
            Mark(mark);
        }

        // The win tip: an Image with two children that cross over it.
        var winTip = Node(sitdown, ui, "m_WinTipRoot", false);
        Prefab.Add<Image>(winTip).sprite = Resources.Load<Sprite>("Game42/WinTip");
        Prefab.Add<Image>(Prefab.Child(winTip, "Left")).gameObject.SetActive(false);
        Prefab.Add<Image>(Prefab.Child(winTip, "Right")).gameObject.SetActive(false);

        var countdown = Node(sitdown, ui, "m_CountdownRootGo", false);
        var bar = Prefab.Add<Image>(Prefab.Child(countdown, "m_CountdownImg"));
        bar.sprite = Resources.Load<Sprite>("Game42/CountdownBar");
        Prefab.Set(ui, "m_CountdownImg", bar);
        Prefab.Set(ui, "m_CountdownTxt", Digits(Prefab.Child(countdown, "m_CountdownTxt")));

        Mark("m_RobotRootForWatch");
        var robot = Mark("m_RobotRootForPlayer");
        Prefab.Set(ui, "m_RobortCancelBtn", Prefab.Add<Button>(Prefab.Child(robot, "m_RobortCancelBtn")));

        var chips = new Image[FlyChipCount];
        var flyRoot = Prefab.Child(sitdown, "m_FlyChips");
        for (int i = 0; i < chips.Length; i++)
        {
            chips[i] = Prefab.Add<Image>(Prefab.Child(flyRoot, "Chip" + i));
            Prefab.Set(Prefab.Add<UISpriteAnimation>(chips[i].gameObject), "m_Frames", Sprites("Game42/Chip/", 4));
            chips[i].gameObject.SetActive(false);
        }
        Prefab.Set(ui, "m_FlyChips", chips);
        var explosion = Prefab.Child(sitdown, "m_HeadExplosion");
        Prefab.Set(ui, "m_HeadExplosion", Prefab.Add<ParticleSystem>(explosion));
        explosion.SetActive(false);

        Prefab.Set(ui, "m_NoSeatBtn", Prefab.Add<Button>(Prefab.Child(noSitdown, "m_NoSeatBtn")));
        return ui;
    }

    // The countdown's number: two digit Images and the sprites of 0 to 9.
    static UIGame42ImageText Digits(GameObject go)
    {
        var text = Prefab.Add<UIGame42ImageText>(go);
        Prefab.Set(text, "m_DigitSprites", Sprites("Game42/Num/", 10));
        Prefab.Set(text, "m_Digits", new[] { Prefab.Add<Image>(Prefab.Child(go, "Digit0")), Prefab.Add<Image>(Prefab.Child(go, "Digit1")) });
        return text;
    }

    // The cards: the own hand's row with an inactive slot template, another seat's stack of backs
    // with the count, its open cards, and the turn frame.
    static UIGame42PlayerCard Cards(GameObject go)
    {
        var cards = Prefab.Add<UIGame42PlayerCard>(go);
        Prefab.Set(cards, "m_HandRoot", Prefab.Child(go, "m_HandRoot").transform);
        var template = Prefab.Child(go, "m_SlotTemplate");
        Card(template);
        template.SetActive(false);
        Prefab.Set(cards, "m_SlotTemplate", template);

        var back = Node(go, cards, "m_BackRoot", false);
        Prefab.Set(cards, "m_BackCard", Card(Prefab.Child(back, "Slot")));
        Prefab.Set(cards, "m_CountTxt", Prefab.Add<Text>(Prefab.Child(back, "m_CountTxt")));

        var open = Node(go, cards, "m_OpenRoot", false);
        var openCards = new UIGame42Card[HandSize];
        for (int i = 0; i < openCards.Length; i++)
        {
            var slot = Prefab.Child(open, "Slot" + i);
            slot.transform.localPosition = new Vector3(i * 40f, 0f, 0f);
            openCards[i] = Card(slot);
        }
        Prefab.Set(cards, "m_OpenCards", openCards);

        Prefab.Add<Image>(Node(go, cards, "m_TurnRoot", false)).sprite = Resources.Load<Sprite>("Game42/TurnFrame");
        return cards;
    }

    // One card view in its slot: the card Image showing the back, its hint mark and effect frame hidden.
    static UIGame42Card Card(GameObject slot)
    {
        var go = Prefab.Child(slot, "Card");
        var card = Prefab.Add<UIGame42Card>(go);
        var image = Prefab.Add<Image>(go);
        image.sprite = Resources.Load<Sprite>("Game42/CardBack");
        Prefab.Set(card, "m_CardImg", image);
        var hint = Prefab.Child(go, "m_HintMark");
        Prefab.Add<Image>(hint).sprite = Resources.Load<Sprite>("Game42/CardHint");
        hint.SetActive(false);
        Prefab.Set(card, "m_HintMark", hint);
        var effect = Prefab.Add<Image>(Prefab.Child(go, "m_EffectImg"));
        effect.gameObject.SetActive(false);
        Prefab.Set(card, "m_EffectImg", effect);
        return card;
    }

    // One die mark per pip, hidden.
    static UIGame42PlayerLack Lack(GameObject go)
    {
        var lack = Prefab.Add<UIGame42PlayerLack>(go);
        var dice = new Image[Pips];
        for (int i = 0; i < dice.Length; i++)
        {
            dice[i] = Prefab.Add<Image>(Prefab.Child(go, "Dice" + i));
            dice[i].sprite = Resources.Load<Sprite>("Game42/Dice/" + i);
            dice[i].gameObject.SetActive(false);
        }
        Prefab.Set(lack, "m_DiceMarks", dice);
        return lack;
    }

    // The bubble, hidden, with its text.
    static UIGame42PlayerTalk Talk(GameObject go)
    {
        var talk = Prefab.Add<UIGame42PlayerTalk>(go);
        var bubble = Prefab.Add<Image>(Prefab.Child(go, "m_BubbleImg"));
        Prefab.Set(talk, "m_BubbleImg", bubble);
        Prefab.Set(talk, "m_TalkTxt", Prefab.Add<Text>(Prefab.Child(bubble.gameObject, "m_TalkTxt")));
        bubble.gameObject.SetActive(false);
        return talk;
    }

    // A child held by a GameObject field of the same name.
    static GameObject Node(GameObject parent, Component owner, string field, bool active)
    {
        var go = Prefab.Child(parent, field);
        Prefab.Set(owner, field, go);
        go.SetActive(active);
        return go;
    }

    static Sprite[] Sprites(string path, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Resources.Load<Sprite>(path + i);
        }
        return sprites;
    }
}
