using GAPLEProto;
using UnityEngine;

namespace Valravik
{
    /// <summary>
    /// The domino table's root: the seat's requests to the server go out through it as game
    /// messages.
    /// </summary>
    internal class UIGame42Root : LMMonoSingleton<UIGame42Root>
    {
        internal const string GAME_ID = "game42";
        internal const int SUB_SITDOWN = 1;    // CS_SUBS_SITDOWN
        internal const int SUB_ROBOT = 2;      // CS_SUBS_ROBOT

        /// <summary>Asks to sit down on the chair.</summary>
        internal void RequestSitDown(int type, int chair)
        {
            CS_SUBS_SITDOWN req = new CS_SUBS_SITDOWN();
            req.type = type;
            req.chair = chair;
            GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GAME_ID, SUB_SITDOWN, JsonUtility.ToJson(req));
        }

        /// <summary>Asks to end the auto-play.</summary>
        internal void RequestCancelRobot()
        {
            CS_SUBS_ROBOT req = new CS_SUBS_ROBOT();
            req.isRobot = false;
            GameCommon.SendGameMessage(GlogalGMCommand.CMD_GAME_MESSAGE, GAME_ID, SUB_ROBOT, JsonUtility.ToJson(req));
        }
    }
}
