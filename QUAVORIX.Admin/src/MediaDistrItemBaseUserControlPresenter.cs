/*
 * Abstract base presenter for one listable media distribution item, linking a view's DbControls to
 * its model. The constructor forwards the model's notify, create and change events through
 * overridable methods to its own events. Initialize fills combo boxes and routes every control's
 * field changes into the model. LoadExtraRecord loads the model, copies its fields back into
 * matching controls and rebuilds the media container. LoadFile does the same for a file the model
 * accepts and then raises OnLoadEvent. Subclasses supply Load and may override UpdateView and the
 * event hooks.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using Padding = System.Windows.Forms.Padding;

namespace QUAVORIX.Admin
{
    public abstract class MediaDistrItemBaseUserControlPresenter : IListableItemPresenter
    {
        protected IListableItemView _view;
        protected IMediaDistrItemBaseUserControlModel _model;

        public abstract bool Load();

        public event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;
        public event ListableEvent.LoadEventHandler OnLoadEvent;
        public event ListableEvent.CreateEventHandler OnCreateEvent;
        public event ListableEvent.ChangeEventHandler OnChangeEvent;
        public event ListableEvent.DeleteEventHandler OnDeleteEvent;

        /// <summary>
        /// The view must be a MediaDistrItemBaseUserControlView and the model an
        /// IMediaDistrItemBaseUserControlModel. Otherwise the "as" casts yield null, and
        /// subscribing to the model throws.
        /// </summary>
        public MediaDistrItemBaseUserControlPresenter(IListableItemView view, IListableItemModel model)
        {
            _view = view as MediaDistrItemBaseUserControlView;
            _model = model as IMediaDistrItemBaseUserControlModel;

            // The lambdas call the virtual handlers, so subclass overrides take effect for model
            // events.
            _model.OnNotifyEvent += (s, e) => NotifyEvent(s, e);
            _model.OnCreateEvent += (s, e) => CreateEvent(s, e);
            _model.OnChangeEvent += (s, e) => ChangeEvent(s, e);
        }

        public void Initialize()
        {
            // Combo boxes are filled before change handlers are attached. Each call to Initialize
            // attaches another handler to every control.
            foreach (var dbc in _view.DbControls.Where(x => x is DbComboBox))
            {
                ((DbComboBox) dbc).FillComboBox();
            }
            foreach (var dbc in _view.DbControls)
            {
                dbc.OnFieldChanged += (n, v) => _model.SetField(n, v);
            }
        }

        public void LoadExtraRecord(DbDataRecord dataRecord)
        {
            _model.LoadExtraRecordData(dataRecord);
            // Only controls whose field is present in the record are overwritten; the others keep
            // their current values.
            foreach (var dbc in _view.DbControls.Where(x => dataRecord.FieldPresent(x.DbFieldName)))
            {
                dbc.DbValue = _model.GetField(dbc.DbFieldName);
            }
            ShowMedia();
        }

        public void SaveExtraRecordData(DbDataRecord dataRecord)
        {
            _model.SaveExtraRecordData(dataRecord);
        }

        public void DeleteExtraRecordData(DbDataRecord dataRecord)
        {
            _model.DeleteExtraRecordData(dataRecord);
            // Subscribers learn of the deletion only after the model has removed the data.
            DeleteEvent(this, _model);
        }

        public void Delete()
        {
            _model.Delete();
            DeleteEvent(this, _model);
        }

        /// <summary>
        /// Returns false and leaves the view unchanged when the model rejects the file. Otherwise
        /// it clears the container, loads the file, rebuilds the media view, lets subclasses
        /// update, and then raises OnLoadEvent.
        /// </summary>
        protected bool LoadFile(string fileName)
        {
            bool res = false;
            if (_model.CanLoadFile(fileName))
            {
                ClearChildControls();
                _model.LoadFile(fileName);
                ShowMedia();
                UpdateView();
                OnLoadEvent?.Invoke(this, _model);
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Hook called after a file is loaded; it does nothing by default.
        /// </summary>
        protected virtual void UpdateView()
        {
        }

        #region MediaPresenter

        protected void ShowMedia()
        {
            ClearChildControls();

            ShowGenericFile();
        }

        protected void ShowGenericFile()
        {
            // The container control is added to the view before it is named, docked to fill and
            // initialized with the model.
            var uc = new MediaDistrContainerUserControl();
            ((MediaDistrItemBaseUserControlView)_view).AddMediaContainerControl(uc);
            uc.Name = "genericMediaUserControl";
            uc.Margin = new Padding(2);
            uc.Dock = DockStyle.Fill;
            uc.Initialize(_model);
        }
        #endregion

        protected void ClearChildControls()
        {
            // Does nothing when the view is not the concrete item view. Child controls are
            // disposed before the collection is cleared.
            if (_view is MediaDistrItemBaseUserControlView itemView)
            {
                foreach (Control c in itemView.MediaContainer.Controls)
                {
                    c.Dispose();
                }

                itemView.MediaContainer.Controls.Clear();
            }
        }


        #region EventHandling

        protected virtual void NotifyEvent(object sender, NotifyMessage msg)
        {
            OnNotifyEvent?.Invoke(sender, msg);
        }

        protected virtual void CreateEvent(object sender, IListableItemModel model)
        {
            // Passes this presenter as sender, unlike the notify and change hooks, which forward
            // the model's sender.
            OnCreateEvent?.Invoke(this, model);
        }

        protected virtual void ChangeEvent(object sender, string fieldName)
        {
            OnChangeEvent?.Invoke(sender, fieldName);
        }

        protected virtual void DeleteEvent(object sender, IListableItemModel model)
        {
            OnDeleteEvent?.Invoke(sender, model);
        }

        #endregion
    }
}
