/*
 * Holds one nullable boolean for the business-rule value model, serialized as a data contract and
 * converted through McaBoolValueConverter. Text goes through XmlConvert in both directions, so
 * GetAsString and SetValue(string) use the XML lexical form, not the current culture.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaBoolValueConverter)),
    KnownType(typeof(McaBoolValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaBoolValue : McaValue
    {
        [DataMember]
        bool? value = null;

        public McaBoolValue()
        {
            value = null;
        }

        public McaBoolValue(bool? b)
        {
            value = b;
        }

        public override bool IsNull()
        {
            return !value.HasValue;
        }

        public override void SetNull()
        {
            value = null;
        }

        public override object GetCoreValue()
        {
            return value;
        }

        /// <summary>
        /// Throws InvalidOperationException when the value is null, so check IsNull first.
        /// </summary>
        public override bool GetAsBool()
        {
            return value.Value;
        }

        /// <summary>
        /// A null value gives an empty string, not "false".
        /// </summary>
        public override string GetAsString()
        {
            if (value.HasValue == false)
            {
                return string.Empty;
            }
            else
            {
                return XmlConvert.ToString(value.Value);
            }
        }

        /// <summary>
        /// XmlConvert.ToBoolean takes "true", "false", "1" or "0". Any other text, including an
        /// empty string, throws FormatException.
        /// </summary>
        public override void SetValue(string s)
        {
            value = XmlConvert.ToBoolean(s);
        }

        public override void SetValue(bool b)
        {
            value = b;
        }

        public override object Clone()
        {
            return new McaBoolValue(value);
        }
    }
}
