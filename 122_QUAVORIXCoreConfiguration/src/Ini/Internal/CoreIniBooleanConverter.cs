using System;
using System.ComponentModel;
using System.Globalization;



namespace QUAVORIX.Core.Configuration.Ini.Internal
{
    internal class CoreIniBooleanConverter : BooleanConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any string other than YES or Y, case-insensitive, gives false; "true" also gives
            // false here.
            var str = (value as string)?.ToUpper();
            if (str != null)
            {
                return str == "YES" || str == "Y";
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
