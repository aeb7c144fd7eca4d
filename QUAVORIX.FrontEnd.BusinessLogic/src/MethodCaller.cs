namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
    /// The purpose of this class is keeping track of the behaviour of BLogic, because it is necessary
    /// to know if certain actions may be done if the caller ius as instance or another. Disposable class
    /// allows to update a chain of calls.
    /// For example method B may be called from A and from an external location. Method C is called in B
    /// and may be called singularly. To know if C must check for transaction validity (external
    /// public method) or not we use an instance of this class.
    /// </summary>
    public static class MethodCaller
	{
        /// <summary>
        /// Marker names used to tell which entry point started a call chain; the string value is
        /// what gets compared, so keep it unchanged.
        /// </summary>
        public const string ProcessSuspendTable2 = "ProcessSuspendTable 2";
        /// <summary>
        /// Same as above, for the call chain started by transaction cancellation.
        /// </summary>
        public const string CancelTransaction = "CancelTransaction";
    }
}
