/*
 * Keeps the Game7 round status sent by the server, sends history-detail requests, and draws
 * underlines under texts. Awake publishes this root as the static instance. Start sets the current
 * game id and starts the first UIGame7DataBase found on this object or its children.
 * OnServerMessage changes the status only for the status sub-command and ignores the others.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Root of the Game7 screen: holds the round's status from the server and starts the data pages.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        public static UIGame7Root Instance;

        private const string XIAHUAXIAN = "xiahuaxian";
        private const float XIAHUAXIAN_HEIGHT = 2f;

        private enGameStatus mCurStatus = enGameStatus.None;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(UIGame7Config.GAME_ID);
            GetComponentInChildren<UIGame7DataBase>().MyStart();
        }

        private void OnDestroy()
        {
            // Clears the static only while it still points here, so a newer root that set it in
            // its own Awake is not wiped out.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public enGameStatus GetCurScenceStatus()
        {
            return mCurStatus;
        }

        public void OnServerMessage(int subCmd, string json)
        {
            if (subCmd == UIGame7Config.SUB_GAME_STATUS)
            {
                mCurStatus = JsonUtility.FromJson<SC_GAME7_STATUS>(json).status;
            }
        }

        public void SendHistoryDetail(int periode, string type, int roomId)
        {
            var req = new CS_GAME7_HISTORY_DETAIL { periode = periode, type = type, roomId = roomId };
            GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, UIGame7Config.GAME_ID,
                UIGame7Config.SUB_HISTORY_DETAIL, JsonUtility.ToJson(req));
        }

        /// <summary>
        /// Underlines the text with a line image under it, as wide as the text; added once per text.
        /// </summary>
        public void AddXiahuaxian(Text text)
        {
            Image line;
            // Reuses the child line if one exists, so repeated calls update a single line instead
            // of stacking new ones.
            var found = text.transform.Find(XIAHUAXIAN);
            if (found != null)
            {
                line = found.GetComponent<Image>();
            }
            else
            {
                var go = new GameObject(XIAHUAXIAN);
                // Passing false keeps the local size and position set below relative to the text.
                go.transform.SetParent(text.transform, false);
                line = go.AddComponent<Image>();
            }
            line.color = text.color;
            line.rectTransform.sizeDelta = new Vector2(text.preferredWidth, XIAHUAXIAN_HEIGHT);
            // The line sits half a font size below the text's pivot: font size 30 puts it 15 units
            // down.
            line.rectTransform.anchoredPosition = new Vector2(0f, -text.fontSize * 0.5f);
        }
    }
}
