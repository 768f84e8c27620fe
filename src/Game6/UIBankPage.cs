using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The bank page opened by the table's cashier button: the account's coin and the room.
    /// </summary>
    public class UIBankPage : UIGame6DialogBase
    {
        [SerializeField] private Text mCoinText;
        [SerializeField] private Text mRoomText;
        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mMaskButton;

        /// <summary>
        /// showRoom shows the room line; showMask lets the mask behind the page close it too.
        /// </summary>
        public void OpenBankPage(bool showRoom, bool showMask, string roomId)
        {
            mCoinText.text = StringUtility.GetNumberString(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin);
            mRoomText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(Game6LocKey.KEY_GAME6_INFO_ROOM) + " " + roomId;
            mRoomText.gameObject.SetActive(showRoom);
            mMaskButton.gameObject.SetActive(showMask);
        }

        /// <summary>
        /// The page name this page was opened under.
        /// </summary>
        protected virtual string PageName
        {
            get { return GameCommon.GetBankPageName(); }
        }

        private new void Start()
        {
            base.Start();
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
        }

        private void HandleCloseEvent()
        {
            GameCommon.HideUI(PageName);
        }
    }
}
