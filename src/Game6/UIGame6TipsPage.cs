using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>The table's info line (rate, watching, resync done): a page showing one text.</summary>
    public class UIGame6TipsPage : MonoBehaviour
    {
        [SerializeField]
        Text mTipsText;

        public void OpenTipsPage(string text)
        {
            mTipsText.text = text;
        }
    }
}
