using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RallaTec.Core.Data
{
    /// <summary>
    /// One row of a tuple: the facts of the tuple's members for this year or last year.
    /// </summary>
    [DataContract(Namespace = "http://www.WelriRa.com")]
    public class TupleRow : ICloneable
    {
        [DataMember]
        public string ElementName { get; set; }
        [DataMember]
        public bool LastYear { get; set; }
        [DataMember]
        public List<AtomicDataItem> AtomicDataItems { get; set; }

        public TupleRow()
        {
            AtomicDataItems = new List<AtomicDataItem>();
        }

        public TupleRow(string elementName, bool lastYear)
            : this()
        {
            ElementName = elementName;
            LastYear = lastYear;
        }

        /// <summary>A copy whose facts are copies too.</summary>
        public object Clone()
        {
            TupleRow row = new TupleRow(ElementName, LastYear);
            row.AtomicDataItems = AtomicDataItems.Select(a => (AtomicDataItem)a.Clone()).ToList();
            return row;
        }
    }
}
