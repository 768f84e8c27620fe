using UnityEngine;

namespace Game6
{
    /// <summary>The table's page names and the card helpers its widgets share.</summary>
    public static class UIGame6Config
    {
        public const string S_GAME6_CHIPSPAGE = "UIGame6ButChipsPage";
        public const string S_GAME6_EDITFULPAGE = "UIGame6EditFULPage";
        public const string S_GAME6_TIPSPAGE = "UIGame6TipsPage";
        public const string S_GAME6_TISHIPAGE = "UIGame6TishiPage";
        public const string S_GAME6_RULERPAGE = "UIGame6RulerPage";

        /// <summary>The round label of a game's unique id, e.g. 12 → "No.00000012".</summary>
        public static string GetPeriodeStr(int uniqueId)
        {
            return "No." + uniqueId.ToString("D8");
        }

        /// <summary>
        /// The sport layout's pieces of a card (coded as in UIGame6Root.GetPokerSprite): the rank's
        /// number sprite index (0 for A … 12 for K), the suit's figure sprite index (D 0, H 1, C 2,
        /// S 3), red for D and H, black for C and S. Both indexes are -1 outside the card ranges.
        /// </summary>
        public static void GetSportModeImage(int card, out int numIndex, out int manIndex, out Color color)
        {
            int suit = card / 16;
            int rank = card % 16;
            if (card < 0 || suit > 3 || rank < 1 || rank > 13)
            {
                numIndex = -1;
                manIndex = -1;
                color = Color.black;
                return;
            }
            numIndex = rank - 1;
            manIndex = suit;
            color = suit < 2 ? Color.red : Color.black;
        }
    }
}
