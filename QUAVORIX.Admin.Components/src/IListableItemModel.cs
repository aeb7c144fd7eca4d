using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Basis der Listable-Architektur. Das Model ist für die Datenhaltung und Manipulation zuständig.
    /// </summary>
    public interface IListableItemModel
    {
        /// <summary>
        /// Für die Rückgabe von Nachrichten an den Anwender
        /// </summary>
        event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

        /// <summary>
        /// Wenn der Eintrag neu hinzugefügt wurde.
        /// </summary>
        event ListableEvent.CreateEventHandler OnCreateEvent;

        /// <summary>
        /// Wenn ein Eintrag in der DB durch das Steuerelement verändert wurde.
        /// </summary>
        event ListableEvent.ChangeEventHandler OnChangeEvent;
        
        /// <summary>
        /// Gibt die Fehlerbeschreibung zurück.
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Gibt an, ob das gerade ein Model leer ist.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Lädt den Inhalt des DataFactory dataRecord
        /// </summary>
        /// <param name="dataRecord">enthält noch nicht auftretende Felder aus der DB</param>
        void LoadExtraRecordData(DbDataRecord dataRecord);

        /// <summary>
        /// Lädt alle Extra-Daten in das DataRecord ein
        /// </summary>
        /// <param name="dataRecord">dataRecord zum Speichern der Extra-Daten</param>
        void SaveExtraRecordData(DbDataRecord dataRecord);

        /// <summary>
        /// Counterpart to LoadExtraRecordData and SaveExtraRecordData for the delete case. All
        /// three receive the record to work on.
        /// </summary>
        void DeleteExtraRecordData(DbDataRecord dataRecord);

        /// <summary>
        /// Der Eintreag wird gelöscht 
        /// </summary>
        void Delete();

        void CleanUpAction();

        /// <summary>
        /// Field 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        object GetField(string fieldName);

        /// <summary>
        /// Writes one field by name. GetField reads it back under the same name.
        /// </summary>
        void SetField(string fieldName, object value);
    }
}
