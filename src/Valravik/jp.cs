namespace Valravik
{
    /// <summary>
    /// A seat's action in the round (GAPLEProto.ChairStatus.playerAction).
    /// </summary>
    public enum jp
    {
        enTPBetState_WAIT,
    }
}
