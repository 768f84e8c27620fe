using Valravik;

/// <summary>
/// The table's sounds: the resource path of a sound key, from the text table.
/// </summary>
internal class Game42LocManager : LMMonoSingleton<Game42LocManager>
{
    internal string GetSoundPath(SoundKey key)
    {
        return LMMonoSingleton<LocManager>.GetInstance().GetString(key);
    }
}
