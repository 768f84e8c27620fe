using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Poker7Proto;

namespace Game6
{
    /// <summary>
    /// The chips panel: credit, cash, rate, FUL value, the pay table (a jackpot value and a prize
    /// per hand type, indexed by enJoppyType), the round's bets, the shadow bonus, and one text per
    /// win part. The End…Win members count a win up and add it to the credit.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>Hand types, best first; a card type from the server maps to 10 - cardType.</summary>
        public enum enJoppyType
        {
            RoyalFlush = 0,
            FiveOfKind = 1,
            StraightFlush = 2,
            FourOfKind = 3,
            FullHouse = 4,
            Flush = 5,
            Straight = 6,
            ThreeOfKind = 7,
            TwoPair = 8,
            OnePair = 9
        }

        const float COUNT_TIME = 0.5f;
        const float WIN_COUNT_TIME = 1.5f;

        [SerializeField]
        Text mCreditText;
        [SerializeField]
        GameObject mCashRoot;
        [SerializeField]
        Text mCashText;
        [SerializeField]
        Text mBetValueText;
        [SerializeField]
        Text mFulText;
        [SerializeField]
        Text mShadowBonusText;
        [SerializeField]
        Text[] mJappyTexts;
        [SerializeField]
        Text[] mPrizeTexts;
        [SerializeField]
        Text[] mBetTexts;
        [SerializeField]
        Text mJpWinText;
        [SerializeField]
        Text mFullWinText;
        [SerializeField]
        Text mMurniWinText;
        [SerializeField]
        Text mShadowWinText;
        [SerializeField]
        Text mOnlyWinText;

        long mCredit;
        long mCash;
        int[] mPrizes = new int[0];
        Tween mCreditTween;
        Tween mCashTween;
        List<Tween> mWinTweens = new List<Tween>();

        /// <summary>Stops the win counts (the credit jumps to its value), hides the win texts, un-marks the pay table; with clearBets the bets go too.</summary>
        public void Init(bool clearBets)
        {
            foreach (Tween tween in mWinTweens)
            {
                tween.Kill();
            }
            mWinTweens.Clear();
            if (mCreditTween != null)
            {
                mCreditTween.Kill(true);
            }
            mJpWinText.gameObject.SetActive(false);
            mFullWinText.gameObject.SetActive(false);
            mMurniWinText.gameObject.SetActive(false);
            mShadowWinText.gameObject.SetActive(false);
            mOnlyWinText.gameObject.SetActive(false);
            foreach (Text text in mJappyTexts)
            {
                text.color = Color.white;
            }
            foreach (Text text in mPrizeTexts)
            {
                text.color = Color.white;
            }
            SetChipsPrize(mPrizes);
            if (clearBets)
            {
                foreach (Text text in mBetTexts)
                {
                    text.gameObject.SetActive(false);
                }
            }
        }

        public void ShowCash()
        {
            mCashRoot.SetActive(true);
        }

        public void HideCash()
        {
            mCashRoot.SetActive(false);
        }

        /// <summary>The room's game status: the player's credit, the table's cash, the pay table and the bets.</summary>
        public void SetChipsInfo(SC_SUBS_GAME_STATUS status)
        {
            SetTFCrditValue(status.nowPlayer.totalJetton, false);
            SetCash(UIGame6Root.GetInstance().CashValue, false);
            SetJappyValue(status.mWinGet);
            SetChipsPrize(status.murniWinGet);
            SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
        }

        public void SetTFBetValue(string value)
        {
            mBetValueText.text = value;
        }

        public void SetTFCrditValue(long value, bool isAni)
        {
            mCreditTween = Show(mCreditText, mCreditTween, mCredit, value, isAni);
            mCredit = value;
        }

        public void SetCash(long value, bool isAni)
        {
            mCashTween = Show(mCashText, mCashTween, mCash, value, isAni);
            mCash = value;
        }

        public void SetFulShow(int full)
        {
            mFulText.text = full.ToString();
        }

        /// <summary>The bet of each round reached by the state (waitBet_N shows N slots, later states all).</summary>
        public void SetChipsCount(enGameState state, bool isAni, int[] bets)
        {
            int shown = Mathf.Min((int)state, mBetTexts.Length);
            for (int i = 0; i < mBetTexts.Length; ++i)
            {
                bool show = bets != null && i < shown && i < bets.Length;
                mBetTexts[i].gameObject.SetActive(show);
                if (show)
                {
                    Show(mBetTexts[i], null, 0, bets[i], isAni);
                }
            }
        }

        /// <summary>The jackpot value of each hand type.</summary>
        public void SetJappyValue(int[] values)
        {
            for (int i = 0; i < mJappyTexts.Length && i < values.Length; ++i)
            {
                mJappyTexts[i].text = StringUtility.GetNumberString(values[i]);
            }
        }

