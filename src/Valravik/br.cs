namespace Valravik
{
    /// <summary>
    /// The table's sound keys (Game42LocManager.hec). Each key's text in the text table is the
    /// sound's resource path.
    /// </summary>
    internal enum br
    {
        CLICK,
        PLAYER_LAST5S,
    }
}
