/*
 * Builds an indented XML document in memory and returns it as text through ToString, which flushes
 * the writer first. Callers open and close elements in matching order with the fluent
 * WriteStartElement and WriteEndElement calls. Between them they add content with element,
 * attribute, field and raw writers. Element and attribute writers format values
 * culture-invariantly through ConvertObject. Field writers add a type attribute of string, int,
 * decimal, date or binary, and several skip a caller-given null marker. Helper methods write shop,
 * till, operator and multi-line text blocks taken from the local database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public class XmlStringWriter
  {
    private readonly XmlTextWriter writer;
    /// <summary>
    /// Receives the text written through the writer, which can lag behind until the writer is
    /// flushed.
    /// </summary>
    private readonly StringBuilder data;

    public XmlStringWriter()
    {
      this.data = new StringBuilder();
      this.writer = new XmlTextWriter(new StringWriter(this.data));
      this.writer.Indentation = 2;
      this.writer.Formatting = Formatting.Indented;
    }

    /// <summary>
    /// Returns the invariant text used by the element, attribute and info writers. Null becomes
    /// empty, booleans and enum names are lowercased, and other types use their invariant
    /// Convert.ToString form.
    /// </summary>
    private string ConvertObject(object o)
    {
      string s;
      // A double within decimal range is formatted through decimal, with two to six decimals.
      // Example: 1.5 gives "1.50" and 0.1234567 gives "0.123457". Larger magnitudes use the
      // double's own formatting with the same pattern.
      if (o == null)
        s = "";
      else if (o is double)
        s = Math.Abs((double) o) < (double) Decimal.MaxValue ? Convert.ToDecimal(o).ToString("########0.00####", NumberFormatInfo.InvariantInfo) : ((double) o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
      else if (o is Decimal)
        s = ((Decimal) o).ToString("########0.00####", NumberFormatInfo.InvariantInfo);
      else if (o is bool)
      {
        s = o.ToString().ToLower();
      }
      else
      {
        // An enum gives its member name lowercased.
        if (o is Enum)
          return o.ToString().ToLower();
        if (o is DateTime)
        {
          DateTime dateTime = (DateTime) o;
          // A value at midnight is written as yyyyMMdd. Otherwise it is yyyyMMddTHHmmss, with .fff
          // added only when the milliseconds are nonzero.
          if (dateTime == dateTime.Date)
            s = dateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
          else
            s = dateTime.Millisecond == 0 ? dateTime.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture) : dateTime.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
        }
        else
          s = Convert.ToString(o, CultureInfo.InvariantCulture);
      }
      return s;
    }

    public XmlStringWriter WriteStartElement(string elementName)
    {
      this.writer.WriteStartElement(elementName);
      return this;
    }

    public XmlStringWriter WriteEndElement()
    {
      this.writer.WriteEndElement();
      return this;
    }

    /// <summary>
    /// Skips null and values whose ToString is empty, so no empty element is written.
    /// </summary>
    public XmlStringWriter WriteElement(string elementName, object elementValue)
    {
      if (elementValue == null || !(elementValue.ToString() != ""))
        return this;
      this.writer.WriteStartElement(elementName);
      string valueText = this.ConvertObject(elementValue);
      for (int index = 0; index < valueText.Length; ++index)
      {
        // Control characters other than CR and LF, tab included, are replaced by '*'. Example:
        // "a\tb" is written as "a*b".
        if (valueText[index] < 32 && valueText[index] != 13 && valueText[index] != 10)
        {
          // The outer scan only detects the first offending character; the whole string is then
          // copied once with replacements and the scan ends.
          char[] chArray = new char[valueText.Length];
          for (int startIndex = 0; startIndex < valueText.Length; ++startIndex)
          {
            if (valueText[startIndex] < 32 && valueText[startIndex] != 13 && valueText[startIndex] != 10)
              chArray[startIndex] = '*';
            else
              chArray[startIndex] = valueText[startIndex];
          }
          valueText = new string(chArray);
          break;
        }
      }
      this.writer.WriteString(valueText);
      this.writer.WriteEndElement();
      return this;
    }

    /// <summary>
    /// Adds converted text to the currently open element without the control-character replacement.
    /// </summary>
    public void WriteString(object value)
    {
      this.writer.WriteString(this.ConvertObject(value));
    }

    /// <summary>
    /// Skips the element when the value's text equals nullValue's text or is empty. Both arguments
    /// must be non-null because ToString is called on each, and control characters are kept as they
    /// are.
    /// </summary>
    public void WriteElement(string elementName, object elementValue, object nullValue)
    {
      if (!(elementValue.ToString() != nullValue.ToString()) || !(elementValue.ToString() != ""))
        return;
      this.writer.WriteStartElement(elementName);
      this.writer.WriteString(this.ConvertObject(elementValue));
      this.writer.WriteEndElement();
    }

    /// <summary>
    /// Boxing routes generic calls to the object overload, so its skipping and character
    /// replacement apply.
    /// </summary>
    public XmlStringWriter WriteElement<T>(string elementName, T elementValue) => this.WriteElement(elementName, (object) elementValue);

    public void WriteElement<T>(string elementName, T elementValue, T nullValue) => this.WriteElement(elementName, elementValue, (object) nullValue);

    /// <summary>
    /// Attributes go on the element opened last and must come before its content; a null value
    /// writes an empty attribute.
    /// </summary>
    public XmlStringWriter WriteAttribute(string attributeName, object attributeValue)
    {
      this.writer.WriteAttributeString(attributeName, this.ConvertObject(attributeValue));
      return this;
    }

    /// <summary>
    /// An empty fieldType leaves out the type attribute; WriteInfo relies on this.
    /// </summary>
    private void WriteFieldData(string fieldType, string fieldName, string fieldValue)
    {
      this.writer.WriteStartElement(fieldName);
      if (fieldType != "")
        this.writer.WriteAttributeString("type", fieldType);
      this.writer.WriteString(fieldValue);
      this.writer.WriteEndElement();
    }

    public void WriteField(string fieldName, string fieldValue, int? maxLength = null)
    {
      if (!string.IsNullOrEmpty(fieldValue))
      {
        int? nullable = maxLength;
        int length = fieldValue.Length;
        // Cuts the value only when maxLength is given and shorter than it. Example: "ABCDEF" with
        // 4 gives "ABCD".
        string truncatedValue = !(nullable.GetValueOrDefault() < length & nullable.HasValue) ? fieldValue : fieldValue.Substring(0, maxLength.Value);
        this.WriteFieldData("string", fieldName, truncatedValue);
      }
    }

    public void WriteField(string fieldName, int fieldValue, int nullValue)
    {
      if (fieldValue == nullValue)
        return;
      this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
    }

    /// <summary>
    /// Writes the field unless it holds nullValue.
    /// </summary>
    public void WriteField<T>(string fieldName, T fieldValue, T nullValue)
    {
      if (EqualityComparer<T>.Default.Equals(fieldValue, nullValue))
        return;
      // Overload resolution binds this call to the object overload, which then picks the typed
      // writer by the runtime type.
      this.WriteField(fieldName, fieldValue);
    }

    public void WriteField(string fieldName, int fieldValue)
    {
      this.WriteFieldData("int", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, Decimal fieldValue, Decimal nullValue)
    {
      if (fieldValue == nullValue)
        return;
      this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
    }

    public void WriteField(string fieldName, Decimal fieldValue)
    {
      this.WriteFieldData("decimal", fieldName, XmlConvert.ToString(fieldValue));
    }

    /// <summary>
    /// Booleans are typed int and written as 1 or 0.
    /// </summary>
    public void WriteField(string fieldName, bool fieldValue)
    {
      this.WriteFieldData("int", fieldName, fieldValue ? "1" : "0");
    }

    public void WriteField(string fieldName, byte[] fieldValue)
    {
      // A null array still writes an empty binary element.
      this.WriteFieldData("binary", fieldName, fieldValue != null ? Convert.ToBase64String(fieldValue) : "");
    }

    public void WriteField(string fieldName, DateTime date)
    {
      // DateTime.MinValue and MaxValue count as no date and write nothing. Other dates use the
      // same three formats as ConvertObject.
      if (!(date > DateTime.MinValue) || !(date < DateTime.MaxValue))
        return;
      string fieldValue;
      if (date == date.Date)
        fieldValue = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
      else if (date.Millisecond != 0)
        fieldValue = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
      else
        fieldValue = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
      this.WriteFieldData("date", fieldName, fieldValue);
    }

    /// <summary>
    /// Dispatches on the runtime type. An int goes to the int writer; decimal, double and float are
    /// converted to decimal. DateTime goes to the date writer. Anything else becomes a string field
    /// via ToString, so a bool writes "True" or "False" rather than 1 or 0.
    /// </summary>
    public void WriteField(string fieldName, object fieldValue)
    {
      if (fieldValue == null)
        return;
      if (fieldValue is int)
      {
        this.WriteField(fieldName, Convert.ToInt32(fieldValue));
      }
      else
      {
        if (fieldValue is Decimal || fieldValue is double || fieldValue is float)
        {
          this.WriteField(fieldName, Convert.ToDecimal(fieldValue));
          return;
        }
        if (fieldValue is DateTime)
          this.WriteField(fieldName, Convert.ToDateTime(fieldValue));
        else
          this.WriteField(fieldName, fieldValue.ToString());
      }
    }

    /// <summary>
    /// The text is placed in a CDATA section typed string, so markup characters in it stay
    /// unescaped; empty text writes nothing.
    /// </summary>
    public void WriteCData(string fieldName, string fieldValue)
    {
      if (string.IsNullOrEmpty(fieldValue))
        return;
      this.writer.WriteStartElement(fieldName);
      this.writer.WriteAttributeString("type", "string");
      this.writer.WriteCData(fieldValue);
      this.writer.WriteEndElement();
    }

    public void WriteNode(XmlReader reader, bool defaultAttribute)
    {
      this.writer.WriteNode(reader, defaultAttribute);
    }

    public void WriteRaw(string rawData)
    {
      // The text is inserted without escaping, so it must already be well-formed for the current
      // position.
      this.writer.WriteRaw(rawData);
    }

    /// <summary>
    /// Writes a shop element from db.Shop and a till element from the tills row with id tillId.
    /// Nothing is written when either is missing. Header and footer lines are split on '\n' and
    /// trailing whitespace is trimmed, so a CR is dropped. Lines left empty vanish because
    /// WriteElement skips empty values.
    /// </summary>
    public void AddShopTillInfo(LocalDB db, int tillId)
    {
      try
      {
        DbTill dbObject = db.SelectObject<DbTill>(string.Format("SELECT * FROM tills WHERE id = {0}", tillId), false);
        if (dbObject == null || db.Shop == null)
          return;
        this.WriteStartElement("shop");
        this.WriteElement("code", (object) db.Shop.Code);
        this.WriteElement("description", (object) db.Shop.Description);
        if (!string.IsNullOrEmpty(db.Shop.Notes1) || !string.IsNullOrEmpty(db.Shop.Notes2))
        {
          this.writer.WriteStartElement("notes");
          this.WriteElement("notes1", (object) db.Shop.Notes1);
          this.WriteElement("notes2", (object) db.Shop.Notes2);
          this.writer.WriteEndElement();
        }
        this.writer.WriteEndElement();
        this.writer.WriteStartElement("till");
        this.WriteElement("code", (object) dbObject.Code);
        this.WriteElement("description", (object) dbObject.Description);
        if (dbObject.BillHeader != null)
        {
          string[] strArray = dbObject.BillHeader.Split('\n');
          this.writer.WriteStartElement("header");
          foreach (string str in strArray)
            this.WriteElement("line", (object) str.TrimEnd(Array.Empty<char>()));
          this.writer.WriteEndElement();
        }
        if (dbObject.BillFooter != null)
        {
          string[] strArray = dbObject.BillFooter.Split('\n');
          this.writer.WriteStartElement("footer");
          foreach (string str in strArray)
            this.WriteElement("line", (object) str.TrimEnd(Array.Empty<char>()));
          this.writer.WriteEndElement();
        }
        this.writer.WriteEndElement();
      }
      catch (Exception ex)
      {
        // Errors are logged and swallowed so the caller can keep building the document.
        Trace.LogException(ex);
      }
    }

    public void AddMultilineText(string startElementName, string text)
    {
      try
      {
        if (string.IsNullOrEmpty(startElementName) || string.IsNullOrEmpty(text))
          return;
        string[] strArray = text.Split('\n');
        this.writer.WriteStartElement(startElementName);
        foreach (string str in strArray)
          this.WriteElement("line", (object) (string.IsNullOrWhiteSpace(str) ? " " : str.TrimEnd(Array.Empty<char>())));
        this.writer.WriteEndElement();
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
      }
    }

    public void WriteInfo(string fieldName, object fieldValue)
    {
      if (fieldValue == null || !(fieldValue.ToString() != ""))
        return;
      // Writes an untyped element whose name gets a leading underscore, for example total becomes
      // _total; null or empty values write nothing.
      this.WriteFieldData("", "_" + fieldName, this.ConvertObject(fieldValue));
    }

    public void AddOperatorInfo(LocalDB db, int operatorId, string elementName)
    {
      // Writes nothing when no operator has this id; each child element is also skipped when its
      // value is empty.
      DbOperator operatorById = db.GetOperatorByID(operatorId);
      if (operatorById == null)
        return;
      this.WriteStartElement(elementName);
      this.WriteElement("code", (object) operatorById.Code);
      this.WriteElement("description", (object) operatorById.Description);
      this.WriteElement("first-name", (object) operatorById.FirstName);
      this.WriteEndElement();
    }

    public override string ToString()
    {
      // Flushing moves buffered output into data. Open elements are not closed, so every element
      // should be ended before the text is read.
      this.writer.Flush();
      return this.data.ToString();
    }
  }
}
