namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Pairs an order type with the price level used for it.
    /// </summary>
    public class PricelevelByOrderType
    {
        public OrderTypes OrderType;
        public int PricelevelID;
    }
}
