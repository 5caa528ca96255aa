using System.Collections.Generic;

/// <summary>
/// A forest of trees, one tree for each extended link; the walks over it are in
/// EnumerableExtensions.
/// </summary>
public abstract class TreeNode2<T0>
{
    /// <summary>One sub-tree for each top node, each its own extended link.</summary>
    public abstract IEnumerable<TreeNode2<T0>> IterateTrees();

    /// <summary>The top node of the tree: for an extended link, its group node.</summary>
    public abstract T0 GroupPeekTypeSafe();

    internal abstract IEnumerable<T0> GetTops();

    internal abstract IEnumerable<T0> GetChildren(T0 item);
}
