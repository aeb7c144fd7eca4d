namespace QUAVORIX.SharedData.Globals
{
    /// <summary>
    /// Till types by the till_type code of the tills table (the values of DbTill.Types): Till is
    /// the enhanced touch till and TillOld the older touch screen one, Pda the handheld, PrinterServer
    /// the kitchen monitor, PaymentTerminal the vending machine, InfoTerminal the card info terminal
    /// and WamosServer the virtual till.
    /// </summary>
    public enum TillType
    {
        TillOld = 1,
        PaymentTerminal = 2,
        CardLoader = 3,
        PrinterServer = 6,
        Till = 7,
        Pda = 9,
        WamosServer = 11,
        InfoTerminal = 12,
        SelfOrdering = 13
    }
}
