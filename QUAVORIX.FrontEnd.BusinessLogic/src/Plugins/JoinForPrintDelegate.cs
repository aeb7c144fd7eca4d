namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may join item b into item a for the printout itself; original is a copy of a taken before.
    /// </summary>
    public delegate void JoinForPrintDelegate(TransItem a, TransItem b, TransItem original, ref bool success);
}
