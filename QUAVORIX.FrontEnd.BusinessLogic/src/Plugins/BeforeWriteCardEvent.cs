namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before doing BLogic WriteCard.
    /// transCustomer is a volatile version of the TransCustomer, it is already received the billing data, and the foreseen
    /// bonus money, but needs to be confirmed with WriteCard(CardReader.COMPORT), and this will confirm also the bonus.
    /// </summary>
    public delegate void BeforeWriteCardEvent(TransCustomer customer, ref bool doWrite);
}
