namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when the item quantity is changed (using SelectQuantity() or SelectMinus() )
    /// or the item price is changed (SetManualPrice()). Works also for keyplaceholder items
    /// </summary>
    public delegate void AfterManualChangeItemQuantityOrPriceEvent(TransItem item);
}
