/*
 * A decimal marked as a percentage purely by runtime type; it stores, converts and clones exactly
 * as McaDecimalValue does.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaPercentValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaPercentValue : McaDecimalValue
    {
    }
}
