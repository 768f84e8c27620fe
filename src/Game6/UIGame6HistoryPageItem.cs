/*
 * Shows one row of a Game6 history page: SetHistoryItem copies the item's card values into a list,
 * SetCard shows one image per card, and SetInfo fills the labels. Card values are used directly as
 * indexes into the sprite array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6HistoryPageItem : MonoBehaviour
    {
        /// <summary>
        /// Indexed by card value, so a value outside 0..Length-1 throws in SetCard.
        /// </summary>
        [SerializeField] private Sprite[] mCardSprite;
        [SerializeField] private Image[] mCardImage;
        [SerializeField] private Text mPlayerText;
        [SerializeField] private Text mTypeText;
        [SerializeField] private Text mBetText;
        [SerializeField] private Text mScoreText;
        [SerializeField] private Text mDateText;

        private List<int> mCardList;

        private void SetCard(List<int> _CardList)
        {
            // Loops over the image slots, not the cards. Cards beyond the number of images are
            // ignored, and slots beyond the card count are hidden. For example, 3 cards and 5
            // images show slots 0-2 and hide slots 3-4.
            for (var i = 0; i < mCardImage.Length; i++)
            {
                if (i < _CardList.Count)
                {
                    mCardImage[i].gameObject.SetActive(true);
                    mCardImage[i].sprite = mCardSprite[_CardList[i]];
                }
                else
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

        private void OnDestroy()
        {
            mCardSprite = null;
            mCardImage = null;
            mCardList = null;
        }

        /// <summary>
        /// Writes fixed values that are not taken from the history item, each after a localized
        /// prefix.
        /// </summary>
        private void SetInfo()
        {
            mPlayerText.text = "我dsankdjlsndjksahcxznnfosia";
            mTypeText.text = LocManager.GetInstance().GetString(Loc.KEY_GAME6_HISTORYPAGE_TIPE) + LocManager.GetInstance().GetString(Loc.KEY_GAME6_HISTORY_4Kf);
            mBetText.text = LocManager.GetInstance().GetString(Loc.KEY_GAME6_HISTORYPAGE_BET) + StringUtility.GetNumberString(20181123);
            mScoreText.text = LocManager.GetInstance().GetString(Loc.KEY_GAME6_HISTORYPAGE_SCORE) + StringUtility.GetNumberString(2200);
            mDateText.text = LocManager.GetInstance().GetString(Loc.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28";
            // Resizes the player label's rect to its preferred text width and keeps its height, so
            // this must run after the text is set.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
        }

        public void SetHistoryItem(UIGame6HistoryPage.HistoryItem _HistoryItem)
        {
            // This replaces any previous list on every call. When Card is null, the list stays
            // empty and the card images and texts are left unchanged.
            mCardList = new List<int>();
            if (_HistoryItem.Card != null)
            {
                for (int i = 0; i < _HistoryItem.Card.Length; i++)
                {
                    mCardList.Add(_HistoryItem.Card[i]);
                }
                SetCard(mCardList);
                SetInfo();
            }
        }
    }
}
