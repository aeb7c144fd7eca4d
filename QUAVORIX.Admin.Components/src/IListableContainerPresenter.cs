using System;
using QUAVORIX.SharedData.DbData;
using System.Windows.Forms;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Aus Performancegründen läuft so einiges in Delegates.
    /// 
    /// Der Presenter sollte folgende Kommunikation nur über Delegates führen.
    /// Daten an das Model schicken -> Delegates für record-Behandlung.
    /// Daten von Model erhalten -> Eventhandler für das Create
    /// </summary>
    public interface IListableContainerPresenter : IDisposable
    {
        event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

        // get
        DbDataTable DataTable { get; }
        DbDataRecord ParentRecord { get;  }
        IDataFactory DataFactory { get; }

        /// <summary>
        /// The signature matches EventHandler, so this can be wired directly to the view's
        /// SizeChanged event.
        /// </summary>
        void SizeChanged(object sender, EventArgs e);

        /// <summary>
        /// Supplies the controller, the factory that loads the table and the factory that creates
        /// an item view for each model.
        /// </summary>
        void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory);
        void AddEmptyRow();
        void Remove(IListableItemView listableUserControl);

        void LoadItem(IListableItemView listableUserControl);
        void CreateItem(IListableItemView listableUserControl);
        void ChangeItem(IListableItemView listableUserControl);

        void ClearChildControls();
    }
}
