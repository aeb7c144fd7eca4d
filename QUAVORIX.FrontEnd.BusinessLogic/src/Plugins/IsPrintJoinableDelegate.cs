namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may decide whether two items are joined on the printout; null leaves the standard rule.
    /// </summary>
    public delegate void IsPrintJoinableDelegate(TransItem a, TransItem b, ref bool? isJoinable);
}
