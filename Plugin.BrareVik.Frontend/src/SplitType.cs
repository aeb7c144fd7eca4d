namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Kind of split the split manager performs: a bill into several, an expenses bill, or a bill
    /// made from the context of the current one.
    /// </summary>
    public enum SplitType
    {
        Multisplit,
        ExpensesBill,
        ContextBill
    }
}
