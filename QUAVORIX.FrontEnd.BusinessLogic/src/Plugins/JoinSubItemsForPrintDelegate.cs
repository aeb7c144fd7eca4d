namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may join the sub-items of b into a for the printout itself; original is a copy of a taken before.
    /// </summary>
    public delegate void JoinSubItemsForPrintDelegate(TransItem a, TransItem b, TransItem original, ref bool success);
}
