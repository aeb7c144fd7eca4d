/*
 * Declares a field-level attribute that holds a converter Type; the constructor stores the type as
 * given without checking it, and one field may carry several.
 */
namespace QUAVORIX.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FieldOldTypeConverterAttribute : Attribute
    {
        public Type ConverterType { get; protected set; }

        public FieldOldTypeConverterAttribute(Type converterType)
            :base()
        {
            this.ConverterType = converterType;
        }
    }
}
