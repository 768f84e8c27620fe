/*
 * Fills the history page with one row per record, writing each record into both a horizontal and a
 * vertical list. SetData or ApplyData casts the payload to HistoryData and clears both lists
 * unless the record is flagged to append. It then builds a row from the matching prefab in each
 * list. Each row keeps its room id in its object name, and on click it reads its period and type
 * back from named child texts to request details through UIGame7Root.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataHistory : UIGame7DataBase
    {
        /// <summary>
        /// The cast throws for any payload that is not HistoryData. With isAdd false this record
        /// replaces the lists' rows, and with true it is appended.
        /// </summary>
        public void ApplyData(object data)
        {
            var historyData = (HistoryData)data;
            if (!historyData.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH, mItemPrefabH, historyData);
            WriteData(mContentV, mItemPrefabV, historyData);
        }

        public void ClearData()
        {
            ClearAllChild();
        }

        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";

        /// <summary>
        /// Parent of the horizontal rows; its grandparent must carry the ScrollRect that is reset
        /// after each write.
        /// </summary>
        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Transform.Find with a plain name looks only at direct children, so the row needs
        /// children named text_periode and text_type. For example, period text 1024 and object name
        /// 3 send SendHistoryDetail(1024, type, 3). If either parse fails, nothing is sent, and
        /// exceptions such as a missing child are logged, not thrown.
        /// </summary>
        private void HandleWinLoseClick(GameObject itemObject)
        {
            try
            {
                var periode = 0;
                if (int.TryParse(itemObject.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    var type = itemObject.transform.Find("text_type").GetComponent<Text>().text;

                    var roomId = 0;
                    if (int.TryParse(itemObject.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(periode, type, roomId);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("win lose click error " + e.Message);
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays the same during the
        /// loop and indexing by i reaches every child. The old rows remain present until then.
        /// </summary>
        private void ClearAllChild()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Same row-building steps as WriteData.
        /// </summary>
        private void AddHistoryItem(GameObject content, GameObject itemPrefab, HistoryData historyData)
        {
            if (!string.IsNullOrEmpty(historyData.periode))
            {
                try
                {
                    var item = Instantiate(itemPrefab, content.transform);
                    item.SetActive(true);
                    item.GetComponentsInChildren<Text>()[0].text = historyData.game;
                    item.GetComponentsInChildren<Text>()[1].text = historyData.periode;
                    item.GetComponentsInChildren<Text>()[2].text = historyData.type;
                    item.GetComponentsInChildren<Text>()[3].text = StringUtility.GetNumberString(historyData.amount);
                    item.GetComponentsInChildren<Text>()[4].text = StringUtility.GetNumberString(historyData.balance);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
                    item.name = historyData.roomId.ToString();

                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        HandleWinLoseClick(item.gameObject);
                    });
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (Exception e)
                {
                    Debug.LogError("history write data error" + e.Message);
                }
            }
        }

        private void ResetContentPosition()
        {
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        public void ClearHistory()
        {
            ClearAllChild();
        }

        /// <summary>
        /// Each time the page becomes active, both lists move back to their origin.
        /// </summary>
        private void OnEnable()
        {
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        /// <summary>
        /// Records with a null or empty period are skipped. The first five Text components in
        /// hierarchy order receive game, period, type, amount and balance, so the prefab must keep
        /// its texts in that order.
        /// </summary>
        private void WriteData(GameObject content, GameObject itemPrefab, HistoryData data)
        {
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    var item = Instantiate(itemPrefab, content.transform);
                    item.SetActive(true);
                    item.GetComponentsInChildren<Text>()[0].text = data.game;
                    item.GetComponentsInChildren<Text>()[1].text = data.periode;
                    item.GetComponentsInChildren<Text>()[2].text = data.type;
                    item.GetComponentsInChildren<Text>()[3].text = StringUtility.GetNumberString(data.amount);
                    item.GetComponentsInChildren<Text>()[4].text = StringUtility.GetNumberString(data.balance);
                    // Only the amount and balance texts are fitted, both with 18 as the argument.
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
                    // The click handler parses this name back into the room id.
                    item.name = data.roomId.ToString();

                    // The object two levels above the list must hold a ScrollRect; a value of 1
                    // puts the view at its top.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    // The lambda captures this row, so each button reports its own item.
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        HandleWinLoseClick(item.gameObject);
                    });
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (Exception e)
                {
                    Debug.LogError("history write data error" + e.Message);
                }
            }
        }

        private void EmptyStep()
        {
        }

        /// <summary>
        /// Same clear-or-append flow as ApplyData.
        /// </summary>
        public void SetData(object data)
        {
            var item = (HistoryData)data;
            if (!item.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH, mItemPrefabH, item);
            WriteData(mContentV, mItemPrefabV, item);
        }

        /// <summary>
        /// Same deferred-destroy loop as ClearAllChild.
        /// </summary>
        private void DestroyAllItems()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        private void ReleaseReferences()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Same parsing and detail request as HandleWinLoseClick.
        /// </summary>
        private void OnItemClick(GameObject itemObject)
        {
            try
            {
                var periode = 0;
                if (int.TryParse(itemObject.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    var type = itemObject.transform.Find("text_type").GetComponent<Text>().text;

                    var roomId = 0;
                    if (int.TryParse(itemObject.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(periode, type, roomId);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("win lose click error " + e.Message);
            }
        }
    }
}
