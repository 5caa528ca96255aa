using System.Collections.Generic;

namespace RallaTec.Core.Data
{
    /// <summary>Facts are the same when element and context are.</summary>
    public class DataItemComparer : IEqualityComparer<DataItem>
    {
        public bool Equals(DataItem x, DataItem y)
        {
            return x == y || (x != null && y != null && x.ElementName == y.ElementName && x.ContextId == y.ContextId);
        }

        public int GetHashCode(DataItem obj)
        {
            return (obj.ElementName ?? string.Empty).GetHashCode() ^ (obj.ContextId ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>Units are the same when their ids are.</summary>
    public class UnitPropertyIdComparer : IEqualityComparer<ApexUnitProperty>
    {
        public bool Equals(ApexUnitProperty x, ApexUnitProperty y)
        {
            return x == y || (x != null && y != null && x.ID == y.ID);
        }

        public int GetHashCode(ApexUnitProperty obj)
        {
            return (obj.ID ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>A reference from an element to a parent element of some kind.</summary>
    public class ElementReference<T1, T2, T3>
    {
        public ElementReference(T1 parentName, T2 parentType, T3 elementName)
        {
            this.parentName = parentName;
            this.parentType = parentType;
            this.elementName = elementName;
        }

        public readonly T1 parentName;
        public readonly T2 parentType;
        public readonly T3 elementName;
    }
}
