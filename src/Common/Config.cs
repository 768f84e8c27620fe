/// <summary>
/// App ids of the poker builds. GameManager looks the running app's id up in AppIds, then in HdAppIds;
/// the position found picks the row of GameLists, the games that build holds.
/// </summary>
public static class Config_Gaz
{
    public static readonly string[] AppIds = { "com.valravik.poker", "com.valravik.poker.live" };
    public static readonly string[] HdAppIds = { "com.valravik.poker.hd", "com.valravik.poker.hd.live" };
    public static readonly string[][] GameLists =
    {
        new string[] { "Game6", "Game7", "Game42" },
        new string[] { "Game6", "Game7" },
    };
}

/// <summary>
/// App ids of the domino builds, looked up after Config_Gaz's (AppIds, then HdAppIds). Row 0 of GameLists is
/// also the list of a build whose id is in no table.
/// </summary>
public static class Config_Gol
{
    public static readonly string[] AppIds = { "com.valravik.domino", "com.valravik.domino.live" };
    public static readonly string[] HdAppIds = { "com.valravik.domino.hd", "com.valravik.domino.hd.live" };
    public static readonly string[][] GameLists =
    {
        new string[] { "Game42" },
        new string[] { "Game42", "Game6" },
    };
}
