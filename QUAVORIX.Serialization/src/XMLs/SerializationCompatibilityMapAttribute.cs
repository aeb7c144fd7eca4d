using System;

namespace QUAVORIX.Serialization.XMLs
{
    /// <summary>
    /// Attributo obsoleto ed utilizzato per la compatibilità con versioni
    /// precedenti, utilizzare SerializationMapAttribute se possibile.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum, AllowMultiple = true)]
    public class SerializationCompatibilityMapAttribute : Attribute
    {
        public string Key { get; private set; }

        /// <summary>
        /// Its keys feed the same key map as SerializationMap. A key clash with another type is
        /// reported as a duplicate.
        /// </summary>
        public SerializationCompatibilityMapAttribute(string key)
        {
            this.Key = key;
        }
    }
}
