/*
 * The handler gets both transactions, the note amount, the print and template types and the
 * guests.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforePrintExpenseNote(Transaction originaltransaction, Transaction noteTransaction, decimal expenseNoteAmount, int printType, int templateType, int guests);

}
