/*
 * A string value set apart from plain text only by runtime type; everything, cloning included,
 * comes from McaStringValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaStringValueConverter)),
    KnownType(typeof(McaTextBlockValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaTextBlockValue : McaStringValue
    {
    }
}
