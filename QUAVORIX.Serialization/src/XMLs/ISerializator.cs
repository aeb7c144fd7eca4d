using System.Xml;

namespace QUAVORIX.Serialization.XMLs
{
    /// <summary>
    /// One format version of the XML serializer. An instance holds reader and writer state, so it
    /// serves a single call.
    /// </summary>
    public interface ISerializator
    {
        void Serialize(XmlWriter xmlWriter, object obj);

        /// <summary>
        /// Tells whether this version reads the document. It may advance the reader.
        /// </summary>
        bool CanDeserialize(XmlReader xmlReader);

        T Deserialize<T>(XmlReader xmlReader, out DeserializationResult info);
    }
}
