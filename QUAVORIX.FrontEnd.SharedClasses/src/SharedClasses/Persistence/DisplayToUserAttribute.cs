/*
 * Describes how a property appears in a user-facing list: whether it is shown, its sort position,
 * its column width percent, a value that marks the row as an error, and that row's colour name.
 * The static helpers work through reflection. GetProperties filters on the DisplayToUser flag, and
 * GetOrderByList sorts the names of displayed properties by OrderBy. GetColumnPercent reads a
 * property's width, and IsErrorValueMatching compares an object's property values with their error
 * values and picks the row colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace QUAVORIX.FrontEnd.SharedClasses.Persistence
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayToUserAttribute : Attribute
    {
        public bool   DisplayToUser   { get;set; }
        public int    OrderBy         { get;set; }
        public int    ColumnPercent   { get;set; }
        public object ErrorValue      { get;set; } = null;
        public string ErrorRowColor   { get;set; }

        /// <summary>
        /// With display false it returns properties explicitly marked DisplayToUser = false;
        /// properties without the attribute are never returned.
        /// </summary>
        public static List<PropertyInfo> GetProperties(Type type, bool display = true)
        {
            return
                type
                    .GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(DisplayToUserAttribute), true).Any(ca => ((DisplayToUserAttribute)ca).DisplayToUser == display))
                    .ToList();
        }

        public static List<PropertyInfo> GetProperties<T>(bool display = true)
        {
            return
                typeof(T)
                    .GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(DisplayToUserAttribute), true).Any(ca => ((DisplayToUserAttribute)ca).DisplayToUser == display))
                    .ToList();
        }

        public static List<string> GetOrderByList<T>()
        {
            return
                GetProperties<T>(true)
                    .OrderBy(p => p.GetCustomAttributes(typeof(DisplayToUserAttribute)).Where(ca => ((DisplayToUserAttribute)ca).OrderBy > 0).Select(ca => ((DisplayToUserAttribute)ca).OrderBy).DefaultIfEmpty(int.MaxValue).Min())
                    .Select(x => x.Name)
                    .ToList();
        }

        public static int GetColumnPercent(PropertyInfo p)
        {
            // A property without the attribute gets width 0.
            return ((DisplayToUserAttribute)p.GetCustomAttributes(typeof(DisplayToUserAttribute), true).FirstOrDefault())?.ColumnPercent ?? 0;
        }

        public static bool IsErrorValueMatching(object o, out Color errorColor, out List<PropertyInfo> errorProperties)
        {

            // default(Color) stands for "no colour chosen yet" in the loop below.
            Color color = default(Color);

            errorProperties =
                o.GetType()
                    .GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(DisplayToUserAttribute), true).Any(ca =>
                    {
                        object errorValue = ((DisplayToUserAttribute)ca).ErrorValue;
                        // Equals compares the boxed values, so the types must match: an int
                        // ErrorValue of 0 does not match a decimal property holding 0.
                        bool match = errorValue != null && errorValue.Equals(p.GetValue(o));

                        // The first match with a known colour name sets the colour; later matches
                        // and unknown names leave it unchanged.
                        if (match && color == default(Color) && !String.IsNullOrWhiteSpace(((DisplayToUserAttribute)ca).ErrorRowColor))
                        {
                            Color fromName = Color.FromName(((DisplayToUserAttribute)ca).ErrorRowColor);

                            if (fromName.IsKnownColor)
                                color = fromName;
                        }

                        return match;
                    }))
                    .ToList();

            bool result = errorProperties != null && errorProperties.Count > 0;

            if (result && color == default(Color))
                color = Color.Red;

            errorColor = color;

            return result;
        }
    }
}
