/*
 * Returns the version number of the assembly that holds this code, as text.
 */
using System.Reflection;

namespace Jalvono.MAX.AXE.XBRLParser
{
    public static class ParserMessage
    {
        public static string ExecutingAssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
