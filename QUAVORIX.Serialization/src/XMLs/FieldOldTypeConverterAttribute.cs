/*
 * Attribute, repeatable on a field, that only records a converter Type; nothing here checks what
 * that type implements.
 */
using System;

namespace QUAVORIX.Serialization.XMLs
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FieldOldTypeConverterAttribute : Attribute
    {
        public Type ConverterType { get; protected set; }

        public FieldOldTypeConverterAttribute(Type converterType)
        {
            this.ConverterType = converterType;
        }
    }
}
