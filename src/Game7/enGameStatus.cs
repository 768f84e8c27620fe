namespace Game7
{
    /// <summary>
    /// The round's status as the server sends it (a number in the status message).
    /// </summary>
    public enum enGameStatus
    {
        None,
        OnBetting
    }
}
