using System;
using System.Collections;
using UnityEngine;
using Poker7Proto;

namespace Game6
{
    /// <summary>
    /// Plays a round's result: the cards with the winning ones marked, then each win part through
    /// the table's callbacks in the end-of-game order (jackpot, FUL, murni, shadow, plain win),
    /// a pause after each. A reconnect replays it without the pauses.
    /// </summary>
    public class UIGame6ResultControl : MonoBehaviour
    {
        const float PART_PAUSE_TIME = 1.5f;

        public Action<long, int, long> mMurniWin;
        public Action<int, int, long> mJpWin;
        public Action<long> mFullWin;
        public Action<long, int> mOnlyWin;
        public Action<int[], int[]> OnShowCard;
        public Action<long> mShadowWin;

        Coroutine mResultCor;

        public void SetResultData(SC_SUBS_COMP_CARDS_RES recv, UIGame6Root root, bool isReconnect)
        {
            root.CurCard = recv.cardList;
            mResultCor = StartCoroutine(PlayResult(recv, isReconnect ? 0f : PART_PAUSE_TIME));
        }

        public void Stop()
        {
            if (mResultCor != null)
            {
                StopCoroutine(mResultCor);
            }
            mResultCor = null;
        }

        IEnumerator PlayResult(SC_SUBS_COMP_CARDS_RES recv, float pause)
        {
            ChairStatus player = recv.nowPlayer;
            OnShowCard(recv.cardList, recv.ShowKeyCard);
            yield return new WaitForSeconds(pause);
            // As at the end of the game, the jackpot part carries the plain win with it.
            long onlyWin = player.winJetton;
            if (player.jpWin > 0)
            {
                mJpWin(recv.cardType, recv.jPCardType, player.jpWin + onlyWin);
                onlyWin = 0;
                yield return new WaitForSeconds(pause);
            }
            if (player.fullWin > 0)
            {
                mFullWin(player.fullWin);
                yield return new WaitForSeconds(pause);
            }
            if (player.murniWin > 0)
            {
                mMurniWin(player.murniWin, recv.cardType, onlyWin);
                yield return new WaitForSeconds(pause);
            }
            if (player.shadowWin > 0)
            {
                mShadowWin(player.shadowWin);
                yield return new WaitForSeconds(pause);
            }
            if (onlyWin > 0)
            {
                mOnlyWin(onlyWin, recv.cardType);
            }
            mResultCor = null;
        }
    }
}
