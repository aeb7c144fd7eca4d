using System;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.DataClasses;
using System.Drawing;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    /// <summary>
    /// Contract for a card payment terminal. Authorization, CommitAuthorization and
    /// RollbackAuthorization all take a CreditCardAuthorization, so the same object can carry one
    /// authorization through to its commit or rollback.
    /// </summary>
    public interface ICreditCard
    {
        /// <summary>
        /// Event that is raised after background credit card authorization was terminated
        /// </summary>
        event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

        /// <summary>
        /// The operator code is a plain string; this contract sets no format for it.
        /// </summary>
        void Login(string operatorCode);

        void Logout(bool force);

        /// <summary>
        /// Declared apart from Logout, so ending an operator session and closing the terminal are
        /// separate calls.
        /// </summary>
        void Close();

        /// <summary>
        /// 0-based index of configuration in UIDevice
        /// </summary> 
        int Index { get; set; }

        /// <summary>
        /// it should provide the Terminal Name
        /// </summary>
        string TerminalName { get; }

        /// <summary>
        /// Execute a credit card authorization
        /// </summary>
        /// <returns>outcome of operation</returns>          
        CreditCardAuthorization.AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction);

        /// <summary>
        /// Execute abort of background authorization
        /// </summary>        
        bool AbortAuthorization(); 



        /// <summary>
        /// Commit of a credit card authorization
        /// </summary>        
        bool CommitAuthorization(CreditCardAuthorization authData);

        /// <summary>
        /// Rollback of a credit card authorization
        /// </summary>        
        bool RollbackAuthorization(CreditCardAuthorization authData);

        /// <summary>
        /// Execute close day  
        /// </summary>        
        void EndOfDay();

        /// <summary>
        /// Returns nothing, so the signature gives the caller no outcome for the initialization.
        /// </summary>
        void InitTerminal();
        /// <summary>
        /// Define if credit card provides cashback
        /// </summary>
        bool CashbackSupported { get; }
    }

    /// <summary>
    /// Obsolete without the error flag, so existing callers still compile and only get a warning.
    /// ExecuteCommand takes and returns object, so passing a bool or a string is not checked at
    /// compile time.
    /// </summary>
    [Obsolete("Use IDeviceExtended instead")]
    public interface ICreditCardExtended:ICreditCard
    {
        /// <summary>
        /// used to ask the card terminal to open the cash drawer
        /// or display a text that can be passed as parameter
        /// </summary>
        /// <param name="data">bool value or string with the desired text</param>
        /// <returns>null or the error message</returns>
        object ExecuteCommand(object data);

    }


    /// <summary>
    /// Contract for a fiscal printer. The report, journal and cash deposit or withdrawal methods
    /// return void, so their outcome is not reported through the signature. The range methods state
    /// no rule on bound order or whether the bounds are inclusive.
    /// </summary>
    public interface IFiscalPrinter
    {
        /// <summary>
        /// Retrieves the serial number of the device
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Retrieves the number of digits used when the fiscal printer prints out a return transaction's number
        /// Usually will return 0
        /// </summary> 
        int ReturnTransactionsDigits { get; }

        /// <summary>
        /// Provides a checks to verify if the device internally manages a specific function
        /// </summary>
        /// <param name="functionManagement">FiscalManagement value used to identify the relative function</param>
        /// <returns>true = internal management | false = QUAVORIX management/output</returns>
        bool ManagesFunction(QUAVORIXFunctionsFiscalManagement functionManagement);

        /// <summary>
        /// Provides a checks to verify if the device internally manages a specific delete mode
        /// </summary>
        /// <param name="deleteOperationManagement">FiscalManagement value used to identify the relative feature</param>
        /// <returns>true = internal management | false = QUAVORIX management/output</returns>
        bool ManagesDeleteMode(DeleteOperationsFiscalManagement deleteOperationManagement);


        /// <summary>
        /// Checks if the device is able to manage "not collected" transactions with higher total
        /// </summary>
        bool ManageNotCollectedPayHigherTotal { get; }

        /// <summary>
        /// Prints the fiscal output data using the internal devides
        /// </summary>
        /// <param name="data">Output Xml data</param>
        /// <param name="voidCode">void/return code to print</param>
        /// <returns>Fiscal print callback data</returns>
        FiscalDocumentId PrintFiscal(string data, string voidCode);


        /// <summary>
        /// Specify is device manage fiscal invoice
        /// </summary>
        bool ManagesFiscalInvoices { get; }

        /// <summary>
        /// Specify is device manage direct invoice printing
        /// </summary>
        bool ManagesDirectInvoices { get; }

        /// <summary>
        /// Stores the bitmaps as array of bytes on the printer memory
        /// because they will be used when we'll print fiscal invoices
        /// </summary>
        bool StoreBitmapsFiscal(Bitmap[] bitmaps);

        /// <summary>
        /// Gets the End of Day fiscal data
        /// </summary>
        /// <returns>End of Day Fiscal Printer callback data</returns>
        FiscalPrinterClosingData EndOfDayClosing();

        /// <summary>
        /// Open the fiscal day with the selected operator
        /// </summary>
        /// <param name="currentOperator">The current operator</param>
        bool OpenFiscalDay(DbOperator currentOperator);

        /// <summary>
        /// Prints the EJ by date
        /// </summary>
        /// <param name="dateFrom">From date</param>
        /// <param name="dateTo">To date</param>
        void PrintEJByDate(DateTime dateFrom, DateTime dateTo);

        /// <summary>
        ///  Prints the EJ by number
        /// </summary>
        /// <param name="numFrom">From number</param>
        /// <param name="numTo">To number</param>
        void PrintEJByClosureNumber(int numFrom, int numTo);

        /// <summary>
        /// Prints the Fiscal Report by date
        /// </summary>
        /// <param name="dateFrom">From date</param>
        /// <param name="dateTo">To date</param>
        void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo);

        /// <summary>
        /// Prints the Fiscal Report by document number
        /// </summary>
        /// <param name="numFrom">From number</param>
        /// <param name="numTo">To number</param>
        void PrintFiscalReportByClosureNum(int numFrom, int numTo);

		/// <summary>
        /// Sets the sequenced invoice number in the fiscal printer
		/// </summary>
		/// <param name="invoiceNumber">Invoice numer to set</param>
        string SetInvoiceNumber(string invoiceNumber);

        /// <summary>
        /// Execute a dema document that does not hit the list of sales
        /// </summary>
        /// <param name="xmlData">Xml string containg the fiscal commands</param>
        void FiscalDepositOrWithdrawCash(string xmlData);

        /// <summary>
        /// Close the fiscal printer
        /// </summary>
        void Close();

        /// <summary>
        /// IT specifies if is printed paper near to end
        /// </summary>
        bool NearPaperEnd { get; }
    }

    /// <summary>
    /// Because of params, a handler can be invoked with no extra arguments, and parameters is then
    /// an empty array. It can still be null if a caller passes null explicitly, so handlers should
    /// check it before indexing. The return type is object, so callers must cast the result to what
    /// the command expects.
    /// </summary>
    public delegate object PayAtTableEvent(PayAtTableCommands command, string terminalID, string operatorCode, params object[] parameters);
}
