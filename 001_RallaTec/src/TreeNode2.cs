/// <summary>
/// Declares only the generic parameter and has no members.
/// </summary>
public abstract class TreeNode2<T0>
{
}
