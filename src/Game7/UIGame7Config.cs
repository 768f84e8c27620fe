using UnityEngine.UI;

namespace Game7
{
    public static class UIGame7Config
    {
        public const string GAME_ID = "game7";

        // Sub-commands of this game's messages (GlogalGMCommand.CMD_GAME_MESSAGE).
        public const int SUB_GAME_STATUS = 1;
        public const int SUB_HISTORY_DETAIL = 2;

        /// <summary>
        /// Sets the font size to maxSize, then shrinks it until the text fits its RectTransform's width.
        /// </summary>
        public static void AutoFixTextSize(Text text, int maxSize)
        {
            text.fontSize = maxSize;
            var width = text.rectTransform.sizeDelta.x;
            while (text.fontSize > 1 && text.preferredWidth > width)
            {
                text.fontSize--;
            }
        }

        /// <summary>
        /// Writes one row per Text; Texts beyond the rows are cleared.
        /// </summary>
        public static void ShowRows(Text[] texts, string[] rows)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = i < rows.Length ? rows[i] : "";
            }
        }
    }
}
