/*
 * Shows a vertical stack of per-record item controls inside a container view, driven by
 * DbController events on the parent record. Initialize hooks the clear, load, save, delete and
 * input-check handlers to the controller, and Dispose unhooks them. On load, the child table is
 * read through DataFactory and attached to the parent record; one control per record is stacked
 * top-down, followed by an empty row. Save and delete work through a new model from CreateModel
 * for each record, and CreateModel returns null here, so a subclass supplies the real model.
 * Failures while saving or deleting are reported through OnNotifyEvent instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
    public class QUAVORIXListViewUserPresenter : IListableContainerPresenter, IDisposable
    {
        /// <summary>
        /// Raised for save and delete failures and for messages forwarded from item models; with no
        /// subscriber the message is dropped.
        /// </summary>
        public event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

        /// <summary>
        /// Public way to raise OnNotifyEvent with this presenter as the sender.
        /// </summary>
        public void NotifyMessage(NotifyMessage msg)
        {
            OnNotifyEvent?.Invoke(this, msg);
        }

        /// <summary>
        /// Datatable, which contains the data associated to this presenter
        /// Also see <see cref="LoadExtraRecordData"/>, <see cref="SaveExtraRecordData"/>
        /// and <see cref="DeleteExtraRecordData(DbDataRecord)"/>
        /// </summary>
        public DbDataTable DataTable { get; set; }

        /// <summary>
        /// Current Input DataRecord of the screen where the container is used (where <see cref="LoadExtraRecordData"/> is called)
        /// </summary>
        public DbDataRecord ParentRecord { get; set; }

        /// <summary>
        /// Used to get Datatable
        /// </summary>
        public IDataFactory DataFactory { get; set; }

        /// <summary>
        /// Used to create user controls inherting from <see cref="ListableUserControl{TModel}"/>.
        /// </summary>
        public IUserControlFactory UserControlFactory { get; set; }

        /// <summary>
        /// Set by Initialize. Dispose checks it for null before unhooking, so disposing a presenter
        /// that was never initialized only clears its controls.
        /// </summary>
        protected DbController _dbController;

        /// <summary>
        /// Supplies the hosting container control and the list of item controls (MediaUserControls)
        /// that the layout code measures.
        /// </summary>
        protected IListableContainerView _view;

        public QUAVORIXListViewUserPresenter(IListableContainerView view)
        {
            _view = view;
        }   
        
        /// <summary>
        /// Initialize the presenter using the dataFactory and the listUserControlFactory
        /// </summary>
        /// <param name="dbController"></param>
        /// <param name="dataFactory"></param>
        /// <param name="userControlFactory"></param>
        public virtual void Initialize(DbController dbController, IDataFactory dataFactory, IUserControlFactory userControlFactory)
        {
            DataFactory = dataFactory;
            UserControlFactory = userControlFactory;
            _dbController = dbController;
            // Handlers are attached here and detached in Dispose, so calling Initialize twice
            // subscribes them twice.
            _dbController.ClearExtraControls += this.ClearExtraControls;
            _dbController.LoadExtraRecordData += this.LoadExtraRecordData;
            _dbController.SaveExtraRecordData += this.SaveExtraRecordData;
            _dbController.BeforeDelete += this.BeforeDelete;
            _dbController.CheckUserInput += this.CheckUserInput;
        }
        /// <summary>
        /// Gap in pixels above each row and at the left edge; three of these gaps are also
        /// subtracted from the row width.
        /// </summary>
        protected int _borderWidth = 5;

        // Resize the items in the list if the container size gets changed
        public virtual void SizeChanged(object sender, EventArgs e)
        {
            foreach (UserControl userControl in _view.MediaUserControls)
            {
                // Only the width changes. Example: with a 400-pixel container, a 17-pixel
                // scrollbar and a gap of 5, each row gets 400 - (17 + 15) = 368.
                userControl.Size = new System.Drawing.Size(_view.ListContainerControl.Width - (SystemInformation.VerticalScrollBarWidth + 3 * _borderWidth), userControl.Size.Height);
            }
        }

        /// <summary>
        /// Disposes every item control and drops the table and parent record. SaveExtraRecordData
        /// then does nothing until data is loaded again, because it checks for a null DataTable.
        /// </summary>
        public virtual void ClearExtraControls()
        {
            ClearChildControls();
            DataTable = null;
            ParentRecord = null;
        }

        public virtual void LoadExtraRecordData(DbDataRecord parentRecord)
        {
            // Old rows are disposed first; otherwise a reload would add the new rows next to the
            // previous ones.
            ClearChildControls();
            this.ParentRecord = parentRecord;
            this.DataTable = DataFactory.LoadTable(parentRecord);
            parentRecord.AddOrReplaceTable(this.DataTable);
            // A separate model runs CleanUpAction once per load, before any row model is built.
            this.CreateModel(this.DataTable, this.ParentRecord).CleanUpAction();
            // Rows are stacked top-down. With a gap of 5 and rows 60 high, the tops are at 5, 70
            // and 135, because each step adds the row height plus the gap.
            int y = _borderWidth;
            foreach (DbDataRecord record in this.DataTable.GetRecords())
            {
                // Each row gets its own model, and all of them share the same table and parent
                // record.
                IListableItemModel model = this.CreateModel(this.DataTable, this.ParentRecord);
                IListableItemView view = this.CreateUserControl(model, y);
                view.LoadExtraRecordData(record);

                y = y + view.Size.Height + _borderWidth;
                _view.ListContainerControl.Controls.Add(view as UserControl);
            }
            // An empty row is appended after every load, including when the table has no records.
            this.AddEmptyRow();
        }

        public void ClearChildControls()
        {
            // ToList takes a copy first, because disposing a child control removes it from the
            // Controls collection being enumerated.
            foreach (Control c in _view.ListContainerControl.Controls.OfType<Control>().ToList())
            {
                c.Dispose();
            }
            _view.ListContainerControl.Controls.Clear();
        }

        public virtual void SaveExtraRecordData(DbDataRecord dataRecord)
        {
            // If datatable is not contained in the InputDataRecord -> can't save
            if (this.DataTable != null)
            {
                // Remove empty record
                if (!dataRecord.FieldPresent("ID"))
                {
                    // When the parent record has no ID field, every child row is cleared, so only
                    // deleted rows can still reach the save loop.
                    DataTable.Clear();
                }
                // Save records
                foreach (DbDataRecord record in this.DataTable.GetRecords().Where(x => x.ID < 0)
                    .Concat(this.DataTable.GetRecords().Where(x => x.IsDataModified(null)))
                    .Concat(this.DataTable.GetDeletedRecords())
                    .Distinct().ToList())
                {
                    // The loop covers records with a negative ID, records reporting changes and
                    // deleted records. Distinct drops a record that appears in more than one of
                    // these sets, and the list is built before any model saves.
                    try
                    {
                        // A new model is created for each record, and its messages are re-raised
                        // with this presenter as the sender.
                        IListableItemModel model = this.CreateModel(DataTable, ParentRecord);
                        // Like the other calls, this one invokes OnNotifyEvent with a null
                        // check.
                        model.OnNotifyEvent += (s, e) => OnNotifyEvent?.Invoke(this, e);
                        model.SaveExtraRecordData(record);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one record is reported, and the loop continues with the
                        // next record.
                        OnNotifyEvent?.Invoke(this, new NotifyMessage(Trl.T("Error saving media file"), ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Runs before the controller deletes: clears child data for each selected record and
        /// returns true, so it never blocks the deletion.
        /// </summary>
        public virtual bool BeforeDelete()
        {
            foreach (DbDataRecord dataRecord in this._dbController.SelectedRecords)
            {
                this.DeleteExtraRecordData(dataRecord);
            }
            return true;
        }

        /// <summary>
        /// Deletes every row of the loaded DataTable through a model. dataRecord only decides
        /// whether this runs, by having an ID field; nothing happens when no table is loaded.
        /// </summary>
        public virtual void DeleteExtraRecordData(DbDataRecord dataRecord)
        {
            // If datatable is not contained in the InputDataRecord -> can't delete
            if (this.DataTable != null && dataRecord.FieldPresent("ID"))
            {
                // Delete records
                foreach (DbDataRecord record in this.DataTable.GetRecords().ToList())
                {
                    // The rows were copied into a list first, so the loop does not enumerate the
                    // live table while models delete from it.
                    try
                    {
                        this.CreateModel(this.DataTable, this.ParentRecord).DeleteExtraRecordData(record);
                    }
                    catch (Exception ex)
                    {
                        OnNotifyEvent?.Invoke(this, new NotifyMessage(Trl.T("Error saving media file"), ex.Message));
                    }
                }
            }
        }

        // Create (and add it to the panel) empty row
        public void AddEmptyRow()
        {
            // The new row goes below the lowest existing row. Example: with rows ending at 65 and
            // 130, y = 5 + 130 = 135; with no rows, y = 5.
            var mediaRows = this._view.MediaUserControls;
            var y = _borderWidth;
            if (mediaRows.Count > 0)
            {
                y = y + mediaRows.Max(x => x.Location.Y + x.Size.Height);
            }

            // Uses the current DataTable and ParentRecord, which are both null after
            // ClearExtraControls.
            IListableItemModel model = this.CreateModel(DataTable, ParentRecord);
            IListableItemView newUserControl = this.CreateUserControl(model, y);
            _view.ListContainerControl.Controls.Add(newUserControl as UserControl);
        }

        /// <summary>
        /// The callers use the result directly, for example by calling CleanUpAction on it, so a
        /// subclass returns a real item model here.
        /// </summary>
        protected virtual IListableItemModel CreateModel(DbDataTable dataTable, DbDataRecord parentRecord)
        {
            return null;
        }

        /// <summary>
        /// Remove an existing media item
        /// </summary>
        /// <param name="listableUserControl"></param>
        public void Remove(IListableItemView listableUserControl)
        {
            // Views that are not UserControls are ignored.
            var userControl = listableUserControl as UserControl;
            if (userControl is null)
            {
                return;
            }
            var oldLocation = userControl.Location;
            this._view.ListContainerControl.Controls.Remove(userControl);
            // Rows below the removed one move up by its height plus the gap, which closes the
            // hole. Example: removing a 60-pixel row moves the later rows up by 65.
            var controlsToMove = this._view.MediaUserControls.Where(x => x.Location.Y > oldLocation.Y).ToList();
            foreach (Control c in controlsToMove)
            {
                c.Location = new System.Drawing.Point(c.Location.X, c.Location.Y - (userControl.Height + _borderWidth));
            }
            // When no row sat below the removed one, a new empty row is added at the bottom.
            if (controlsToMove.Count == 0)
            {
                this.AddEmptyRow();
            }
        }

        public void LoadItem(IListableItemView listableUserControl)
        {
            // A new empty row is added only when no item control reports IsEmpty, so a call adds
            // at most one empty row.
            if (!this._view.MediaUserControls.Any(x => x.IsEmpty == true))
            {
                this.AddEmptyRow();
            }
        }

        /// <summary>
        /// Add a new media item to the end of the list
        /// </summary>
        /// <param name="listableUserControl"></param>
        public virtual void CreateItem(IListableItemView listableUserControl)
        {
            if (!this._view.MediaUserControls.Any(x => x.IsEmpty == true))
            {
                this.AddEmptyRow();
            }
        }

        public virtual void ChangeItem(IListableItemView listableUserControl)
        {

        }

        /// <summary>
        /// Gets a control from UserControlFactory, binds it to this presenter, places it at x = gap
        /// and the given y, and sizes it the same way SizeChanged does. A click paints the clicked
        /// control light blue and resets all other item controls to the default back color.
        /// </summary>
        protected IListableItemView CreateUserControl(IListableItemModel model, int y)
        {
            var userControl = this.UserControlFactory.CreateUserControl(model);
            userControl.Initialize(this);
            userControl.Location = new System.Drawing.Point(_borderWidth, y);
            userControl.BorderStyle = BorderStyle.Fixed3D;
            userControl.Size = new System.Drawing.Size(_view.ListContainerControl.Width - (SystemInformation.VerticalScrollBarWidth + 3 * _borderWidth), userControl.Size.Height);
            userControl.Click += (s, e) =>
            {
                foreach (IListableItemView ctrl in this._view.ListContainerControl.Controls.OfType<IListableItemView>().Where(x => x != null))
                {
                    ctrl.BackColor = s == ctrl ? System.Drawing.Color.LightBlue : Control.DefaultBackColor;
                }
            };
            return userControl;
        }

        /// <summary>
        /// The base version accepts every input; a subclass can validate here and use SetFocus to
        /// show the failing control.
        /// </summary>
        public virtual bool CheckUserInput()
        {
            return true;
        }
  
        /// <summary>
        /// Walks from the control up through its parents and selects each enclosing tab page on the
        /// way, so the control is on a visible page before it receives focus.
        /// </summary>
        protected void SetFocus(Control failingControl)
        {
            if (failingControl != null)
            {
                Control control = failingControl;
                while (control?.Parent != null)
                {
                    Control parent = control.Parent;
                    XtraTabPage xtraTabPage = parent as XtraTabPage;
                    if (xtraTabPage != null)
                    {
                        xtraTabPage.Select();
                    }
                    XtraTabControl xtraTabControl = parent as XtraTabControl;
                    if (xtraTabControl != null)
                    {
                        // The child just walked from becomes the selected page; if that child is
                        // not an XtraTabPage, the cast yields null.
                        xtraTabControl.SelectedTabPage = control as XtraTabPage;
                    }
                    TabPage tabPage = parent as TabPage;
                    if (tabPage != null)
                    {
                        tabPage.Select();
                    }
                    control = parent;
                }
                failingControl.Focus();
            }
        }

        /// <summary>
        /// Unhooks the controller events that Initialize attached, then disposes the item controls
        /// and clears the table and parent references.
        /// </summary>
        public void Dispose()
        {
            if (_dbController != null)
            {
                _dbController.ClearExtraControls -= this.ClearExtraControls;
                _dbController.LoadExtraRecordData -= this.LoadExtraRecordData;
                _dbController.SaveExtraRecordData -= this.SaveExtraRecordData;
                _dbController.BeforeDelete -= this.BeforeDelete;
                _dbController.CheckUserInput -= this.CheckUserInput;
            }
            this.ClearExtraControls();
        }
    }

    /// <summary>
    /// Copies the live and deleted records of a DbDataTable into new lists, index by index, so
    /// callers enumerate a snapshot instead of the table itself.
    /// </summary>
    public static class DbDataTableExtension
    {
        public static List<DbDataRecord> GetRecords(this DbDataTable dataTable)
        {
            var records = new List<DbDataRecord>();
            for (int idx = 0; idx < dataTable.RecordCount; idx++)
            {
                records.Add(dataTable.GetRecord(idx));
            }
            return records;
        }

        public static List<DbDataRecord> GetDeletedRecords(this DbDataTable dataTable)
        {
            var records = new List<DbDataRecord>();
            for (int idx = 0; idx < dataTable.DeletedRecordCount; idx++)
            {
                records.Add(dataTable.GetDeletedRecord(idx));
            }
            return records;
        }
    }
}
