namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// What a web "reset prepay balance" order gives back: operation "a" the cash balance,
    /// "b" cash and voucher balance, "c" nothing paid out.
    /// </summary>
    public enum ResetPrepaymentMode
    {
        Cash = 0,
        Total = 1,
        Free = 2
    }
}
