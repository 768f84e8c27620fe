using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The common tips page: one line of text.
/// </summary>
public class UITipsPage : MonoBehaviour
{
    [SerializeField]
    Text mTipsText;

    public void ShowTips(string text)
    {
        mTipsText.text = text;
    }
}
