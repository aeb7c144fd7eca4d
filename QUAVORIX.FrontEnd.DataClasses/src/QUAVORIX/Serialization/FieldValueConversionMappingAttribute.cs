/*
 * Declares a repeatable field-level attribute that records one value mapping, pairing a source
 * type and value with a target type and value.
 */
namespace QUAVORIX.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FieldValueConversionMappingAttribute: Attribute
    {
        public Type SourceType { get; protected set; }
        public Type TargetType { get; protected set; }
        /// <summary>
        /// Both values are typed object, so attribute arguments must be constants, typeof
        /// expressions or arrays; nothing here checks that they match SourceType or TargetType.
        /// </summary>
        public object SourceValue { get; protected set; }
        public object TargetValue { get; protected set; }

        public FieldValueConversionMappingAttribute(Type sourceType, Type targetType, object sourceValue, object targetValue) 
            :base()
        {
            this.SourceType = sourceType;
            this.TargetType = targetType;
            this.SourceValue = sourceValue;
            this.TargetValue = targetValue;
        }
    }
}
