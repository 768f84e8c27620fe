namespace Valravik
{
    /// <summary>
    /// The table's sound keys (Game42LocManager.GetSoundPath). Each key's text in the text table is the
    /// sound's resource path.
    /// </summary>
    internal enum SoundKey
    {
        CLICK,
        PLAYER_LAST5S,
    }
}
