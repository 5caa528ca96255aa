namespace RallaTec.Core.Utility
{
    /// <summary>A processed item with the change it received.</summary>
    public class ChangeRecord<TItem, TChange>
    {
        public ChangeRecord(TItem item, TChange change)
        {
            ProcessedDataItem = item;
            Change = change;
        }

        public TItem ProcessedDataItem { get; private set; }
        public TChange Change { get; private set; }
    }

    /// <summary>The check states of a tree with three-state check boxes.</summary>
    public static class TriStateTreeView
    {
        public enum CheckedState
        {
            Unchecked,
            Checked,
            Indeterminate
        }
    }
}

namespace Jalvono.MAX.AXE.Common.XBRLParser
{
    using System.Collections.Generic;
    using RallaTec.Core.Data;

    /// <summary>Contexts are the same when their ids are.</summary>
    public class ApexContextPropertyComparer : IEqualityComparer<ApexContextProperty>
    {
        public bool Equals(ApexContextProperty x, ApexContextProperty y)
        {
            return x == y || (x != null && y != null && x.ContextID == y.ContextID);
        }

        public int GetHashCode(ApexContextProperty obj)
        {
            return (obj.ContextID ?? string.Empty).GetHashCode();
        }
    }
}
