/*
 * A decimal marked as a share count only by runtime type; all storage, conversion and cloning come
 * from McaDecimalValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaSharesValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaSharesValue : McaDecimalValue
    {
    }
}
