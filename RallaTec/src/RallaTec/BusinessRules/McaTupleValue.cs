/*
 * A string value for tuples that adds its own constructors and Clone but otherwise behaves exactly
 * as McaStringValue.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaStringValueConverter)),
    KnownType(typeof(McaTupleValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaTupleValue : McaStringValue
    {
        public McaTupleValue()
        {
            value = null;
        }

        public McaTupleValue(string s)
        {
            value = s;
        }

        public override object Clone()
        {
            // Builds a new McaTupleValue from the same text. Strings are immutable, so the copy
            // shares nothing that can change.
            return new McaTupleValue(value);
        }
    }
}
