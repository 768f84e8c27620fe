/// <summary>
/// The feature the client is in. The table sets it before it talks to the server.
/// </summary>
public enum FuncType
{
    enFunc_SevenPage = 0,
}

public partial class GameManager
{
    FuncType mCurGame = FuncType.enFunc_SevenPage;
    string mCurGameId = string.Empty;

    public void SetCurGame(FuncType type)
    {
        mCurGame = type;
    }

    public void SetCurGameId(string gameId)
    {
        mCurGameId = gameId;
    }

    /// <summary>
    /// The game the client's messages are for; the envelope's gameid.
    /// </summary>
    public string CurGameId
    {
        get { return mCurGameId; }
    }
}
