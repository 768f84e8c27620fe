using Game6;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Game6 table as its prefab holds it: the table script with its buttons and texts, the
/// card and sport layouts of the seven cards, the chips panel, the seat's buttons, the results
/// control and the sport layout's sprites; and the table's tips page.
/// </summary>
public static class Game6TablePrefabs
{
    const int CardSlots = 7;
    const int BetRounds = 3;
    static readonly string[] Suits = { "D", "H", "C", "S" };

    public static void Register()
    {
        Table();
        GameObject tips = Prefab.Root(UIGame6Config.S_GAME6_TIPSPAGE);
        Prefab.Add<UIGame6TipsPage>(tips);
        Prefab.Fill(tips);
        Prefab.Register(tips);
    }

    static void Table()
    {
        GameObject root = Prefab.Root("UIGame6Root");
        UIGame6Root table = Prefab.Add<UIGame6Root>(root);

        GameObject cardRoot = Prefab.Child(root, "mCardPokerRoot");
        GameObject sportRoot = Prefab.Child(root, "mSprotPokerRoot");
        Prefab.Set(table, "mCardPokerRoot", cardRoot);
        Prefab.Set(table, "mSprotPokerRoot", sportRoot);
        Prefab.Set(table, "mCardPoker", Poker(cardRoot, "mCardPoker", false));
        Prefab.Set(table, "mSprotPoker", Poker(sportRoot, "mSprotPoker", true));
        Prefab.Set(table, "mGameChips", Chips(root));
        Prefab.Set(table, "mUserBar", UserBar(root));
        foreach (string name in new[] { "mRulerButton", "mExitButton", "mCashierButton", "mStopWinButoon" })
        {
            Prefab.Set(table, name, MakeButton(root, name));
        }
        Prefab.Set(table, "mSprotButton", IconButton(root, "mSprotButton"));
        Button winEffect = IconButton(root, "mWinEffectButton");
        Prefab.Set(table, "mWinEffectButton", winEffect);
        // The effect voice starts on, so the icon starts as the play sprite.
        Sprite play = Resources.Load<Sprite>("mWinEffectBGPlaySprite");
        Prefab.Set(table, "mWinEffectBGPlaySprite", play);
        winEffect.transform.Find("Icon").GetComponent<Image>().sprite = play;

        // The fixed labels of the empty-seat hint and the watcher's view mode.
        Prefab.Set(table, "mTishiText", Label(root, "mTishiText", "Empty seat: waiting for a player"));
        Prefab.Set(table, "mViewModeText", Label(root, "mViewModeText", "View mode"));

        var numbers = new Sprite[13];
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = Resources.Load<Sprite>("Sport/Num" + (i + 1));
        }
        var figures = new Sprite[Suits.Length];
        for (int i = 0; i < figures.Length; i++)
        {
            figures[i] = Resources.Load<Sprite>("Sport/Man" + Suits[i]);
        }
        Prefab.Set(table, "mLYMNumAry", numbers);
        Prefab.Set(table, "mLYMManAry", figures);

        Prefab.Fill(root);
        Prefab.Register(root);
    }

    // Seven card slots, each with its win mark (and, in the sport layout, number and figure images).
    static UIGame6Poker Poker(GameObject parent, string name, bool sport)
    {
        GameObject go = Prefab.Child(parent, name);
        UIGame6Poker poker = Prefab.Add<UIGame6Poker>(go);
        var cards = new Image[CardSlots];
        var marks = new GameObject[CardSlots];
        var numbers = new Image[sport ? CardSlots : 0];
        var figures = new Image[sport ? CardSlots : 0];
        for (int i = 0; i < CardSlots; i++)
        {
            GameObject slot = Prefab.Child(go, "Card" + i);
            cards[i] = Prefab.Add<Image>(slot);
            if (sport)
            {
                numbers[i] = Prefab.Add<Image>(Prefab.Child(slot, "Num"));
                figures[i] = Prefab.Add<Image>(Prefab.Child(slot, "Man"));
            }
            marks[i] = Prefab.Child(slot, "Mark");
            marks[i].SetActive(false);
        }
        Prefab.Set(poker, "mIsSport", sport);
        Prefab.Set(poker, "mCardImages", cards);
        Prefab.Set(poker, "mSelectMarks", marks);
        Prefab.Set(poker, "mNumImages", numbers);
        Prefab.Set(poker, "mManImages", figures);
        return poker;
    }

    // The pay table rows are named after the hand types; the cash text sits under the cash root.
    static UIGame6Chips Chips(GameObject root)
    {
        GameObject go = Prefab.Child(root, "mGameChips");
        UIGame6Chips chips = Prefab.Add<UIGame6Chips>(go);
        GameObject cashRoot = Prefab.Child(go, "mCashRoot");
        Prefab.Set(chips, "mCashRoot", cashRoot);
        Prefab.Set(chips, "mCashText", Label(cashRoot, "mCashText", ""));
        string[] types = System.Enum.GetNames(typeof(UIGame6Chips.enJoppyType));
        Prefab.Set(chips, "mJappyTexts", Texts(go, "mJappyTexts", types));
        Prefab.Set(chips, "mPrizeTexts", Texts(go, "mPrizeTexts", types));
        var rounds = new string[BetRounds];
        for (int i = 0; i < BetRounds; i++)
        {
            rounds[i] = "Bet" + (i + 1);
        }
        Prefab.Set(chips, "mBetTexts", Texts(go, "mBetTexts", rounds));
        return chips;
    }

    // The state buttons sit under one root that only a seated player sees.
    static UIGame6UserBar UserBar(GameObject root)
    {
        GameObject go = Prefab.Child(root, "mUserBar");
        UIGame6UserBar bar = Prefab.Add<UIGame6UserBar>(go);
        GameObject buttons = Prefab.Child(go, "mButtonRoot");
        Prefab.Set(bar, "mButtonRoot", buttons);
        foreach (string name in new[] { "mBetButton", "mFoldButton", "mSaveButton", "mFulButton", "mCoinInButton", "mCoinOutButton", "mRefreshButton" })
        {
            Prefab.Set(bar, name, MakeButton(buttons, name));
        }
        return bar;
    }

    // A button on its own Image, as the editor makes one.
    static Button MakeButton(GameObject parent, string name)
    {
        GameObject go = Prefab.Child(parent, name);
        Prefab.Add<Image>(go);
        return Prefab.Add<Button>(go);
    }

    // A button whose own Image comes first and whose icon is the second Image under it.
    static Button IconButton(GameObject parent, string name)
    {
        Button button = MakeButton(parent, name);
        Prefab.Add<Image>(Prefab.Child(button.gameObject, "Icon"));
        return button;
    }

    static Text[] Texts(GameObject parent, string name, string[] names)
    {
        GameObject group = Prefab.Child(parent, name);
        var texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            texts[i] = Label(group, names[i], "");
        }
        return texts;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        Text label = Prefab.Add<Text>(Prefab.Child(parent, name));
        label.text = text;
        return label;
    }
}
