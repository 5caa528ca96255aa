/*
 * The base for facts identified by element name and context, each also tagged with a generated
 * UID. It doubles as an IEqualityComparer that ignores UID, so two separately created items for
 * the same element and context count as equal in a set built with it. ValueChanged is raised by
 * subclasses when a value changes and by RefreshDisplay on demand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RallaTec.BusinessRules;
using System.Diagnostics;

namespace RallaTec.Core.Data
{
    [
        DebuggerDisplay("ElementName={ElementName},ContextId={ContextId}"),
        DataContract(Namespace = "http://www.WelriRa.com"),
        KnownType(typeof(DataItem)),
        KnownType(typeof(AtomicDataItem))
    ]
    public class DataItem : IEqualityComparer<DataItem>
    {
        [DataMember]
        public string ElementName { get; set; }
        [DataMember]
        public string ContextId { get; set; }
        [DataMember]
        public string UID { get; set; }

        #region Events
        public event EventHandler<EventArgs> ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises ValueChanged with no change, so listeners run as if the value had changed.
        /// </summary>
        public void RefreshDisplay()
        {
            OnValueChanged(new EventArgs());
        }
        #endregion

        #region Constructor
        public DataItem(string elementName, string contextId)
        {
            this.ElementName = elementName;
            this.ContextId = contextId;
            // Only this constructor assigns a UID. The protected parameterless one leaves it null
            // unless something sets it afterwards.
            this.UID = Guid.NewGuid().ToString();
        }

        protected DataItem() { }

        #endregion

        #region Methods
        public bool Equals(DataItem x, DataItem y)
        {
            if (x == null || y == null)
            {
                // Returns false when either argument is null, including when both are.
                return false;
            }
            else
            {
                return x.ContextId == y.ContextId
                   && x.ElementName == y.ElementName;
            }
        }
        /// <summary>
        /// Hashes the argument from the element name and context that Equals compares.
        /// </summary>
        public int GetHashCode(DataItem obj)
        {
            // XOR makes identical name and context strings cancel, e.g. both "A" hashes to 0. A
            // null argument or name throws.
            return obj.ElementName.GetHashCode() ^ obj.ContextId.GetHashCode();
        }
        #endregion
    }

}
