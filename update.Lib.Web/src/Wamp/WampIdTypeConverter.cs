/*
 * Lets component-model type conversion turn text, a long or an int into a WampId, and turn a
 * WampId into a long or text. CanConvertFrom and CanConvertTo announce the accepted types.
 * ConvertFrom and ConvertTo do the work and pass every other type to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// Converts a <see cref="WampId"/> from and to its number, written as text or held as an integer.
    /// </summary>
    public sealed class WampIdTypeConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(long) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(long) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                // Parses with the invariant culture and NumberStyles.Integer, so surrounding white
                // space and a leading sign are accepted: " -12 " gives -12. Other text throws
                // FormatException, and digits outside the long range throw OverflowException.
                return new WampId(long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture));
            }

            if (value is long || value is int)
            {
                // An int is widened to long, so 42 and 42L give equal ids.
                return new WampId(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is WampId && destinationType == typeof(long))
            {
                return ((WampId)value).Value;
            }

            if (value is WampId && destinationType == typeof(string))
            {
                return value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
