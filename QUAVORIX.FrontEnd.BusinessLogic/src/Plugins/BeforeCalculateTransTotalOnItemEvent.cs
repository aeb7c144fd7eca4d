namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before transaction total calculation is done on a per item basis
    /// </summary>
    /// <param name="item">Opened transaction item</param>
    /// <param name="subTotal">Calculated amount when total amount is calculated, null otherwise</param>
    /// <param name="notPrintedTotal">Calculated amount when not printed total amount is calculated, null otherwise</param>    
    /// <param name="processed">Whether or not to skip standart calculation</param>
    /// <param name="nonFoodAmount">the total non-food amount</param>
    public delegate void BeforeCalculateTransTotalOnItemEvent(TransItem item, ref decimal subTotal, ref decimal notPrintedTotal, ref decimal nonFoodAmount, ref bool processed);
}
