/*
 * Lets TypeConverter users turn text into McaValue objects and turn them back into display text. A
 * generic base does the work for any McaValue kind that has a parameterless constructor, and the
 * closed subclasses below fix one value kind each.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RallaTec.BusinessRules
{
    /// <summary>
    /// Converts a value of one McaValue kind to and from its text form; empty text is a null value.
    /// </summary>
    public class McaValueConverter<T> : TypeConverter where T : McaValue, new()
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // A non-null input that is not a string goes to the base converter; a null input falls
            // through and yields a new value whose InnerValue is null.
            if (value != null && text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            T result = new T();
            result.InnerValue = text;
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            McaValue mcaValue = value as McaValue;
            if (destinationType == typeof(string) && mcaValue != null)
            {
                return mcaValue.GetDisplayValue();
            }
            // Any other target type, or a value that is not an McaValue, is left to the base
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class McaStringValueConverter : McaValueConverter<McaStringValue> { }

    public class McaBoolValueConverter : McaValueConverter<McaBoolValue> { }

    public class McaDecimalValueConverter : McaValueConverter<McaDecimalValue> { }

    public class McaDateTimeValueConverter : McaValueConverter<McaDateTimeValue> { }
}
