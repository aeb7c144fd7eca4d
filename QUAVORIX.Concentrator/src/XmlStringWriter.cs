/*
 * Builds an indented XML text in memory: an XmlTextWriter writes through a StringWriter into a
 * StringBuilder, with two-space indentation. Callers open and close elements themselves and must
 * keep them balanced. Values are written either as plain elements and attributes formatted by
 * ConvertObject, or as typed fields whose element carries a "type" attribute. Most writers skip a
 * value that is null, empty or equal to a given sentinel, so absent data leaves no element at all.
 * ToString flushes and returns the text so far without closing the writer, so writing can go on
 * afterwards.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Globalization;

namespace QUAVORIX.Concentrator
{
    public class XmlStringWriter
    {
        private readonly XmlTextWriter writer;
        private readonly StringBuilder data;

        public XmlStringWriter()
        {
            this.data = new StringBuilder();
            this.writer = new XmlTextWriter(new StringWriter(data));
            this.writer.Indentation = 2;
            this.writer.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// Turns a value into invariant-culture text. Null gives "", bools and enum names are
        /// lowercased ("True" becomes "true"), and other types use Convert.ToString with the
        /// invariant culture. The decimal format keeps at least two and at most six decimals, for
        /// example 2m gives "2.00" and 1.2345678m gives "1.234568".
        /// </summary>
        private string ConvertObject(object o)
        {
            string s;
            if (o == null)
            {
                s = "";
            }
            else if (o is double)
            {
                // The double goes through decimal so the same format applies, e.g. 3.1 gives
                // "3.10" and 1.234567 gives "1.234567". Values outside the decimal range, NaN and
                // infinity are formatted as doubles.
                s = Math.Abs((double)o) < (double)decimal.MaxValue ? Convert.ToDecimal(o).ToString("########0.00####", NumberFormatInfo.InvariantInfo) : ((double)o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
            }
            else if (o is decimal)
            {
                s = ((decimal)o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
            }
            else if (o is bool)
            {
                s = o.ToString().ToLower();
            }
            else if (o is Enum)
            {
                s = o.ToString().ToLower();
            }
            else if (o is DateTime)
            {
                DateTime dt = (DateTime)o;
                // Dates with no time part are written as eight digits (yyyyMMdd). A time is
                // appended after "T", and milliseconds are added only when non-zero. DateTime.Kind
                // is ignored.
                if (dt == dt.Date)
                {
                    s = dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
                else if (dt.Millisecond == 0)
                {
                    s = dt.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }
                else
                {
                    s = dt.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                s = Convert.ToString(o, CultureInfo.InvariantCulture);
            }
            return s;
        }

        public void WriteStartElement(string elementName)
        {
            writer.WriteStartElement(elementName);
        }

        public void WriteEndElement()
        {
            writer.WriteEndElement();
        }

        /// <summary>
        /// A value whose own ToString is empty is skipped before any formatting. Control characters
        /// below 0x20 other than CR and LF, tab included, are replaced by '*', because XML 1.0 does
        /// not allow them in text. For example "a\tb" is written as "a*b". The scan stops at the
        /// first such character and then rebuilds the whole string once; strings without one are
        /// written unchanged.
        /// </summary>
        public void WriteElement(string elementName, object elementValue)
        {
            if (elementValue != null && elementValue.ToString() != "")
            {
                writer.WriteStartElement(elementName);
                var elementValueString = ConvertObject(elementValue);
                for (int i = 0; i < elementValueString.Length; i++)
                {
                    if (elementValueString[i] < 0x20 && elementValueString[i] != '\r' && elementValueString[i] != '\n')
                    {
                        char[] tmpCharArray = new char[elementValueString.Length];
                        for (int j = 0; j < elementValueString.Length; j++)
                        {
                            if (elementValueString[j] < 0x20 && elementValueString[j] != '\r' && elementValueString[j] != '\n')
                            {
                                tmpCharArray[j] = '*';
                            }
                            else
                            {
                                tmpCharArray[j] = elementValueString[j];
                            }
                        }
                        elementValueString = new string(tmpCharArray);
                        break;
                    }
                }
                writer.WriteString(elementValueString);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes formatted text into the current element, without the control-character
        /// replacement WriteElement applies.
        /// </summary>
        public void WriteString(Object value)
        {
            writer.WriteString(ConvertObject(value));
        }

        /// <summary>
        /// Both values are compared by their ToString text, so 0 and a sentinel of 0 skip the
        /// element. A null elementValue or nullValue throws NullReferenceException, and no
        /// control-character replacement is done.
        /// </summary>
        public void WriteElement(string elementName, object elementValue, object nullValue)
        {
            if (elementValue.ToString() != nullValue.ToString() && elementValue.ToString() != "")
            {
                writer.WriteStartElement(elementName);
                writer.WriteString(ConvertObject(elementValue));
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// XmlTextWriter only accepts attributes right after a start element and before any
        /// content, and throws InvalidOperationException otherwise.
        /// </summary>
        public void WriteAttribute(string attributeName, object attributeValue)
        {
            writer.WriteAttributeString(attributeName, ConvertObject(attributeValue));
        }

        /// <summary>
        /// An empty fieldType leaves out the type attribute; WriteInfo relies on this.
        /// </summary>
        private void WriteFieldData(string fieldType, string fieldName, string fieldValue)
        {
            writer.WriteStartElement(fieldName);
            if (fieldType != "")
                writer.WriteAttributeString("type", fieldType);
            writer.WriteString(fieldValue);
            writer.WriteEndElement();
        }

        public void WriteField(string fieldName, string fieldValue)
        {
            if (!String.IsNullOrEmpty(fieldValue))
            {
                WriteFieldData("string", fieldName, fieldValue);
            }
        }

        /// <summary>
        /// The sentinel marks "no value": with nullValue -1, a fieldValue of -1 writes nothing.
        /// </summary>
        public void WriteField(string fieldName, int fieldValue, int nullValue)
        {
            if (fieldValue != nullValue)
            {
                WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
            }
        }

        public void WriteField(string fieldName, int fieldValue)
        {
            WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
        }

        public void WriteField(string fieldName, decimal fieldValue, decimal nullValue)
        {
            if (fieldValue != nullValue)
            {
                WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
            }
        }

        public void WriteField(string fieldName, decimal fieldValue)
        {
            WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
        }

        /// <summary>
        /// Booleans are tagged "int" and written as "1" or "0", unlike ConvertObject's "true" and
        /// "false".
        /// </summary>
        public void WriteField(string fieldName, bool fieldValue)
        {
            WriteFieldData("int", fieldName, fieldValue ? "1" : "0");
        }

        /// <summary>
        /// The bytes are Base64-encoded. A null array throws ArgumentNullException from
        /// Convert.ToBase64String, and an empty array writes an empty element.
        /// </summary>
        public void WriteField(String fieldName, byte[] fieldValue)
        {
            WriteFieldData("binary", fieldName, Convert.ToBase64String(fieldValue));
        }

        public void WriteField(string fieldName, DateTime date)
        {
            // Uses the same three date shapes as ConvertObject, tested in a different order with
            // the same result.
            if (date > DateTime.MinValue && date < DateTime.MaxValue) //Null date is written with no value
            {
                String dateValue;
                if (date == date.Date) dateValue = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                else if (date.Millisecond != 0) dateValue = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                else dateValue = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                WriteFieldData("date", fieldName, dateValue);
            }
        }

        /// <summary>
        /// Only a boxed Int32, a decimal, double or float, or a DateTime reach the typed overloads.
        /// A boxed bool, long or byte[] falls to ToString and is written with type "string", for
        /// example true as "True". A double or float that is NaN, infinite or outside the decimal
        /// range makes Convert.ToDecimal throw OverflowException.
        /// </summary>
        public void WriteField(String fieldName, Object fieldValue)
        {
            if (fieldValue == null)
            {
                return;
            }
            else if (fieldValue is Int32)
            {
                WriteField(fieldName, Convert.ToInt32(fieldValue));
            }
            else if (fieldValue is decimal || fieldValue is double || fieldValue is float)
            {
                WriteField(fieldName, Convert.ToDecimal(fieldValue));
            }
            else if (fieldValue is DateTime)
            {
                WriteField(fieldName, Convert.ToDateTime(fieldValue));
            }
            else
            {
                WriteField(fieldName, fieldValue.ToString());
            }
        }

        /// <summary>
        /// XmlTextWriter.WriteCData throws ArgumentException when the text contains "]]&gt;", since
        /// that sequence would end the CDATA section.
        /// </summary>
        public void WriteCData(string fieldName, string fieldValue)
        {
            if (!String.IsNullOrEmpty(fieldValue))
            {
                writer.WriteStartElement(fieldName);
                writer.WriteAttributeString("type", "string");
                writer.WriteCData(fieldValue);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The element name gets a leading "_" and no type attribute, and the value is formatted by
        /// ConvertObject. For example WriteInfo("Count", 5) writes &lt;_Count&gt;5&lt;/_Count&gt;.
        /// </summary>
        public void WriteInfo(string fieldName, object fieldValue)
        {
            if (fieldValue != null && fieldValue.ToString() != "")
            {
                WriteFieldData("", "_" + fieldName, ConvertObject(fieldValue));
            }
        }

        /// <summary>
        /// Flushing is needed because the writer buffers output. Elements still open appear
        /// unclosed in the returned text.
        /// </summary>
        public override String ToString()
        {
            writer.Flush();
            return data.ToString();
        }
    }
}
