using Game6;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Game6 dialog pages as their prefabs hold them: each page's script with its buttons and
/// texts as children named after their fields; the history row with seven card images.
/// </summary>
public static class Game6PagePrefabs
{
    const int CardImages = 7;
    // Card codes run up to 61 (suit block 48 + king), and a row's card value indexes the sprites.
    const int CardCodes = 62;

    public static void Register()
    {
        Page<UIGame6ButChipsPage>("UIGame6ButChipsPage");
        HistoryItem();
        Page<UIGame6EditFULPage>("UIGame6EditFULPage");
        Page<UIGame6TishiPage>("UIGame6TishiPage");
        RulerPage();
        Page<UIBankPage>("UIBankPage");
        Page<UIBankPageForVertical>("UIBankPageForVertical");
        Page<UIBankWlunixPage>("UIBankWlunixPage");
    }

    static void Page<T>(string name) where T : Component
    {
        var root = Prefab.Root(name);
        Prefab.Add<T>(root);
        Prefab.Fill(root);
        Prefab.Register(root);
    }

    // The row's cards show the table's card faces; codes between the suit blocks have none.
    static void HistoryItem()
    {
        var root = Prefab.Root("UIGame6HistoryPageItem");
        var item = Prefab.Add<UIGame6HistoryPageItem>(root);
        var cards = Prefab.Child(root, "mCardImage");
        var images = new Image[CardImages];
        for (int i = 0; i < CardImages; i++)
        {
            images[i] = Prefab.Add<Image>(Prefab.Child(cards, "Card" + i));
        }
        var sprites = new Sprite[CardCodes];
        for (int i = 0; i < CardCodes; i++)
        {
            sprites[i] = UIGame6Root.GetPokerSprite(i);
        }
        Prefab.Set(item, "mCardImage", images);
        Prefab.Set(item, "mCardSprite", sprites);
        Prefab.Fill(root);
        Prefab.Register(root);
    }

    static void RulerPage()
    {
        var root = Prefab.Root("UIGame6RulerPage");
        Prefab.Add<UIGame6RulerPage>(root);
        Prefab.Fill(root);
        Prefab.Register(root);
    }
}
