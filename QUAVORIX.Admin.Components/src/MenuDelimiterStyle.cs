namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Gibt das Trennelement im Menü an.
    /// </summary>
    public enum MenuDelimiterStyle
    {
        /// <summary>
        /// Kein Trennelement.
        /// </summary>
        None = 0,
        /// <summary>
        /// Trennelement vor dem Eintrag.
        /// </summary>
        Before,
        /// <summary>
        /// Trennelement nach dem Eintrag.
        /// </summary>
        After
    }
}
