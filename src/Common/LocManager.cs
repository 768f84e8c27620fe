using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The text table: Resources/Loc/Text.txt, one "key=text" line per key, the key being the name of
/// a member of one of the key enums (LocKeys.cs). Sound keys hold resource paths.
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
    const string TEXT_TABLE = "Loc/Text";

    readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();

    public void Init()
    {
        mTexts.Clear();
        TextAsset table = Resources.Load<TextAsset>(TEXT_TABLE);
        if (table == null)
        {
            Debug.LogError("LocManager: no text table at Resources/" + TEXT_TABLE);
            return;
        }
        foreach (string rawLine in table.text.Split('\n'))
        {
            string line = rawLine.TrimEnd('\r');
            int equals = line.IndexOf('=');
            if (equals <= 0)
            {
                continue;
            }
            mTexts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1);
        }
    }

    /// <summary>
    /// The text of the key's member name; a key with no line gives its own name.
    /// </summary>
    public string GetString(System.Enum key)
    {
        string name = key.ToString();
        string text;
        if (mTexts.TryGetValue(name, out text))
        {
            return text;
        }
        return name;
    }

    public AudioClip GetAudioClip(AudioKeys key)
    {
        return Resources.Load<AudioClip>(GetString(key));
    }
}
