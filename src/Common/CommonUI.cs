using UnityEngine;

/// <summary>
/// Names of the common pages, and the head sprites.
/// </summary>
public static class CommonUI
{
    /// <summary>The common message box page.</summary>
    public static string MessageBoxPageName()
    {
        return "UIMessageBoxPage";
    }

    /// <summary>The common tips page.</summary>
    public static string TipsPageName()
    {
        return "UITipsPage";
    }

    /// <summary>The head sprite of an icon id.</summary>
    public static Sprite GetHeadSprite(int iconId)
    {
        return Resources.Load<Sprite>("Head/" + iconId);
    }
}
