/*
 * Converts configuration strings to booleans, accepting yes-style spellings as well as true, and
 * passes any non-string value to the standard BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;



namespace QUAVORIX.Core.Configuration.Ini.Internal
{
    internal class CoreIniBooleanConverter : BooleanConverter
    {
        /// <summary>
        /// Only strings are reported as convertible, so other source types get false here even
        /// though ConvertFrom would hand them to the base converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // YES, Y or TRUE, case-insensitive, gives true; any other string gives false.
            var str = (value as string)?.ToUpper();
            if (str != null)
            {
                return str == "YES" || str == "Y" || (bool.TryParse(str, out var parsed) && parsed);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
