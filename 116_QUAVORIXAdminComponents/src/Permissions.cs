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
        FullAccess = 2
    }
}
