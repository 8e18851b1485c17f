public static class GenericConversion
{
    /// <summary>
    /// The number in value, or 0 when it doesn't convert.
    /// </summary>
    public static short ConvertToInt16(string value)
    {
        short result;
        return short.TryParse(value, out result) ? result : (short)0;
    }

    /// <summary>
    /// The number in value, or 0 when it doesn't convert.
    /// </summary>
    public static int ConvertToInt32(string value)
    {
        int result;
        return int.TryParse(value, out result) ? result : 0;
    }
}
