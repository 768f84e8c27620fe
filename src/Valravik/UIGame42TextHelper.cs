using System.Globalization;
using DG.Tweening;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// Writes the table's numbers and texts.
    /// </summary>
    internal static class UIGame42TextHelper
    {
        /// <summary>How long a number takes to count from one value to the next, in seconds.</summary>
        private const float COUNT_DURATION = 0.5f;

        /// <summary>The server's milliseconds as seconds: 2300 gives 2.3.</summary>
        internal static float MsToSeconds(int ms)
        {
            return ms / 1000f;
        }

        /// <summary>Writes the number, with thousands separators when asked: 1234567 gives "1,234,567".</summary>
        internal static void SetNumber(Text text, long value, bool separators, int fontSize)
        {
            SetText(text, separators ? StringUtility.GetNumberString(value) : value.ToString(CultureInfo.InvariantCulture), fontSize);
        }

        internal static void SetText(Text text, string value, int fontSize)
        {
            text.fontSize = fontSize;
            text.text = value;
        }

        /// <summary>
        /// Counts the text from one number to the other over COUNT_DURATION seconds, in the text's
        /// own font size. The steps are whole numbers.
        /// </summary>
        internal static Tweener CountNumber(Text text, long from, long to, bool separators)
        {
            float done = 0f;
            return DOTween.To(() => done, (float x) =>
            {
                done = x;
                SetNumber(text, from + (long)System.Math.Round((to - from) * (double)x), separators, text.fontSize);
            }, 1f, COUNT_DURATION);
        }
    }
}
