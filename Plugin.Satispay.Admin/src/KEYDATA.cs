namespace Plugin.Satispay.Admin;

/// <summary>
/// Chiavi per la value key_data
/// </summary>
public enum KEYDATA
{
    /// <summary>
    /// Abilitazione pagamento con QR
    /// </summary>
    QRPAYMENT = 21860,
}
