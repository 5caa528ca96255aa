using System.Globalization;

/// <summary>
/// Stand-in for the hidden strings: it decodes nothing. Each id resolves to the letter "s" followed
/// by the id's digits without the sign, and the data files use that same token wherever the code
/// looks something up by a hidden string. The one id that the code sets as a file dialog's filter
/// gets its token in filter form (the token as the description, "*.*" as the pattern), so the
/// dialog accepts it; this too decodes nothing.
/// </summary>
public static class StringDecoder
{
    public static string ResolveString(int id)
    {
        string token = "s" + System.Math.Abs((long)id).ToString(CultureInfo.InvariantCulture);
        return id == -135912223 ? token + "|*.*" : token;
    }
}
