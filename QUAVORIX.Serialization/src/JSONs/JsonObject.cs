/*
 * Stores one JSON object as a name-to-value map kept sorted by key, so enumeration and output
 * follow key order rather than insertion order. The indexer setter admits only JSON-friendly
 * values: it turns bool into "true"/"false", DateTime into invariant ISO-style text and DBNull
 * into null, and rejects anything else. The typed getters read values back through Convert with
 * invariant number formatting, and they wrap failures, a missing key included, in
 * ArgumentException. Some getters instead treat a string field as XML or Base64 text, and ToString
 * writes the members through a JsonSerializer, recursing into nested objects and arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using QUAVORIX.Serialization;

namespace QUAVORIX.Serialization.JSONs
{
    public class JsonObject
    {
        /// <summary>
        /// Values set through the indexer are null, string, the listed numeric types, JsonObject or
        /// JsonArray; SetString writes here directly without that filtering.
        /// </summary>
        private readonly SortedDictionary<string, object> data = new SortedDictionary<string, object>();

        public JsonObject()
        {
        }

        /// <summary>
        /// Each column is stored through the indexer under JsonSerializer.CamelCase of its name, so
        /// DBNull cells become null and unsupported cell types throw ArgumentException; two columns
        /// mapping to the same key leave only the later value.
        /// </summary>
        public JsonObject(DataRow dataRow)
        {
            DataColumnCollection columns = dataRow.Table.Columns;
            for (int x = 0; x < columns.Count; x++)
            {
                string column = JsonSerializer.CamelCase(columns[x].ColumnName);
                this[column] = dataRow[x];
            }
        }

        public object this[string name]
        {
            get
            {
                // A missing name throws KeyNotFoundException; use ContainsField or GetString with
                // a default to probe.
                return data[name];
            }
            set
            {
                if (value == null)
                {
                    data[name] = null;
                }
                else if (value is string)
                {
                    data[name] = value;
                }
                else if (value is int)
                {
                    data[name] = value;
                }
                else if (value is long)
                {
                    data[name] = value;
                }
                else if (value is decimal)
                {
                    data[name] = value;
                }
                else if (value is float)
                {
                    data[name] = value;
                }
                else if (value is double)
                {
                    data[name] = value;
                }
                else if (value is bool)
                {
                    // Booleans are kept as text, so GetString returns "true" or "false" and
                    // GetBool converts them back through Convert.ToBoolean.
                    var b = (bool)value;
                    data[name] = (b ? "true" : "false");
                }
                else if (value is DateTime)
                {
                    var date = (DateTime)value;
                    // A value at exactly midnight keeps only yyyy-MM-dd, whole seconds drop the
                    // fraction, and otherwise milliseconds are kept; no kind or offset is written,
                    // and each shape appears in dateFormats so ToDateTime can read it back.
                    if (date == date.Date)
                        data[name] = date.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                    else
                    if (date.Millisecond == 0)
                        data[name] = date.ToString("yyyy-MM-ddTHH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                    else
                        data[name] = date.ToString("yyyy-MM-ddTHH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
                }
                else if (value is JsonObject)
                {
                    data[name] = value;
                }
                else if (value is JsonArray)
                {
                    data[name] = value;
                }
                else if (value is DBNull)
                {
                    data[name] = null;
                }
                else
                {
                    // Any other type, e.g. a Guid or a byte[], is rejected, so such values must be
                    // converted first (for bytes, a Base64 string that GetBytes decodes).
                    throw new ArgumentException($"Invalid json type {value.GetType().Name} - '{value}'");
                }
            }
        }

        public IEnumerable<string> Keys => data.Keys;

        public bool ContainsField(string fieldName)
        {
            return data.ContainsKey(fieldName);
        }

        /// <summary>
        /// For a present key, a stored null returns null even when a default is given; the default
        /// is used only for a missing key, and a null default makes a missing key throw.
        /// </summary>
        public string GetString(string fieldName, string defaultValue = null)
        {
            if (data.TryGetValue(fieldName, out var obj))
            {
                return obj?.ToString();
            }
            if (defaultValue != null)
            {
                return defaultValue;
            }
            throw new ArgumentException($"Invalid field name -> '{fieldName}'");
        }
        [Obsolete("Use the indexer instead")]
        public void SetString(string fieldName, string value)
        {
            data[fieldName] = value;
        }

        public int GetInt(string fieldName)
        {
            return GetInt(fieldName, null);
        }

        /// <summary>
        /// Convert.ToInt32 accepts stored numbers and numeric strings and turns a stored null into
        /// 0; a missing key or unconvertible text falls to the default when one is given, otherwise
        /// ArgumentException with the cause inside.
        /// </summary>
        public int GetInt(string fieldName, int? defaultValue)
        {
            try
            {
                return Convert.ToInt32(data[fieldName]);
            }
            catch (Exception ex)
            {
                if (defaultValue.HasValue)
                {
                    return defaultValue.Value;
                }
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        /// <summary>
        /// Unlike GetInt there is no default; every failure, missing key included, becomes
        /// ArgumentException carrying the original exception.
        /// </summary>
        public long GetLong(string fieldName)
        {
            try
            {
                return Convert.ToInt64(data[fieldName]);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }


        /// <summary>
        /// Strings are parsed with the invariant number format, so "1.5" reads as 1.5 whatever the
        /// current culture.
        /// </summary>
        public decimal GetDecimal(string fieldName)
        {
            try
            {
                return Convert.ToDecimal(data[fieldName], NumberFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public float GetFloat(string fieldName)
        {
            try
            {
                return Convert.ToSingle(data[fieldName], NumberFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public double GetDouble(string fieldName)
        {
            try
            {
                return Convert.ToDouble(data[fieldName], NumberFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public bool GetBool(string fieldName)
        {
            try
            {
                var value = data[fieldName];
                // A stored null reads as false rather than throwing.
                if (value == null)
                {
                    return false;
                }
                try
                {
                    // Integer text is read as a number first, so "0" gives false and "2" gives
                    // true; other values, such as the "true"/"false" strings the setter stores, go
                    // to Convert.ToBoolean.
                    if ((value is string) && int.TryParse(value.ToString(), out int n))
                    {
                        return Convert.ToBoolean(n);
                    }
                    return Convert.ToBoolean(value);
                }
                catch
                {
                    // Values Convert.ToBoolean cannot handle yield false, so only a missing key
                    // reaches the outer catch.
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public JsonArray GetArray(string fieldName)
        {
            try
            {
                // A stored null returns null; any non-array value makes the cast throw
                // InvalidCastException, wrapped as ArgumentException.
                return (JsonArray)data[fieldName];
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public string[] GetStringArray(string fieldName)
        {
            try
            {
                JsonArray array = (JsonArray)data[fieldName];
                var stringArray = new string[array.Count];
                for (int i = 0; i < array.Count; i++)
                {
                    // Each element's ToString is used, so a nested JsonObject gives its JSON text,
                    // and a null element throws, wrapped as ArgumentException.
                    stringArray[i] = array[i].ToString();
                }
                return stringArray;
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        /// <summary>
        /// ParseExact tries these in turn and each must match the whole string; the first three are
        /// the shapes the setter writes, and the minute-only form is also accepted on read.
        /// </summary>
        private static readonly string[] dateFormats = new string[] {
            "yyyy-MM-ddTHH:mm:ss.fff",
            "yyyy-MM-ddTHH:mm:ss",
            "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm"
            };

        public DateTime GetDateTime(string fieldName)
        {
            try
            {
                // A stored null fails on ToString and is reported as ArgumentException.
                return ToDateTime(data[fieldName].ToString());
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        /// <summary>
        /// One trailing Z is removed and the text is parsed as an unspecified-kind time with no UTC
        /// conversion; any other offset suffix fails to match, and a null string throws.
        /// </summary>
        public static DateTime ToDateTime(string date)
        {
            if (date.EndsWith("Z"))
            {
                date = date.Substring(0, date.Length - 1);
            }
            return DateTime.ParseExact(date, dateFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
        }

        public byte[] GetBytes(string fieldName)
        {
            try
            {
                // GetString without a default throws for a missing key; a null or empty stored
                // string returns null rather than an empty array.
                string base64 = GetString(fieldName);
                if (string.IsNullOrEmpty(base64))
                {
                    return null;
                }
                return Convert.FromBase64String(base64);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }


        public byte[][] GetBytesArray(string fieldName)
        {
            try
            {
                JsonArray array = (JsonArray)data[fieldName];
                byte[][] result = new byte[array.Count][];
                for (int i = 0; i < array.Count; i++)
                {
                    // Elements must be strings or the cast throws; null or empty elements leave
                    // that slot null, so the result keeps the array's length.
                    string base64 = (string)array[i];
                    if (!string.IsNullOrEmpty(base64))
                    {
                        result[i] = Convert.FromBase64String(base64);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public JsonObject GetObject(string fieldName)
        {
            try
            {
                // A nested JsonObject is returned as is; any other non-null value is rendered with
                // ToString and parsed as JSON text, and a stored null returns null.
                JsonObject jsonObject = data[fieldName] as JsonObject;
                if (jsonObject != null)
                {
                    return jsonObject;
                }
                if (data[fieldName] != null)
                {
                    return JsonParser.Parse(data[fieldName].ToString());
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public T GetObject<T>(string fieldName)
        {
            try
            {
                // The field must hold XML text for T, read through XMLs.Serializator; null or
                // empty text gives default(T).
                string jsonXmlString = GetString(fieldName);
                if (string.IsNullOrEmpty(jsonXmlString))
                {
                    return default(T);
                }
                return XMLs.Serializator.DeserializeString<T>(jsonXmlString);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public T[] GetObjectArray<T>(string fieldName)
        {
            try
            {
                JsonArray array = (JsonArray)data[fieldName];
                T[] result = new T[array.Count];
                // One serializator instance handles every element, each element's ToString being
                // the text it reads.
                XMLs.Serializator serializator = new XMLs.Serializator();
                for (int i = 0; i < array.Count; i++)
                {
                    result[i] = serializator.DeserializeFromString<T>(array[i].ToString());
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"Invalid field name -> '{fieldName}'", ex);
            }
        }

        public DataSet GetDataSet(string fieldName)
        {
            // The text is read with ReadXml, so it must be XML; a missing key throws from
            // GetString here with no extra wrapping.
            string json = GetString(fieldName);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            using (StringReader jsonStringReader = new StringReader(json))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(jsonStringReader);
                return ds;
            }
        }

        public DataTable GetDataTable(string fieldName)
        {
            // Same flow as GetDataSet, but it loads a single DataTable.
            string json = GetString(fieldName);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            using (StringReader jsonStringReader = new StringReader(json))
            {
                DataTable dt = new DataTable();
                dt.ReadXml(jsonStringReader);
                return dt;
            }
        }

        public override string ToString()
        {
            // ToString(JsonSerializer) writes only the members with no start or end object call,
            // as JsonExtensions does for dictionaries, so any enclosing of the output is left to
            // Close.
            var json = new JsonSerializer();
            ToString(json);
            return json.Close();
        }

        /// <summary>
        /// The caller must have the serializer inside an object; nested objects get a name plus
        /// their own start and end calls, arrays write their own markers, and everything else,
        /// nulls included, goes through WritePair.
        /// </summary>
        internal void ToString(JsonSerializer json)
        {
            foreach (var key in data.Keys)
            {
                var value = data[key];
                {
                    var jsonValue = value as JsonObject;
                    if (jsonValue != null)
                    {
                        json.WriteName(key);
                        json.WriteStartObject();
                        jsonValue.ToString(json);
                        json.WriteEndObject();
                        continue;
                    }
                }
                {
                    var jsonValue = value as JsonArray;
                    if (jsonValue != null)
                    {
                        json.WriteName(key);
                        jsonValue.ToString(json);
                        continue;
                    }
                }
                json.WritePair(key, value);
            }
        }
    }
}
