/*
 * Static entry points turn objects into XML strings, byte arrays or files and back, all driven by
 * one shared settings object. Deserializing first picks a serializer. Each probed candidate gets
 * its own fresh reader over the same input and is asked CanDeserialize; the first that accepts
 * wins, and otherwise the fallback is used. A new reader is then opened for the real pass, so a
 * probe never leaves that reader moved. Errors are logged through Trace and become Failed with
 * default(T), or null when serializing, rather than being thrown. The instance methods forward to
 * or repeat the static ones and hold no state.
 */
using System;
using System.Reflection.Emit;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Serialization.XMLs
{
    public sealed class Serializator
    {
        /// <summary>
        /// Shared by every call and thread; no code here reassigns it, and each Get call returns
        /// new objects, so concurrent calls do not share a serializer.
        /// </summary>
        private static ISerializationSettings _settings = new DefaultSerializationSettings();

        // Deserialization
        public static T[] DeserializeArrayString<T>(string[] xmlArray)
        {
            DeserializationResult info;
            return DeserializeArrayString<T>(xmlArray, out info);
        }

        /// <summary>
        /// A null array yields Failed and null, while an empty array gives an empty result with OK.
        /// Each element goes through DeserializeString on its own, so an element that fails becomes
        /// default(T) at its index and the rest still fill in.
        /// </summary>
        public static T[] DeserializeArrayString<T>(string[] dataArray, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            if (dataArray == null)
            {
                info = DeserializationResult.Failed;
                return null;
            }

            T[] objs = new T[dataArray.Length];

            for (int i = 0; i < dataArray.Length; i++)
            {
                objs[i] = DeserializeString<T>(dataArray[i], out info);
            }

            return objs;
        }

        public static T DeserializeString<T>(string data)
        {
            DeserializationResult info;
            return DeserializeString<T>(data, out info);
        }

        /// <summary>
        /// A null string makes StringReader throw ArgumentNullException, which the catch turns into
        /// Failed and default(T).
        /// </summary>
        public static T DeserializeString<T>(string data, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            try
            {
                ISerializator serializator = null;
                // A separate reader is used per candidate because CanDeserialize reads from it;
                // the string is parsed again for each probe and once more for the real pass.
                foreach (var instance in _settings.GetNewDeserializeInstances())
                {
                    using (StringReader strReader = new StringReader(data))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(strReader, _settings.GetNewReaderSettings()))
                        {
                            if (instance.CanDeserialize(xmlReader))
                            {
                                serializator = instance;
                                break;
                            }
                        }
                    }
                }

                // With the default settings, a document that Serializator_v1 rejects goes to
                // Serializator_v0, which accepts any input.
                if (serializator == null)
                {
                    serializator = _settings.GetNewDeserializeFallbackInstance();
                }

                // Deserialize with right serializator
                using (StringReader strReader = new StringReader(data))
                {
                    using (XmlReader xmlReader = XmlReader.Create(strReader, _settings.GetNewReaderSettings()))
                    {
                        // info comes from the chosen serializer; returning inside the using blocks
                        // still disposes both readers.
                        return serializator.Deserialize<T>(xmlReader, out info);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged here, including the InvalidOperationException that
                // Serializator_v0 wraps with line and position, and the whole input string goes
                // into the trace message.
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot deserialize object from string: '{0}'", data);
                info = DeserializationResult.Failed;
                return default(T);
            }
        }

        public static T DeserializeData<T>(byte[] data)
        {
            DeserializationResult info;
            return DeserializeData<T>(data, out info);
        }

        /// <summary>
        /// Same flow as DeserializeString over a MemoryStream; XmlReader detects the encoding from
        /// the bytes, and a null array makes MemoryStream throw, ending in Failed.
        /// </summary>
        public static T DeserializeData<T>(byte[] data, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            try
            {
                ISerializator serializator = null;
                foreach (var instance in _settings.GetNewDeserializeInstances())
                {
                    using (MemoryStream memReader = new MemoryStream(data))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(memReader, _settings.GetNewReaderSettings()))
                        {
                            if (instance.CanDeserialize(xmlReader))
                            {
                                serializator = instance;
                                break;
                            }
                        }
                    }
                }

                if (serializator == null)
                {
                    serializator = _settings.GetNewDeserializeFallbackInstance();
                }

                // Deserialize with right serializator
                using (MemoryStream memReader = new MemoryStream(data))
                {
                    using (XmlReader xmlReader = XmlReader.Create(memReader, _settings.GetNewReaderSettings()))
                    {
                        return serializator.Deserialize<T>(xmlReader, out info);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                // The bytes are not included in the message, unlike the input of the string
                // variant.
                Trace.TrcFull("Cannot deserialize object from byte");
                info = DeserializationResult.Failed;
                return default(T);
            }
        }

        public static T DeserializeFile<T>(string fileName)
        {
            DeserializationResult info;
            return DeserializeFile<T>(fileName, out info);
        }

        /// <summary>
        /// A missing file returns Failed without logging. Otherwise the file is opened once per
        /// probe and once more to deserialize, which is twice with the default settings.
        /// </summary>
        public static T DeserializeFile<T>(string fileName, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            if (!File.Exists(fileName))
            {
                info = DeserializationResult.Failed;
                return default(T);
            }

            try
            {
                ISerializator serializator = null;
                foreach (var instance in _settings.GetNewDeserializeInstances())
                {
                    // UTF-8 is the fallback encoding; a byte order mark in the file still takes
                    // precedence.
                    using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(reader, _settings.GetNewReaderSettings()))
                        {
                            if (instance.CanDeserialize(xmlReader))
                            {
                                serializator = instance;
                                break;
                            }
                        }
                    }
                }

                if (serializator == null)
                {
                    serializator = _settings.GetNewDeserializeFallbackInstance();
                }

                // Deserialize with right serializator
                using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader, _settings.GetNewReaderSettings()))
                    {
                        return serializator.Deserialize<T>(xmlReader, out info);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot deserialize object from file: '{0}'", fileName);
                info = DeserializationResult.Failed;
                return default(T);
            }
        }

        // Serialization
        public static string[] SerializeArrayString(object[] objArray)
        {
            // Null gives null, and null elements give null strings because SerializeString returns
            // null for them.
            if (objArray == null)
            {
                return null;
            }

            string[] dataArray = new string[objArray.Length];

            for (int i = 0; i < objArray.Length; i++)
            {
                dataArray[i] = SerializeString(objArray[i]);
            }

            return dataArray;
        }

        /// <summary>
        /// Null input and any serialization error both return null, so callers cannot tell them
        /// apart.
        /// </summary>
        public static string SerializeString(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            try
            {
                // The XmlWriter writes to a StringWriter, so the settings' UTF-8 encoding does not
                // apply and any XML declaration names UTF-16.
                using (var sw = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(sw, _settings.GetNewWriterSettings()))
                    {
                        _settings.GetNewSerializeInstance().Serialize(xmlWriter, obj);
                        return sw.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot serialize object to string");
                return null;
            }
        }

        /// <summary>
        /// Like SerializeString, but the output bytes use the settings' UTF-8 encoding without a
        /// byte order mark.
        /// </summary>
        public static byte[] SerializeData(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            try
            {
                using (var ms = new MemoryStream())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(ms, _settings.GetNewWriterSettings()))
                    {
                        _settings.GetNewSerializeInstance().Serialize(xmlWriter, obj);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot serialize object to byte");
                return null;
            }
        }

        /// <summary>
        /// Retries only on IOException, such as a file in use, sleeping 100 ms between tries.
        /// waitingCount is checked before it is incremented, so there are up to 22 attempts and 21
        /// sleeps, about 2.1 seconds, before the error is logged and dropped. Any other exception
        /// is logged at once, and the method returns normally in every case, so failure shows only
        /// in the trace.
        /// </summary>
        public static void SerializeFile(string fileName, object obj)
        {
            int waitingCount = 0;

            while (true)
            {
                try
                {
                    // XmlWriter.Create with a path creates or overwrites the file; the break still
                    // closes it before leaving the loop, and an IOException raised while closing
                    // goes to the same retry path.
                    using (XmlWriter xmlWriter = XmlWriter.Create(fileName, _settings.GetNewWriterSettings()))
                    {
                        _settings.GetNewSerializeInstance().Serialize(xmlWriter, obj);
                        break;
                    }
                }
                catch (IOException ioException)
                {
                    if (waitingCount > 20)
                    {
                        Trace.LogException(ioException, false);
                        Trace.TrcFull("Cannot serialize object to file:'{0}'", fileName);
                        break;
                    }

                    waitingCount++;
                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                    Trace.TrcFull("Cannot serialize object to file:'{0}'", fileName);
                    break;
                }
            }
        }

        /// <summary>
        /// Forwards to the static method; instances keep no state, so any instance behaves the
        /// same.
        /// </summary>
        public string[] SerializeArrayToString(object[] objArray)
        {
            return Serializator.SerializeArrayString(objArray);
        }

        public string SerializeToString(object obj)
        {
            return Serializator.SerializeString(obj);
        }

        /// <summary>
        /// Repeats the body of SerializeData instead of calling it, so a change to one copy has to
        /// be made in the other.
        /// </summary>
        public byte[] SerializeToData(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            try
            {
                using (var ms = new MemoryStream())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(ms, _settings.GetNewWriterSettings()))
                    {
                        _settings.GetNewSerializeInstance().Serialize(xmlWriter, obj);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot serialize object to byte");
                return null;
            }
        }

        /// <summary>
        /// Repeats SerializeFile, with the same 22 attempts and 100 ms sleeps; changes must be made
        /// in both copies.
        /// </summary>
        public void SerializeToFile(string fileName, object obj)
        {
            int waitingCount = 0;

            while (true)
            {
                try
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(fileName, _settings.GetNewWriterSettings()))
                    {
                        _settings.GetNewSerializeInstance().Serialize(xmlWriter, obj);
                        break;
                    }
                }
                catch (IOException ioException)
                {
                    if (waitingCount > 20)
                    {
                        Trace.LogException(ioException, false);
                        Trace.TrcFull("Cannot serialize object to file:'{0}'", fileName);
                        break;
                    }

                    waitingCount++;
                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                    Trace.TrcFull("Cannot serialize object to file:'{0}'", fileName);
                    break;
                }
            }
        }

        public T[] DeserializeArrayFromString<T>(string[] dataArray)
        {
            DeserializationResult info;
            return DeserializeArrayString<T>(dataArray, out info);
        }

        public T[] DeserializeArrayFromString<T>(string[] dataArray, out DeserializationResult info)
        {
            return DeserializeArrayString<T>(dataArray, out info);
        }

        public T DeserializeFromString<T>(string data)
        {
            DeserializationResult info;
            return Serializator.DeserializeString<T>(data, out info);
        }

        public T DeserializeFromString<T>(string data, out DeserializationResult info)
        {
            return Serializator.DeserializeString<T>(data, out info);
        }

        public T DeserializeFromData<T>(byte[] data)
        {
            DeserializationResult info;
            return this.DeserializeFromData<T>(data, out info);
        }

        /// <summary>
        /// Repeats DeserializeData line for line, so probing or error handling changed there must
        /// be changed here too.
        /// </summary>
        public T DeserializeFromData<T>(byte[] data, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            try
            {
                ISerializator serializator = null;
                foreach (var instance in _settings.GetNewDeserializeInstances())
                {
                    using (MemoryStream memReader = new MemoryStream(data))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(memReader, _settings.GetNewReaderSettings()))
                        {
                            if (instance.CanDeserialize(xmlReader))
                            {
                                serializator = instance;
                                break;
                            }
                        }
                    }
                }

                if (serializator == null)
                {
                    serializator = _settings.GetNewDeserializeFallbackInstance();
                }

                // Deserialize with right serializator
                using (MemoryStream memReader = new MemoryStream(data))
                {
                    using (XmlReader xmlReader = XmlReader.Create(memReader, _settings.GetNewReaderSettings()))
                    {
                        return serializator.Deserialize<T>(xmlReader, out info);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot deserialize object from byte");
                info = DeserializationResult.Failed;
                return default(T);
            }
        }

        public T DeserializeFromFile<T>(string fileName)
        {
            DeserializationResult info;
            return this.DeserializeFromFile<T>(fileName, out info);
        }

        /// <summary>
        /// Repeats DeserializeFile, including the unlogged Failed for a missing file; both copies
        /// must stay in step.
        /// </summary>
        public T DeserializeFromFile<T>(string fileName, out DeserializationResult info)
        {
            info = DeserializationResult.OK;

            if (!File.Exists(fileName))
            {
                info = DeserializationResult.Failed;
                return default(T);
            }

            try
            {
                ISerializator serializator = null;
                foreach (var instance in _settings.GetNewDeserializeInstances())
                {
                    using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(reader, _settings.GetNewReaderSettings()))
                        {
                            if (instance.CanDeserialize(xmlReader))
                            {
                                serializator = instance;
                                break;
                            }
                        }
                    }
                }

                if (serializator == null)
                {
                    serializator = _settings.GetNewDeserializeFallbackInstance();
                }

                // Deserialize with right serializator
                using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader, _settings.GetNewReaderSettings()))
                    {
                        return serializator.Deserialize<T>(xmlReader, out info);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
                Trace.TrcFull("Cannot deserialize object from file: '{0}'", fileName);
                info = DeserializationResult.Failed;
                return default(T);
            }
        }
    }
}
