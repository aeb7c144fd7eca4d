/*
 * Signature operation codes whose numeric value is the char code of a letter; for example 'T'
 * gives 84, and '*' marks Undefined.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum SignatureOperationType
    {
        /// <summary>
        /// The default value 0 matches no member, so an uninitialized value is not Undefined.
        /// </summary>
        Undefined = (int)'*',

        T_TransactionBill = (int)'T',
        D_DuplicateTransactionBill = (int)'D',

        E_StarlingTransactionBill = (int)'E',

        F_Invoice = (int)'F',
        C_DuplicateInvoice = (int)'C',

        N_StarlingInvoice_CreditNote = (int)'N',

        J_ExpenseNote = (int)'J'
    }
}
