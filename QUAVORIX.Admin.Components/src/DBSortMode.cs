namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Der Suchmodus der Datenbank.
    /// </summary>
    public enum DbSearchMode
    {
        /// <summary>
        /// Zustand 'None'
        /// </summary>
        None = 0,
        /// <summary>
        /// Zustand 'Equal'
        /// </summary>
        Equal,
        /// <summary>
        /// Zustand 'Like'
        /// </summary>
        Like
    }

    /// <summary>
    /// Der Sortiermodus der Datenbank.
    /// </summary>
    public enum DbSortMode
    {
        /// <summary>
        /// Zustand 'Default'
        /// </summary>
        Default = 0,
        /// <summary>
        /// Zustand 'Alphanumeric'
        /// </summary>
        Alphanumeric,
    }
}
