namespace Plugin.InteractiveQSR.SharedClasses.Pyramid
{
    /// <summary>
    /// Status code the pager service returns for a pager-management request; kept as the number the
    /// service sends.
    /// </summary>
    public enum CashRegManagementExtensionStatus
    {
    }
}
