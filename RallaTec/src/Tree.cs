using System.Collections.Generic;

/// <summary>
/// A forest of trees, one tree for each extended link; the walks over it are in
/// EnumerableExtensions.
/// </summary>
public abstract class Tree<T>
{
    /// <summary>One sub-tree for each top node, each its own extended link.</summary>
    public abstract IEnumerable<Tree<T>> IterateTrees();

    /// <summary>The top node of the tree: for an extended link, its group node.</summary>
    public abstract T GroupPeekTypeSafe();

    internal abstract IEnumerable<T> GetTops();

    internal abstract IEnumerable<T> GetChildren(T item);
}
