/*
 * Builds a Thickness from a bound whole number, setting only the sides named in the converter
 * parameter and leaving the other sides at zero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.Converters
{
    public class ValueToTicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int v = 0;
            // Anything that does not parse as an int, such as null or "8.5", leaves v at 0.
            int.TryParse(value?.ToString(), out v);
            string param = parameter as string;
            // Without a parameter, the input passes through unchanged instead of becoming a
            // Thickness.
            if (string.IsNullOrEmpty(param)) return value;
            var result = new Thickness();
            // Tokens are lower-cased and trimmed, so value "8" with parameter "Left, Top" gives
            // Thickness(8,8,0,0); unknown tokens are skipped.
            foreach (var s in param.ToLower().Split(new char[] { ',' }))
            {
                switch (s.Trim())
                {
                    case "left":
                        result.Left = v;
                        break;
                    case "top":
                        result.Top = v;
                        break;
                    case "right":
                        result.Right = v;
                        break;
                    case "bottom":
                        result.Bottom = v;
                        break;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
