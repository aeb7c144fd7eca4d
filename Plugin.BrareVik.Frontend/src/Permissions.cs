namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Permissions of the plug-in; the name of a value is the permission name checked against the
    /// operator's rights.
    /// </summary>
    public enum Permissions
    {
        AssignOwnTablesToLoggedOperator,
        TillAssignTablesToLoggedOperator
    }
}
