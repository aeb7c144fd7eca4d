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
        OnlineAndOffline = 2,
        /// <summary>
        /// Nur mit der zentralen Datenbank (wie OnlineOnly).
        /// </summary>
        CentralOnly = OnlineOnly,
        /// <summary>
        /// Nur online (wie OnlineOnly).
        /// </summary>
        Online = OnlineOnly,
        /// <summary>
        /// Nur mit der lokalen Datenbank (wie OfflineOnly).
        /// </summary>
        LocalOnly = OfflineOnly,
        /// <summary>
        /// Online und offline verfügbar (wie OnlineAndOffline).
        /// </summary>
        Standard = OnlineAndOffline,
        /// <summary>
        /// Nur mit der Hauptdatenbank auf dem Hauptserver.
        /// </summary>
        OnlyMainDatabaseAndOnlyOnMainServer = 3
    }
}
