using Game7;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Game7 data pages as their screen's prefab holds them: UIGame7Root, under it the pages'
/// container (UIGame7DataBase) with the payout, statistic, history and limit pages in that order.
/// </summary>
public static class Game7Prefabs
{
    const int Rows = 3;
    static readonly Vector2 NumberSize = new Vector2(100, 30);

    public static void Register()
    {
        var root = Prefab.Root("UIGame7Root");
        Prefab.Add<UIGame7Root>(root);
        var pages = Prefab.Child(root, "DataPages");
        Prefab.Add<UIGame7DataBase>(pages);
        RowPage<UIGame7DataPayout>(pages, "Payout");
        RowPage<UIGame7DataStatistic>(pages, "Statistic");
        HistoryPage(pages);
        RowPage<UIGame7DataPayout>(pages, "Limit");
        Prefab.Fill(root);
        Prefab.Register(root);
    }

    static void RowPage<T>(GameObject pages, string name) where T : UIGame7DataBase
    {
        var page = Prefab.Child(pages, name);
        var texts = new Text[Rows];
        for (int i = 0; i < Rows; i++)
        {
            texts[i] = Prefab.Add<Text>(Prefab.Child(page, "row" + i));
        }
        Prefab.Set(Prefab.Add<T>(page), "mRowTexts", texts);
    }

    static void HistoryPage(GameObject pages)
    {
        var page = Prefab.Child(pages, "History");
        var history = Prefab.Add<UIGame7DataHistory>(page);
        Prefab.Set(history, "mContentH", List(page, "ScrollH"));
        Prefab.Set(history, "mContentV", List(page, "ScrollV"));
        Prefab.Set(history, "mItemPrefabH", Item(page, "ItemH"));
        Prefab.Set(history, "mItemPrefabV", Item(page, "ItemV"));
    }

    // ScrollRect → Viewport → Content: the content sits two levels under its ScrollRect.
    static GameObject List(GameObject page, string name)
    {
        var scroll = Prefab.Child(page, name);
        Prefab.Add<ScrollRect>(scroll);
        return Prefab.Child(Prefab.Child(scroll, "Viewport"), "Content");
    }

    // An inactive entry: a Button and its five Texts in the order the page fills them.
    static GameObject Item(GameObject page, string name)
    {
        var item = Prefab.Child(page, name);
        Prefab.Add<Button>(item);
        foreach (var text in new[] { "text_game", "text_periode", "text_type", "text_amount", "text_balance" })
        {
            Prefab.Add<Text>(Prefab.Child(item, text)).rectTransform.sizeDelta = NumberSize;
        }
        item.SetActive(false);
        return item;
    }
}
