namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before transaction total calculation is done
    /// </summary>
    /// <param name="transaction">Opened transaction</param>
    /// <param name="subtotal">reference to result</param>
    /// <param name="processed">Whether or not to skip standart calculation</param>
    public delegate void BeforeCalculateTransTotalEvent(Transaction transaction, ref decimal subtotal, ref bool processed);
}
