namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Gibt an, in welchem Betriebsmodus ein Formular verfügbar ist.
    /// </summary>
    public enum FormAvailabilityOptions
    {
        /// <summary>
        /// Nur online verfügbar.
        /// </summary>
        OnlineOnly = 0,
        /// <summary>
        /// Nur offline verfügbar.
        /// </summary>
        OfflineOnly = 1,
        /// <summary>
        /// Online und offline verfügbar.
        /// </summary>
        OnlineAndOffline = 2
    }
}
