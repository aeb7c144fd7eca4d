namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// A database-bound control whose items FillComboBox loads using ComboFillSql.
    /// </summary>
    public interface IDbComboBox : IDbControl
	{
        string[] ComboFillSql { get; set; }
		void FillComboBox();
        /// <summary>
        /// Gibt an, ob die ComboBox sichtbar ist.
        /// </summary>
        bool Visible { get; set; }
        /// <summary>
        /// Gibt das Event zum Feldwechsel an.
        /// </summary>
        event FieldChanged OnFieldChanged;
    }
}
