/*
 * Copies one second display's configuration onto other second displays chosen in a checklist.
 * CopySecondDisplayConfiguration is the entry point: it loads the source display, labels the form,
 * fills the checklist with every other row of second_displays ordered by code, and shows the
 * dialog modally. When the user confirms, each checked destination has its rows in
 * secdisp_info_texts, secdisp_parameters and secdisp_graphic_items deleted, and UpdateChildTable
 * then re-creates them from the source display's rows. currentItemId links these steps, and it
 * must be set before the list is filled or the copy runs.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Admin
{
    public partial class SecDisplayCopyConfigForm : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblCurrItem;
        private System.Windows.Forms.Label lblSrc;
        private DevExpress.XtraEditors.GroupControl grbDestination;
        private DevExpress.XtraEditors.CheckedListBoxControl clbDestinationItems;
        private DevExpress.XtraEditors.SimpleButton btnCopyConfiguration;
        /// <summary>
        /// Id of the source display. The destination query excludes it, and
        /// CopyDisplayConfiguration reads from it; it stays 0 until CopySecondDisplayConfiguration
        /// sets it.
        /// </summary>
        private int currentItemId;
        private DevExpress.XtraEditors.SimpleButton btnDeselectAll;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;

        /// <summary>
        /// Protected, so the shown code creates the form only through
        /// CopySecondDisplayConfiguration, which sets the labels and currentItemId before showing
        /// it.
        /// </summary>
        protected SecDisplayCopyConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the checklist from scratch with every display except currentItemId, each
        /// unchecked and wrapping a ListItem; for code 7 with description Lobby the line reads "
        /// 7 - Lobby", as {0,4} right-aligns the code in four characters.
        /// </summary>
        private void FillDestinatiralvoTors()
        {
            clbDestinationItems.Items.Clear();
            DbDataTable table = Globals.SelectTable(new SqlParser("SELECT id, code, description FROM second_displays WHERE id <> " + currentItemId + " ORDER BY code").ToString());
            for (int i = 0; i < table.RecordCount; ++i)
            {
                DbDataRecord rec = table.GetRecord(i);
                string lineDesc = string.Format("{0,4} - {1}", rec["code"], rec["description"]);
                // Convert.ToInt32 throws if the code column holds a value that cannot be converted
                // to an int, which stops the list from filling.
                ListItem item = new ListItem() { ItemId = rec.ID, ItemCode = Convert.ToInt32(rec["code"]), ItemDesc = rec["description"].ToString(), LineDesc = lineDesc };
                clbDestinationItems.Items.Add(new CheckedListBoxItem(item, false));
            }
        }
        /// <summary>
        /// Throws InvalidOperationException before any dialog appears when no display has the given
        /// id; the using block disposes the form once ShowDialog returns.
        /// </summary>
        public static void CopySecondDisplayConfiguration(int currentDisplayID)
        {
            using (var form = new SecDisplayCopyConfigForm())
            {

            form.lblSrc.Text = Trl.T("Source display:");
            form.grbDestination.Text = Trl.T("Destination display(s)");

            var dbRecord = Globals.SelectRecord("SELECT id, code, description FROM second_displays WHERE id = " + currentDisplayID);
            if (dbRecord == null)
                throw new InvalidOperationException(Trl.T("Invalid operation, current display id not found: {0}", currentDisplayID));

            form.lblCurrItem.Text = Trl.T("Display: {0} - {1}", dbRecord["code"], dbRecord["description"]);
            form.currentItemId = currentDisplayID;

            // Must come after currentItemId is assigned, because the query uses it to leave the
            // source display out of the destinations.
            form.FillDestinatiralvoTors();

            form.ShowDialog();
            }
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void btnCopyConfiguration_Click(object sender, EventArgs e)
        {
            // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter does not
            // start the copy; any result other than No goes ahead.
            if (QUAVORIXMessageBox.Show(this,
                Trl.T("Are you sure you want to copy the '{0}' items to destinations?", lblCurrItem.Text),
                Trl.T("Warning"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            CopyDisplayConfiguration();
        }

        /// <summary>
        /// Walks the checklist in display order and copies to each checked item, stopping early
        /// once breakLoop is set; displCount counts only destinations whose three tables all copied
        /// without error.
        /// </summary>
        private void CopyDisplayConfiguration()
        {
            bool breakLoop = false;
            int displCount = 0;
            for (int i = 0; i < clbDestinationItems.Items.Count && !breakLoop; ++i)
            {
                // The wait cursor is set per item, and the finally block restores it even when an
                // exception from ExecuteSql or UpdateChildTable escapes the loop.
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    var chbItem = clbDestinationItems.Items[i];
                    if (chbItem.CheckState == CheckState.Checked)
                    {
                        bool success = true;
                        ListItem item = (ListItem)chbItem.Value;

                        // The destination's rows in all three tables are removed before any
                        // copying, so each UpdateChildTable call starts from an empty destination
                        // set for this display.
                        string deleteScript = string.Format("DELETE FROM secdisp_info_texts WHERE second_display_id = {0}", item.ItemId);
                        Globals.Server.ExecuteSql(Globals.DbAlias, deleteScript);
                        deleteScript = string.Format("DELETE FROM secdisp_parameters WHERE second_display_id = {0}", item.ItemId);
                        Globals.Server.ExecuteSql(Globals.DbAlias, deleteScript);
                        deleteScript = string.Format("DELETE FROM secdisp_graphic_items WHERE second_display_id = {0}", item.ItemId);
                        Globals.Server.ExecuteSql(Globals.DbAlias, deleteScript);
                        // Tables are copied in a fixed order: parameters, info texts, graphic
                        // items; once one fails, the later ones are not attempted for this
                        // destination.
                        success = UpdateChildTable("second_display_id", "secdisp_parameters", currentItemId, item.ItemId, this);
                        if (success)
                            success = UpdateChildTable("second_display_id", "secdisp_info_texts", currentItemId, item.ItemId, this);
                        if (success)
                            success = UpdateChildTable("second_display_id", "secdisp_graphic_items", currentItemId, item.ItemId, this);

                        if (!success)
                        {
                            string errDisplMessage = Trl.T("Configuration copy to display {0} failed.", item.ToString());
                            var msgButtons = MessageBoxButtons.OK;
                            // Only items before the last list position get a Yes/No choice; the
                            // last one gets OK, and since OK is not Yes, breakLoop becomes true.
                            // With a single checked display that fails, displCount stays 0 and the
                            // final message is "Operation aborted".
                            if (i < clbDestinationItems.Items.Count - 1)
                            {
                                errDisplMessage += Trl.T("\nDo you want to continue?");
                                msgButtons = MessageBoxButtons.YesNo;
                            }
                            this.Cursor = Cursors.Default;
                            breakLoop = QUAVORIXMessageBox.Show(this, errDisplMessage, Trl.T("Error"), msgButtons, MessageBoxIcon.Error) != DialogResult.Yes;
                            // Skips displCount++ for the failed destination; the for condition
                            // then checks breakLoop before the next item.
                            continue;
                        }
                        displCount++;
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            // With no successes, the message depends on breakLoop: nothing checked (or every
            // failure answered Yes) gives "No destination display selected", while a stop gives
            // "Operation aborted".
            if (displCount > 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Configuration copied successfully to {0} displays", displCount),
                    Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (!breakLoop)
                    QUAVORIXMessageBox.Show(this, Trl.T("No destination display selected"), Trl.T("Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    QUAVORIXMessageBox.Show(this, Trl.T("Operation aborted"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Reads the source and destination rows of tableName that match lookupFieldName, appends a
        /// copy of each source row retargeted to the destination, and prunes destination rows whose
        /// unique key has no match in the source. It then writes everything with one UpdateTable
        /// call. Returns false after HandleException has reported a handled error; exceptions
        /// HandleException rethrows leave this method instead.
        /// </summary>
        private static bool UpdateChildTable(string lookupFieldName, string tableName, int sourceItemId, int destinationItemId, Form ownerForm)
        {
            // Upper-cased so it matches the upper-cased field names compared in the copy loop
            // below.
            lookupFieldName = lookupFieldName.ToUpper();
            try
            {
                DbDataTable sourceTable = Globals.SelectTable("SELECT * FROM " + tableName
                    + " WHERE " + lookupFieldName + " = " + sourceItemId);
                DbDataTable destTable = Globals.SelectTable("SELECT * FROM " + tableName
                    + " WHERE " + lookupFieldName + " = " + destinationItemId);
                TableStructure dataTableStructure = Globals.Server.GetTableStructure(Globals.DbAlias, tableName);
                // Setting ForeignKeyField tells the structure which field links rows to a display
                // before unique keys are computed from it.
                dataTableStructure.ForeignKeyField = lookupFieldName;

                for (int i = 0; i < sourceTable.RecordCount; ++i)
                {
                    DbDataRecord rec = sourceTable.GetRecord(i);
                    string key = rec.GetUniqueKeyValue(dataTableStructure);

                    DbDataRecord block = null;
                    block = rec.Copy();

                    // The copy must not keep the source row's ID or display link, otherwise it
                    // would stay tied to the source display.
                    block.ID = 0;
                    block[lookupFieldName] = destinationItemId;

                    destTable.AddRecord(block);

                    // Copies every field except ID and the lookup field from the source record
                    // into the block already added to destTable, comparing names in upper case.
                    for (int j = 0; j < rec.FieldCount; ++j)
                    {
                        string fldName = sourceTable.FieldName(j).ToUpper();
                        if (fldName != "ID" && fldName != lookupFieldName)
                            block[fldName] = rec[fldName];
                    }
                }
                // Second pass over the destination rows: a row whose unique key is not found among
                // the source rows is not kept as is.
                for (int i = 0; i < destTable.RecordCount; ++i)
                {
                    DbDataRecord block = destTable.GetRecord(i);

                    string key = block.GetUniqueKeyValue(dataTableStructure);
                    DbDataRecord lookupRec = sourceTable.GetRecordByKey(dataTableStructure, key);
                    if (lookupRec == null)
                    {
                        // The three tables passed by CopyDisplayConfiguration never match these
                        // names, so for them an unmatched row is deleted rather than having
                        // FUNCTION_NUM zeroed.
                        if (tableName.ToUpper() == "TILL_KEYS" || tableName.ToUpper() == "POPUP_KEYS")
                            block["FUNCTION_NUM"] = 0;
                        else destTable.DeleteRecord(block.ID);
                    }
                }
                Globals.UpdateTable(destTable);
            }
            catch (Exception ex)
            {
                HandleException(ex, ownerForm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a dialog for four database exception kinds and returns, so the caller reports
        /// failure; any other exception is rethrown and leaves UpdateChildTable. The
        /// FaultException&lt;DbFaultException&gt; branch wraps Detail in a DbException for
        /// DbErrorForm and is the only branch that does not call Trace.LogException.
        /// </summary>
        private static void HandleException(Exception e, Form OwnerForm)
        {
            if (e is DbException)
            {
                Trace.LogException(e);
                var DBException = new DbErrorForm();
                DBException.Setup((DbException)e);
                DBException.ShowDialog(OwnerForm);
                DBException.Dispose();
                return;
            }
            if (e is System.ServiceModel.FaultException<QUAVORIX.DbHelper.DbFaultException>)
            {
                var faultException = (System.ServiceModel.FaultException<QUAVORIX.DbHelper.DbFaultException>)e;
                DbException newEx = new DbException(faultException.Detail);
                var DBException = new DbErrorForm();
                DBException.Setup(newEx);
                DBException.ShowDialog(OwnerForm);
                DBException.Dispose();
                return;
            }
            if (e is DbRecordLockException)
            {
                Trace.LogException(e);
                QUAVORIXMessageBox.Show(OwnerForm, Trl.T("This record was modified by somebody else.\nEnter your data again."),
                    Trl.T("Record lock error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (e is System.ServiceModel.FaultException<QUAVORIX.DbHelper.DbFaultRecordLockException>)
            {
                Trace.LogException(e);
                QUAVORIXMessageBox.Show(OwnerForm, Trl.T("This record was modified by somebody else.\nEnter your data again."),
                    Trl.T("Record lock error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            throw e;
        }

        /// <summary>
        /// Sets every entry to Checked; CopyDisplayConfiguration later reads CheckState to choose
        /// the destinations.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbDestinationItems.Items.Count; ++i)
            {
                clbDestinationItems.Items[i].CheckState = CheckState.Checked;
            }
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbDestinationItems.Items.Count; ++i)
            {
                clbDestinationItems.Items[i].CheckState = CheckState.Unchecked;
            }
        }
        /// <summary>
        /// Value stored in each checklist entry; CopyDisplayConfiguration reads ItemId as the
        /// destination id, and ToString returns LineDesc for the failure message.
        /// </summary>
        class ListItem
        {
            public int ItemId;
            public int ItemCode;
            public string ItemDesc;
            public string LineDesc;

            public override string ToString()
            {
                return LineDesc;
            }
        }
    }
}
