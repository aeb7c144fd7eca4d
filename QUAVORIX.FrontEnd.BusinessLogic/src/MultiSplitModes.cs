namespace QUAVORIX.FrontEnd.BusinessLogic
{
    // Warning: don't change order of any element. You could create a problem in ui
    public enum MultiSplitModes
    {
        /// <summary>
        /// Values are positional (0, 1, 2) and also travel as int through SaveTransactions, so
        /// reordering changes their meaning.
        /// </summary>
        Suspend,
        Preprint,
        Pay,
        Lifting,
        /// <summary>
        /// Set explicitly to 9, so it stays apart from any mode added later.
        /// </summary>
        Unknown = 9
    }
}
