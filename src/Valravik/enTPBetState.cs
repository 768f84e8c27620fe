namespace Valravik
{
    /// <summary>
    /// A seat's action in the round (GAPLEProto.ChairStatus.playerAction).
    /// </summary>
    public enum enTPBetState
    {
        enTPBetState_WAIT,
    }
}
