/*
 * Attribute, repeatable on a field, recording a source and target type with a source and target
 * value; as attribute arguments the values must be constants, typeof expressions or arrays of
 * them, and nothing here checks them against the types.
 */
using System;

namespace QUAVORIX.Serialization.XMLs
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FieldValueConversionMappingAttribute : Attribute
    {
        public Type SourceType { get; protected set; }
        public Type TargetType { get; protected set; }
        public object SourceValue { get; protected set; }
        public object TargetValue { get; protected set; }

        public FieldValueConversionMappingAttribute(Type sourceType, Type targetType, object sourceValue, object targetValue)
        {
            SourceType = sourceType;
            TargetType = targetType;
            SourceValue = sourceValue;
            TargetValue = targetValue;
        }
    }
}
