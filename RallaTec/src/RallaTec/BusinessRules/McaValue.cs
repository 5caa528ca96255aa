/*
 * Defines an abstract value holder whose typed conversions and setters throw InvalidCastException
 * unless a subclass overrides them, and it registers four subclasses as known types for
 * data-contract serialization. Subclasses supply null handling and the string form, and the base
 * class builds text-based assignment, calculation defaults and equality on top of those.
 */
using System;
using System.Runtime.Serialization;

namespace RallaTec.BusinessRules
{
    [DataContract(Namespace = "http://www.WelriRa.com")]
    [KnownType(typeof(McaDecimalValue))]
    [KnownType(typeof(McaDateTimeValue))]
    [KnownType(typeof(McaStringValue))]
    [KnownType(typeof(McaBoolValue))]
    [KnownType(typeof(McaValue))]
    public abstract class McaValue : ICloneable
    {
        public abstract bool IsNull();
        public abstract void SetNull();
        public abstract object GetCoreValue();
        public abstract string GetAsString();
        public abstract void SetValue(string s);

        public string InnerValue
        {
            get { return GetAsString(); }
            // Null and empty text both go to SetNull, so assigning "" clears the value instead of
            // being parsed by SetValue(string).
            set { 
                if (string.IsNullOrEmpty(value)) SetNull();
                else SetValue(value);
            }
        }
        public virtual Decimal GetAsDecimal()
        {
            throw new InvalidCastException("label-9201");
        }

        public virtual Decimal GetDecimalForCalculation()
        {
            // A null value counts as zero, so sums can skip nulls; a non-null value goes to
            // GetAsDecimal, which throws unless overridden.
            if (IsNull()) return new Decimal(0);
            return GetAsDecimal();
        }

        public virtual bool GetAsBool()
        {
            throw new InvalidCastException("label-9202");
        }

        public virtual DateTime GetAsDateTime()
        {
            throw new InvalidCastException("label-9203");
        }

        public virtual string GetDisplayValue()
        {
            return GetAsString();
        }

        public virtual void SetValue(decimal d)
        {
            throw new InvalidCastException("label-9204");
        }

        public virtual void SetValue(bool b)
        {
            throw new InvalidCastException("label-9205");
        }

        public virtual void SetValue(DateTime d)
        {
            throw new InvalidCastException("label-9206");
        }

        /// <summary>
        /// Clone throws unless a subclass overrides it.
        /// </summary>
        public virtual object Clone()
        {
            throw new InvalidOperationException("label-9207");
        }

        public static bool operator== (McaValue a, McaValue b)
        {
            // The casts to object force reference comparison, which avoids calling this operator
            // again. Values of different runtime types are unequal even when their text matches.
            if ((object)a == b) return true;
            if (((object)a == null)
              != ((object)b == null)) return false;
            if ((object)a == null && (object)b == null) return true;
            if (a.GetType() != b.GetType()) return false;
            if (a.GetAsString().Equals(b.GetAsString())) return true;
            return false;
        }

        public static bool operator != (McaValue a, McaValue b) { return !(a == b); }

        public override bool Equals(object obj)
        {
            // A non-McaValue argument becomes null through "as", so it compares unequal.
            return this == obj as McaValue;
        }

        public override int GetHashCode()
        {
            // Built from the same type and text that equality compares, so equal values hash alike.
            return GetType().GetHashCode() ^ GetAsString().GetHashCode();
        }
    }
}
