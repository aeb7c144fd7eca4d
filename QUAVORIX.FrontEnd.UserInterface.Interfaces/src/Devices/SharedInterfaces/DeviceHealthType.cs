/*
 * Defines the device categories checked for health, the status levels, numeric status codes and
 * the IDeviceHealth contract. Each category and each non-Ok code carries a Trl_T text. The codes
 * are grouped by range: 10 to 41 are warnings, 100 to 108 fiscal printer errors, 200 to 204
 * printer errors, 300 to 303 credit card errors, and 400 and 401 lost database and peer-to-peer
 * connections.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public enum DeviceHealthType
    {
        [Trl_T("Printer")]
        Printer,
        [Trl_T("Fiscal Printer")]
        FiscalPrinter,
        [Trl_T("EFT")]
        EFT,
        [Trl_T("Drawer")]
        Drawer,
        [Trl_T("Db Connection")]
        DbConnection,
        [Trl_T("Peer to peer")]
        Peer2Peer,
        [Trl_T("Unknown")]
        Unknown
    }

    /// <summary>
    /// Ok is the zero value, so a default status reads as Ok.
    /// </summary>
    public enum DeviceHealthStatusType
    {
        Ok,
        Warning,
        Error,
        Disabled,
        Unknown
    }

    public enum DeviceHealthStatusCodes
    {
        /// <summary>
        /// The only code without a Trl_T text.
        /// </summary>
        Ok = 0,

        [Trl_T("Disabled")]
        Disabled = 5,

        [Trl_T("Fiscal Printer: Warning")]
        FiscalPrinterWarning = 10,

        [Trl_T("Printer: Warning")]
        PrinterWarning = 20,

        [Trl_T("Credit Card: Warning")]
        CreditCardWarning = 30,            

        [Trl_T("Db Connection: Warning")]
        DbConnectionWarning = 40,

        /// <summary>
        /// Shares the 40s warning block with the database connection warning.
        /// </summary>
        [Trl_T("Peer2Peer: Warning")]
        Peer2PeerWarning = 41,


        /// <summary>
        /// Fiscal printer errors occupy 100 to 108, so a printer-family check can test the hundreds
        /// digit.
        /// </summary>
        [Trl_T("Fiscal Printer: Firmware error")]
        FiscalPrinterFirmwareError = 100,

        [Trl_T("Fiscal Printer: Journal error")]
        FiscalPrinterJournalError = 101,

        [Trl_T("Fiscal Printer: Mechanical error")]
        FiscalPrinterMechanicalError = 102,

        [Trl_T("Fiscal Printer: Status error")]
        FiscalPrinterStatusError = 103,

        [Trl_T("Fiscal Printer: Generic error")]
        FiscalPrinterGenericError = 104,

        [Trl_T("Fiscal Printer: Sequence error")]
        FiscalPrinterSequenceError = 105,

        [Trl_T("Fiscal Printer: Display error")]
        FiscalPrinterDisplayError = 106,

        [Trl_T("Fiscal Printer: Fiscal error")]
        FiscalPrinterFiscalError = 107,

        [Trl_T("Fiscal Printer: Closing error")]
        FiscalPrinterClosingError = 108,


        [Trl_T("Printer: Generic error")]
        PrinterGenericError = 200,

        [Trl_T("Printer: Unreachable")]
        PrinterUnreachable = 201,

        [Trl_T("Printer: Mechanical error")]
        PrinterMechanicalError = 202,
        
        [Trl_T("Printer: Status error")]
        PrinterStatusError = 203,

        [Trl_T("Printer: Display error")]
        PrinterDisplayError = 204,



        [Trl_T("Credit Card: Generic error")]
        CreditCardGenericError = 300,

        [Trl_T("Credit Card: Comunication error")]
        CreditCardComunicationError = 301,

        [Trl_T("Credit Card: Timeout error")]
        CreditCardTimeoutError = 302,

        [Trl_T("Credit Card: Invalid data received")]
        CreditCardInvalidDataReceived = 303,



        [Trl_T("DbConnection: No connection")]
        DbConnectionError = 400,


        /// <summary>
        /// Sits at 401 beside the database connection error, not in a range of its own.
        /// </summary>
        [Trl_T("Peer2Peer: No connection")]
        Peer2PeerError = 401,
    }

    /// <summary>
    /// A device reports its name and answers a health check for a given category with a
    /// DeviceHealthStatus.
    /// </summary>
    public interface IDeviceHealth
    {
        string DeviceName { get;}

        DeviceHealthStatus HealthCheck(DeviceHealthType type);
    }
}
