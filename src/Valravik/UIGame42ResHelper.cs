using UnityEngine;

namespace Valravik
{
    /// <summary>
    /// The table's art, by resource path: card faces, the card back, the card effect's frames and
    /// the talk bubble.
    /// </summary>
    internal class UIGame42ResHelper
    {
        private static UIGame42ResHelper _instance;

        /// <summary>The effect frames a card shows in turn as the wave passes over it.</summary>
        private readonly int[] _effectFrames = new int[] { 0, 1, 2, 3 };

        internal static UIGame42ResHelper GetInstance()
        {
            if (_instance == null)
            {
                _instance = new UIGame42ResHelper();
            }
            return _instance;
        }

        /// <summary>The talk bubble's sprite.</summary>
        internal Sprite GetTalkBubbleSprite()
        {
            return Resources.Load<Sprite>("Game42/TalkBubble");
        }

        /// <summary>The ids of the card effect's frames, in the order they play.</summary>
        internal int[] GetEffectFrames()
        {
            return _effectFrames;
        }

        internal Sprite GetCardSprite(int card)
        {
            return Resources.Load<Sprite>("Game42/Card/" + card);
        }

        internal Sprite GetCardBackSprite()
        {
            return Resources.Load<Sprite>("Game42/CardBack");
        }

        internal Sprite GetEffectSprite(int frame)
        {
            return Resources.Load<Sprite>("Game42/CardEffect/" + frame);
        }
    }
}
