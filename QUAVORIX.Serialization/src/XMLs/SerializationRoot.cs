/*
 * Wrapper holding a version attribute and a data element, registered in the cache under RootKey,
 * which must not collide with any other map key.
 */
using System;
using System.Xml.Serialization;

namespace QUAVORIX.Serialization.XMLs
{
    [SerializationWithProperty]
    [SerializationMap(RootKey)]
    internal sealed class SerializationRoot
    {
        public const string RootKey = "a7ac7e18-7a81-4a04-ba57-30e60aa5f368";

        [XmlAttribute("version")]
        public long Version { get; set; }

        [XmlElement("data")]
        public object Data { get; set; }
    }
}
