using System.Globalization;

/// <summary>
/// Stand-in for the hidden strings: it decodes nothing. Each id resolves to the letter "s" followed
/// by the id's digits without the sign, and the data files use that same token wherever the code
/// looks something up by a hidden string.
/// </summary>
public static class StringDecoder
{
    public static string ResolveString(int id)
    {
        return "s" + System.Math.Abs((long)id).ToString(CultureInfo.InvariantCulture);
    }
}
