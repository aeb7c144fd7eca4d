/*
 * Turns an exception into a Base64 string and back, using BinaryFormatter on a Wrapper that stores
 * the exception together with its runtime type. SerializeException returns an empty string for
 * null. DeserializeException decodes the text and reads it back through WrapperBinder, which
 * rejects any type outside a short allowed set. It returns null when the input is empty, is not
 * valid Base64 or does not hold a Wrapper.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace QUAVORIX.Serialization
{
    /// <summary>
    /// Exception whose message is built from the given type, which it also keeps in SourceType.
    /// </summary>
    public class ExceptionMissingDefaultConstructor : ApplicationException
    {
        public Type SourceType;
        public  ExceptionMissingDefaultConstructor(Type myType, Exception innerException=null) : base(string.Format("Missing base constructor for type {0}", myType), innerException)
        {
            SourceType = myType;
        }
    }

    public static class ExceptionSerializer
    {
        [Serializable]
        internal class Wrapper
        {
            /// <summary>
            /// Runtime type recorded at serialization, used on the way back to cast the exception.
            /// </summary>
            public Type Type { get; set; }
            public Exception Exception { get; set; }
        }

        /// <summary>
        /// Lets through only the wrapper, exceptions and what mscorlib writes for them (their Type and Data).
        /// </summary>
        private sealed class WrapperBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType gives null for a name it cannot resolve, and null fails every test
                // below, so unknown types end in the throw.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(Wrapper) || typeof(Exception).IsAssignableFrom(type) || type != null && type.Assembly == typeof(object).Assembly &&
                    (type.FullName == "System.UnitySerializationHolder" || type.FullName.StartsWith("System.Collections.ListDictionaryInternal", StringComparison.Ordinal)))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed in a serialized exception: " + typeName);
            }
        }

        public static string SerializeException(Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            using (var stream = new MemoryStream())
            {
                var serializer = new BinaryFormatter();
                // The exception is wrapped so its concrete type travels beside it in one graph.
                serializer.Serialize(stream, new Wrapper { Type = ex.GetType(), Exception = ex });

                stream.Seek(0, SeekOrigin.Begin);

                return Convert.ToBase64String(stream.GetBuffer());
            }
        }

        /// <summary>
        /// Gives back false and an empty array for malformed Base64 instead of letting the
        /// exception escape.
        /// </summary>
        private static bool TryFromBase64String(string val, out byte[] output)
        {
            output = new byte[0];
            try
            {
                output = Convert.FromBase64String(val);
                return true;
            }
            catch (Exception)
            {
                //ignore
            }
            return false;
        }

        public static Exception DeserializeException(string base64String)
        {
            if (!string.IsNullOrEmpty(base64String) && TryFromBase64String(base64String, out byte [] arr))
            {
                using (var stream = new MemoryStream(arr))
                {
                    // The binder is set before Deserialize, so a disallowed type stops the read
                    // with a SerializationException.
                    var deserializer = new BinaryFormatter { Binder = new WrapperBinder() };
                    if (deserializer.Deserialize(stream) is Wrapper wrapper)
                    {
                        //depends on the overall deserialization process if it is indeed the exception we marshalled
                        if (wrapper.Exception == null)
                        {
                            return null;
                        }
                        // When the stored type is the exception's own type, Convert.ChangeType
                        // hands the object back unchanged.
                        return Convert.ChangeType(wrapper.Exception,wrapper.Type) as Exception;
                    }

                }
            }

            // Reached for empty or undecodable input, or when the root object is not a Wrapper.
            return null;
        }


    }
}
