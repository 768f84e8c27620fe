using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// Plays a sprite animation on this object's Image: the frames in turn, m_FrameTime seconds
    /// each, over and over.
    /// </summary>
    internal class UISpriteAnimation : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_Frames;
        [SerializeField]
        private float m_FrameTime = 0.1f;

        private Image _image;
        private bool _playing;
        private float _time;

        /// <summary>Starts the animation from its first frame, or stops it on the frame it shows.</summary>
        internal void Play(bool play)
        {
            _playing = play;
            if (play)
            {
                _time = 0f;
                ShowFrame();
            }
        }

        private void Update()
        {
            if (!_playing)
                return;
            _time += Time.deltaTime;
            ShowFrame();
        }

        private void ShowFrame()
        {
            if (m_Frames.Length == 0)
                return;
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            _image.sprite = m_Frames[(int)(_time / m_FrameTime) % m_Frames.Length];
        }
    }
}
