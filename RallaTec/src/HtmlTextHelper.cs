using System.Net;
using System.Text.RegularExpressions;

/// <summary>
/// Turns the HTML of a text block or footnote into plain text.
/// </summary>
public static class HtmlTextHelper
{
    /// <summary>
    /// Line and paragraph ends become line breaks, other tags are dropped and entities decoded.
    /// </summary>
    public static string GetPlainText(string html)
    {
        if (string.IsNullOrEmpty(html))
        {
            return string.Empty;
        }
        string text = Regex.Replace(html, @"<\s*(br|/p|/div|/li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"<(script|style)\b.*?</\1\s*>|<[^>]*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return WebUtility.HtmlDecode(text);
    }
}
