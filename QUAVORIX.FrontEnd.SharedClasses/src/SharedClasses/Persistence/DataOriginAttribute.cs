/*
 * Marks a property as taking its value from another table, described by OriginProperty,
 * OriginTable and TargetField. The two GetValidProperties methods return the public properties
 * whose attribute, inherited ones included, has all three values non-blank. GetOriginData reads
 * the first such attribute into out parameters and reports whether all three are non-blank, so
 * callers can skip incomplete markings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QUAVORIX.FrontEnd.SharedClasses.Persistence
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DataOriginAttribute : Attribute
    {
        public string OriginProperty   {get;set;}
        public string OriginTable      {get;set;}
        /// <summary>
        /// Defaults to "code", so a usage that sets only OriginProperty and OriginTable is already
        /// valid.
        /// </summary>
        public string TargetField      {get;set;} = "code";

        public static List<PropertyInfo> GetValidProperties(Type type)
        {
            return
                type
                    .GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(DataOriginAttribute), true).Any(ca => !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).OriginProperty) && !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).OriginTable) && !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).TargetField)))
                    .ToList();
        }

        public static List<PropertyInfo> GetValidProperties<T>()
        {
            return
                typeof(T)
                    .GetProperties()
                    .Where(p => p.GetCustomAttributes(typeof(DataOriginAttribute), true).Any(ca => !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).OriginProperty) && !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).OriginTable) && !String.IsNullOrWhiteSpace(((DataOriginAttribute)ca).TargetField)))
                    .ToList();
        }

        public static bool GetOriginData(PropertyInfo p, out string originProperty, out string originTable, out string targetField)
        {
            // Without the attribute all three outputs are null and the method returns false.
            DataOriginAttribute attribute = p.GetCustomAttributes(typeof(DataOriginAttribute), true)?.FirstOrDefault() as DataOriginAttribute;

            originProperty = attribute?.OriginProperty; 
            originTable = attribute?.OriginTable;
            targetField = attribute?.TargetField;

            return !String.IsNullOrWhiteSpace(originProperty) && !String.IsNullOrWhiteSpace(originTable) && !String.IsNullOrWhiteSpace(targetField);
        }
    }
}
