/*
 * A string value set apart only by its runtime type, with all behaviour inherited from
 * McaStringValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaStringValueConverter)),
    KnownType(typeof(McaTokenValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaTokenValue : McaStringValue
    {
    }
}
