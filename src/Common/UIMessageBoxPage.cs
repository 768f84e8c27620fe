using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The common message box: a title, a text and an OK button. The page does not close itself;
/// the OK button hands the choice to the caller's callback.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    public enum Show_Type
    {
        MB_OK = 0,
    }

    [SerializeField]
    Text mTitleText;
    [SerializeField]
    Text mContentText;
    [SerializeField]
    Button mOkButton;

    Action<bool> mCallback;

    void Awake()
    {
        mOkButton.onClick.AddListener(OnOkButtonClick);
    }

    /// <summary>
    /// Shows the title and the text; OK (the one button of MB_OK) calls back with true.
    /// </summary>
    public void Show(Show_Type type, string title, string content, Action<bool> callback)
    {
        mTitleText.text = title;
        mContentText.text = content;
        mCallback = callback;
    }

    void OnOkButtonClick()
    {
        Action<bool> callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback(true);
        }
    }
}
