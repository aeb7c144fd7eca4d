namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Configuration of weight or price barcodes: the prefixes read from the settings, and the
    /// configuration and exchange rate that apply to a barcode.
    /// </summary>
    public interface IBarcodeConfiguration<T> where T : BarcodeCfg, new()
    {
        void Init(string prefixes);

        void SetExchangeRate(string changeRate);

        T GetBarcodeConfiguration(string barcode);

        decimal GetExchangeRate(string barcode);
    }
}
