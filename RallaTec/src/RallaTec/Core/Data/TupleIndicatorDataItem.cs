/*
 * Defines two data-contract item types that copy context id, element name, item type and a cloned
 * value from another atomic item; only the indicator also gets a new GUID as its UID.
 */
using System;
using System.Runtime.Serialization;

using RallaTec.BusinessRules;

namespace RallaTec.Core.Data
{
  [DataContract(Namespace = "http://www.datacontracts.example")]
  [KnownType(typeof(TupleIndicatorDataItem))]  
  public class TupleIndicatorDataItem : AtomicDataItem
  {
    public TupleIndicatorDataItem()
    {
      this.UID = Guid.NewGuid().ToString();
    }
    public TupleIndicatorDataItem(AtomicDataItem adi)
    {
      // Every construction, Clone included, draws a new UID, so a clone never shares its source's
      // UID.
      this.UID = Guid.NewGuid().ToString();
      this.ElementName = adi.ElementName;
      this.ContextId = adi.ContextId;
      this.itemType = adi.itemType;
      this.Value = (McaValue)adi.Value.Clone();
    }

    public override object Clone()
    {
      return new TupleIndicatorDataItem(this);
    }

  }


  [DataContract(Namespace = "http://www.datacontracts.example")]
  [KnownType(typeof(TupleSubsetIndicatorDataItem))]
  public class TupleSubsetIndicatorDataItem : AtomicDataItem
  {

    public TupleSubsetIndicatorDataItem()
    {

    }
    public TupleSubsetIndicatorDataItem(AtomicDataItem adi)
    {
      // A null source leaves the item just as the empty constructor made it.
      if (adi == null)
        return;
      this.ContextId = adi.ContextId;
      this.ElementName = adi.ElementName;
      this.Value = (McaValue)adi.Value.Clone();
      this.itemType = adi.itemType;
    }

    /// <summary>
    /// Overwrites the same four properties as the copying constructor on an existing item; a null
    /// source changes nothing.
    /// </summary>
    public void SetAdi(AtomicDataItem adi)
    {
      if (adi == null)
        return;
      this.ContextId = adi.ContextId;
      this.ElementName = adi.ElementName;
      this.Value = (McaValue)adi.Value.Clone();
      this.itemType = adi.itemType;
    }

  }
}
