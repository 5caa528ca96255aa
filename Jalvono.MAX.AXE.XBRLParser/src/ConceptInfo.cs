namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// What kind of concept an editor works on.
    /// </summary>
    public enum ConceptInfo
    {
        ContextProvider,
        Tuple
    }
}
