using System;
using System.Collections.Generic;
using System.Linq;
using Jalvono.MAX.AXE.XBRLParser;

public static class NodeExtensions
{
	#region Public methods
	public static Node GetFirstChild(this Node root)
	{
		if (root.HasChildren)
		{
			IEnumerable<Node> nodes = root.Children.Cast<Node>();

			// Children are ordered by Order and not by their position in the collection.
			return nodes.OrderBy(node => node.Order).First();
		}

		return null;
	}

	public static Node GetNextSibling(this Node node)
	{
		// An only child has no sibling, so the ordering is skipped.
		if (node.Parent == null || node.Parent.Children.Count == 1)
		{
			return null;
		}

		IEnumerable<Node> nodes = node.Parent.Children.Cast<Node>();
		List<Node> list = nodes.OrderBy(item => item.Order).ToList();
		int index = list.IndexOf(node);
		// The last node in order has no next sibling.
		if (index == list.Count - 1)
		{
			return null;
		}

		return list[index + 1];
	}

	public static Node AsNode(this Node node)
	{
		return node;
	}

	/// <summary>
	/// Finds the topmost element below the presentation root that the given node descends from.
	/// </summary>
	/// <param name="node">This is any node from a presentation link.</param>
	/// <returns>The topmost ancestor of the node that is not the root.</returns>
	public static Node GetSectionNode(this Node node)
	{
		// "NullObject" marks the presentation root. Calling this on the root itself has no section
		// to return.
		if (node.Label == "NullObject")
		{
			throw new Exception("No root found in presentation hierarchy");
		}

		// Walks up until the parent is the root, so the result is the root's direct child. The
		// loop assumes every chain ends at a "NullObject" parent.
		while (node.Parent.Label != "NullObject")
		{
			node = node.Parent;
		}

		return node;
	}

	/// <summary>
	/// Get the depth of the node calculation from the topmost node in the calculation.
	/// </summary>
	/// <param name="node">This is any node from a presentation link.</param>
	/// <returns>Value of zero means the given node is the base all other nodes descend from.</returns>
	public static int GetDepth(this Node node)
	{
		if (node.Label == "NullObject")
		{
			throw new Exception("No root found in presentation hierarchy");
		}

		int depth = 0;
		// Depth 0 means the node sits directly under the root.
		while (node.Parent.Label != "NullObject")
		{
			node = node.Parent;
			depth++;
		}

		return depth;
	}

	public static int GetDisplayDepth(this Node node, RallaTec.ApexTaxonomy taxonomy)
	{
		int depth = node.GetDepth();

		// Summation items are drawn one level shallower than their structural depth.
		if (taxonomy.IsSummationItem(node))
		{
			depth--;
		}

		return depth;
	}

	public static int CountDescendants(this Node node)
	{
		NodeWalker walker = new NodeWalker(node);

		// The walker's sequence includes the starting node, so one is subtracted to count only
		// descendants.
		return EnumerableExtensions.AsReverseSequence<Node>(walker).Count() - 1;
	}

	public static bool IsSummationItem(this Node node, RallaTec.ApexTaxonomy taxonomy)
	{
		return taxonomy.IsSummationItem(node);
	}

	public static NodeWalker ToNodeWalker(this Node node)
	{
		return new NodeWalker(node);
	}
	#endregion
}
