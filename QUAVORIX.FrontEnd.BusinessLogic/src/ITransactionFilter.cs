using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// Predicates used to filter the local transaction list by invoiced, storno and treasury state.
	/// </summary>
	public interface ITransactionFilter
	{
        #region Filtering logic
        #region Filter relative to the sale's invoiced state

        /// <summary>
        /// Each delegate returns true when the list element should be shown.
        /// </summary>
        bool FilterDelegateNotInvoiced
            (LocalDB.TransactionListElement transaction);

        bool FilterDelegateInvoiced
            (LocalDB.TransactionListElement transaction);

        bool FilterDelegateAsStorno
            (LocalDB.TransactionListElement transaction);

        /// <summary>
        /// A transaction is identified by its date and number.
        /// </summary>
        bool IsTransactionInvoiced(
            // NOTA : in alcuni punti del codice viene passato il numero del transazione, in altri ancora viene passato il numero del documento
            // (anche se lo chiama numero di transazione). Per evitare problemi dimodifichiamo il call site.
            System.DateTime transDate, int transNum);

        bool IsTransactionTreasuryMovement(
            System.DateTime transDate, int transNum);

        bool IsTransactionAStorno(
            System.DateTime transDate, int transNum);
        #endregion
        #endregion

    }
}
