namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Datentypen der Spalten im Grid.
    /// </summary>
    public enum GridColumnFieldTypes
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change their numbers.
        /// </summary>
        String = 0,
        Int = 1,
        Currency = 2,
        Bool = 3,
        Date = 4,
        DateTime = 5,
        Float = 6,
        List = 7,
        MemoString = 8,
        Image = 9
    }
}
