namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is a variant of the BeforeCalculateTransTotal, main difference is behaviour
    /// in place of skipping calculation makes after point tax calculation, we need it for example in
    /// Texas tax calculation what requires corresponding reductions not only on total but also on
    /// itemisation and addon amounts when VOIDing an all transaction
    /// </summary>
    /// <param name="transaction">Opened transaction</param>
    /// <param name="subtotal">reference to result</param>
    public delegate void AfterCalculateTransTotalEvent(Transaction transaction, ref decimal subtotal);
}
