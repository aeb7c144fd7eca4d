using System.Data;

namespace Report.SetupQRCode
{
    /// <summary>
    /// Data of the setup QR code report: table QRCodes, one row per till with its network settings
    /// and the connection text printed as a QR code.
    /// </summary>
    public class SetupQRCodeDataSet : DataSet
    {
        public SetupQRCodeDataSet()
        {
            DataSetName = "SetupQRCodeDataSet";
            Tables.Add("QRCodes");
        }
    }
}
