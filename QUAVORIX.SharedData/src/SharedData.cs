/*
 * Declares shared enums for printed document kinds, signature operation kinds and device manager
 * submodules.
 */
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.SharedData
{
    /// <summary>
    /// The attributes give the serializer a fixed identifier and two further type names for this
    /// enum.
    /// </summary>
    [SerializationMap("PrintDocType-bde2d723-6cb4-406d-b249-074a5447b8ed")]
    [SerializationCompatibilityMap("QUAVORIX.SharedData.PrintDocType")]
    [SerializationCompatibilityMap("QUAVORIX.SharedData.DbData.PrintDocType")]
    public enum PrintDocType { Undefined = 0, TransactionBill, Receipt, ExpenseNote, Invoice };

    /// <summary>
    /// Several members share a value: None equals Undefined, and Reprint, RePrint and ReprintTicket
    /// all equal D_DuplicateTransactionBill, so ToString on such a value may give any of its names.
    /// </summary>
    public enum SignatureOperationType { Undefined = 42, T_TransactionBill = 84, D_DuplicateTransactionBill = 68, E_StarlingTransactionBill = 69, F_Invoice = 70, C_DuplicateInvoice = 67, N_StarlingInvoice_CreditNote = 78, J_ExpenseNote = 74, NotAvailable = 85, Error = 86, None = Undefined, OrdinaryClosedBill = T_TransactionBill, Reprint = D_DuplicateTransactionBill, RePrint = D_DuplicateTransactionBill, ReprintTicket = D_DuplicateTransactionBill, Invoice = F_Invoice, IssueInvoice = F_Invoice, CancellationInvoice = N_StarlingInvoice_CreditNote, CancellationClosedBill = E_StarlingTransactionBill, ExpenseNote = J_ExpenseNote } // 42 = *
    public enum QUAVORIXDeviceManagerSubModules { NONEX, PTRXX, FIPTR, EFTXX, DRAWX, BARCO, CARDX };
}
