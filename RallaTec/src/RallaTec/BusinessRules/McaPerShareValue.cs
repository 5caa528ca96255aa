/*
 * A decimal marked as a per-share amount only by its runtime type, with every behaviour inherited
 * from McaDecimalValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaPerShareValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaPerShareValue : McaDecimalValue
    {
    }
}
