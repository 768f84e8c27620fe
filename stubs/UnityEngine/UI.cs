// Stand-in for UnityEngine.UI's Graphic, Image, Text, Button and ScrollRect and UnityEngine.Events' UnityEvent (Unity can't be had here).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Serializable: Instantiate gives a copy its own event (listeners added at run time are not copied).
    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> mCalls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            mCalls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            mCalls.Remove(call);
        }

        public void RemoveAllListeners()
        {
            mCalls.Clear();
        }

        public void Invoke()
        {
            // Only listeners added with AddListener run. Unity's UnityEvent also invokes
            // persistent listeners set in the Inspector, which this stub does not have.
            foreach (var call in mCalls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        Sprite m_Sprite;
        [SerializeField]
        float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = string.Empty;
        [SerializeField]
        int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        // No font here: every character is taken as half the font size wide.
        public float preferredWidth
        {
            get { return (m_Text ?? string.Empty).Length * m_FontSize * 0.5f; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Listeners added at run time are not copied by Instantiate (as in Unity).
        ButtonClickedEvent mOnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return mOnClick; }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField]
        float m_VerticalNormalizedPosition;

        /// <summary>
        /// The value is only stored here. In Unity, setting it moves the content, and reading it
        /// derives the value from the content's bounds.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }
    }
}
