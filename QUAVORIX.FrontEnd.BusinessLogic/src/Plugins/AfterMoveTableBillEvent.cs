namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event triggered after a bill move. It provides the original transaction and the sum of both involved
    /// transactions (after bill movement)
    /// </summary>
    public delegate void AfterMoveTableBillEvent(Transaction sourceTransaction, Transaction destinationTransaction);
}
