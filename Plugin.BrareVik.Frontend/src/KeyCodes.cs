namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Keys of the plug-in that have their own label: each is the function code its key press is
    /// handled under.
    /// </summary>
    public enum KeyCodes
    {
        KeyAssignTablesToLoggedOperator = PermissionManager.PermissionCode.ReorderKiosk,
        KeyPrintReportByShift = PermissionManager.PermissionCode.SpecialShiftAcc
    }
}
