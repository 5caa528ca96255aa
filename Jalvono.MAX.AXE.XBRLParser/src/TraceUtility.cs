/*
 * Builds messages from the parser's embedded string resources, looked up by key and filled in with
 * arguments.
 */
using System.Globalization;
using System.Resources;

namespace Jalvono.MAX.AXE.Common.Utilities
{
    /// <summary>
    /// Formats the parser's own string resources (ParserStrings.resx).
    /// </summary>
    public static class TraceUtility
    {
        private static readonly ResourceManager resources =
            new ResourceManager("Jalvono.MAX.AXE.XBRLParser.ParserStrings", typeof(TraceUtility).Assembly);

        public static string FormatStringResource(string resourceKey, params object[] args)
        {
            // The template always comes from the invariant resources, while args are formatted in
            // the current culture. An unknown key gives a null template, and string.Format throws
            // on it.
            return string.Format(CultureInfo.CurrentCulture, resources.GetString(resourceKey, CultureInfo.InvariantCulture), args);
        }
    }
}
