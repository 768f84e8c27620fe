using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public enum enMessageBoxType
    {
        enMessageBoxType_OK,
        enMessageBoxType_OK_CACNEL,
    }

    public enum enMessageBoxButton
    {
        enMessageBoxButton_OK,
        enMessageBoxButton_Cancel,
    }

    public delegate void MessageBoxCallback(enMessageBoxButton button);

    /// <summary>
    /// The table's message box: a title, a content text, and OK (and Cancel) buttons that call
    /// back with the button pressed. The page does not close itself; the callback hides it.
    /// </summary>
    public class UIGame6TishiPage : UIGame6DialogBase
    {
        [SerializeField] private Text mTitleText;
        [SerializeField] private Text mContentText;
        [SerializeField] private Button mOkButton;
        [SerializeField] private Button mCancelButton;

        private MessageBoxCallback mCallback;

        public void OpenMessageBox(enMessageBoxType type, string title, string content, MessageBoxCallback callback)
        {
            mTitleText.text = title;
            mContentText.text = content;
            // Only the OK/Cancel type shows Cancel; the OK type shows OK alone.
            mCancelButton.gameObject.SetActive(type == enMessageBoxType.enMessageBoxType_OK_CACNEL);
            mCallback = callback;
        }

        private new void Start()
        {
            base.Start();
            mOkButton.onClick.AddListener(HandleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            mOkButton.onClick.RemoveListener(HandleOkEvent);
            mCancelButton.onClick.RemoveListener(HandleCancelEvent);
            mCallback = null;
        }

        private void HandleOkEvent()
        {
            mCallback(enMessageBoxButton.enMessageBoxButton_OK);
        }

        private void HandleCancelEvent()
        {
            mCallback(enMessageBoxButton.enMessageBoxButton_Cancel);
        }
    }
}
