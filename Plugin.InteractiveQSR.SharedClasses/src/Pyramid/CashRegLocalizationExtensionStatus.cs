namespace Plugin.InteractiveQSR.SharedClasses.Pyramid
{
    /// <summary>
    /// Status code the pager service returns for a table-localization request; kept as the number
    /// the service sends.
    /// </summary>
    public enum CashRegLocalizationExtensionStatus
    {
    }
}
