/*
 * Holds one nullable date for the business-rule value model and exchanges it as text in the fixed
 * yyyy-MM-dd form through XmlConvert. Only the date survives a text round trip: GetAsString drops
 * the time of day and SetValue(string) yields midnight. The constructor and SetValue(DateTime)
 * keep the full value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDateTimeValueConverter)),
    KnownType(typeof(McaDateTimeValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaDateTimeValue : McaValue
    {
        [DataMember]
        System.DateTime? value = null;

        public McaDateTimeValue()
        {
            value = null;
        }

        public McaDateTimeValue(System.DateTime? dt)
        {
            value = dt;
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
        /// Unlike the boolean and decimal values, a null here does not throw. Callers get
        /// DateTime.MinValue and cannot tell it from a stored MinValue without calling IsNull.
        /// </summary>
        public override System.DateTime GetAsDateTime()
        {
            if (value.HasValue == false)
            {
                return System.DateTime.MinValue;
            }
            else
            {
                return value.Value;
            }
        }

        public override string GetAsString()
        {
            if (value.HasValue == false)
            {
                return string.Empty;
            }
            else
            {
                return XmlConvert.ToString(value.Value, "yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Text that does not match yyyy-MM-dd exactly throws FormatException, so an empty string
        /// cannot clear the value; use SetNull for that.
        /// </summary>
        public override void SetValue(string s)
        {
            value = XmlConvert.ToDateTime(s, "yyyy-MM-dd");
        }

        public override void SetValue(System.DateTime d)
        {
            value = d;
        }

        public override object Clone()
        {
            return new McaDateTimeValue(value);
        }
    }
}
