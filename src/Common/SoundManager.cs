using UnityEngine;

/// <summary>
/// Music and sound effects: clips from Resources (the name is the clip's path), played on two
/// AudioSources on this object, one for the music and one for the effects.
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    /// <summary>The music setting: on by default.</summary>
    public bool mPlayBgm = true;

    AudioSource mMusicSource;
    AudioSource mEffectSource;

    AudioSource MusicSource
    {
        get
        {
            if (mMusicSource == null)
            {
                mMusicSource = gameObject.AddComponent<AudioSource>();
            }
            return mMusicSource;
        }
    }

    AudioSource EffectSource
    {
        get
        {
            if (mEffectSource == null)
            {
                mEffectSource = gameObject.AddComponent<AudioSource>();
            }
            return mEffectSource;
        }
    }

    public bool IsPlayBgm()
    {
        return mPlayBgm;
    }

    /// <summary>
    /// Sets the music clip and plays it when music is on.
    /// </summary>
    public void PlayBackGroudSound(string name, bool loop)
    {
        MusicSource.Stop();
        MusicSource.clip = Resources.Load<AudioClip>(name);
        MusicSource.loop = loop;
        PlayBgSound();
    }

    /// <summary>
    /// Plays the music clip when music is on and it is not playing already.
    /// </summary>
    public void PlayBgSound()
    {
        if (mPlayBgm && MusicSource.clip != null && !MusicSource.isPlaying)
        {
            MusicSource.Play();
        }
    }

    public void StopBgSound()
    {
        MusicSource.Stop();
    }

    public void PlaySound(string name)
    {
        PlayEffect(Resources.Load<AudioClip>(name));
    }

    public void StopSound()
    {
        EffectSource.Stop();
    }

    /// <summary>
    /// Stops the effect only if the named sound is the one playing.
    /// </summary>
    public void StopSound(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip != null && EffectSource.clip == clip && EffectSource.isPlaying)
        {
            EffectSource.Stop();
        }
    }

    public void PlayEffect(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }
        EffectSource.Stop();
        EffectSource.clip = clip;
        EffectSource.loop = false;
        EffectSource.Play();
    }
}
