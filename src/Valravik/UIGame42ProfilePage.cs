using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// A seat's profile: head, nickname, chips on the table and chips in all, and the mark of the
    /// own seat. The close button closes it.
    /// </summary>
    internal class UIGame42ProfilePage : MonoBehaviour
    {
        internal const string PAGE_NAME = "UIGame42ProfilePage";

        [SerializeField]
        private Image m_HeadImg;
        [SerializeField]
        private Text m_NicknameTxt;
        [SerializeField]
        private Text m_TotalJettonTxt;
        [SerializeField]
        private Text m_PacketJettonTxt;
        [SerializeField]
        private GameObject m_MySeatRoot;
        [SerializeField]
        private Button m_CloseBtn;

        /// <summary>Opens the profile page and shows the seat's values on it.</summary>
        internal static void Open(int headIcon, string nickName, long totalJetton, long allPacketJetton, bool isMySeat)
        {
            GameObject page = GameCommon.OpenUI(PAGE_NAME, false);
            if (page == null)
                return;
            page.GetComponent<UIGame42ProfilePage>().Show(headIcon, nickName, totalJetton, allPacketJetton, isMySeat);
        }

        private void Start()
        {
            m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
        }

        private void Show(int headIcon, string nickName, long totalJetton, long allPacketJetton, bool isMySeat)
        {
            m_HeadImg.sprite = CommonUI.GetHeadSprite(headIcon);
            UIGame42TextHelper.SetText(m_NicknameTxt, nickName, 24);
            UIGame42TextHelper.SetNumber(m_TotalJettonTxt, totalJetton, true, 22);
            UIGame42TextHelper.SetNumber(m_PacketJettonTxt, allPacketJetton, true, 22);
            m_MySeatRoot.SetActive(isMySeat);
        }

        private void OnCloseBtnClick()
        {
            GameCommon.HideUI(PAGE_NAME);
        }
    }
}
