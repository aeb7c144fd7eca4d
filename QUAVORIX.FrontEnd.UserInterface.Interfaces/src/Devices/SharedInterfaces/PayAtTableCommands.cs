/*
 * Pay-at-table request kinds and the results they report; OK is the zero value, so a default
 * PayAtTableResult reads as OK.
 */
namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public enum PayAtTableCommands
    {
        CheckOperator,
        GetTableData,
        GetTableList,
        LockTable,
        UnlockTable,
        GetTestReceipt,
        PayTransaction,
        PrepareVoidTransaction,
        VoidTransaction,
    }   
    
    public enum PayAtTableResult
    {
        OK,
        InvalidOperator,
        ShiftNotOpen,
        NoPermission,
        InvalidTable,
        NoTablePermissions,
        TableLocked,
        NoTransactionsPresent,
        OnlyInvalidTransactionsPresent
    }
}
