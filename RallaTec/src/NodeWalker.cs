using System.Collections.Generic;
using System.Linq;
using Jalvono.MAX.AXE.XBRLParser;

/// <summary>
/// The trees of taxonomy nodes below one node, or below each node of a list.
/// </summary>
public class NodeWalker : Tree<Node>
{
    private readonly List<Node> tops;

    public NodeWalker(Node root)
    {
        tops = new List<Node> { root };
    }

    public NodeWalker(List<Node> nodes)
    {
        tops = nodes;
    }

    public override IEnumerable<Tree<Node>> IterateTrees()
    {
        return tops.Select(top => (Tree<Node>)new NodeWalker(top));
    }

    public override Node GroupPeekTypeSafe()
    {
        return tops.FirstOrDefault();
    }

    internal override IEnumerable<Node> GetTops()
    {
        return tops;
    }

    internal override IEnumerable<Node> GetChildren(Node item)
    {
        return item.Children;
    }
}
