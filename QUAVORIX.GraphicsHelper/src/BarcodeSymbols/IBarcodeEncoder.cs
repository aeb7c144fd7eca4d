namespace QUAVORIX.GraphicsHelper.BarcodeSymbols
{
    /// <summary>
    /// Gives the text that a two-dimensional symbol encodes.
    /// </summary>
    public interface IBarcodeEncoder
    {
        string GetEncodedValue();
    }
}
