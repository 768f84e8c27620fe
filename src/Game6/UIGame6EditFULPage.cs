/*
 * A dialog page holding one rank value that its add and reduce buttons step by one.
 * OpenEidtFULPage sets the starting value, and SetFul keeps the field and the label in step.
 * Confirm shows the wait page, then hands the value to the table root's SendFul. Button listeners
 * are added in Start and removed in OnDestroy, each after the base class's pop-in handling.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// Picks the FUL card value, a rank from ace (1) to king (13), with the add and reduce buttons.
    /// Confirm sends it and opens the wait page; the server's reply closes both pages.
    /// </summary>
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        private const int MIN_FUL = 1;
        private const int MAX_FUL = 13;

        [SerializeField] private Text mValueText;
        [SerializeField] private Button mAddButton;
        [SerializeField] private Button mReduceButton;
        [SerializeField] private Button mConfirmButton;
        [SerializeField] private Button mCloseButton;

        private int mCurFul;

        public void OpenEidtFULPage(int cur)
        {
            // The value is taken as passed, with no clamping; a start of 15 lets add do nothing
            // while reduce steps it to 14.
            SetFul(cur);
        }

        private void SetFul(int value)
        {
            mCurFul = value;
            mValueText.text = value.ToString();
        }

        private new void Start()
        {
            // This method hides the base Start, so the base call is what still runs the pop-in.
            base.Start();
            mAddButton.onClick.AddListener(HandleAddEvent);
            mReduceButton.onClick.AddListener(HandleReduceEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            mAddButton.onClick.RemoveListener(HandleAddEvent);
            mReduceButton.onClick.RemoveListener(HandleReduceEvent);
            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }

        // The value stops at the ends of the range.
        private void HandleAddEvent()
        {
            if (mCurFul < MAX_FUL)
            {
                SetFul(mCurFul + 1);
            }
        }

        private void HandleReduceEvent()
        {
            if (mCurFul > MIN_FUL)
            {
                SetFul(mCurFul - 1);
            }
        }

        private void HandleConfirmEvent()
        {
            // The wait page opens before the send, so it is already up when the reply arrives.
            GameCommon.OpenUI(GameCommon.S_WAITPAGE, false);
            UIGame6Root.GetInstance().SendFul(mCurFul);
        }

        private void HandleCloseEvent()
        {
            // Closing sends nothing; only this page is hidden.
            GameCommon.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        }
    }
}
