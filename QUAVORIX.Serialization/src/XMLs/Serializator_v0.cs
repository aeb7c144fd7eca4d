/*
 * Fallback serializer with no header check: CanDeserialize accepts any reader, and Deserialize and
 * Serialize hand the given reader or writer to the base class before calling its DeserializeObject
 * or SerializeObject. Failures are rethrown as InvalidOperationException with the original cause
 * inside, plus the reader's line and position when available. Thread-abort, stack-overflow and
 * out-of-memory exceptions pass through unwrapped. Reader and Writer are stored on the instance,
 * so concurrent calls on one instance would overwrite each other's reader or writer.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace QUAVORIX.Serialization.XMLs
{
    internal sealed class Serializator_v0 : BaseSerializator
    {
        /// <summary>
        /// Because any input is accepted, the default settings offer this class only as the
        /// fallback after the probed serializers.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            // La versione 0 non ha nessun tipo di header specifico, quindi accetta tutto.
            return true;
        }
        public override T Deserialize<T>(XmlReader xmlReader, out DeserializationResult info)
        {
            try
            {
                this.Reader = xmlReader;
                object obj = this.DeserializeObject(out info);

                // A result that is not a T, null included, returns default(T).
                if (obj is T)
                {
                    return (T)obj;
                }

                return default(T);
            }
            catch (Exception ex)
            {
                if (ex is System.Threading.ThreadAbortException || ex is StackOverflowException || ex is OutOfMemoryException)
                {
                    throw;
                }

                // Errors from reflection-invoked code arrive wrapped in TargetInvocationException;
                // unwrapping makes the real error the inner exception of the new one.
                if (ex is TargetInvocationException)
                {
                    ex = ex.InnerException; // Unwrap the exception
                }

                // The line and position are where the reader stopped when the error surfaced.
                if (xmlReader is IXmlLineInfo)
                {
                    IXmlLineInfo xli = xmlReader as IXmlLineInfo;
                    throw new InvalidOperationException("Serializator_v0 failed at line='" + xli.LineNumber.ToString(CultureInfo.InvariantCulture) + "', position='" + xli.LinePosition.ToString(CultureInfo.InvariantCulture) + "'", ex);
                }
                else
                {
                    throw new InvalidOperationException("Serializator_v0 failed", ex);
                }
            }
        }

        public override void Serialize(XmlWriter xmlWriter, object obj)
        {
            try
            {
                this.Writer = xmlWriter;
                this.SerializeObject(obj);
            }
            catch (Exception ex)
            {
                if (ex is System.Threading.ThreadAbortException || ex is StackOverflowException || ex is OutOfMemoryException)
                {
                    throw; // Should not be wrapped
                }

                if (ex is TargetInvocationException)
                {
                    ex = ex.InnerException; // Unwrap the exception
                }

                // A writer has no line information, so the wrapper carries only the cause.
                throw new InvalidOperationException("Serializator_v0 failed", ex);
            }
        }
    }
}
