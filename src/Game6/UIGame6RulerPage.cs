using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The rules page opened by the table's ruler button; its close button hides it.
    /// </summary>
    public class UIGame6RulerPage : UIGame6DialogBase
    {
        [SerializeField] private Button mCloseButton;

        private new void Start()
        {
            base.Start();
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }

        private void HandleCloseEvent()
        {
            GameCommon.HideUI(UIGame6Config.S_GAME6_RULERPAGE);
        }
    }
}
