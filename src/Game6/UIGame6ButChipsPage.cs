/*
 * Runs a dialog that moves value between a cash balance and chips. OpenBuyChipPage must be called
 * first: it sets the mode, exchange rate, step size and starting balance, and resets the counters.
 * The four step buttons call HandleAddChipsEvent, which moves value between the running amount
 * mCurChips and the remaining balance mAllChips and refreshes both labels. Confirm turns the
 * amount into a count of steps, sends it to the root as a coin-in or coin-out request and closes
 * the page; the close and mask buttons only close it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6ButChipsPage : UIGame6DialogBase
    {
        /// <summary>
        /// Prefix for the balance label. OpenBuyChipPage sets it before SetCashText first reads it.
        /// </summary>
        private string countText = string.Empty;
        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mMaskButton;
        [SerializeField] private Button mConfirmButton;
        [SerializeField] private Button mAddOneButton;
        [SerializeField] private Button mAddTenButton;
        [SerializeField] private Button mReduceOneButton;
        [SerializeField] private Button mReduceTenButton;

        [SerializeField] private Text mCashText;
        [SerializeField] private Text mBuyCountText;
        [SerializeField] private Text mRatioText;

        [SerializeField] private Text mTitleText;

        /// <summary>
        /// Numbered Default 0, CoinIn 1, CoinOut 2; OpenBuyChipPage compares its int type argument
        /// against these values.
        /// </summary>
        enum ENCurType
        {
            Default,
            CoinIn,
            CoinOut,
        }

        ENCurType enCurType;

        /// <summary>
        /// Running amount. In coin-in mode it counts in units of oneCashCoin; in other modes it
        /// counts in balance units (steps times mCurMultipe).
        /// </summary>
        private int mCurChips;
        /// <summary>
        /// Exchange rate: balance units per chip unit, equal to the coinCount passed to
        /// OpenBuyChipPage.
        /// </summary>
        private int mCurMultipe;
        
        private int ratio, oneCashCoin, beishu;
        /// <summary>
        /// mAllChips is the balance left after the current amount; AllValue keeps the starting
        /// balance so that a step below zero can restore it.
        /// </summary>
        private long mAllChips, AllValue;
        
        /// <summary>
        /// 外部接口
        /// </summary>
        public void OpenBuyChipPage(int coinCount, int oneCoinCash, long allCash, int type)
        {
            ratio = coinCount;
            oneCashCoin = oneCoinCash;

            // Any type other than CoinIn or CoinOut becomes Default. It gets the coin-in title and
            // cash label, but chip steps use the non-coin-in branch and confirm sends a coin-in
            // request.
            if(type == (int)ENCurType.CoinIn)
            {
                enCurType = ENCurType.CoinIn;
            }
            else if (type == (int)ENCurType.CoinOut)
            {
                enCurType = ENCurType.CoinOut;
            }
            else
            {
                enCurType = ENCurType.Default;
            }

            if(enCurType == ENCurType.CoinOut)
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_GAME6_BUYCHIPS_TITLE_COINOUT);
                countText = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_GAME6_BUYCHIPS_COIN);
            }
            else
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_GAME6_BUYCHIPS_TITLE_COININ);
                countText = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_GAME6_BUYCHIPS_CASH);
            }

            SetCashText(allCash);
            mBuyCountText.text = string.Empty + 0;
            // Shows the rate; for example, coinCount 100 gives the coin label followed by " = 100:
            // 1".
            mRatioText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_GAME6_BUYCHIPS_COIN) + " = " + coinCount + ": 1";

            // Each open starts from zero with the full balance, so earlier unconfirmed steps are
            // dropped.
            mCurChips = 0;
            mAllChips = allCash;
            AllValue = allCash;
            mCurMultipe = coinCount;
        }

        /// <summary>
        /// chipCode 1 or 10 sets the step size in units of oneCashCoin and isAdd sets its sign; any
        /// other code adds nothing.
        /// </summary>
        private void HandleAddChipsEvent(int chipCode, bool isAdd)
        {
            int add = 0;

            switch (chipCode)
            {
                case 1:
                    add = isAdd ? oneCashCoin : -1 * oneCashCoin;
                    break;
                case 10:
                    add = isAdd ? 10 * oneCashCoin : -10 * oneCashCoin;
                    break;
                default:
                    add = 0 * oneCashCoin;
                    break;
            }

            // A step that would take the amount below zero is not applied. Instead the whole page
            // resets to zero and the starting balance.
            if(mCurChips + (enCurType == ENCurType.CoinIn ? add : add * mCurMultipe) > -1)
            {
                if (enCurType == ENCurType.CoinIn)
                {
                    // A step the balance covers is taken whole; otherwise the amount takes the
                    // whole units of oneCashCoin that the balance still covers.
                    if (mAllChips - add * mCurMultipe > -1)
                    {
                        mCurChips += add;
                        mAllChips -= add * mCurMultipe;
                    }else
                    {
                        // Example: rate 100, oneCashCoin 1, balance 550. Add ten asks for 1000,
                        // but the balance covers only 550 / 100 = 5 units, so the amount becomes 5
                        // and the balance 50.
                        int amount = Mathf.FloorToInt(mAllChips / (oneCashCoin * mCurMultipe)) * oneCashCoin;
                        if(amount > 0)
                        {
                            int cost = amount * mCurMultipe;
                            mCurChips += amount;
                            mAllChips -= cost;
                        }
                    }
                }
                else
                {
                    // When the balance is non-negative, removing steps always passes this test, so
                    // they refund add * mCurMultipe to the balance.
                    if (mAllChips - add * mCurMultipe > -1)
                    {
                        mCurChips += add * mCurMultipe;
                        mAllChips -= add * mCurMultipe;
                    }else
                    {
                        // Same capping as in coin-in mode, but the amount grows by the cost
                        // itself: rate 100, balance 550, add ten gives amount 500 and balance 50.
                        int amount = Mathf.FloorToInt(mAllChips / (oneCashCoin * mCurMultipe)) * oneCashCoin;
                        if (amount > 0)
                        {
                            int cost = amount * mCurMultipe;
                            mCurChips += cost;
                            mAllChips -= cost;
                        }
                    }
                }
            }else
            {
                mAllChips = AllValue;
                mCurChips = 0;
            }

            mBuyCountText.text = string.Empty + mCurChips;
            SetCashText(mAllChips);
        }

        private void SetCashText(long cash)
        {
            mCashText.text = countText + StringUtility.GetNumberString(cash);
        }

        private void HandleConfirmEvent()
        {
            // An amount of zero leaves the page open and sends nothing.
            if (mCurChips != 0)
            {
                // Coin-out sends the coin-out request and every other mode the coin-in request. The
                // count is the amount divided by oneCashCoin, truncated.
                if (enCurType == ENCurType.CoinOut)
                {
                    // In coin-out mode the amount is in balance units, so with rate 100 and
                    // oneCashCoin 1, one add-one step sends 100.
                    UIGame6Root.GetInstance().CallOut(mCurChips / oneCashCoin);
                }
                else
                {
                    UIGame6Root.GetInstance().CallIn(mCurChips / oneCashCoin);
                }

                HandleCloseEvent();
            }
        }

        private void Start()
        {
            // Listeners are attached once per instance, not on each OpenBuyChipPage call.
            base.Start();
            AddButtonListener();
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            // Handlers are detached before each button field is set to null, because removal goes
            // through those fields.
            RemoveButtonListener();
            DestoryText();
        }

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);

            mAddOneButton.onClick.AddListener(() => HandleAddChipsEvent(1, true));
            mAddTenButton.onClick.AddListener(() => HandleAddChipsEvent(10, true));
            mReduceOneButton.onClick.AddListener(() => HandleAddChipsEvent(1, false));
            mReduceTenButton.onClick.AddListener(() => HandleAddChipsEvent(10, false));
        }

        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;
            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;
            // The step buttons use lambdas, and RemoveListener given a new lambda would not match
            // them, so all their listeners are cleared instead.
            mAddOneButton.onClick.RemoveAllListeners();
            mAddOneButton = null;
            mAddTenButton.onClick.RemoveAllListeners();
            mAddTenButton = null;
            mReduceOneButton.onClick.RemoveAllListeners();
            mReduceOneButton = null;
            mReduceTenButton.onClick.RemoveAllListeners();
            mReduceTenButton = null;

            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mConfirmButton = null;
        }

        private void DestoryText()
        {
            mCashText = null;
            mBuyCountText = null;
            mRatioText = null;
            mTitleText = null;
        }

        #region Unity_UI
        private void HandleCloseEvent()
        {
            // Closing hides the page through GameCommon by its config key and plays the close
            // sound; confirm also closes the page this way.
            GameCommon.HideUI(UIGame6Config.S_GAME6_CHIPSPAGE);
            LMMonoSingleton<SoundManager>.GetInstance().PlayEffect(LMMonoSingleton<LocManager>.GetInstance().GetAudioClip(AudioKeys.SevenPoker_CLOSE));
        }
        #endregion
    }
}
