using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.DbHelper;
using System.Collections.Specialized;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Wrapper component on top of a checked listbox component DbCheckedListBox,
    /// binding the checked items to a db field as a comma separated list of IDs
    /// and adding select all / clear selection buttons.
    /// </summary>
    public partial class DbBoundCheckedListBox : UserControl, IDbControl, IAlphanumericSort
    {
        private SyncStatus syncStatus;

        public DbBoundCheckedListBox()
        {
            InitializeComponent();
        }

        #region Public Properties and Methods
        /// <summary>
        /// Set custom Name to form controls
        /// </summary>
        new public string Name
        {
            get { return base.Name; }
            set
            {
                // Inner controls get names derived from this one, for example "Stores" gives
                // "clb_Stores" and "dbfr_Stores".
                CLB.Name = string.Format("clb_{0}", value);
                dbFieldRepository.Name = string.Format("dbfr_{0}", value);
                base.Name = value;
            }
        }

        new public bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                // Enabling or disabling spreads to the list, both buttons and the hidden
                // repository.
                base.Enabled =
                    CLB.Enabled =
                    btnSelectAll.Enabled =
                    btnClearSelection.Enabled =
                dbFieldRepository.Enabled = value;
            }
        }

        new public bool Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                // Only the inner controls change; base.Visible and the repository are not set
                // here.
                CLB.Visible =
                    btnSelectAll.Visible =
                    btnClearSelection.Visible =
                groupBox.Visible = value;
            }
        }

        /// <summary>
        /// Multiple queries, when there are more than 1 value is fill elements in the listbox
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Query to fetch elements to fill listbox: must define fields id, description")]
        public string[] ListFillSql { get => CLB.ListFillSql; set => CLB.ListFillSql = value; }
        
        /// <summary>
        /// Fills the listbox
        /// </summary>
        public void FillListBox()
        {
            CLB.FillListBox();
        }
        public void FillListBox(string sqlStatement)
        {
            // Replaces every existing query with this single one.
            CLB.ListFillSql = new[] { sqlStatement };
            FillListBox();
        }

        public void RefreshListBoxItems()
        {
            FillListBox();
            // After a refill, the stored IDs are applied to the new items, then written back, so
            // IDs no longer in the list drop out of the value.
            SyncChkItems(null, dbFieldRepository.DbValue);
            SyncDbValue(null, null);
        }

        /// <summary>
        /// Change visibility of the filtering text edit
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Shows filtering text edit")]
        public bool ShowSearchEdit
        {
            get
            {
                return CLB.ShowSearchEdit;
            }

            set
            {
                CLB.ShowSearchEdit = value;
            }
        }

        /// <summary>
        /// Direct access to the embedded DbCheckedListBox
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Grants access to internal DbCheckedListBox object")]
        public DbCheckedListBox CLB
        {
            get { return _clb; }
        }

        /// <summary>
        /// Get string array containing descriptions of all checked items
        /// </summary>
        /// <returns>string[] containing descriptions of selected items</returns>
        public string[] GetSelectedItemsDescriptions()
        {
            StringCollection strcol = CLB.GetSelectedItemsDescriptions();
            string[] strarr = new string[strcol.Count];
            strcol.CopyTo(strarr, 0);
            return strarr;
        }

        /// <summary>
        /// Get string array containing IDs of all checked items
        /// </summary>
        /// <returns>string[] containing IDs of selected items</returns>
        public int[] GetSelectedItemsIDs()
        {
            StringCollection strcol = CLB.GetSelectedItemsIDs();
            int[] intarr = new int[strcol.Count];
            for (int i = 0; i < strcol.Count; i++)
            {
                // Throws FormatException if an item ID is not an integer.
                intarr[i] = Int32.Parse(strcol[i]);
            }
            return intarr;
        }

        /// <summary>
        /// Get/Set text shown as group box caption
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Description text on groupbox control")]
        public String Caption { get => groupBox.Text; set => groupBox.Text = value; }

        #region IDbControl Properties And Methods
        /// <summary>
        /// Get/Set db field name on where to store control's value
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Db management: target db field name")]
        public String DbFieldName { get => dbFieldRepository.DbFieldName; set => dbFieldRepository.DbFieldName = value; }

        /// <summary>
        /// Get/Set db controller property used for select and update operations
        /// </summary>
        [Category("QUAVORIX Admin")]
        [Description("Db management")]
        public DbController DbController { get => dbFieldRepository.DbController; set => dbFieldRepository.DbController = value; }

        public void ClearSelections()
        {
            // Reuses the clear button path, so the bulk events fire and the db value becomes an
            // empty string.
            btn_Click(btnClearSelection, null);
        }
        #endregion
        #endregion

        #region Event Handlers
        /// <summary>
        /// Translate button captions on load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Translate checked all and uncheck all buttons
            btnSelectAll.Text = btnSelectAll.Text.T();
            btnClearSelection.Text = btnClearSelection.Text.T();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Any sender other than btnSelectAll clears the list.
            CheckState checkState = (sender == btnSelectAll) ? CheckState.Checked : CheckState.Unchecked;

            try
            {
                BeginBulkItemsChecking(this, CLB.Items, checkState);

                foreach (CheckedListBoxItem item in CLB.Items)
                {
                    // Select all skips disabled items, but clear selection unchecks them too.
                    if (checkState == CheckState.Checked && !item.Enabled) continue;

                    item.CheckState = checkState;
                }

                // The stored value is written once, after every item has its final state; the null
                // arguments are not used by SyncDbValue.
                SyncDbValue(null, null);//default arguments are used
            }
            finally
            {
                // The end event fires even when the loop or the sync throws, so the begin and end
                // events always come in pairs.
                EndBulkItemsChecking(this, CLB.Items, checkState);
            }
        }

        /// <summary>
        /// Re-entry guard shared with SyncChkItems: while either sync runs, the other returns at
        /// once, so a write to the db value and a check change cannot keep triggering each other.
        /// </summary>
        private void SyncDbValue(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (syncStatus == SyncStatus.NotAvailable)
            {
                try
                {
                    syncStatus = SyncStatus.SyncOnChk;

                    // Writes the checked IDs in list order, for example items 2, 5 and 9 checked
                    // give "2,5,9"; with nothing checked the stored value is an empty string.
                    string[] strarr = new string[CLB.GetSelectedItemsIDs().Count];
                    CLB.GetSelectedItemsIDs().CopyTo(strarr, 0);
                    dbFieldRepository.DbValue = (string.Join(",", strarr));
                }
                finally
                {
                    syncStatus = SyncStatus.NotAvailable;
                }
            }
        }

        /// <summary>
        /// Syncronize checklistbox items with db data
        /// </summary>
        /// <param name="fieldName">Db field name</param>
        /// <param name="fieldValue">Db field value</param>
        private void SyncChkItems(String fieldName, Object fieldValue)
        {
            // Same guard as SyncDbValue; a db value arriving during a check-driven sync is ignored
            // here.
            if (syncStatus == SyncStatus.NotAvailable)
            {
                try
                {
                    syncStatus = SyncStatus.SyncOnDb;

                    String[] valuesArr;
                    // DBNull, null and an empty string all leave every item unchecked.
                    if (fieldValue == DBNull.Value || string.IsNullOrEmpty(Convert.ToString(fieldValue)))
                        valuesArr = new string[] { };
                    else
                    {
                        char[] delimiterChars = { ',' };
                        valuesArr = Convert.ToString(fieldValue).Split(delimiterChars);
                    }

                    // IDs are matched as exact strings, so "1,4" checks the items with ID 1 and 4,
                    // while " 4" with a space matches nothing. A repeated ID such as "3,3" is
                    // kept once.
                    SortedList<String, String> values = new SortedList<String, String>(valuesArr.Length);
                    foreach (String st in valuesArr)
                        values[st] = st;

                    // Indeterminate tells event handlers this bulk change comes from the db value,
                    // not from a button.
                    BeginBulkItemsChecking(this, CLB.Items, CheckState.Indeterminate);

                    foreach (CheckedListBoxItem item in CLB.Items)
                        item.CheckState = (values.ContainsKey(((DbCheckedListBox.ListboxItem)item.Value).ID.ToString()) ? CheckState.Checked : CheckState.Unchecked);
                }
                finally
                {
                    // The guard is released before the end event, so handlers of
                    // OnEndBulkItemsChecking can start a new sync.
                    syncStatus = SyncStatus.NotAvailable;
                    EndBulkItemsChecking(this, CLB.Items, CheckState.Indeterminate);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// checkState is Checked or Unchecked for the buttons and Indeterminate for a sync from the
        /// db value.
        /// </summary>
        public delegate void BulkItemsChecking(object sender, CheckedListBoxItemCollection items, CheckState checkState);

        /// <summary>
        /// Triggered when initiating a bulk blocking of checklistbox's items operations
        /// </summary>
        public event BulkItemsChecking OnBeginBulkItemsChecking;
        /// <summary>
        /// Invoke event OnBeginBulkItemsChecking
        /// </summary>
        private void BeginBulkItemsChecking(object sender, CheckedListBoxItemCollection items, CheckState checkState)
        {
            OnBeginBulkItemsChecking?.Invoke(sender, items, checkState);
        }

        /// <summary>
        /// Triggered when initiating a bulk enabling of checklistbox's items operations
        /// </summary>
        public event BulkItemsChecking OnEndBulkItemsChecking;
        /// <summary>
        /// Invoke event OnEndBulkItemsChecking
        /// </summary>
        private void EndBulkItemsChecking(object sender, CheckedListBoxItemCollection items, CheckState checkState)
        {
            OnEndBulkItemsChecking?.Invoke(sender, items, checkState);
        }
        #endregion

        #region Inner Classes
        /// <summary>
        /// NotAvailable is the idle state; the other two values mark which direction of sync is
        /// running.
        /// </summary>
        private enum SyncStatus
        {
            NotAvailable = 0,
            SyncOnDb = 1,
            SyncOnChk = 2
        }
        #endregion

        #region IDbControl Implementation
        /// <summary>
        /// Db value
        /// </summary>
        [Category("QUAVORIX Admin")]
        public object DbValue { get => dbFieldRepository.DbValue; set { dbFieldRepository.DbValue = value; SyncChkItems(null, dbFieldRepository.DbValue); OnFieldChanged?.Invoke(DbFieldName, value); } }
        /// <summary>
        /// Db default value
        /// </summary>
        [Category("QUAVORIX Admin")]
        public object DbDefaultValue { get => string.Empty; }
        /// <summary>
        /// Db search value
        /// </summary>
        [Category("QUAVORIX Admin")]
        public string SearchValue { get => dbFieldRepository.DbValue != DBNull.Value ? SqlHelper.Quote(dbFieldRepository.DbValue.ToString()) : null; }

        /// <summary>
        /// The hidden repository stands in as the control for IDbControl consumers.
        /// </summary>
        public Control Control { get => dbFieldRepository; }

        public bool Nullable { get => dbFieldRepository.Nullable; set => dbFieldRepository.Nullable = value; }
        /// <summary>
        /// Label attached to this control
        /// </summary>
        [Category("QUAVORIX Admin")]
        public Label Label { get => dbFieldRepository.Label; set => dbFieldRepository.Label = value; }
        /// <summary>
        /// QUAVORIXLabelControl attached to this control
        /// </summary>
        [Category("QUAVORIX Admin")]
        public QUAVORIXLabelControl LabelControl { get => dbFieldRepository.LabelControl; set => dbFieldRepository.LabelControl = value; }
        [Category("QUAVORIX Admin")]
        public DbSearchMode SearchMode { get => dbFieldRepository.SearchMode; set => dbFieldRepository.SearchMode = value; }
        public event FieldChanged OnFieldChanged;
        #endregion IDbControl Implementation

        #region IAlphanumericSort Implementation
        /// <summary>
        /// Ordering Mode aplha numeric 
        /// </summary>
        [Category("QUAVORIX Admin")]
        [DefaultValue(false)]
        [Description("When true, the list is sorted using the alphanumeric string comparer")]
        public bool AlphanumericSort
        {
            get => CLB.AlphanumericSort;
            set => CLB.AlphanumericSort = value;
        }
        #endregion IAlphanumericSort Implementation
		
        #region IDbNullableControlEmptyClause
        [Category("QUAVORIX Admin")]
        [DefaultValue("")]
        public string NullDescription { get => string.Empty; set { } }
        #endregion
    }
}
