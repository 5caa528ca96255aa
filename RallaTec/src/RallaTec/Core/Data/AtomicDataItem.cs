/*
 * A DataItem that also carries a value type code and an McaValue, and raises ValueChanged through
 * the base event when a different value is assigned. As its own IEqualityComparer, it extends
 * DataItem's element-and-context equality with the value. Clone produces a separate item holding a
 * freshly cloned value.
 */
using System;
using System.Collections.Generic;
using RallaTec.BusinessRules;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace RallaTec.Core.Data
{
    [
        DebuggerDisplay("ElementName={ElementName}, Type={itemType}, Value={Value.GetAsString()}, ContextId={ContextId}"),
        DataContract(Namespace = "http://www.WelriRa.com"),
        KnownType(typeof(AtomicDataItem)),
        KnownType(typeof(TupleSubsetIndicatorDataItem)),
        KnownType(typeof(TupleIndicatorDataItem))
    ]
    public class AtomicDataItem : DataItem, IEqualityComparer<AtomicDataItem>, ICloneable
    {
        #region 核心属性

        [DataMember]
        public CodeTables.McaValueTypeCode itemType;

        [DataMember]
        protected McaValue value;

        public virtual McaValue Value
        {
            get
            {
                return value;
            }
            set
            {
                // Uses the same McaValue operator as Equals, so assigning a value that compares
                // equal keeps the old object and raises no event.
                if (this.value != value)
                {
                    this.value = value;
                    OnValueChanged(new EventArgs());
                }
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
        }
        #endregion

        #region Constructor
        protected AtomicDataItem() { }

        public AtomicDataItem(string elementName, string contextId, CodeTables.McaValueTypeCode itemType, McaValue value)
            : base(elementName, contextId)
        {
            // The base constructor already set these two and a new UID. Setting them again leaves
            // the same values.
            ElementName = elementName;
            ContextId = contextId;
            this.itemType = itemType;
            // Going through the property raises ValueChanged, but no handler can be attached yet
            // during construction.
            this.Value = value;
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Values are compared with McaValue's operator, by type and text.
        /// </summary>
        public bool Equals(AtomicDataItem x, AtomicDataItem y)
        {
            // Two nulls also compare unequal.
            if (x == null || y == null)
            {
                return false;
            }
            else
            {
                return x.ContextId == y.ContextId
                   && x.ElementName == y.ElementName
                   && x.Value == y.Value;
            }
        }

        /// <summary>
        /// Hashes the argument from what Equals compares; a null value adds nothing.
        /// </summary>
        public int GetHashCode(AtomicDataItem obj)
        {
            // Throws on a null argument, name or context. Equal items must give equal Value hashes
            // for lookups in hash sets to work.
            return obj.ElementName.GetHashCode() ^ obj.ContextId.GetHashCode() ^ (obj.Value == null ? 0 : obj.Value.GetHashCode());
        }

        public virtual object Clone()
        {
            // The base constructor gives the copy a new UID, and the cloned value is a separate
            // object. A null value throws here.
            return new AtomicDataItem(ElementName, ContextId, this.itemType, (McaValue)this.value.Clone());
        }
        #endregion
    }
}
