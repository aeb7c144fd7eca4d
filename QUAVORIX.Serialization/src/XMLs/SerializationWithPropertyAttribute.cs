/*
 * Marker attribute with no data, allowed once per class.
 */
using System;

namespace QUAVORIX.Serialization.XMLs
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SerializationWithPropertyAttribute : Attribute
    {
    }
}
