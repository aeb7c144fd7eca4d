namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Gibt die Rechte des Anwenders an.
    /// </summary>
    public enum Permissions
    {
        /// <summary>
        /// Zustand Denied
        /// </summary>
        Denied = 0,
        /// <summary>
        /// Zustand NoAccess
        /// </summary>
        NoAccess = 0,
        /// <summary>
        /// Zustand ReadOnly
        /// </summary>
        ReadOnly = 1,
        /// <summary>
        /// Zustand Allowed
        /// </summary>
        Allowed = 1,
        /// <summary>
        /// Zustand FullAccess
        /// </summary>
        FullAccess = 2,
        /// <summary>
        /// No permission (stored value 0).
        /// </summary>
        NoPermission = 0,
        /// <summary>
        /// Not authorized by the permission table (stored value 0).
        /// </summary>
        NotAuthorized = 0,
        /// <summary>
        /// Authorized by the permission table with its value 1, i.e. read only.
        /// </summary>
        Authorized = 1,
        /// <summary>
        /// The function has no row in the permission table: full access.
        /// </summary>
        AuthorizedNotInPermissionTable = 2,
        /// <summary>
        /// Access blocked whatever the permission table says.
        /// </summary>
        BlockAccess = -1
    }
}
