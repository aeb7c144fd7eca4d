/*
 * Attribute that may appear several times on a class, each instance pairing an original field name
 * with a new one; it stores the two strings without checking them.
 */
using System;

namespace QUAVORIX.Serialization.XMLs
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FieldNameConversionMappingAttribute : Attribute
    {
        public string OriginalFieldName { get; }
        public string NewFieldName { get; }

        public FieldNameConversionMappingAttribute(string originalName, string newName)
        {
            this.OriginalFieldName = originalName;
            this.NewFieldName = newName;
        }
    }
}
