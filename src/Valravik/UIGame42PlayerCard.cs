using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// One seat's cards in one screen layout. The own seat shows its hand: one slot per card in
    /// display order, each slot holding one card view (a view flies into its slot from wherever it
    /// is put). Another seat shows a stack of backs with the count, and at the end of the round the
    /// cards it shows open. The turn frame marks the seat whose countdown runs.
    /// </summary>
    internal class UIGame42PlayerCard : MonoBehaviour
    {
        /// <summary>How far a card is lifted off its slot (while dragged, and under the effect's wave).</summary>
        private const float RAISE = 20f;

        [Header("Own Hand")]
        [SerializeField]
        private Transform m_HandRoot;             // the hand's slots, in display order
        [SerializeField]
        private GameObject m_SlotTemplate;        // an inactive slot holding one card view
        [SerializeField]
        private float m_Spacing = 60f;            // from one slot to the next
        [Header("Other Seat")]
        [SerializeField]
        private GameObject m_BackRoot;            // the stack of backs and the count
        [SerializeField]
        private UIGame42Card m_BackCard;
        [SerializeField]
        private Text m_CountTxt;
        [SerializeField]
        private GameObject m_OpenRoot;            // the cards shown open at the end of the round
        [SerializeField]
        private UIGame42Card[] m_OpenCards;
        [Header("Turn")]
        [SerializeField]
        private GameObject m_TurnRoot;

        /// <summary>The hand's card values in the order the player dragged them into.</summary>
        internal Action<int[]> onDragEndCardSync;

        private List<UIGame42Card> _cards = new List<UIGame42Card>();
        private int[] _faces = new int[0];
        private UIWhirlScp.Direction _at = UIWhirlScp.Direction.Horizontal;
        private bool _isMySeat;
        private bool _enabled = true;
        private bool _hintShow;
        private int _hintHead = -1;
        private int _hintTail = -1;
        private int _openCount;
        private int _dragIndex = -1;

        /// <summary>The layout decides the hand's direction: a row across, or a column down.</summary>
        internal void Init(UIWhirlScp.Direction at)
        {
            _at = at;
            LayoutSlots();
        }

        /// <summary>Adds one card ready to be dealt: a hidden view at the end of the hand.</summary>
        internal void AddReadyCard()
        {
            AddView(false);
        }

        /// <summary>The deal is cut short: every view of the hand shows.</summary>
        internal void ShowAllCards()
        {
            foreach (var card in _cards)
            {
                card.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The own seat shows its hand. Another seat holds no hand views: it shows the stack of
        /// backs while it plays.
        /// </summary>
        internal void SetSeatMode(bool isMySeat, bool isPlaying)
        {
            _isMySeat = isMySeat;
            m_HandRoot.gameObject.SetActive(isMySeat);
            m_BackRoot.SetActive(!isMySeat && isPlaying);
            if (!isMySeat)
            {
                SetHandCount(0);
            }
        }

        /// <summary>The hand's faces in display order; views past the end show backs (all of them for an empty array).</summary>
        internal void SetFaces(int[] cards)
        {
            _faces = cards;
            for (int i = 0; i < _cards.Count; i++)
            {
                _cards[i].SetValue(i < cards.Length ? cards[i] : -1);
            }
        }

        /// <summary>count cards have been dealt: the first count views show, the ready ones after them stay hidden.</summary>
        internal void ShowDealtCards(int count)
        {
            for (int i = 0; i < _cards.Count; i++)
            {
                _cards[i].gameObject.SetActive(i < count);
            }
        }

        /// <summary>The wave's front: the card at front is lifted, the others sit in their slots.</summary>
        internal void RaiseWaveFront(int front)
        {
            var views = Views();
            for (int i = 0; i < views.Count; i++)
            {
                views[i].transform.localPosition = i == front ? Raise() : Vector3.zero;
            }
        }

        /// <summary>The hand holds count views: new ones show with their faces, extra ones at the end go.</summary>
        internal void SetHandCount(int count)
        {
            while (_cards.Count < count)
            {
                AddView(true);
            }
            while (_cards.Count > count)
            {
                RemoveView(_cards.Count - 1);
            }
        }

        /// <summary>Enabled cards can be dragged; disabled ones are drawn grey.</summary>
        internal void SetCardsEnabled(bool enabled)
        {
            _enabled = enabled;
            foreach (var card in _cards)
            {
                card.SetEnabled(enabled);
            }
        }

        /// <summary>The card count; another seat's stack shows its top back while it has cards.</summary>
        internal void SetCardCount(int count)
        {
            m_CountTxt.text = count.ToString();
            m_BackCard.gameObject.SetActive(count > 0);
        }

        /// <summary>Removes the view at index; the ones after it move up a slot.</summary>
        internal void RemoveCardAt(int index)
        {
            if (index < 0 || index >= _cards.Count)
                return;
            RemoveView(index);
            if (index < _faces.Length)
            {
                _faces = _faces.Where((card, i) => i != index).ToArray();
            }
            LayoutSlots();
        }

        /// <summary>Lays the slots out in display order.</summary>
        internal void LayoutSlots()
        {
            for (int i = 0; i < _cards.Count; i++)
            {
                Transform slot = _cards[i].transform.parent;
                slot.name = "Slot" + i;
                slot.localPosition = _at == UIWhirlScp.Direction.Horizontal ? new Vector3(i * m_Spacing, 0f, 0f) : new Vector3(0f, -i * m_Spacing, 0f);
            }
        }

        /// <summary>The own hand's view at index, or null.</summary>
        internal UIGame42Card GetCardView(int index)
        {
            if (index < 0 || index >= _cards.Count)
                return null;
            return _cards[index];
        }

        /// <summary>Another seat's one back card, on top of its stack.</summary>
        internal UIGame42Card GetBackCard()
        {
            return m_BackCard;
        }

        /// <summary>Every view back in its slot (a flight cut short leaves one on its way).</summary>
        internal void SettleAll()
        {
            foreach (var card in _cards)
            {
                Settle(card.transform);
            }
            Settle(m_BackCard.transform);
        }

        /// <summary>The hand took a new order: the hint marks follow the cards, and the dragged card is back in its slot.</summary>
        internal void OnOrderSynced()
        {
            ShowHints();
            foreach (var card in _cards)
            {
                Settle(card.transform);
            }
        }

        /// <summary>
        /// Hints the cards that fit the chain's ends: a card fits when one of its pips is the head
        /// or the tail; on an empty chain (both ends below 0) every card fits.
        /// </summary>
        internal void SetHint(bool show, int head, int tail)
        {
            _hintShow = show;
            _hintHead = head;
            _hintTail = tail;
            ShowHints();
        }

        /// <summary>Another seat's cards, shown open in the place of its stack.</summary>
        internal void ShowOpenCards(int[] cards)
        {
            _openCount = Mathf.Min(cards.Length, m_OpenCards.Length);
            m_BackRoot.SetActive(false);
            m_OpenRoot.SetActive(true);
            for (int i = 0; i < m_OpenCards.Length; i++)
            {
                m_OpenCards[i].gameObject.SetActive(i < _openCount);
                if (i < _openCount)
                {
                    m_OpenCards[i].SetValue(cards[i]);
                }
            }
        }

        /// <summary>Hides the open cards.</summary>
        internal void HideOpenCards()
        {
            _openCount = 0;
            m_OpenRoot.SetActive(false);
        }

        /// <summary>The wave has passed the cards before passed: their effect ends.</summary>
        internal void EndEffectBefore(int passed)
        {
            var views = Views();
            for (int i = 0; i < views.Count && i < passed; i++)
            {
                views[i].SetEffect(-1);
            }
        }

        /// <summary>The card at index shows the effect's frame.</summary>
        internal void SetEffectFrame(int index, int frame)
        {
            var views = Views();
            if (index >= 0 && index < views.Count)
            {
                views[index].SetEffect(frame);
            }
        }

        /// <summary>The seat's countdown is over: the turn frame goes.</summary>
        internal void HideTurn()
        {
            m_TurnRoot.SetActive(false);
        }

        /// <summary>The seat's countdown starts: the turn frame shows.</summary>
        internal void ShowTurn()
        {
            m_TurnRoot.SetActive(true);
        }

        /// <summary>Time is up: a card being dragged goes back to its slot, the order unchanged.</summary>
        internal void CancelDrag()
        {
            if (_dragIndex < 0)
                return;
            if (_dragIndex < _cards.Count)
            {
                Settle(_cards[_dragIndex].transform);
            }
            _dragIndex = -1;
        }

        /// <summary>
        /// The player picks up the card at index (the card's drag start): it is lifted off its
        /// slot. Only the own seat's enabled hand can be dragged.
        /// </summary>
        internal void BeginDrag(int index)
        {
            if (!_isMySeat || !_enabled || index < 0 || index >= _cards.Count)
                return;
            _dragIndex = index;
            _cards[index].transform.localPosition = Raise();
        }

        /// <summary>
        /// The dragged card is dropped on the slot at index (the card's drag end): the hand's new
        /// order goes to onDragEndCardSync. The card stays lifted until the seat has taken the
        /// order (OnOrderSynced).
        /// </summary>
        internal void EndDrag(int index)
        {
            if (_dragIndex < 0)
                return;
            List<int> order = _cards.Select(c => c.Value).ToList();
            int card = order[_dragIndex];
            order.RemoveAt(_dragIndex);
            order.Insert(Math.Clamp(index, 0, order.Count), card);
            _dragIndex = -1;
            if (onDragEndCardSync != null)
            {
                onDragEndCardSync.Invoke(order.ToArray());
            }
        }

        private void AddView(bool show)
        {
            GameObject slot = Instantiate(m_SlotTemplate, m_HandRoot);
            slot.SetActive(true);
            UIGame42Card card = slot.GetComponentInChildren<UIGame42Card>(true);
            int index = _cards.Count;
            _cards.Add(card);
            card.SetValue(index < _faces.Length ? _faces[index] : -1);
            card.SetEnabled(_enabled);
            card.gameObject.SetActive(show);
            LayoutSlots();
        }

        private void RemoveView(int index)
        {
            GameObject slot = _cards[index].transform.parent.gameObject;
            _cards.RemoveAt(index);
            slot.SetActive(false);
            Destroy(slot);
        }

        private void ShowHints()
        {
            bool anyFits = _hintHead < 0 && _hintTail < 0;
            foreach (var card in _cards)
            {
                card.SetHint(_hintShow && (anyFits || card.Fits(_hintHead, _hintTail)));
            }
        }

        /// <summary>The cards the effect runs over: the own hand, or another seat's open cards.</summary>
        private IList<UIGame42Card> Views()
        {
            if (_isMySeat)
                return _cards;
            return m_OpenCards.Take(_openCount).ToList();
        }

        private Vector3 Raise()
        {
            return _at == UIWhirlScp.Direction.Horizontal ? new Vector3(0f, RAISE, 0f) : new Vector3(RAISE, 0f, 0f);
        }

        private static void Settle(Transform card)
        {
            card.localPosition = Vector3.zero;
            card.localRotation = Quaternion.identity;
            card.localScale = Vector3.one;
        }
    }
}
