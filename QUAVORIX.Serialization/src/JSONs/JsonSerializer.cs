using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace QUAVORIX.Serialization.JSONs
{
    /// <summary>
    /// Forward-only JSON text writer. A name written at the top level opens an implicit root
    /// object; Close ends every container still open and returns the text ("{}" when nothing was
    /// written). Values the readers of JsonObject expect: DateTime as "yyyy-MM-dd[THH:mm:ss[.fff]]",
    /// byte[] as base64, enums by name, DataSet and DataTable as XML with schema, and any other
    /// class as its Serializator XML string.
    /// </summary>
    public class JsonSerializer
    {
        private readonly StringBuilder text = new StringBuilder();
        private readonly Stack<char> closers = new Stack<char>();
        private bool needComma;

        /// <summary>
        /// "line_num" gives "lineNum", "ID" gives "id", "CustomerName" gives "customerName".
        /// </summary>
        public static string CamelCase(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            var sb = new StringBuilder(name.Length);
            foreach (string part in name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string p = part.ToUpperInvariant() == part ? part.ToLowerInvariant() : part;
                sb.Append(sb.Length == 0 ? char.ToLowerInvariant(p[0]) : char.ToUpperInvariant(p[0])).Append(p, 1, p.Length - 1);
            }
            return sb.ToString();
        }

        private void Next()
        {
            if (needComma)
            {
                text.Append(',');
            }
            needComma = false;
        }

        public void WriteName(string name)
        {
            if (closers.Count == 0)
            {
                WriteStartObject();
            }
            Next();
            WriteQuoted(name);
            text.Append(':');
        }

        public void WriteStartObject()
        {
            Next();
            text.Append('{');
            closers.Push('}');
        }

        public void WriteEndObject()
        {
            text.Append(closers.Pop());
            needComma = true;
        }

        public void WriteStartArray()
        {
            Next();
            text.Append('[');
            closers.Push(']');
        }

        public void WriteEndArray()
        {
            WriteEndObject();
        }

        public void WritePair(string name, object value, bool asString = false)
        {
            WriteName(name);
            WriteValue(value, true, asString);
        }

        /// <summary>
        /// Writes name: { pairs[0]: pairs[1], pairs[2]: pairs[3], ... }.
        /// </summary>
        public void WriteObjectPairs(string name, params object[] pairs)
        {
            WriteName(name);
            WriteStartObject();
            for (int i = 0; pairs != null && i + 1 < pairs.Length; i += 2)
            {
                WritePair(Convert.ToString(pairs[i], CultureInfo.InvariantCulture), pairs[i + 1]);
            }
            WriteEndObject();
        }

        /// <summary>
        /// writeEmpty false writes an empty collection as null; asString quotes numbers and bools.
        /// </summary>
        public void WriteValue(object value, bool writeEmpty = true, bool asString = false)
        {
            if (value is JsonObject jsonObject)
            {
                WriteStartObject();
                jsonObject.ToString(this);
                WriteEndObject();
                return;
            }
            if (value is JsonArray jsonArray)
            {
                jsonArray.ToString(this);
                return;
            }
            if (value is IDictionary dictionary)
            {
                WriteStartObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    WritePair(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), entry.Value, asString);
                }
                WriteEndObject();
                return;
            }
            Type type = value?.GetType();
            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
            {
                WriteStartObject();
                WritePair(Convert.ToString(type.GetProperty("Key").GetValue(value), CultureInfo.InvariantCulture), type.GetProperty("Value").GetValue(value), asString);
                WriteEndObject();
                return;
            }
            if (value is IEnumerable list && !(value is string) && !(value is byte[]))
            {
                var items = new List<object>();
                foreach (object item in list)
                {
                    items.Add(item);
                }
                if (items.Count == 0 && !writeEmpty)
                {
                    WriteValue(null);
                    return;
                }
                WriteStartArray();
                foreach (object item in items)
                {
                    WriteValue(item, writeEmpty, asString);
                }
                WriteEndArray();
                return;
            }

            Next();
            needComma = true;
            if (value == null || value is DBNull)
            {
                text.Append("null");
            }
            else if (value is string || value is char || value is Enum || value is Guid)
            {
                WriteQuoted(value.ToString());
            }
            else if (value is bool)
            {
                string b = (bool)value ? "true" : "false";
                text.Append(asString ? "\"" + b + "\"" : b);
            }
            else if (value is DateTime)
            {
                var date = (DateTime)value;
                string format = date == date.Date ? "yyyy-MM-dd" : date.Millisecond == 0 ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-ddTHH:mm:ss.fff";
                WriteQuoted(date.ToString(format, CultureInfo.InvariantCulture));
            }
            else if (value is byte[])
            {
                WriteQuoted(Convert.ToBase64String((byte[])value));
            }
            else if (value is DataSet || value is DataTable)
            {
                using (var writer = new StringWriter(CultureInfo.InvariantCulture))
                {
                    var table = value as DataTable;
                    if (table != null)
                    {
                        if (string.IsNullOrEmpty(table.TableName))
                        {
                            table.TableName = "Table";
                        }
                        table.WriteXml(writer, XmlWriteMode.WriteSchema);
                    }
                    else
                    {
                        ((DataSet)value).WriteXml(writer, XmlWriteMode.WriteSchema);
                    }
                    WriteQuoted(writer.ToString());
                }
            }
            else if (type.IsPrimitive || value is decimal)
            {
                string number = value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                    : value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                text.Append(asString ? "\"" + number + "\"" : number);
            }
            else
            {
                WriteQuoted(XMLs.Serializator.SerializeString(value));
            }
        }

        private void WriteQuoted(string s)
        {
            if (s == null)
            {
                text.Append("null");
                return;
            }
            text.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': text.Append("\\\""); break;
                    case '\\': text.Append("\\\\"); break;
                    case '\n': text.Append("\\n"); break;
                    case '\r': text.Append("\\r"); break;
                    case '\t': text.Append("\\t"); break;
                    case '\b': text.Append("\\b"); break;
                    case '\f': text.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            text.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            text.Append(c);
                        }
                        break;
                }
            }
            text.Append('"');
        }

        /// <summary>
        /// Ends every open object and array and returns the JSON text.
        /// </summary>
        public string Close()
        {
            while (closers.Count > 0)
            {
                text.Append(closers.Pop());
            }
            return text.Length == 0 ? "{}" : text.ToString();
        }
    }
}
