namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Darstellungsmodus einer Spalte.
    /// </summary>
    public enum ColumnModes
    {
        /// <summary>
        /// Zustand 'Normal'
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Zustand 'HighlightHidden'
        /// </summary>
        HighlightHidden,
        /// <summary>
        /// Zustand 'HighlightShow'
        /// </summary>
        HighlightShow,
        /// <summary>
        /// Zustand 'Hidden'
        /// </summary>
        Hidden
    }
}
