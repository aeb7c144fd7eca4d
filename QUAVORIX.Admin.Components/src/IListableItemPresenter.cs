/*
 * Presenter for a single listable item: it raises notify, load, create, change and delete events,
 * and passes extra record data on to be loaded, saved or deleted together with the main record.
 */
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IListableItemPresenter
    {
        event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

        event ListableEvent.LoadEventHandler OnLoadEvent;
        event ListableEvent.CreateEventHandler OnCreateEvent;
        event ListableEvent.ChangeEventHandler OnChangeEvent;
        event ListableEvent.DeleteEventHandler OnDeleteEvent;

        void Initialize();

        /// <summary>
        /// Load returns a bool, unlike the other operations; what true means is left to the
        /// implementation.
        /// </summary>
        bool Load();
        void LoadExtraRecord(DbDataRecord dataRecord);
        void SaveExtraRecordData(DbDataRecord dataRecord);
        void DeleteExtraRecordData(DbDataRecord dataRecord);
        void Delete();
    }
}
