/*
 * CreateInstance calls the parameterless constructor and reports its absence as
 * ExceptionMissingDefaultConstructor; GetDefaultValue returns a boxed zero value for value types
 * (0 for int) and null for reference types.
 */
using System;
using System.Reflection;

namespace QUAVORIX.Serialization.XMLs
{
    public static class TypeExtensions
    {
        public static object CreateInstance(this Type type)
        {
            try
            {
                return Activator.CreateInstance(type);
            }
            catch (MissingMethodException mme)
            {
                throw new ExceptionMissingDefaultConstructor(type, mme);
            }
        }
        public static object GetDefaultValue(this Type source)
        {
            if (source.IsValueType)
            {
                return Activator.CreateInstance(source);
            }
            else
            {
                return null;
            }
        }
    }
}
