/*
 * A tree node used for both presentation and calculation trees. A group node has no element and
 * its Label is the extended link role; an element node also carries its arc's order, preferred
 * label and weight. The derived properties read through to the element, and for group nodes they
 * fall back to empty or "none" values. ToString returns Label, so lists and trees show it.
 */
using System;
using System.Collections.Generic;

namespace Jalvono.MAX.AXE.XBRLParser
{
    /// <summary>
    /// One place in a presentation or calculation tree: a group node for an extended link role
    /// (no element), or an element with the arc that placed it under its parent.
    /// </summary>
    public class Node
    {
        public Node(Element element, string label)
        {
            MyElement = element;
            Label = label;
            Children = new List<Node>();
        }

        public Element MyElement { get; private set; }
        public string Label { get; set; }
        public Node Parent { get; private set; }
        public List<Node> Children { get; private set; }
        /// <summary>
        /// Sort key among siblings: the arc's order for element children, and the creation position
        /// for group nodes and top nodes.
        /// </summary>
        public double Order { get; set; }
        public string PreferredLabel { get; set; }
        public string CalculationWeight { get; set; }

        /// <summary>
        /// Parent has a private setter so that this is the one place that sets it, which keeps
        /// Parent and Children in step.
        /// </summary>
        public void AddChild(Node child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        public bool HasChildren { get { return Children.Count > 0; } }
        public bool ElementIsNull { get { return MyElement == null; } }
        /// <summary>
        /// Group nodes have no element, so these properties return empty or "none" defaults instead
        /// of throwing.
        /// </summary>
        public string Name { get { return ElementIsNull ? string.Empty : MyElement.Name; } }
        public bool IsAbstract { get { return !ElementIsNull && MyElement.IsAbstract; } }
        public bool IsTuple { get { return !ElementIsNull && MyElement.IsTuple; } }
        public string PeriodType { get { return ElementIsNull ? Element.PeriodType.none.ToString() : MyElement.PerType.ToString(); } }
        public string BalanceType { get { return ElementIsNull ? Element.BalanceType.none.ToString() : MyElement.BalType.ToString(); } }
        /// <summary>
        /// A group node gets a new empty list on each call, so adding to it changes nothing; an
        /// element node returns the element's own list.
        /// </summary>
        public List<string> EnumData { get { return ElementIsNull ? new List<string>() : MyElement.EnumData; } }

        public override string ToString()
        {
            return Label;
        }
    }
}
