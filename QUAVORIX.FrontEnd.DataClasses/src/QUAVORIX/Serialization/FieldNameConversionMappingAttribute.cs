/*
 * Declares a class-level attribute that pairs an original field name with a new one; it only
 * stores the two strings, and a class may carry several such pairs.
 */
namespace QUAVORIX.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FieldNameConversionMappingAttribute: Attribute
    {
        public string OriginalFieldName { get; }
        public string NewFieldName { get; }

        public FieldNameConversionMappingAttribute(string originalName, string newName)
            : base()
        {
            this.OriginalFieldName = originalName;
            this.NewFieldName = newName;
        }
    }
}
