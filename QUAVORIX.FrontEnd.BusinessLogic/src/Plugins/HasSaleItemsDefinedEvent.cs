namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void HasSaleItemsDefinedEvent(ref bool hasSaleItems);
}
