namespace QUAVORIX.Admin
{
    /// <summary>
    /// The function codes of ad_till_execfunction rows: the work a till does when it finds the row
    /// (the till's own list of these functions carries the same numbers).
    /// </summary>
    public enum ExecFunctionCodeEnum
    {
        /// <summary>The till sends the requested support data to the server.</summary>
        PostData = 3,
        /// <summary>The till sends the transaction of the row's date and number again, with its print data.</summary>
        GetPrintJobData = 5,
        /// <summary>The till reverses the transaction of the row's date and number.</summary>
        ReverseTransactionFromAdmin = 6
    }
}
