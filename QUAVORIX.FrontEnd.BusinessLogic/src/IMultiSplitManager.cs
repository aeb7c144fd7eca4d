using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Drives the bill split screen: the original transaction, the source and destination
    /// transactions, and the keyed set of split bills.
    /// </summary>
    public interface IMultiSplitManager
    {
        /// <summary>
        /// The mode decides what SaveTransactions does with the split bills.
        /// </summary>
        MultiSplitModes MultiSplitMode { get; set; }

        /// <summary>
        /// Split bills keyed by the same strings used by SelectTransaction, AddGuest and
        /// RemoveGuest.
        /// </summary>
        Dictionary<string, Transaction> Transactions { get; }

        Transaction SourceTransaction { get; }

        Transaction DestinationTransaction { get; set; }

        Transaction OriginalTransaction { get; }

        bool ChooseNextTransactionToPay { get; }

        /// <summary>
        /// Quantities produced by Divide and Fractionate are rounded to this factor.
        /// </summary>
        decimal QuantityRoundFactor { get; }

        string CurrentSelectedTransactionKey { get; }

        /// <summary>
        /// Kept so that the split bills can be checked against the starting total.
        /// </summary>
        decimal OriginalTransactionTotal { get; }

        string FldOriginalQuantity { get; }

        TransMenu ComplexMenu { get; }

        TransMenu DestinationComplexMenu { get; }

        bool DivideIntoInProgress { get; set; }

        /// <summary>
        /// Shows whether the divide now in progress can still be undone.
        /// </summary>
        bool DivideIntoCanRollback { get; set; }

        bool StatusChanged { get; }

        int DivideIntoSplitNum { get; }

        int DivideIntoNumOfParts { get; }

        bool InitializeSplitTransaction(Transaction mainTransaction);

        /// <summary>
        /// Splits each item into numOfParts parts; on false, errorMsg says why.
        /// </summary>
        bool Divide(List<TransItem> itemsToBeDivided, int numOfParts, out string errorMsg);

        /// <summary>
        /// Moves the share numerator/denominator of each item; for example 1 and 3 moves one third.
        /// </summary>
        bool Fractionate(List<TransItem> itemsToBeFractionated, int numerator, int denominator, out string errorMsg);

        void MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList, bool moveWholeItem = false);

        void MoveSeat(Transaction sourceTransaction, string seatNumber);

        bool MoveTableBill { get; }

        bool ChooseCorrectTable { get; set; }

        /// <summary>
        /// Moves a money amount instead of whole items; returns false and sets errorMsg when the
        /// amount cannot be moved.
        /// </summary>
        bool MoveAmount(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList, decimal amountToMove, out string errorMsg);

        void CreateBillForEachSeat();

        void BreakupMenu(List<TransMenu> menus);

        void AddCustomer(CardInfo cardInfo);

        void AssignCustomer(DbCustomer customer, CardInfo cardInfo);

        void AddGuest(string transactionKey);

        void RemoveGuest(string transactionKey);

        void SelectItem(int itemTillId, int itemId);

        void SelectAllItems(string transactionKey);

        void SelectTransaction(string transactionKey, bool refreshTransaction = true);

        void CreateTransaction();
        /// <summary>
        /// multiSplitMode is passed as an int, so it depends on the numeric values of
        /// MultiSplitModes.
        /// </summary>
        bool SaveTransactions(int multiSplitMode);
        void Delete();
        List<TransItem> GetSelectedItems();

        List<string> GetSeatNumbers();

        void ResumeOriginalTransaction();

        Transaction GetNextDestinationTransaction ();

        void RefreshTransactionListBox(Transaction t);
        void RefreshListBoxes();

        #region Splittable menu

        /// <summary>
        /// Fills the SourceTransaction and the DestinationTransaction with the correct content before a complex menu split.
        /// </summary>
        /// <param name="sourceTransaction">The transaction containing the menu you want to split</param>
        /// <param name="destinationTransaction">Possibly empty: this is where part of the menu will be moved</param>
        /// <param name="originalMenu">The complex menu you want to split: this method will first TryMakeImmutable() it</param>
        void InitializeComplexMenuSplit(Transaction sourceTransaction, Transaction destinationTransaction, TransMenu originalMenu);

        /// <summary>
        /// Moves an article from the SourceTransaction to the DestinationTransaction or vice versa referring to the desired "portion".
        /// </summary>
        /// <param name="article"></param>
        /// <param name="movingFromLeftToRight"></param>
        void MoveComplexMenuItem(TransArticle article, bool movingFromLeftToRight);

        /// <summary>
        /// Confirmation of the split that needs to be made effective.
        /// </summary>
        void ConfirmComplexMenuSplit();

        #endregion

        /// <summary>
        /// Only at the end of session after deserialization in BLogic.LoadSuspendTable2 the method must be called.
        /// If something goes wrong IMultiSplitManager must forbid the continuation and  must throw a CriticalShutdownException type of exception.
        /// </summary>
        /// <param name="bLogic"></param>
        bool AfterDeserialization(BLogic bLogic);
    }
}
