/*
 * Serializes signature data as one XML element named by the subclass's TableName. WriteDBXML
 * writes the start tag, then WriteDBXMLFields, then the end tag. Subclasses add their own columns
 * by overriding WriteDBXMLFields.
 */
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Signatures
{
  public abstract class BaseSignature
  {
    public string Signature;
    public string PreviousSignature;
    public string SignedToken;
    public OuiNon? IsFirstSignature;
    public string PrintImage;
    public abstract string TableName { get; }

    public void WriteDBXML(BLogic bl, XmlStringWriter writer, Transaction t = null)
    {
      writer.WriteStartElement(TableName);

      WriteDBXMLFields(bl, writer, t);

      writer.WriteEndElement();
    }

    protected virtual void WriteDBXMLFields(BLogic bl, XmlStringWriter writer, Transaction t = null)
    {
      // The two signature fields are always written, even when null; each later field is written
      // only when it has a value.
      writer.WriteField("previous_signature", PreviousSignature);
      writer.WriteField("signature", Signature);
      if (SignedToken != null)
      {
        writer.WriteField("signed_token", SignedToken);
      }
      if (IsFirstSignature.HasValue)
      {
        writer.WriteField("is_first_signature", IsFirstSignature.Value.ToCharString());
      }
      if (!string.IsNullOrEmpty(PrintImage))
      {
        // The print image is stored GZip-compressed under compressed_file.
        writer.WriteField("compressed_file", CompressionHelper.GZipStringToArray(PrintImage));
      }
      // Extra elements from bl.PM are written only when a transaction, a BLogic and its PM are all
      // present.
      if (t != null && bl != null && bl.PM != null)
      {
        bl.PM.SerializeToDbBaseSignatureInElement(writer, this, t);
      }
    }
  }
}
