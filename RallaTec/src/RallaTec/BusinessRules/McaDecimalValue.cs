/*
 * Holds one nullable decimal and is the shared base for the monetary, percent, shares, per-share
 * and pure number types, which add no behaviour and differ only in runtime type. The KnownType
 * list lets the data contract serializer write and read any of those subclasses where an
 * McaDecimalValue is declared. Text is read and written with XmlConvert, so it uses the invariant
 * XML number form.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace RallaTec.BusinessRules
{
    [
    TypeConverter(typeof(McaDecimalValueConverter)),
    KnownType(typeof(McaDecimalValue)),
    KnownType(typeof(McaPureValue)),
    KnownType(typeof(McaMonetaryValue)),
    KnownType(typeof(McaPercentValue)),
    KnownType(typeof(McaSharesValue)),
    KnownType(typeof(McaPerShareValue)),
    DataContract(Namespace = "http://www.WelriRa.com")
    ]
    public class McaDecimalValue : McaValue
    {
        [DataMember]
        decimal? value = null;

        public McaDecimalValue()
        {
            value = null;
        }

        public McaDecimalValue(decimal? d)
        {
            value = d;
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

        public override string GetAsString()
        {
            if (value.HasValue == false)
            {
                return string.Empty;
            }
            else
            {
                // Gives the invariant form with no grouping, e.g. 1234.50m becomes "1234.50".
                return XmlConvert.ToString(value.Value);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the value is null.
        /// </summary>
        public override decimal GetAsDecimal()
        {
            return value.Value;
        }

        /// <summary>
        /// XmlConvert.ToDecimal rejects exponents and group separators, so "1e3" or "1,000" throw
        /// FormatException.
        /// </summary>
        public override void SetValue(string s)
        {
            value = XmlConvert.ToDecimal(s);
        }

        public override void SetValue(decimal d)
        {
            value = d;
        }

        public override object Clone()
        {
            // A memberwise copy keeps the concrete numeric type, e.g. a monetary value stays monetary.
            return MemberwiseClone();
        }
    }
}
