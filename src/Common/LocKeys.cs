// The key enums of the text table (Resources/Loc/Text.txt holds one line per member name).

/// <summary>
/// Common texts. The server sends these as numbers (a message or a reason "1" is
/// KEY_NOTICE_TITLE), so the values are fixed.
/// </summary>
public enum Spt_Loc_Common
{
    KEY_NOTICE_TITLE = 1,
}

public enum CommonLocKey
{
    KEY_NOTICE_TITLE,
    KEY_ESCAPE_TABLE,
}

public enum Game6LocKey
{
    KEY_GAME6_INFO_ROOM,
    KEY_GAME6_INFO_PALYING,
    KEY_GAME6_INFO_SCALE,
    KEY_GAME6_REVERT_OVER,
}

public enum LocKeys
{
    KEY_GAME6_BUYCHIPS_TITLE_COININ,
    KEY_GAME6_BUYCHIPS_TITLE_COINOUT,
    KEY_GAME6_BUYCHIPS_COIN,
    KEY_GAME6_BUYCHIPS_CASH,
}

public enum Loc
{
    KEY_GAME6_HISTORYPAGE_TIPE,
    KEY_GAME6_HISTORYPAGE_BET,
    KEY_GAME6_HISTORYPAGE_SCORE,
    KEY_GAME6_HISTORYPAGE_DATE,
    KEY_GAME6_HISTORY_4Kf,
}

/// <summary>
/// Game6's sounds. GAME_IN to JIPPY_LOOP must stay next to each other: the table's sound check
/// steps through them with ++.
/// </summary>
public enum GameSoundEnum
{
    SevenPoker_BG = 0,
    SevenPoker_GAME_IN = 1,
    SevenPoker_GAME_OUT = 2,
    SevenPoker_CLICK = 3,
    SevenPoker_CHIPS_TAKEOUT = 4,
    SevenPoker_FUL_GOLD = 5,
    SevenPoker_GAME_WIN = 6,
    SevenPoker_GAME_WIN_BIG = 7,
    SevenPoker_CARDTYPE_ROYALFLUSH = 8,
    SevenPoker_CARDTYPE_5OFKIND = 9,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH = 10,
    SevenPoker_CARDTYPE_4OFKIND = 11,
    SevenPoker_JIPPY_LOOP = 12,
}

public enum AudioKeys
{
    SevenPoker_CLOSE,
}
