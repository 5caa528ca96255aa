/*
 * A decimal marked as a pure number by its runtime type alone, inheriting storage, conversion and
 * cloning from McaDecimalValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaPureValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaPureValue : McaDecimalValue
    {
        
    }
}
