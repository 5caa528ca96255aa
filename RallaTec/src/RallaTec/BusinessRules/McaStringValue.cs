/*
 * Holds one string and is the base for the text block, tuple and token value types. Unlike the
 * other value types, it accepts every typed getter and setter by converting through its text.
 * Booleans and dates use XmlConvert forms, with yyyy-MM-dd for dates, while decimals use the
 * current culture's number format. An empty string counts as null, so IsNull, GetAsString and
 * GetDisplayValue treat null and empty alike.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaStringValueConverter)),
    KnownType(typeof(McaStringValue)),
    KnownType(typeof(McaTextBlockValue)),
    KnownType(typeof(McaTupleValue)),
    KnownType(typeof(McaTokenValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaStringValue : McaValue
    {
        /// <summary>
        /// Protected so that subclasses such as the tuple value can assign it in their own
        /// constructors.
        /// </summary>
        [DataMember]
        protected string value;

        public McaStringValue()
        {
            value = null;
        }

        public McaStringValue(string s)
        {
            value = s;
        }

        public override bool IsNull()
        {
            return (string.IsNullOrEmpty(value));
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
        /// Throws when the text is null, empty or not an XML boolean. A null stored value is not
        /// mapped to false.
        /// </summary>
        public override bool GetAsBool()
        {
            return XmlConvert.ToBoolean(value);
        }

        /// <summary>
        /// Decimal.Parse uses the current culture, as SetValue(decimal) does. Text written under
        /// one culture may fail to parse under another, e.g. "1,5" against "1.5".
        /// </summary>
        public override decimal GetAsDecimal()
        {
            return Decimal.Parse(value);
        }

        public override DateTime GetAsDateTime()
        {
            return XmlConvert.ToDateTime(value, "yyyy-MM-dd");
        }

        public override string GetAsString()
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else
            {
                return value;
            }
        }

        public override string GetDisplayValue()
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else
            {
                return value;
            }
        }

        public override void SetValue(string s)
        {
            value = s;
        }

        public override void SetValue(bool b)
        {
            value = XmlConvert.ToString(b);
        }

        /// <summary>
        /// Only the date part is kept, so a later GetAsDateTime returns midnight of that day.
        /// </summary>
        public override void SetValue(System.DateTime d)
        {
            value = XmlConvert.ToString(d, "yyyy-MM-dd");
        }

        public override void SetValue(decimal d)
        {
            value = d.ToString();
        }

        /// <summary>
        /// A memberwise copy, so subclasses without their own Clone keep their type.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
