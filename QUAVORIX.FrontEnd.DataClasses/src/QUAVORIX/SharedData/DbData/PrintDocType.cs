/*
 * Print document kinds numbered 1 to 4, with Undefined at 0.
 */
namespace QUAVORIX.SharedData.DbData
{
    public enum PrintDocType
    {
        Undefined = 0,

        TransactionBill = 1,

        Receipt = 2,

        ExpenseNote = 3,

        Invoice = 4
    }
}
