namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Specifies behaviour of discounts and supplements.
    /// </summary>
    public enum DiscountsSupplementsBehaviour
    {
        /// <summary>
        /// No restrictions assigned.
        /// </summary>
        Allowed,
        
        /// <summary>
        /// Discounts for transaction or article is not allowed.
        /// </summary>
        NoDiscounts,
        
        /// <summary>
        /// Supplements for transaction or article is not allowed.
        /// </summary>
        NoSupplements,
        
        /// <summary>
        /// None of them are allowed.
        /// </summary>
        NoDiscountsNoSupplements
    }

    /// <summary>
    /// Mode of scrolling in the list of message.
    /// </summary>
    public enum ListScrollMode
    {
        /// <summary>No scroll.</summary>
        NoScroll,
        /// <summary>Scrool to show selected item.</summary>
        ShowSelected,
        /// <summary>Scroll to the bottom of the list.</summary>
        ShowLast
    }

    /// <summary>
    /// Options for printing selected or all transactions.
    /// </summary>
    public enum PrintOptions
    {
        /// <summary>All transactions are printed.</summary>
        All,
        /// <summary>Only source transacion is printed.</summary>
        OnlySourceTransaction,
        /// <summary>Only newly splitted transactions are printed.</summary>
        OnlySplittedTransactions,
        /// <summary>Only selected transaction is printed.</summary>
        OnlySelected
    }

    /// <summary>
    /// Options for splitting of the current transaction.
    /// </summary>
    public enum SplitModes
    {
        /// <summary>
        /// Suspend current transaction.
        /// </summary>
        Suspend = 0,

        /// <summary>
        /// Created transaction is printed.
        /// </summary>
        Print = 1,

        /// <summary>
        /// Created transaction is paid.
        /// </summary>
        Pay = 2,

        /// <summary>
        /// Internal use.
        /// </summary>
        Unknown = 9
    }
}
