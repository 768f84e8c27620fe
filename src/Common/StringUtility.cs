using System.Globalization;

public static class StringUtility
{
    /// <summary>
    /// The number with a comma between each group of three digits: 1234567 gives "1,234,567",
    /// -1234 gives "-1,234".
    /// </summary>
    public static string GetNumberString(long value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
