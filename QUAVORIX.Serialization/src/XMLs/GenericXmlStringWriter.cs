/*
 * Builds indented XML text in memory through an XmlTextWriter that writes into a StringBuilder,
 * and returns that text from ToString after a flush. The element and attribute helpers turn values
 * into text with ConvertObject. The WriteField overloads tag each element with a type attribute of
 * string, int, decimal or date, and skip empty or sentinel values. Callers must balance
 * WriteStartElement and WriteEndElement themselves, because nothing here tracks nesting.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;

namespace QUAVORIX.Serialization.XMLs
{
    public class GenericXmlStringWriter
    {
        /// <summary>
        /// Both objects live as long as the instance; ToString may be called any number of times
        /// and returns everything written so far.
        /// </summary>
        private readonly XmlTextWriter writer;
        private readonly StringBuilder data;

        public GenericXmlStringWriter()
        {
            this.data = new StringBuilder();
            this.writer = new XmlTextWriter(new StringWriter(this.data));
            // Two spaces per level; this class does not use the one-space writer settings of
            // DefaultSerializationSettings.
            this.writer.Indentation = 2;
            this.writer.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// Null becomes an empty string; any type without its own branch falls back to ToString,
        /// which uses the current culture for types such as float or long.
        /// </summary>
        private string ConvertObject(object o)
        {
            string res;
            if (o == null)
            {
                res = "";
            }
            else if (o is double)
            {
                // A double goes through decimal, which keeps at least two and at most six
                // decimals. For example, 3.1 gives "3.10" and 1.23456789 gives "1.234568". A
                // double outside the decimal range, NaN or infinity is formatted as a double.
                res = Math.Abs((double)o) < (double)decimal.MaxValue
                    ? Convert.ToDecimal(o).ToString("########0.00####", NumberFormatInfo.InvariantInfo)
                    : ((double)o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
            }
            else if (o is decimal)
            {
                // Same fixed pattern as the double branch: 2m gives "2.00" and 0.5m gives "0.50",
                // with no digit grouping.
                res = ((decimal)o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
            }
            else if (o is bool)
            {
                // Lowercased, so true gives "true" rather than the "True" of bool.ToString.
                res = o.ToString().ToLower();
            }
            else if (o is Enum)
            {
                // Enum names are lowercased too, so a member Red gives "red"; a value with no name
                // gives its number.
                res = o.ToString().ToLower();
            }
            else if (o is DateTime)
            {
                // Midnight values give only the date, values on a whole second add "T" and the
                // time, and any other value also adds milliseconds; DateTime.Kind and any offset
                // are not written.
                DateTime d = (DateTime)o;

                if (d == d.Date)
                {
                    res = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
                else if (d.Millisecond == 0)
                {
                    res = d.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }
                else
                {
                    res = d.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                res = o.ToString();
            }

            return res;
        }

        public void WriteStartElement(string elementName)
        {
            this.writer.WriteStartElement(elementName);
        }

        public void WriteEndElement()
        {
            this.writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when the value is null or its ToString is empty, so an empty string
        /// produces no element at all.
        /// </summary>
        public void WriteElement(string elementName, object elementValue)
        {
            if ((elementValue != null) && (elementValue.ToString() != ""))
            {
                this.writer.WriteStartElement(elementName);

                string strValue = ConvertObject(elementValue);

                // HACK: remove characters not allowed in xml
                for (int i = 0; i < strValue.Length; i++)
                {
                    // The first character below space other than CR and LF triggers one rebuild
                    // that turns every such character into '*' and then stops the scan. Tab is
                    // replaced too, so "a\tb" is written as "a*b", and a string with no such
                    // character is not copied.
                    if (strValue[i] < ' ' && strValue[i] != '\r' && strValue[i] != '\n')
                    {
                        char[] newChars = new char[strValue.Length];

                        for (int j = 0; j < strValue.Length; j++)
                        {
                            if (strValue[j] < ' ' && strValue[j] != '\r' && strValue[j] != '\n')
                            {
                                newChars[j] = '*';
                            }
                            else
                            {
                                newChars[j] = strValue[j];
                            }
                        }

                        strValue = new string(newChars);
                        break;
                    }
                }

                this.writer.WriteString(strValue);
                this.writer.WriteEndElement();
            }
        }

        public void WriteString(object value)
        {
            writer.WriteString(this.ConvertObject(value));
        }

        /// <summary>
        /// The element is skipped when the value's ToString equals the sentinel's ToString or is
        /// empty, so WriteElement("n", 0, 0) writes nothing. The check uses ToString while the text
        /// comes from ConvertObject, so for a double the two can differ in format.
        /// </summary>
        public void WriteElement(string elementName, object elementValue, object nullValue)
        {
            if ((elementValue.ToString() != nullValue.ToString()) && (elementValue.ToString() != ""))
            {
                this.writer.WriteStartElement(elementName);
                this.writer.WriteString(this.ConvertObject(elementValue));
                this.writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Unlike WriteElement, the attribute is written even for null, with empty text.
        /// </summary>
        public void WriteAttribute(string attributeName, object attributeValue)
        {
            this.writer.WriteAttributeString(attributeName, this.ConvertObject(attributeValue));
        }

        /// <summary>
        /// An empty fieldType leaves out the type attribute, and only WriteInfo passes one.
        /// </summary>
        private void WriteFieldData(string fieldType, string fieldName, string fieldValue)
        {
            writer.WriteStartElement(fieldName);

            if (fieldType != "")
            {
                writer.WriteAttributeString("type", fieldType);
            }

            writer.WriteString(fieldValue);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Null or empty strings write nothing.
        /// </summary>
        public void WriteField(string fieldName, string fieldValue)
        {
            if (!string.IsNullOrEmpty(fieldValue))
            {
                WriteFieldData("string", fieldName, fieldValue);
            }
        }

        /// <summary>
        /// XmlConvert gives culture-independent digits; the element is skipped only when fieldValue
        /// equals the sentinel.
        /// </summary>
        public void WriteField(string fieldName, int fieldValue, int nullValue)
        {
            if (fieldValue != nullValue)
            {
                this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
            }
        }

        /// <summary>
        /// Always written, zero included.
        /// </summary>
        public void WriteField(string fieldName, int fieldValue)
        {
            this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Uses XmlConvert rather than ConvertObject's fixed two-to-six-decimal pattern, and skips
        /// the sentinel value.
        /// </summary>
        public void WriteField(string fieldName, decimal fieldValue, decimal nullValue)
        {
            if (fieldValue != nullValue)
            {
                this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
            }
        }

        public void WriteField(string fieldName, decimal fieldValue)
        {
            this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Tagged "int" and written as "1" or "0", not as the "true" or "false" that ConvertObject
        /// would give.
        /// </summary>
        public void WriteField(string fieldName, bool fieldValue)
        {
            this.WriteFieldData("int", fieldName, fieldValue ? "1" : "0");
        }

        public void WriteField(string fieldName, DateTime date)
        {
            // Both bounds are exclusive, so default(DateTime), which equals MinValue, and MaxValue
            // write nothing; the three branches give the same patterns as ConvertObject.
            if (date > DateTime.MinValue && date < DateTime.MaxValue)
            {
                string strValue;

                if (date == date.Date)
                {
                    strValue = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
                else if (date.Millisecond != 0)
                {
                    strValue = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
                else
                {
                    strValue = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }

                WriteFieldData("date", fieldName, strValue);
            }
        }

        /// <summary>
        /// A null date writes nothing.
        /// </summary>
        public void WriteField(string fieldName, DateTime? nullableDate)
        {
            if (nullableDate.HasValue)
            {
                WriteField(fieldName, nullableDate.Value);
            }
        }

        /// <summary>
        /// Only boxed int, decimal, double, float and DateTime are dispatched to typed overloads.
        /// Everything else, including long, bool and enums, goes through ToString and is tagged
        /// "string", so (object)true gives "True" rather than the "1" of the bool overload.
        /// </summary>
        public void WriteField(string fieldName, object fieldValue)
        {
            if (fieldValue == null)
            {
                return;
            }

            if (fieldValue is int)
            {
                WriteField(fieldName, Convert.ToInt32(fieldValue));
                return;
            }

            if (fieldValue is decimal || fieldValue is double || fieldValue is float)
            {
                // double and float are converted to decimal, so NaN, infinity or a value outside
                // decimal's range makes Convert.ToDecimal throw OverflowException.
                WriteField(fieldName, Convert.ToDecimal(fieldValue));
                return;
            }

            if (fieldValue is DateTime)
            {
                WriteField(fieldName, Convert.ToDateTime(fieldValue));
                return;
            }

            WriteField(fieldName, fieldValue.ToString());
        }

        /// <summary>
        /// The value goes into a CDATA section instead of escaped text and is still tagged as a
        /// string; null or empty writes nothing.
        /// </summary>
        public void WriteCData(string fieldName, string fieldValue)
        {
            if (!string.IsNullOrEmpty(fieldValue))
            {
                writer.WriteStartElement(fieldName);
                writer.WriteAttributeString("type", "string");
                writer.WriteCData(fieldValue);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The element name gets a leading underscore, so "user" becomes "_user", and carries no
        /// type attribute; its text comes from ConvertObject rather than from the typed overloads.
        /// </summary>
        public void WriteInfo(string fieldName, object fieldValue)
        {
            if ((fieldValue != null) && (fieldValue.ToString() != ""))
            {
                WriteFieldData("", "_" + fieldName, ConvertObject(fieldValue));
            }
        }

        /// <summary>
        /// Flushing moves buffered output into the StringBuilder; elements still open are not
        /// closed, so the returned text ends without their end tags.
        /// </summary>
        public override string ToString()
        {
            writer.Flush();
            return this.data.ToString();
        }
    }
}
