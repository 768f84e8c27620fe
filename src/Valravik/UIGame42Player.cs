/*
 * Drives one seat at the card table. It keeps the seat's ChairStatus record and mirrors most
 * changes onto two parallel sets of child views, one horizontal and one vertical, skipping
 * whichever set is not assigned. Callers bind a record through InitData, SetSeat, SetData or
 * UpdateData; most methods then write into that record and call Refresh, which rebuilds the seat
 * view from the record and the stored flags. For the local player's seat, a display list keeps the
 * hand's on-screen order and reconciles it with hands from the server and with drag reorders
 * reported by the card views. DOTween drives the turn countdown, the dealing of cards and the
 * flying chips, and their tweens are held in fields so they can be killed before a restart or in
 * StopAnimations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using System.Linq;

namespace Valravik
{
    internal class UIGame42Player : MonoBehaviour
    {
        /// <summary>
        /// Each orientation has its own four child scripts. A null reference leaves that
        /// orientation out of every update that checks for null.
        /// </summary>
        [Space(10)]
        [Header("Child Script Horizontal")]
        [SerializeField]
        private UIGame42PlayerUI m_UIScpH = null;            //用户ui
        [SerializeField]
        private UIGame42PlayerCard m_CardScpH = null;        //手牌
        [SerializeField]
        private UIGame42PlayerLack m_LackScpH = null;        //缺点数
        [SerializeField]
        private UIGame42PlayerTalk m_TalkScpH = null;        //文字气泡  

        [Header("Child Script Vertical")]   
        [SerializeField]
        private UIGame42PlayerUI m_UIScpV = null;            //用户ui
        [SerializeField]
        private UIGame42PlayerCard m_CardScpV = null;        //手牌
        [SerializeField]
        private UIGame42PlayerLack m_LackScpV = null;        //缺点数
        [SerializeField]
        private UIGame42PlayerTalk m_TalkScpV = null;        //文字气泡 

        /// <summary>
        /// Collects the move, rotate and scale tweens of dealt cards, three per flown view, so that
        /// a new deal or StopAnimations can kill them before they finish.
        /// </summary>
        private List<Tweener> _flycardTwLst = new List<Tweener>();     //发牌动画队列
        [Space(10)]
        private Tweener _countdownTw;                                  //倒数动画
        /// <summary>
        /// Set by FlyChips and nulled by OnFlyChipsComplete or StopAnimations. WaitFlyChips waits
        /// on it only while it is non-null.
        /// </summary>
        private Sequence _flychipsSeq;                                 //飞筹码动画

        /// <summary>
        /// Filled only for the local seat, by SyncDisplayCards. Its order is the shown order, so an
        /// index in it is also the slot index passed to the card views.
        /// </summary>
        private List<int> _cardDisplayLst = new List<int>();         //自己的牌面队列，随时记录自己的牌面
        /// <summary>
        /// Holds the object handed in by SetSeat, SetData or UpdateData, so writes here change the
        /// caller's object too. Members that read it without a null check need a record bound
        /// first.
        /// </summary>
        private GAPLEProto.ChairStatus _data;               //玩家数据结构
        /// <summary>
        /// Parsed from the room member's icon string. InitData sets it to 0 and ClearSeat sets it
        /// to -1.
        /// </summary>
        private int _headIcon = 0;                          //头像icon
        private bool _isMySeat = false;                     //是否自己的座位
        private bool _isRobot = false;                      //是否为托管状态
        private bool _isD = false;                          //是否庄家

        #region >>>>> properties
        /// <summary>
        /// IsPlaying and Playing read the same field. Like the other guarded properties below, they
        /// return a default value while no record is bound.
        /// </summary>
        internal bool IsPlaying
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.isPlaying;
            }
        }

        internal bool Playing
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.isPlaying;
            }
        }

        internal string NickName
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerNickName;
            }
        }

        internal string PlayerNickName
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerNickName;
            }
        }

        internal int HeadIcon
        {
            get { return _headIcon; }
        }

        internal int HeadIconId
        {
            get { return _headIcon; }
        }

        internal bool IsMySeat
        {
            get { return _isMySeat; }
        }

        internal bool MySeat
        {
            get { return _isMySeat; }
        }

        /// <summary>
        /// CharId and ChairId both read charId and give -1 while no record is bound. OnNoSeatClick
        /// sends this value when asking to sit.
        /// </summary>
        internal int CharId
        {
            get
            {
                if (_data == null)
                    return -1;
                return _data.charId;
            }
        }

        internal int ChairId
        {
            get
            {
                if (_data == null)
                    return -1;
                return _data.charId;
            }
        }

        internal bool IsSet
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.bIsSet;
            }
        }

        internal bool Seated
        {
            get
            {
                if (_data == null)
                    return false;
                return _data.bIsSet;
            }
        }

        internal string PlayerId
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerid;
            }
        }

        internal string UserId
        {
            get
            {
                if (_data == null)
                    return string.Empty;
                return _data.playerid;
            }
        }

        /// <summary>
        /// Set by SetDealer and cleared by ClearRound and InitData. Each Refresh redraws the dealer
        /// mark from this flag through ResetView.
        /// </summary>
        internal bool IsDealer
        {
            get { return _isD; }
        }

        internal bool Dealer
        {
            get { return _isD; }
        }
        #endregion

        /// <summary>
        /// 清理座位
        /// </summary>
        internal void ClearSeat()
        {
            // Empties the existing record in place instead of replacing it, so any holder of the
            // same ChairStatus sees the seat emptied. Only the robot mark and the sit-down view
            // are repainted here; the rest of the view keeps its drawing until Refresh runs.
            _data.bIsSet = false;
            _data.playerid = string.Empty;
            _data.playerNickName = string.Empty;
            _data.totalJetton = 0;
            _data.allPacketJetton = 0;
            _data.cardCount = 0;
            _data.isPlaying = false;
            _data.holeCards = new int[0];
            _data.notHaveDice = new int[0];
            _data.playerAction = enTPBetState.enTPBetState_WAIT;
            _data.willLobby = false;
            _data.willStandUp = false;
            _headIcon = -1;
            _isMySeat = false;

            SetRobot(false);

            if (m_UIScpH != null)
            {
                m_UIScpH.ShowSitdown(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowSitdown(false);
            }
        }

        internal void ResetSeat()
        {
            ClearSeat();
        }

        /// <summary>
        /// The views are told first, with the animate flag, and the new total is stored afterwards.
        /// RefreshSeat later draws the chips from this stored total through SetChips.
        /// </summary>
        internal void UpdateJetton(long jetton, bool animate)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.AnimateChips(jetton, animate);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.AnimateChips(jetton, animate);
            }
            _data.totalJetton = jetton;
        }

        internal void SetJetton(long jetton, bool animate)
        {
            UpdateJetton(jetton, animate);
        }

        internal void ClearRound()
        {
            // Round fields are reset only for an occupied seat, meaning one with a player id. The
            // dealer and robot flags are cleared in every case, and the following Refresh then
            // draws both marks as off.
            if (_data != null && !string.IsNullOrEmpty(_data.playerid))
            {
                _data.isPlaying = false;
                _data.cardCount = 0;
                _data.holeCards = new int[0];
                // notHaveDice becomes null here, whereas ClearSeat uses an empty array. Refresh
                // passes whichever value is stored on to SetLack.
                _data.notHaveDice = null;
                _data.playerAction = enTPBetState.enTPBetState_WAIT;
            }

            _isD = false;
            _isRobot = false;

            Refresh();
        }

        internal void ResetRound()
        {
            ClearRound();
        }

        internal void StartCountdown(int time, int count)
        {
            // Kill(true) completes the old tween first, so its OnComplete runs now: it clears the
            // old countdown display, hides the turn marker and stops the warning sound. Doing this
            // before ShowTurn keeps that callback from hiding the turn marker shown for the new
            // countdown.
            if (_countdownTw != null)
            {
                _countdownTw.Kill(true);
                _countdownTw = null;
            }
            // The turn marker is shown before the new tween starts, and the completion callback
            // below hides it again.
            if (m_CardScpH != null)
            {
                m_CardScpH.ShowTurn();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.ShowTurn();
            }

            // Both values go through the same conversion. _curTime is both the start value and the
            // duration, so the shown value falls by one per second. For example, if the start
            // converts to 15, the display runs linearly from 15 down to 0 over 15 seconds.
            float _curTime = UIGame42TextHelper.MsToSeconds(time);
            float _count = UIGame42TextHelper.MsToSeconds(count);
            // Captured by the update callback so that the warning sound plays once per countdown,
            // on the first update where the remaining time is 3 or less.
            bool _isPlayedSound = false;
            // The getter returns the captured local that the setter writes, so the tween reads
            // back its own last value. Each update repaints both orientations with the remaining
            // time and the converted total.
            _countdownTw = DOTween.To(() =>
                {
                    return _curTime;
                }, (float x) =>
                {
                    _curTime = x;
                    if (m_UIScpH != null)
                    {
                        m_UIScpH.SetCountdown(_curTime, _count);
                    }
                    if (m_UIScpV != null)
                    {
                        m_UIScpV.SetCountdown(_curTime, _count);
                    }
                    if ((_curTime <= 3) && (!_isPlayedSound))
                    {
                        _isPlayedSound = true;
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound((LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.PLAYER_LAST5S)));
                    }
                }, 0, _curTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Runs when the time reaches zero, or when a later StartCountdown completes
                    // this tween. It zeroes both countdown displays, hides the turn marker and
                    // cancels any card drag in progress.
                    if (m_UIScpH != null)
                    {
                        m_UIScpH.SetCountdown(0, 0);
                    }
                    if (m_UIScpV != null)
                    {
                        m_UIScpV.SetCountdown(0, 0);
                    }
                    if (m_CardScpH != null)
                    {
                        m_CardScpH.HideTurn();
                        m_CardScpH.CancelDrag();
                    }
                    if (m_CardScpV != null)
                    {
                        m_CardScpV.HideTurn();
                        m_CardScpV.CancelDrag();
                    }

                    // The same sound key is used with PlaySound above and StopSound here, so the sound started
                    // in the update callback is paired with this call when time runs out.
                    LMMonoSingleton<SoundManager>.GetInstance().StopSound((LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.PLAYER_LAST5S)));
                });
        }

        #region >>>>>>  card
        /// <summary>
        /// 增加一张牌准备发出
        /// </summary>
        internal void AddReadyCard(UIWhirlScp.Direction at)
        {
            // Only the card view of the given orientation receives the waiting card, unlike most
            // methods here, which update both orientations.
            if (at == UIWhirlScp.Direction.Horizontal)
            {
                m_CardScpH.AddReadyCard();
            }
            else
            {
                m_CardScpV.AddReadyCard();
            }
        }

        internal void PrepareCard(UIWhirlScp.Direction at)
        {
            AddReadyCard(at);
        }

        /// <summary>
        /// Animates one dealt card from a target transform into its place in the hand. The view is
        /// parented under the target to take on its pose, then put back under its own parent.
        /// Because SetParent keeps the world position by default, the card stays at the target's
        /// pose while its local values now measure the way back home.
        /// </summary>
        private void FlyCard(UIGame42PlayerCard card, int index, Transform targetPos)
        {
            // The own seat flies the real card at this index. Other seats use the one view from
            // GetBackCard() because their faces are hidden.
            var cardView = this._isMySeat ? card.GetCardView(index) : card.GetBackCard();
            // With no view there is nothing to fly, and the card count is not advanced.
            if (cardView == null)
                return;
            // The original parent is remembered so the view can return to it after borrowing the
            // target's pose.
            var _cardParent = cardView.transform.parent;
            cardView.transform.SetParent(targetPos);
            cardView.transform.localPosition = Vector3.zero;
            cardView.transform.localRotation = Quaternion.identity;
            cardView.transform.localScale = Vector3.one;
            cardView.transform.SetParent(_cardParent);
            cardView.gameObject.SetActive(true);
            // The start scale is 0.6 divided by the parent's x scale, so its product with the
            // parent's scale is 0.6. Under a parent scaled 0.5, for example, the local scale is
            // 1.2.
            cardView.transform.localScale = Vector3.one * 0.6f / cardView.transform.parent.localScale.x;
            // Position, rotation and scale all finish in 0.12 seconds. DORotate works in world
            // space, so the card ends level with the world axes.
            _flycardTwLst.Add(cardView.transform.DOLocalMove(Vector3.zero, 0.12f));
            _flycardTwLst.Add(cardView.transform.DORotate(Vector3.zero, 0.12f));
            // Only the scale tween carries the completion callback. With index 0 it passes 1 to
            // ShowDealtCards and SetCardCount. SetCardCount writes both orientations and the
            // record, so the second orientation's callback repeats the same values.
            _flycardTwLst.Add(cardView.transform.DOScale(Vector3.one, 0.12f).OnComplete(() =>
            {
                card.SettleAll();
                card.ShowDealtCards(index + 1);
                this.SetCardCount(index + 1);
            }));
        }
        /// <summary>
        /// 发手牌
        /// </summary>
        /// <param name="index">手牌index</param>
        /// <param name="targetPos">目标位置[0]:水平|[1]:垂直</param>
        internal void DealHoleCard(int index, Transform[] targetPos)
        {
            // Kill(false) stops earlier fly tweens without completing them, so their count
            // callbacks do not run. The list keeps the killed tweens until StopAnimations clears
            // it.
            _flycardTwLst.ForEach(
                (Tweener a) =>
                {
                    a.Kill(false);
                }
                );
            // targetPos[0] serves the horizontal view and targetPos[1] the vertical one, so the
            // array needs both entries when both card views are assigned.
            if (m_CardScpH != null)
            {
                FlyCard(m_CardScpH, index, targetPos[0]);
            }
            if (m_CardScpV != null)
            {
                FlyCard(m_CardScpV, index, targetPos[1]);
            }
        }

        internal void SetCardCount(int count)
        {
            if (m_CardScpH != null)
            {
                m_CardScpH.SetCardCount(count);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetCardCount(count);
            }
            // The record's count is written after the views, which keeps it equal to the displayed
            // count.
            _data.cardCount = count;
        }

        internal void UpdateCardCount(int count)
        {
            SetCardCount(count);
        }

        /// <summary>
        /// 设置手牌为背面
        /// </summary>
        internal void ShowCardBack()
        {
            // An empty face list is passed to both card views. ResetView calls this before
            // RefreshHand puts the local seat's faces back.
            int[] _tmp = new int[] { };
            if (m_CardScpH != null)
            {
                m_CardScpH.SetFaces(_tmp);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetFaces(_tmp);
            }
        }

        /// <summary>
        /// 设置手牌牌面
        /// </summary>
        /// <param name="cards"></param>
        private void SetHandData(int[] cards)
        {
            // A null hand leaves cardCount unchanged but is still stored as holeCards.
            if (cards != null)
                _data.cardCount = cards.Length;
            _data.holeCards = cards;
        }

        internal void RemoveCard(int card)
        {
            // The index in the display list is also the slot index in the card views, so the same
            // index is removed from each. List.Remove drops the first equal entry, which is the
            // one FindIndex found. A card that is not in the list changes nothing.
            var index = _cardDisplayLst.FindIndex(
                (int b) =>
                {
                    return b == card;
                }
                );
            if (index != -1)
            {
                _cardDisplayLst.Remove(card);
                // holeCards and cardCount are rebuilt from the display list, so after a removal
                // the record follows the on-screen order.
                _data.holeCards = _cardDisplayLst.ToArray();
                _data.cardCount = _data.holeCards.Length;

                if (m_CardScpH != null)
                {
                    m_CardScpH.RemoveCardAt(index);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.RemoveCardAt(index);
                }
            }
        }

        internal void RemoveHandCard(int card)
        {
            RemoveCard(card);
        }

        /// <summary>
        /// Receives the hand order a card view reports after a drag. Clearing the display list
        /// first makes SyncDisplayCards take the new array as it is. Without the clear, the same
        /// cards in a new order would pass the containment check and the old order would stay. Both
        /// views then get OnOrderSynced.
        /// </summary>
        private void OnDragEndCardSync(int[] cards)
        {
            _cardDisplayLst.Clear();
            this.SetHandData(cards);
            this.RefreshHand();
            if (m_CardScpH != null)
            {
                m_CardScpH.OnOrderSynced();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.OnOrderSynced();
            }
        }

        /// <summary>
        /// Stores the hand and redraws it. For other seats only the record changes, because
        /// RefreshHand returns early for them.
        /// </summary>
        internal void UpdateHoleCards(int[] cards)
        {
            this.SetHandData(cards);
            this.RefreshHand();
        }

        internal void UpdateData(GAPLEProto.ChairStatus status)
        {
            // A null status is ignored and the previous record stays bound. SetData behaves the
            // same way.
            if (status == null)
                return;
            _data = status;
            Refresh();
        }

        internal void SetData(GAPLEProto.ChairStatus status)
        {
            if (status == null)
                return;
            _data = status;
            Refresh();
        }

        internal void UpdateTotalJetton(long jetton)
        {
            // Stores the total without telling any view. It shows on the next Refresh, and the
            // profile page reads it.
            _data.totalJetton = jetton;
        }

        internal void SetTotalJetton(long jetton)
        {
            _data.totalJetton = jetton;
        }

        internal UIGame42Card[] FindCardViews(int card)
        {
            // Returns a pair ordered horizontal, then vertical. An entry is null when its card
            // script is missing, or, for the local seat, when the card is not in the display list.
            UIGame42Card[] _card = new UIGame42Card[2];

            // Other seats have no display list. Index 0 is used, and both orientations return the
            // single view from GetBackCard().
            var index = _isMySeat ? _cardDisplayLst.FindIndex(
                (int b) =>
                {
                    return b == card;
                }
            ) : 0;

            if (m_CardScpH != null)
            {
                _card[0] = !_isMySeat ? m_CardScpH.GetBackCard() : (index == -1) ? null : m_CardScpH.GetCardView(index);
            }
            else
            {
                _card[0] = null;
            }

            if (m_CardScpV != null)
            {
                _card[1] = !_isMySeat ? m_CardScpV.GetBackCard() : (index == -1) ? null : m_CardScpV.GetCardView(index);
            }
            else
            {
                _card[1] = null;
            }

            return _card;
        }

        internal UIGame42Card[] GetCardViews(int card)
        {
            return FindCardViews(card);
        }

        internal int[] GetDisplayCards()
        {
            // ToArray returns a new array, so callers can change it without touching the display
            // list.
            return _cardDisplayLst.ToArray();
        }

        internal int[] GetDisplayCardArray()
        {
            return _cardDisplayLst.ToArray();
        }

        /// <summary>
        /// 是否为托管
        /// </summary>
        /// <param name="isRobot"></param>
        internal void SetAutoPlay(bool isRobot)
        {
            // SetAutoPlay and SetRobot do the same thing. The stored flag is what ResetView
            // repaints on each Refresh.
            _isRobot = isRobot;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowRobot(isRobot, _isMySeat);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowRobot(isRobot, _isMySeat);
            }
        }

        internal void ShowActionMark(bool show)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowPass(show);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowPass(show);
            }
        }

        internal void SetActionMark(bool show)
        {
            ShowActionMark(show);
        }

        /// <summary>
        /// 是否为庄家
        /// </summary>
        /// <param name="isDealer"></param>
        internal void SetDealer(bool isDealer)
        {
            // The flag is kept so that each Refresh redraws the dealer mark through ResetView.
            _isD = isDealer;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowDRoot(isDealer);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowDRoot(isDealer);
            }
        }

        internal void SetBanker(bool isDealer)
        {
            SetDealer(isDealer);
        }

        internal void SetCardsEnabled(bool enabled)
        {
            if (m_CardScpH != null)
            {
                m_CardScpH.SetCardsEnabled(enabled);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetCardsEnabled(enabled);
            }
        }

        internal void EnableCards(bool enabled)
        {
            SetCardsEnabled(enabled);
        }
        #endregion

        #region >>>>> show info
        internal void SetResult(GAPLEProto.CmpPlayer player)
        {
            if (player == null)
                return;
            // The identity fields are copied and the seat redrawn before the final chip values are
            // stored. The chip amount drawn by this Refresh therefore comes from the earlier
            // total, and the new totals wait in the record for the next Refresh and for the
            // profile page.
            _data.charId = player.CharId;
            _data.playerid = player.playerid;
            _data.playerNickName = player.nickName;
            this.Refresh();
            // Clears the hand hint, which only affects the local seat.
            this.SetCardHint(false, -1, -1);
            _data.totalJetton = player.finalJetton;
            _data.allPacketJetton = player.allPacketJetton;
        }

        internal void ApplyResult(GAPLEProto.CmpPlayer player)
        {
            SetResult(player);
        }

        internal void SetWillLobby(bool willLobby)
        {
            // Stored in the record because ResetView redraws the will-lobby mark from it on every
            // Refresh. MarkWillStandUp and SetWillStandUp do the same for standing up.
            _data.willLobby = willLobby;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowWillLobby(willLobby);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowWillLobby(willLobby);
            }
        }

        internal void MarkWillLobby(bool willLobby)
        {
            SetWillLobby(willLobby);
        }

        internal void MarkWillStandUp(bool willStandUp)
        {
            _data.willStandUp = willStandUp;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowWillStandup(willStandUp);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowWillStandup(willStandUp);
            }
        }

        internal void ShowOpenCards(int[] cards)
        {
            // For the local seat the hint is cleared and the given cards are not used; only other
            // seats show the opened cards. ShowPlayerCards behaves the same way.
            if (IsMySeat)
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.SetHint(false, -1, -1);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.SetHint(false, -1, -1);
                }
            }
            else
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.ShowOpenCards(cards);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.ShowOpenCards(cards);
                }
            }
        }

        internal void ShowPlayerCards(int[] cards)
        {
            if (IsMySeat)
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.SetHint(false, -1, -1);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.SetHint(false, -1, -1);
                }
            }
            else
            {
                if (m_CardScpH != null)
                {
                    m_CardScpH.ShowOpenCards(cards);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.ShowOpenCards(cards);
                }
            }
        }

        internal void SetWillStandUp(bool willStandUp)
        {
            _data.willStandUp = willStandUp;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowWillStandup(willStandUp);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowWillStandup(willStandUp);
            }
        }

        internal void Refresh()
        {
            RefreshSeat();
        }

        internal void RefreshSeat()
        {
            // Rebuilds the whole seat from the record and the flags. ResetView runs first and
            // clears the faces and marks. RefreshHand runs after it so that the local seat's faces
            // come back on top of the cleared view.
            ResetView();

            if (m_UIScpH != null)
            {
                m_UIScpH.ShowSitdown(_data.bIsSet);
                m_UIScpH.ApplyMySeatLayout(_isMySeat);

                // 玩家信息
                if (_data.bIsSet)
                {
                    m_UIScpH.SetNickname(_data.playerNickName);
                    m_UIScpH.SetChips(_data.totalJetton);
                    //头像
                    m_UIScpH.ShowWait(!_data.isPlaying && _isMySeat);
                    m_UIScpH.SetHead(CommonUI.GetHeadSprite(_headIcon), _data.isPlaying ? Color.white : Color.gray);

                }
                m_UIScpH.SetCountdown(0, 0);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowSitdown(_data.bIsSet);
                m_UIScpV.ApplyMySeatLayout(_isMySeat);

                // 玩家信息
                if (_data.bIsSet)
                {
                    m_UIScpV.SetNickname(_data.playerNickName);
                    m_UIScpV.SetChips(_data.totalJetton);
                    //头像
                    m_UIScpV.ShowWait(!_data.isPlaying && _isMySeat);
                    m_UIScpV.SetHead(CommonUI.GetHeadSprite(_headIcon), _data.isPlaying ? Color.white : Color.gray);

                }
                m_UIScpV.SetCountdown(0, 0);
            }

            RefreshHand();

            // Every seat gets its seat mode and card count here, while RefreshHand above only runs
            // for the local seat.
            if (m_CardScpH != null)
            {
                m_CardScpH.SetSeatMode(_isMySeat, _data.isPlaying);
                m_CardScpH.SetCardCount(_data.cardCount);
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.SetSeatMode(_isMySeat, _data.isPlaying);
                m_CardScpV.SetCardCount(_data.cardCount);
            }

            // The lack markers receive notHaveDice as stored, which can be an empty array after
            // ClearSeat or null after ClearRound.
            if (m_LackScpH != null)
            {
                m_LackScpH.SetLack(_data.notHaveDice);
            }
            if (m_LackScpV != null)
            {
                m_LackScpV.SetLack(_data.notHaveDice);
            }
        }

        internal void StopAnimations()
        {
            // Kill(false) drops the countdown without its completion callback, so the countdown
            // reset, turn hiding and sound stop inside that callback do not run from here.
            if (_countdownTw != null)
            {
                _countdownTw.Kill(false);
                _countdownTw = null;
            }

            _flycardTwLst.ForEach(
                (Tweener a) =>
                {
                    a.Kill(false);
                }
                );
            _flycardTwLst.Clear();
            // The chip sequence is killed without completion, so OnFlyChipsComplete does not run
            // and the field is nulled here instead.
            if (_flychipsSeq != null)
            {
                _flychipsSeq.Kill(false);
                _flychipsSeq = null;
            }

            // After a cancelled deal, the shown count is set from _data.cardCount, so other seats,
            // whose display list is empty, keep the count they hold.
            if (m_CardScpH != null)
            {
                m_CardScpH.ShowAllCards();
                m_CardScpH.SettleAll();
                m_CardScpH.CancelDrag();
                // Passes the fixed value 7 to EndEffectBefore. PlayCardsEffect passes the wave position to EndEffectBefore
                // on each step.
                m_CardScpH.EndEffectBefore(7);
                m_CardScpH.SetCardCount(_data.cardCount);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.ShowAllCards();
                m_CardScpV.SettleAll();
                m_CardScpV.CancelDrag();
                m_CardScpV.EndEffectBefore(7);
                m_CardScpV.SetCardCount(_data.cardCount);
            }
            // Both UI scripts are reset last, after the card views have settled.
            if (m_UIScpH != null)
            {
                m_UIScpH.ResetAll();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ResetAll();
            }
        }

        internal void KillAnimations()
        {
            StopAnimations();
        }

        internal void ShowHeadIcon(int icon)
        {
            // Passes the icon to SetSeatNum only and leaves _headIcon unchanged. SetHeadIcon does
            // the same.
            if (m_UIScpH != null)
            {
                m_UIScpH.SetSeatNum(icon);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.SetSeatNum(icon);
            }
        }

        internal void ShowUI()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(true);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(true);
            }
        }

        internal void ShowSeatUI()
        {
            ShowUI();
        }

        internal void HideUI()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.gameObject.SetActive(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.gameObject.SetActive(false);
            }
        }

        internal void HideSeatUI()
        {
            HideUI();
        }

        internal void ShowJetton(long jetton)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowChipsWin(jetton);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowChipsWin(jetton);
            }
        }

        internal void ShowJettonValue(long jetton)
        {
            ShowJetton(jetton);
        }

        internal void ShowBadge()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowWinTip(true);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowWinTip(true);
            }
        }

        internal void ShowSeatBadge()
        {
            ShowBadge();
        }

        internal void ClearReady()
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.StopHeadExplosion();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.StopHeadExplosion();
            }
        }

        internal void ClearReadyMark()
        {
            ClearReady();
        }

        internal Transform[] GetChipTargets()
        {
            // Returns the horizontal and vertical UI transforms in that order, which is the layout
            // FlyChips expects for its target array.
            Transform[] _targets = new Transform[2];
            if (m_UIScpH != null)
            {
                _targets[0] = m_UIScpH.GetTransform();
            }
            else
            {
                _targets[0] = null;
            }
            if (m_UIScpV != null)
            {
                _targets[1] = m_UIScpV.GetTransform();
            }
            else
            {
                _targets[1] = null;
            }
            return _targets;
        }

        internal Transform[] GetJettonTargets()
        {
            return GetChipTargets();
        }
        #endregion

        #region >>>>> logic

        /// <summary>
        /// 玩家界面信息初始化
        /// </summary>
        internal void InitData()
        {
            // A fresh record replaces any previous one. The own-seat and dealer flags are cleared
            // and the head icon is set to 0.
            _data = new GAPLEProto.ChairStatus();
            _headIcon = 0;
            _isMySeat = false;
            _isD = false;

            if (m_UIScpH != null)
            {
                m_UIScpH.ShowSitdown(false);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowSitdown(false);
            }
        }

        internal void InitSeat()
        {
            InitData();
        }

        internal void SetSeat(GAPLEProto.ChairStatus status, ClientProto.RoomMember member, bool isMySeat)
        {
            // A null status is ignored. The record comes from status; from member only the head
            // icon is taken. int.TryParse writes 0 to _headIcon when the icon string is not a
            // number, and with a null member the previous icon stays.
            if (status == null)
                return;
            _data = status;
            _isMySeat = isMySeat;
            _isRobot = false;
            if (member != null)
            {
                int.TryParse(member.icon, out _headIcon);
            }
            Refresh();
        }

        internal void BindSeat(GAPLEProto.ChairStatus status, ClientProto.RoomMember member, bool isMySeat)
        {
            SetSeat(status, member, isMySeat);
        }

        internal void SetMember(ClientProto.RoomMember member, bool isPlaying)
        {
            // Copies the room member into the existing record, so a record must already be bound.
            // bIsSet takes the member's ready flag, both chip totals take the member's jetton, and
            // the seat is always marked as not the local one.
            if (member == null)
                return;
            _data.charId = member.chair;
            _data.bIsSet = member.bReady;
            _data.playerid = member.id;
            _data.playerNickName = member.name;
            _data.totalJetton = member.jetton;
            _data.allPacketJetton = member.jetton;
            _data.cardCount = 0;
            _data.isPlaying = isPlaying;
            _isMySeat = false;
            _isD = false;
            _isRobot = false;
            int.TryParse(member.icon, out _headIcon);
            Refresh();
        }

        internal void BindMember(ClientProto.RoomMember member, bool isPlaying)
        {
            SetMember(member, isPlaying);
        }

        internal void ResetView()
        {
            // Completes any running countdown, which clears its display, turn marker and sound,
            // then starts a new countdown from the converted zero values.
            StartCountdown(0, 0);

            // The dealer, robot, lobby and stand-up marks are redrawn from stored state, while the
            // pass and win marks and the flying chips are cleared.
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowDRoot(_isD);
                m_UIScpH.SetHeadColor(Color.white);
                m_UIScpH.ShowRobot(_isRobot, _isMySeat);
                m_UIScpH.ShowPass(false);
                m_UIScpH.ShowWinTip(false);
                m_UIScpH.ShowWillLobby(_data.willLobby);
                m_UIScpH.ShowWillStandup(_data.willStandUp);
                m_UIScpH.HideFlyChips();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowDRoot(_isD);
                m_UIScpV.SetHeadColor(Color.white);
                m_UIScpV.ShowRobot(_isRobot, _isMySeat);
                m_UIScpV.ShowPass(false);
                m_UIScpV.ShowWinTip(false);
                m_UIScpV.ShowWillLobby(_data.willLobby);
                m_UIScpV.ShowWillStandup(_data.willStandUp);
                m_UIScpV.HideFlyChips();
            }
            // Faces go to backs, the cards are enabled, and the open cards and turn marker are
            // hidden. RefreshSeat relies on this blank state before it draws the hand.
            ShowCardBack();
            SetCardsEnabled(true);
            if (m_CardScpH != null)
            {
                m_CardScpH.HideOpenCards();
                m_CardScpH.HideTurn();
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.HideOpenCards();
                m_CardScpV.HideTurn();
            }
        }

        internal void ResetDisplay()
        {
            ResetView();
        }

        /// <summary>
        /// 等待对局玩家倒计时
        /// </summary>
        /// <param name="time"></param>
        /// <param name="count"></param>
        internal void StartWaitCountdown(int time, int count)
        {
            StartCountdown(time, count);
        }

        
        internal void SetHoleCards(int[] cards)
        {
            this.SetHandData(cards);
            RefreshHand();
        }

        internal void RefreshHand()
        {
            // Only the local seat shows faces; other seats return at once and keep their backs.
            // holeCards must be non-null from here on, because SyncDisplayCards reads its Length.
            if (!_isMySeat)
                return;

            SyncDisplayCards(_data.holeCards);

            if (m_CardScpH != null)
            {
                m_CardScpH.SetSeatMode(_isMySeat, _data.isPlaying);
                // Faces come from the display list, not from holeCards, so the player's own
                // ordering survives server updates that hold the same cards.
                m_CardScpH.SetFaces(_cardDisplayLst.ToArray());
                m_CardScpH.SetHandCount(_data.cardCount);
                m_CardScpH.LayoutSlots();
            }

            if (m_CardScpV != null)
            {
                m_CardScpV.SetSeatMode(_isMySeat, _data.isPlaying);
                m_CardScpV.SetFaces(_cardDisplayLst.ToArray());
                m_CardScpV.SetHandCount(_data.cardCount);
                m_CardScpV.LayoutSlots();
            }
        }

        internal void RefreshHoleCards()
        {
            RefreshHand();
        }

        private void SyncDisplayCards(int[] cards)
        {
            // Keeps the current order when the new hand has the same length and every card is
            // already shown; otherwise the list is replaced by the new array. For example, a list
            // of 3, 7, 12 with a new hand of 12, 3, 7 stays 3, 7, 12. A new hand of 3, 7, 9 fails
            // on 9, so the list becomes 3, 7, 9.
            if (cards.Length != _cardDisplayLst.Count)
            {
                _cardDisplayLst.Clear();
                _cardDisplayLst.AddRange(cards);
            }
            else
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    if (!_cardDisplayLst.Contains(cards[i]))
                    {
                        _cardDisplayLst.Clear();
                        _cardDisplayLst.AddRange(cards);
                        break;
                    }
                }
            }
        }

        internal void DealCard(int index, Transform[] targetPos)
        {
            // Performs the same steps as DealHoleCard.
            _flycardTwLst.ForEach(
                (Tweener c) =>
                {
                    c.Kill(false);
                }
                );
            if (m_CardScpH != null)
            {
                FlyCard(m_CardScpH, index, targetPos[0]);
            }
            if (m_CardScpV != null)
            {
                FlyCard(m_CardScpV, index, targetPos[1]);
            }
        }

        /// <summary>
        /// 飞筹码动画
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        internal float FlyChips(Transform[] target)
        {
            // Kill() here also skips completion, so the old sequence's hide callback does not run;
            // the new run starts over with StartFlyChips.
            if (_flychipsSeq != null)
            {
                _flychipsSeq.Kill();
            }
            _flychipsSeq = DOTween.Sequence();

            // Each chip starts 0.08 seconds after the previous one and travels for 2 seconds. With
            // 5 chips, the last one starts at 0.32 seconds and the sequence ends at 2.32 seconds.
            float _duration = 2.0f;
            float _delay = 0.08F;

            Ease _ease = Ease.InOutQuint;

            if (m_UIScpH != null)
            {
                m_UIScpH.StartFlyChips();
                // 飞筹码
                Image[] _imgs = m_UIScpH.GetFlyChips();
                for (int i = 0; i < _imgs.Length; i++)
                {
                    // Each chip is put back on its anchor before moving. DOMove takes the target's
                    // world position as it is when the tween is built.
                    _imgs[i].rectTransform.anchoredPosition = Vector3.zero;
                    // target[0] is used for the horizontal view here and target[1] for the
                    // vertical one below.
                    _flychipsSeq.Insert(i * _delay, _imgs[i].rectTransform.DOMove(target[0].position, _duration).SetEase(_ease));
                }
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.StartFlyChips();
                Image[] _imgs = m_UIScpV.GetFlyChips();
                for (int i = 0; i < _imgs.Length; i++)
                {
                    _imgs[i].rectTransform.anchoredPosition = Vector3.zero;
                    _flychipsSeq.Insert(i * _delay, _imgs[i].rectTransform.DOMove(target[1].position, _duration).SetEase(_ease));
                }
            }

            // The returned value is a fixed 1.6 seconds and does not grow with the chip count or
            // the stagger. Callers that need the real end can wait with WaitFlyChips.
            _flychipsSeq.OnComplete(OnFlyChipsComplete);

            //留0.4时间给筹码回动
            return _duration - 0.4F;
        }

        internal float FlyChipsTo(Transform[] target)
        {
            return FlyChips(target);
        }

        private void OnFlyChipsComplete()
        {
            // Hides the flying chips on both views and clears the field, so a later WaitFlyChips
            // returns after one frame.
            if (m_UIScpH != null)
            {
                m_UIScpH.HideFlyChips();
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.HideFlyChips();
            }
            _flychipsSeq = null;
        }

        internal IEnumerator WaitFlyChips()
        {
            // Yields until the chip sequence completes, or for a single frame when none is
            // running.
            if (_flychipsSeq != null)
            {
                yield return _flychipsSeq.WaitForCompletion();
            }
            else
            {
                yield return null;
            }
        }

        internal IEnumerator WaitChipsDone()
        {
            return WaitFlyChips();
        }

        internal IEnumerator PlayCardsEffect(int[] cards)
        {
            // The wave starts one frame after the call and then advances one step every 0.02
            // seconds. Only the length of cards is used, and the loop runs cards.Length plus the
            // frame count steps.
            yield return null;

            var frames = UIGame42ResHelper.GetInstance().GetEffectFrames();
            // num counts steps and negative trails it by frames.Length - 1, so at each step the
            // cards from negative to num are inside the wave and card i shows frame num - i. The
            // front card gets frame 0 and the oldest card gets the last frame. With 3 frames: step
            // 0 gives card 0 frame 0; step 1 gives card 0 frame 1 and card 1 frame 0; step 2 gives
            // cards 0, 1 and 2 frames 2, 1 and 0.
            for (int num = 0, negative = -frames.Length + 1; negative <= cards.Length; num++, negative++)
            {
                for (int i = negative; i <= num; i++)
                {
                    // Negative indexes fall before the first card and are skipped.
                    if (i >= 0)
                    {
                        var frame = frames[num - i];
                        if (m_CardScpH != null)
                        {
                            m_CardScpH.SetEffectFrame(i, frame);
                        }
                        if (m_CardScpV != null)
                        {
                            m_CardScpV.SetEffectFrame(i, frame);
                        }
                    }
                }
                if (m_CardScpH != null)
                {
                    // After each step's frames, the cards before negative are ended and the wave
                    // front is raised at negative. Both calls receive negative values during the
                    // first steps.
                    m_CardScpH.EndEffectBefore(negative);
                    m_CardScpH.RaiseWaveFront(negative);
                }
                if (m_CardScpV != null)
                {
                    m_CardScpV.EndEffectBefore(negative);
                    m_CardScpV.RaiseWaveFront(negative);
                }
                yield return new WaitForSeconds(0.02F);
            }
        }

        internal IEnumerator PlayHandEffect(int[] cards)
        {
            return PlayCardsEffect(cards);
        }

        internal void ClearCardFaces()
        {
            // Passes an empty face list to both card views, the same as ShowCardBack.
            int[] _tmp = new int[] { };
            if (m_CardScpH != null)
            {
                m_CardScpH.SetFaces(_tmp);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetFaces(_tmp);
            }
        }

        /// <summary>
        /// 缺牌
        /// </summary>
        /// <param name="lack"></param>
        internal void SetLack(int[] lack)
        {
            // The views are updated first and then the record, so the next Refresh draws the same
            // markers. SetLackDice does the same.
            if (m_LackScpH != null)
            {
                m_LackScpH.SetLack(lack);
            }
            if (m_LackScpV != null)
            {
                m_LackScpV.SetLack(lack);
            }
            _data.notHaveDice = lack;
        }

        internal void SetLackDice(int[] lack)
        {
            if (m_LackScpH != null)
            {
                m_LackScpH.SetLack(lack);
            }
            if (m_LackScpV != null)
            {
                m_LackScpV.SetLack(lack);
            }

            _data.notHaveDice = lack;
        }

        internal void SetCardHintState(bool show, int head, int tail)
        {
            // Hints apply to the local seat only; other seats ignore the call. SetCardHintState
            // behaves the same way.
            if (!_isMySeat)
                return;

            if (m_CardScpH != null)
            {
                m_CardScpH.SetHint(show, head, tail);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetHint(show, head, tail);
            }
        }

        internal void SetCardHint(bool show, int head, int tail)
        {
            if (!_isMySeat)
                return;

            if (m_CardScpH != null)
            {
                m_CardScpH.SetHint(show, head, tail);
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.SetHint(show, head, tail);
            }
        }

        internal void ShowReadyFor(UIWhirlScp.Direction at)
        {
            // Only the view of the given orientation plays the head effect, while ClearReady stops
            // it on both.
            if (m_UIScpH != null && at == UIWhirlScp.Direction.Horizontal)
                m_UIScpH.PlayHeadExplosion();

            if (m_UIScpV != null && at == UIWhirlScp.Direction.Vertical)
                m_UIScpV.PlayHeadExplosion();
        }

        internal void ShowReady(UIWhirlScp.Direction at)
        {
            if (m_UIScpH != null && at == UIWhirlScp.Direction.Horizontal)
                m_UIScpH.PlayHeadExplosion();

            if (m_UIScpV != null && at == UIWhirlScp.Direction.Vertical)
                m_UIScpV.PlayHeadExplosion();
        }
        #endregion

        #region >>>>> talk
        internal void Talk(bool show, string text)
        {
            if (m_TalkScpH != null)
            {
                // The bubble sprite is fetched from the resource helper again for each view.
                m_TalkScpH.Show(show, text, UIGame42ResHelper.GetInstance().GetTalkBubbleSprite());
            }
            if (m_TalkScpV != null)
            {
                m_TalkScpV.Show(show, text, UIGame42ResHelper.GetInstance().GetTalkBubbleSprite());
            }
        }

        internal void ShowTalk(bool show, string text)
        {
            Talk(show, text);
        }
        #endregion


        void Start()
        {
            // Hooks both UI scripts' head and empty-seat buttons and both card scripts' drag sync
            // to this seat, and initializes each card script with its orientation. These handlers
            // read or write _data, so a record must be bound by the time a button is pressed or a
            // drag ends.
            if (m_UIScpH != null)
            {
                m_UIScpH.onHeadBtnClick += OnHeadClick;
                m_UIScpH.onNoSeatBtnClick += OnNoSeatClick;
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.onHeadBtnClick += OnHeadClick;
                m_UIScpV.onNoSeatBtnClick += OnNoSeatClick;
            }
            if (m_CardScpH != null)
            {
                m_CardScpH.Init(UIWhirlScp.Direction.Horizontal);
                m_CardScpH.onDragEndCardSync += OnDragEndCardSync;
            }
            if (m_CardScpV != null)
            {
                m_CardScpV.Init(UIWhirlScp.Direction.Vertical);
                m_CardScpV.onDragEndCardSync += OnDragEndCardSync;
            }
        }

        #region >>>>> btn event
        /// <summary>
        /// 玩家Head事件
        /// </summary>
        private void OnHeadClick()
        {
            // Opens the profile page with the stored icon, name, both chip totals and the own-seat
            // flag.
            UIGame42ProfilePage.Open(_headIcon, _data.playerNickName, _data.totalJetton, _data.allPacketJetton, _isMySeat);
        }

        internal void SetHeadIcon(int icon)
        {
            if (m_UIScpH != null)
            {
                m_UIScpH.SetSeatNum(icon);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.SetSeatNum(icon);
            }
        }

        /// <summary>
        /// 设置是否托管状态
        /// </summary>
        internal void SetRobot(bool isRobot)
        {
            _isRobot = isRobot;
            if (m_UIScpH != null)
            {
                m_UIScpH.ShowRobot(isRobot, _isMySeat);
            }
            if (m_UIScpV != null)
            {
                m_UIScpV.ShowRobot(isRobot, _isMySeat);
            }
        }

        private void OnNoSeatClick()
        {
            // Asks the root to seat the player at this chair. ChairId is -1 while no record is
            // bound.
            UIGame42Root.GetInstance().RequestSitDown(1, ChairId);
        }
        #endregion
    }
}