        /// <summary>Marks the jackpot of that hand type as won.</summary>
        public void SetJappyValue(int index)
        {
            if (0 <= index && index < mJappyTexts.Length)
            {
                mJappyTexts[index].color = Color.red;
            }
        }

        /// <summary>The prize of each hand type.</summary>
        public void SetChipsPrize(int[] prizes)
        {
            mPrizes = prizes;
            for (int i = 0; i < mPrizeTexts.Length && i < prizes.Length; ++i)
            {
                mPrizeTexts[i].text = StringUtility.GetNumberString(prizes[i]);
            }
        }

        /// <summary>Marks the prize of that hand type as won and shows the win in its place.</summary>
        public void SetValueRed(int index, long win)
        {
            if (0 <= index && index < mPrizeTexts.Length)
            {
                mPrizeTexts[index].color = Color.red;
                mPrizeTexts[index].text = StringUtility.GetNumberString(win);
            }
        }

        public void SetShadowBonusValue(long value)
        {
            mShadowBonusText.text = StringUtility.GetNumberString(value);
        }

        public void SetMurinWin(long value, int murType, long onlyWin)
        {
            MarkPrize(10 - murType);
            ShowWin(mMurniWinText, value);
        }

        public void SetFullWin(long value)
        {
            ShowWin(mFullWinText, value);
        }

        public void SetShadowWin(long value)
        {
            ShowWin(mShadowWinText, value);
        }

        public void SetOnlyWin(long value, int murType)
        {
            MarkPrize(10 - murType);
            ShowWin(mOnlyWinText, value);
        }

        /// <summary>The result's jackpot: marks the hand and the jackpot, counts the jackpot win up, then calls back.</summary>
        public void PlayJappyBonus(enJoppyType cardType, enJoppyType jpType, long value, Action callback)
        {
            MarkPrize((int)cardType);
            SetJappyValue((int)jpType);
            CountWin(mJpWinText, value, false, callback);
        }

        public float EndJappyWin(enJoppyType cardType, enJoppyType jpType, long value)
        {
            MarkPrize((int)cardType);
            SetJappyValue((int)jpType);
            CountWin(mJpWinText, value, true);
            return WIN_COUNT_TIME;
        }

        public float EndFullWIn(long value)
        {
            CountWin(mFullWinText, value, true);
            return WIN_COUNT_TIME;
        }

        public float EndMurinWin(long value, int murType, long onlyWin)
        {
            MarkPrize(10 - murType);
            CountWin(mMurniWinText, value, true);
            return WIN_COUNT_TIME;
        }

        public float EndShadowWin(long value)
        {
            CountWin(mShadowWinText, value, true);
            return WIN_COUNT_TIME;
        }

        public float EndOnlyWin(long value, int murType)
        {
            MarkPrize(10 - murType);
            CountWin(mOnlyWinText, value, true);
            return WIN_COUNT_TIME;
        }

        void MarkPrize(int index)
        {
            if (0 <= index && index < mPrizeTexts.Length)
            {
                mPrizeTexts[index].color = Color.red;
            }
        }

        void ShowWin(Text text, long value)
        {
            text.gameObject.SetActive(true);
            text.text = StringUtility.GetNumberString(value);
        }

        /// <summary>Counts the win up on its text; with addToCredit the credit counts up by the same amount.</summary>
        void CountWin(Text text, long value, bool addToCredit, Action done = null)
        {
            text.gameObject.SetActive(true);
            mWinTweens.Add(CountTo(text, 0, value, WIN_COUNT_TIME, done));
            if (addToCredit)
            {
                if (mCreditTween != null)
                {
                    mCreditTween.Kill();
                }
                mCreditTween = CountTo(mCreditText, mCredit, mCredit + value, WIN_COUNT_TIME);
                mCredit += value;
            }
        }

        /// <summary>Shows value on the text, counting from the old value when isAni; stops the text's running count first.</summary>
        Tween Show(Text text, Tween running, long from, long value, bool isAni)
        {
            if (running != null)
            {
                running.Kill();
            }
            if (isAni)
            {
                return CountTo(text, from, value, COUNT_TIME);
            }
            text.text = StringUtility.GetNumberString(value);
            return null;
        }

        static Tween CountTo(Text text, long from, long to, float time, Action done = null)
        {
            float value = from;
            text.text = StringUtility.GetNumberString(from);
            return DOTween.To(() => value, x => { value = x; text.text = StringUtility.GetNumberString((long)x); }, to, time)
                .OnComplete(() =>
                {
                    text.text = StringUtility.GetNumberString(to);
                    if (done != null)
                    {
                        done();
                    }
                });
        }
    }
}
