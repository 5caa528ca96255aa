/// <summary>
/// This static class declares no extension methods.
/// </summary>
public static class EnumerableExtensions
{
}
