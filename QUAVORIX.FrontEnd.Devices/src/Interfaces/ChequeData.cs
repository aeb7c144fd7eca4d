namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    /// <summary>
    /// A cheque read by a printer's cheque reader (IChequeReader.ReadCheque). No reader in the
    /// code fills it yet and no caller reads its content.
    /// </summary>
    public class ChequeData
    {
    }
}
