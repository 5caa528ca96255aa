using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Walks over the trees of a Tree, and small sequence helpers.
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>Every node, each parent before its children, the tops in order.</summary>
    public static IEnumerable<T> AsSequence<T>(this Tree<T> tree)
    {
        return tree.GetTops().SelectMany(top => Walk(tree, top, item => false));
    }

    /// <summary>Every node, each child before its parent; the tops come last.</summary>
    public static IEnumerable<T> AsReverseSequence<T>(this Tree<T> tree)
    {
        return tree.AsSequence().Reverse();
    }

    /// <summary>
    /// The nodes that match, in walk order; the walk does not go below a node that matches.
    /// </summary>
    public static IEnumerable<T> WhereMatching<T>(this Tree<T> tree, Func<T, bool> predicate)
    {
        return tree.GetTops().SelectMany(top => Walk(tree, top, predicate)).Where(predicate);
    }

    /// <summary>
    /// The nodes that match, found by going down while a node does not match; the children of a
    /// match are not visited.
    /// </summary>
    public static IEnumerable<T> WhileMatching<T>(this Tree<T> tree, Func<T, bool> predicate)
    {
        return tree.WhereMatching(predicate);
    }

    private static IEnumerable<T> Walk<T>(Tree<T> tree, T item, Func<T, bool> stopBelow)
    {
        yield return item;
        if (stopBelow(item))
        {
            yield break;
        }
        foreach (T child in tree.GetChildren(item).SelectMany(c => Walk(tree, c, stopBelow)))
        {
            yield return child;
        }
    }

    public static void PeekEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source.ToList())
        {
            action(item);
        }
    }

    /// <summary>The lines of the text file at the path.</summary>
    public static IEnumerable<string> ToCharacters(string path)
    {
        return File.ReadAllLines(path);
    }
}
