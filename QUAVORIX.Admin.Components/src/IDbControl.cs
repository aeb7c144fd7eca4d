using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Steuerelement zur Darstellung von datenbankabhängigen Elementen.
    /// </summary>
    public interface IDbControl
	{
        /// <summary>
        /// Gibt den Zeiger auf den DbController an.
        /// </summary>
        DbController DbController { get; set; }
        /// <summary>
        /// Gibt den Name des DbFeldes an.
        /// </summary>
        string DbFieldName { get; set; }
        /// <summary>
        /// Setzt den Wert des Feldes.
        /// </summary>
        object DbValue { get; set; }
        /// <summary>
        /// Gibt den Defaultwert als object an.
        /// </summary>
        object DbDefaultValue { get; }
        /// <summary>
        /// Gibt den Wert der Spalte als string.
        /// </summary>
		string SearchValue { get; }
        /// <summary>
        /// Gibt die Referenz auf das Steuerelement an.
        /// </summary>
        Control Control { get; }
        /// <summary>
        /// Gibt an, ob das Steuerelement null-fähig ist.
        /// </summary>
        bool Nullable { get; set; }
        /// <summary>
        /// Eigenschaft für das Label, das vorher verwendet wurde
        /// </summary>
        Label Label { get; set; }
        /// <summary>
        /// Setzen oder Auslesen des Labels, das dem IDbControl zugeordnet ist
        /// </summary>
        QUAVORIXLabelControl LabelControl { get; set; }
		/// <summary>
		/// Chooses how SearchValue is compared in a database search, by DbSearchMode.Equal or
		/// DbSearchMode.Like. None is 0, so it is the value of an unset field.
		/// </summary>
		DbSearchMode SearchMode { get; set; }
        /// <summary>
        /// Gibt das Event zum Feldwechsel an.
        /// </summary>
        event FieldChanged OnFieldChanged;
	}
}
