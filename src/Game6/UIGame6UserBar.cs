using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The seat's buttons: bet, fold, save, FUL, coin in, coin out and refresh balance. Only a
    /// seated player sees them; the table says which show in each state, and each click calls
    /// the table back.
    /// </summary>
    public class UIGame6UserBar : MonoBehaviour
    {
        public const int BET_TYPE_BET = 1;
        public const int BET_TYPE_FOLD = 2;

        [SerializeField]
        GameObject mButtonRoot;
        [SerializeField]
        Button mBetButton;
        [SerializeField]
        Button mFoldButton;
        [SerializeField]
        Button mSaveButton;
        [SerializeField]
        Button mFulButton;
        [SerializeField]
        Button mCoinInButton;
        [SerializeField]
        Button mCoinOutButton;
        [SerializeField]
        Button mRefreshButton;

        private void Awake()
        {
            mBetButton.onClick.AddListener(() => UIGame6Root.GetInstance().SendBet(BET_TYPE_BET));
            mFoldButton.onClick.AddListener(() => UIGame6Root.GetInstance().SendBet(BET_TYPE_FOLD));
            mSaveButton.onClick.AddListener(() => UIGame6Root.GetInstance().SendSave());
            mFulButton.onClick.AddListener(() => UIGame6Root.GetInstance().OnFulButtonClick());
            mCoinInButton.onClick.AddListener(() => UIGame6Root.GetInstance().OnCallButton(1));
            mCoinOutButton.onClick.AddListener(() => UIGame6Root.GetInstance().OnCallButton(2));
            mRefreshButton.onClick.AddListener(() => UIGame6Root.GetInstance().RefreshBalance());
        }

        /// <summary>Shows the buttons only to the seated player; with hideAll every state button starts hidden.</summary>
        public void Init(UIGame6Root.enPlayerState state, bool hideAll)
        {
            mButtonRoot.SetActive(state == UIGame6Root.enPlayerState.Player);
            if (hideAll)
            {
                ShowBetFoldButton(false, false, false, false);
                ShowCoinButton(false, false, 3);
                ShowFulButton(false);
            }
        }

        /// <summary>A new round: no hand to save yet.</summary>
        public void SetGameStart()
        {
            mSaveButton.gameObject.SetActive(false);
        }

        /// <summary>betLocked shows the bet button greyed out (the table is stopped); bet, fold and save show those buttons.</summary>
        public void ShowBetFoldButton(bool betLocked, bool bet, bool fold, bool save)
        {
            mBetButton.gameObject.SetActive(betLocked || bet);
            mBetButton.interactable = bet;
            mFoldButton.gameObject.SetActive(fold);
            mSaveButton.gameObject.SetActive(save);
        }

        public void HideBFButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }

        public void ShowBFButton()
        {
            mBetButton.gameObject.SetActive(true);
            mBetButton.interactable = true;
            mFoldButton.gameObject.SetActive(true);
        }

        public void ShowSaveButton()
        {
            mSaveButton.gameObject.SetActive(true);
        }

        /// <summary>After a deal short of the whole hand: bet, fold or save it.</summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            ShowBetFoldButton(false, true, true, true);
        }

        /// <summary>
        /// step 1: table stopped, coin in to start; 2: before the round's first bet, coin in (and
        /// coin out where canCallOut); 3: round running, neither. coinInLocked shows coin in greyed out.
        /// </summary>
        public void ShowCoinButton(bool coinInLocked, bool canCallOut, int step)
        {
            mCoinInButton.gameObject.SetActive(step != 3);
            mCoinInButton.interactable = !coinInLocked;
            mCoinOutButton.gameObject.SetActive(step == 2 && canCallOut);
        }

        public void ShowFulButton(bool show)
        {
            mFulButton.gameObject.SetActive(show);
        }
    }
}
