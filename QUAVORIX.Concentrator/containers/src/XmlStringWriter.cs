/*
 * Builds an indented XML document in memory through a wrapped XmlTextWriter, with the caller
 * opening and closing every element. WriteElement, WriteAttribute, WriteString and WriteInfo
 * render values to invariant text through ConvertObject. The WriteField overloads and WriteCData
 * tag each element with a type attribute naming the value kind. Several writers emit nothing for
 * null, empty or sentinel values. ToString flushes and returns everything written so far.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;
using System.Xml;

namespace  QUAVORIX.Concentrator
{

  public class XmlStringWriter
  {
    private readonly XmlTextWriter writer;
    private readonly StringBuilder data;

    public XmlStringWriter()
    {
      data = new StringBuilder();
      // The writer outputs into a StringWriter over data, so data is the one store that ToString
      // reads.
      writer = new XmlTextWriter(new StringWriter(data));
      writer.Indentation = 2;
      writer.Formatting = Formatting.Indented;
    }

    /// <summary>
    /// For double, float and decimal, the format keeps 2 to 6 decimals: 3.5 gives "3.50" and
    /// 1.23456789 gives "1.234568". A double NaN or infinity makes Convert.ToDecimal throw.
    /// </summary>
    private string ConvertObject(object o)
    {
      string output;
      if (o == null)
      {
        output = "";
      }
      else if (o is double || o is float)
        output = Convert.ToDecimal(o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
      else if (o is decimal)
        output = ((decimal)o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
      else if (o is bool)
        output = o.ToString().ToLower();
      else if (o is System.Enum)
        output = o.ToString().ToLower();
      else if (o is DateTime)
      {
        DateTime dateTimeValue = (DateTime)o;
        // A value at exactly midnight is written date-only; otherwise milliseconds are appended
        // only when non-zero.
        if (dateTimeValue == dateTimeValue.Date)
          output = dateTimeValue.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        else if (dateTimeValue.Millisecond == 0)
          output = dateTimeValue.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
        else
          output = dateTimeValue.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
      }
      else
      {
        output = Convert.ToString(o, CultureInfo.InvariantCulture);
      }
      return output;
    }

    public void WriteStartElement(string elementName)
    {
      writer.WriteStartElement(elementName);
    }

    public void WriteEndElement()
    {
      writer.WriteEndElement();
    }

    public void WriteElement(string elementName, object elementValue)
    {
      // A value whose text is empty produces no element at all, not an empty one.
      if (elementValue != null && elementValue.ToString() != "")
      {
        writer.WriteStartElement(elementName);
        string output = ConvertObject(elementValue);
        for (int i = 0; i < output.Length; i++)
        {
          // On the first control character other than CR or LF, the whole string is rebuilt with
          // each such character, tab included, replaced by '*'. For example, "a\tb" becomes "a*b".
          if (output[i] < ' ' && output[i] != '\r' && output[i] != '\n')
          {
            char[] safeValue = new char[output.Length];
            for (int j = 0; j < output.Length; j++)
            {
              if (output[j] < ' ' && output[j] != '\r' && output[j] != '\n')
              {
                safeValue[j] = '*';
              }
              else
              {
                safeValue[j] = output[j];
              }
            }
            output = new string(safeValue);
            break;
          }
        }
        writer.WriteString(output);
        writer.WriteEndElement();
      }
    }

    public void WriteString(object value)
    {
      writer.WriteString(ConvertObject(value));
    }
    
    /// <summary>
    /// The value is omitted when its text equals the sentinel's text. For example, passing 0 with
    /// nullValue 0 writes nothing.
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

    public void WriteAttribute(string attributeName, object attributeValue)
    {
      writer.WriteAttributeString(attributeName, ConvertObject(attributeValue));
    }

    /// <summary>
    /// Shared by the typed writers; an empty fieldType leaves out the type attribute, which
    /// WriteInfo relies on.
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
      // Null or empty strings produce no element.
      if (!string.IsNullOrEmpty(fieldValue))
        this.WriteFieldData("string", fieldName, fieldValue);
    }

    /// <summary>
    /// A value equal to nullValue is skipped, so (-1, -1) writes nothing.
    /// </summary>
    public void WriteField(string fieldName, int fieldValue, int nullValue)
    {
      if (fieldValue != nullValue)
        this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, int fieldValue)
    {
      this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, decimal fieldValue, decimal nullValue)
    {
      if (fieldValue != nullValue)
        this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, decimal fieldValue)
    {
      this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, bool fieldValue)
    {
      // Booleans are tagged "int" and written as 1 or 0, unlike ConvertObject, which writes "true"
      // or "false".
      this.WriteFieldData("int", fieldName, fieldValue ? "1" : "0");
    }

    public void WriteField(string fieldName, byte[] fieldValue)
    {
      this.WriteFieldData("binary", fieldName, Convert.ToBase64String(fieldValue));
    }

    public void WriteField(string fieldName, DateTime date)
    {
      // MinValue and MaxValue act as "no date" and produce no element.
      if (date > DateTime.MinValue && date < DateTime.MaxValue)
      {
        string convert;
        if (date == date.Date)
          convert = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        else if (date.Millisecond != 0)
          convert = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
        else
          convert = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
        this.WriteFieldData("date", fieldName, convert);
      }
    }

    /// <summary>
    /// Double and float are converted to decimal and tagged "decimal". Types not listed, such as
    /// long, fall through to the string overload and are tagged "string".
    /// </summary>
    public void WriteField(string fieldName, object fieldValue)
    {
      if (fieldValue == null)
        return;
      else if (fieldValue is int)
        this.WriteField(fieldName, Convert.ToInt32(fieldValue));
      else if ((fieldValue is decimal) || (fieldValue is double) || (fieldValue is float))
        this.WriteField(fieldName, Convert.ToDecimal(fieldValue));
      else if (fieldValue is DateTime)
        this.WriteField(fieldName, Convert.ToDateTime(fieldValue));
      else if (fieldValue is bool)
        this.WriteField(fieldName, (bool)fieldValue);
      else if (fieldValue is byte[])
        this.WriteField(fieldName, (byte[])fieldValue);
      else
        this.WriteField(fieldName, fieldValue.ToString());
    }

    /// <summary>
    /// The text is written as a CDATA section, so it is not entity-escaped, and it is tagged
    /// "string".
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
    /// Prefixes the name with an underscore and omits the type attribute; null or empty values are
    /// skipped.
    /// </summary>
    public void WriteInfo(string fieldName, object fieldValue)
    {
      if (fieldValue != null && fieldValue.ToString() != "")
        this.WriteFieldData("", "_" + fieldName, ConvertObject(fieldValue));
    }
    
    public override string ToString()
    {
      // Flush moves buffered output into data but does not close open elements.
      writer.Flush();
      return data.ToString();
    }
  }
}
