using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game6
{
    /// <summary>
    /// The seven card slots of one table layout. The card layout shows each card's face sprite;
    /// the sport layout (mIsSport) shows each card as a number and a figure in the suit's colour.
    /// </summary>
    public class UIGame6Poker : MonoBehaviour
    {
        const float CARD_POP_TIME = 0.2f;
        const float SELECT_STEP_TIME = 0.2f;

        [SerializeField]
        bool mIsSport;
        [SerializeField]
        Image[] mCardImages;
        [SerializeField]
        Image[] mNumImages;
        [SerializeField]
        Image[] mManImages;
        [SerializeField]
        GameObject[] mSelectMarks;
        [SerializeField]
        GameObject mLogo;
        [SerializeField]
        GameObject mFulWinImg;
        [SerializeField]
        GameObject mWinImg;

        Tween[] mCardTweens;

        private void Awake()
        {
            mCardTweens = new Tween[mCardImages.Length];
        }

        /// <summary>A fresh hand: no marks, logo or win images, and the given cards.</summary>
        public void Init(int[] cards, bool isAni)
        {
            StopCardAnimator();
            ClearMarks();
            mLogo.SetActive(false);
            mFulWinImg.SetActive(false);
            mWinImg.SetActive(false);
            GetPokerFromServer(cards, isAni);
        }

        public void ShowLogo(bool show)
        {
            mLogo.SetActive(show);
        }

        /// <summary>Ends the cards' running animations, leaving each card in place.</summary>
        public void StopCardAnimator()
        {
            for (int i = 0; i < mCardTweens.Length; ++i)
            {
                StopCard(i);
            }
        }

        /// <summary>Marks the last three slots, the cards dealt last (or clears those marks).</summary>
        public void ShowLastThreeCard(bool show)
        {
            for (int i = mSelectMarks.Length - 3; i < mSelectMarks.Length; ++i)
            {
                mSelectMarks[i].SetActive(show);
            }
        }

        /// <summary>Shows the server's cards at once (popping each in with isAni); slots past them are hidden.</summary>
        public void GetPokerFromServer(int[] cards, bool isAni)
        {
            for (int i = 0; i < mCardImages.Length; ++i)
            {
                if (cards != null && i < cards.Length)
                {
                    SetCard(i, cards[i]);
                    if (isAni)
                    {
                        PopCard(i);
                    }
                }
                else
                {
                    mCardImages[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>Marks the winning slots (indexes 0–6) one after another.</summary>
        public IEnumerator SelectWinCard(int[] cards)
        {
            ClearMarks();
            foreach (int index in cards)
            {
                if (0 <= index && index < mSelectMarks.Length)
                {
                    mSelectMarks[index].SetActive(true);
                    yield return new WaitForSeconds(SELECT_STEP_TIME);
                }
            }
        }

        /// <summary>Deals the cards one by one, spread over time seconds, then calls back.</summary>
        public IEnumerator ShowCardAni2(int[] cards, float time, Action callback)
        {
            ClearMarks();
            GetPokerFromServer(null, false);
            float step = cards.Length > 0 ? time / cards.Length : 0f;
            for (int i = 0; i < cards.Length; ++i)
            {
                SetCard(i, cards[i]);
                PopCard(i);
                yield return new WaitForSeconds(step);
            }
            callback();
        }

        /// <summary>The whole dealt hand, shown at once.</summary>
        public void SetHandCard(int[] cards)
        {
            GetPokerFromServer(cards, false);
        }

        /// <summary>One step of the stopped table's demo: the given cards, the newest one popping in.</summary>
        public void ShowPokerAni(int[] cards)
        {
            GetPokerFromServer(cards, false);
            if (cards.Length > 0)
            {
                PopCard(cards.Length - 1);
            }
        }

        public void ShowFulWin()
        {
            mFulWinImg.SetActive(true);
        }

        public void ShowWinImg()
        {
            mWinImg.SetActive(true);
        }

        void SetCard(int index, int card)
        {
            mCardImages[index].gameObject.SetActive(true);
            if (mIsSport)
            {
                Sprite manSprite, numSprite;
                Color color;
                UIGame6Root.GetInstance().GetSportModeImage(card, out manSprite, out numSprite, out color);
                mNumImages[index].sprite = numSprite;
                mNumImages[index].color = color;
                mManImages[index].sprite = manSprite;
                mManImages[index].color = color;
            }
            else
            {
                mCardImages[index].sprite = UIGame6Root.GetPokerSprite(card);
            }
        }

        void PopCard(int index)
        {
            StopCard(index);
            Transform card = mCardImages[index].transform;
            card.localScale = Vector3.zero;
            mCardTweens[index] = card.DOScale(1f, CARD_POP_TIME);
        }

        void StopCard(int index)
        {
            if (mCardTweens[index] != null)
            {
                mCardTweens[index].Kill(true);
                mCardTweens[index] = null;
            }
        }

        void ClearMarks()
        {
            foreach (GameObject mark in mSelectMarks)
            {
                mark.SetActive(false);
            }
        }
    }
}
