using System.Xml;

namespace QUAVORIX.Serialization.XMLs
{
    /// <summary>
    /// Hands out the serializators and XML settings that Serializator uses. Every call returns new
    /// instances.
    /// </summary>
    public interface ISerializationSettings
    {
        /// <summary>
        /// Readers tried in order; the first whose CanDeserialize accepts the input reads it.
        /// </summary>
        ISerializator[] GetNewDeserializeInstances();

        ISerializator GetNewDeserializeFallbackInstance();

        ISerializator GetNewSerializeInstance();

        XmlWriterSettings GetNewWriterSettings();

        XmlReaderSettings GetNewReaderSettings();
    }
}
