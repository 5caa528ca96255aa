/// <summary>
/// Stand-in for the hidden string resources: each one resolves to its own name ("Res.A" ... "Res.L").
/// </summary>
public static class Res
{
    public static string A { get { return "Res.A"; } }
    public static string B { get { return "Res.B"; } }
    public static string C { get { return "Res.C"; } }
    public static string D { get { return "Res.D"; } }
    public static string E { get { return "Res.E"; } }
    public static string F { get { return "Res.F"; } }
    public static string G { get { return "Res.G"; } }
    public static string H { get { return "Res.H"; } }
    public static string I { get { return "Res.I"; } }
    public static string J { get { return "Res.J"; } }
    public static string K { get { return "Res.K"; } }
    public static string L { get { return "Res.L"; } }
}
