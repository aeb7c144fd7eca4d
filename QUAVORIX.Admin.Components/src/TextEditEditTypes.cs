namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Liste Edittypen
    /// </summary>
    public enum TextEditEditTypes
    {
        /// <summary>
        /// TextEdit als String
        /// </summary>
        String,
        
        /// <summary>
        /// TextEdit als int
        /// </summary>
        Integer,

        /// <summary>
        /// TextEdit als Currency
        /// </summary>
        Currency,

        /// <summary>
        /// TextEdit als Float
        /// </summary>
        Float
    }
}
