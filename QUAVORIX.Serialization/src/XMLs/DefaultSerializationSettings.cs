/*
 * Supplies the default setup: a single Serializator_v1 as the only probed deserializer,
 * Serializator_v0 as the fallback, Serializator_v1 for writing, and reader and writer settings.
 * Each getter builds new objects on every call, so no serializer or settings object is shared
 * between operations.
 */
using System.Xml;

namespace QUAVORIX.Serialization.XMLs
{
    internal sealed class DefaultSerializationSettings : ISerializationSettings
    {
        public ISerializator[] GetNewDeserializeInstances()
        {
            return new ISerializator[] { new Serializator_v1() };
        }

        public ISerializator GetNewDeserializeFallbackInstance()
        {
            return new Serializator_v0();
        }

        public ISerializator GetNewSerializeInstance()
        {
            return new Serializator_v1();
        }

        public XmlWriterSettings GetNewWriterSettings()
        {
            // One-space indentation with CRLF breaks, newlines inside text also replaced by CRLF,
            // UTF-8 without a byte order mark, and no rejection of characters invalid in XML.
            return new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = " ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace,
                Encoding = new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false),
                CheckCharacters = false,
            };
        }

        public XmlReaderSettings GetNewReaderSettings()
        {
            return new XmlReaderSettings()
            {
                CheckCharacters = false,
            };
        }
    }
}
