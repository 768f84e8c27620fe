// Stand-in for UnityEngine's AudioClip, AudioSource, Animator and ParticleSystem: they keep their state, nothing is heard or drawn (Unity can't be had here).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        readonly float mLength;

        internal AudioClip(string name, float length)
        {
            this.name = name;
            mLength = length;
        }

        public float length
        {
            get { return mLength; }
        }
    }

    // A non-looping source stops by itself after its clip's length in simulated seconds.
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;
        [SerializeField]
        bool m_Mute;
        [SerializeField]
        bool m_Loop;
        [SerializeField]
        bool mPlaying;
        double mStartedAt;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get { return mPlaying && m_Clip != null && (m_Loop || PlayerLoop.Now - mStartedAt < m_Clip.length - 1e-6); }
        }

        public void Play()
        {
            mPlaying = true;
            mStartedAt = PlayerLoop.Now;
        }

        public void Stop()
        {
            mPlaying = false;
        }
    }

    public sealed class Animator : Behaviour
    {
    }

    // Nothing reads a particle system's state, and no particle is drawn.
    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
