/*
 * A decimal marked as monetary by its runtime type alone; storage, text conversion and cloning
 * come from McaDecimalValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaMonetaryValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaMonetaryValue : McaDecimalValue
    {
    }
}
