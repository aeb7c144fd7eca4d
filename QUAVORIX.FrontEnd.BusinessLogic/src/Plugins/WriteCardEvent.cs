namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler writes the customer's data on the card and tells whether it succeeded.
    /// </summary>
    public delegate void WriteCardEvent(TransCustomer customer, ref bool result);
}
