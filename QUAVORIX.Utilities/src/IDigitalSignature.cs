namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Signs a text and gives the short extract of a signature that receipts print.
    /// </summary>
    public interface IDigitalSignature
    {
        string GetDigitalSignature(string stringToSign);
        string GetExtract(string signature);
    }
}
