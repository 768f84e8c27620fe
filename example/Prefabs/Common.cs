using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The client's common pages: the message box, the tips line, the wait and the refresh pages.
/// </summary>
public static class CommonPrefabs
{
    public static void Register()
    {
        // The message box: title, text and an OK button with its label.
        GameObject box = Prefab.Root(CommonUI.MessageBoxPageName());
        Prefab.Add<UIMessageBoxPage>(box);
        Prefab.Fill(box);
        Label(box.transform.Find("mOkButton").gameObject, "OK");
        Prefab.Register(box);

        GameObject tips = Prefab.Root(CommonUI.TipsPageName());
        Prefab.Add<UITipsPage>(tips);
        Prefab.Fill(tips);
        Prefab.Register(tips);

        // The wait and refresh pages hold no script, only their fixed label.
        GameObject wait = Prefab.Root(GameCommon.S_WAITPAGE);
        Label(wait, "Please wait...");
        Prefab.Register(wait);

        GameObject refresh = Prefab.Root(GameCommon.S_REFRESHPAGE);
        Label(refresh, "Refreshing the balance...");
        Prefab.Register(refresh);
    }

    static void Label(GameObject parent, string text)
    {
        Prefab.Add<Text>(Prefab.Child(parent, "Label")).text = text;
    }
}
