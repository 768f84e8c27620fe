namespace Valravik
{
    /// <summary>
    /// The table's two screen layouts.
    /// </summary>
    internal static class UIWhirlScp
    {
        internal enum Direction
        {
            Horizontal,
            Vertical,
        }
    }
}
