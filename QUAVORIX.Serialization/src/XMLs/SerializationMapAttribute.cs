/*
 * Gives a class or enum one key, which the cache registers for the type along with the key plus
 * "[]" for its array type.
 */
using System;

namespace QUAVORIX.Serialization.XMLs
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum, AllowMultiple = false)]
    public class SerializationMapAttribute : Attribute
    {
        public string Key { get; private set; }

        public SerializationMapAttribute(string key)
        {
            this.Key = key;
        }
    }
}
