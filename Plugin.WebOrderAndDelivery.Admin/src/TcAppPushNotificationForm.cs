/*
 * Edits push-notification settings through dbController, which is bound to the parameter table,
 * and shows a read-only list of queued notifications. The constructor wires the grid and
 * controller events. Load fills the fixed combo lists. Each data-source change adds any missing
 * configuration rows with default values. AssignUnboundedControls then groups the grid by event
 * type and sorts it, and the per-row handlers pick each status editor and block edits on disabled
 * rows. Selecting the page with TabIndex 1, or pressing Refresh, runs a SQL query whose event
 * types are translated before the result is bound to the overview grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class TcAppPushNotificationForm : FormBase
    {
        public TcAppPushNotificationForm()
        {
            InitializeComponent();

            // These subscriptions need the controls that InitializeComponent has just created, so
            // they must come after it.
            tabControl.SelectedPageChanged += tabControl_SelectedPageChanged;
            dbController.AfterSetupControls += dbController_AfterSetupControls;
            dbController.AssignUnboundedControls += DbController_AssignUnboundedControls;
            dbController.UndoExtraControls += dbController_UndoExtraControls;
            gvPushToBeNotified.CustomRowCellEdit += gvPushToBeNotified_CustomRowCellEdit;
            gvPushToBeNotified.GroupLevelStyle += gvPushToBeNotified_GroupLevelStyle;
            gvPushToBeNotified.CustomDrawGroupRow += gvPushToBeNotified_CustomDrawGroupRow;
            gvPushToBeNotified.FocusedRowChanged += gvPushToBeNotified_FocusedRowChanged;
            gvPushToBeNotified.ShowingEditor += gvPushToBeNotified_ShowingEditor;
            this.Load += QuavorixAppPushNotificationForm_Load;
        }

        /// <summary>
        /// Only EVENT_TYPE and SEND_TYPE get fixed lists here, because their values do not depend
        /// on the row. ITEM_STATUS gets its list per row in gvPushToBeNotified_CustomRowCellEdit.
        /// </summary>
        private void QuavorixAppPushNotificationForm_Load(object sender, EventArgs e)
        {
            if (grdPushToBeNotified == null)
            {
                return;
            }

            // POPULATE COMBO FOR EVENT TYPE AND SEND TYPE
            grdPushToBeNotified.DbColumns["EVENT_TYPE"].ComboItems.AddRange(PushNotificationsShared.GetItemCombo<ZensaroPushEventType>());
            grdPushToBeNotified.DbColumns["SEND_TYPE"].ComboItems.AddRange(PushNotificationsShared.GetItemCombo<ZensaroPushSendReceivers>());
            return;
        }

        /// <summary>
        /// Level 0 is the EVENT_TYPE grouping set in DbController_AssignUnboundedControls, so those
        /// group headers are drawn white on dark blue. Deeper levels keep the default look.
        /// </summary>
        private void gvPushToBeNotified_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
        {
            if (e.Level == 0)
            {
                e.LevelAppearance.Options.UseBackColor = false;
                e.LevelAppearance.BackColor = System.Drawing.Color.FromArgb(16, 7, 136);
                e.LevelAppearance.ForeColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Runs for every cell that is drawn or edited. Rows with no DataRow, such as group rows,
        /// keep the default editor.
        /// </summary>
        private void gvPushToBeNotified_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            DataRow row = gvPushToBeNotified.GetDataRow(e.RowHandle);
            if(row == null)
            {
                return;
            }

            GridView view = sender as GridView;
            // A new combo is built on each call, so two rows with different EVENT_TYPE values show
            // different status lists. For example, a row whose EVENT_TYPE is 3 lists only
            // GetItemStatusCombo(3).
            if (view != null && view.Columns["ITEM_STATUS"] != null && e.Column.FieldName.ToUpper() == "ITEM_STATUS")
            {
                // REPEAT FOR EVERY ROW IN GRD TO CHANGE ALLOWED ITEM STATUS BASED ON THE EVENT TYPE
                GridComboBox statusCombo = new GridComboBox((DbGrid)view.GridControl);
                statusCombo.Items.Clear();

                foreach (ComboItem item in PushNotificationsShared.GetItemStatusCombo(SafeConvert.ToInt32(row["EVENT_TYPE"])))
                {
                    // Each item shows the description but holds the ID as its value, so the
                    // integer stored in ITEM_STATUS is displayed as its description.
                    statusCombo.Items.Add(new ImageComboBoxItem(item.Description, item.ID));
                }

                e.RepositoryItem = statusCombo;
                return;
            }
        }

        /// <summary>
        /// Group headers would otherwise show the raw stored number. Values that do not parse as
        /// ZensaroPushEventType keep the default text.
        /// </summary>
        private void gvPushToBeNotified_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo info = e.Info as GridGroupRowInfo;
            ZensaroPushEventType eventType;
            // Only groups on EVENT_TYPE are renamed; group rows on any other column keep their
            // text.
            if (info != null && info.Column.FieldName == "EVENT_TYPE" && Enum.TryParse(info.EditValue.ToString(), out eventType))
            {
                info.GroupText = Trl.TrlEnum(eventType);
            }
        }

        /// <summary>
        /// Keeps focus on data rows. The new-item row and the auto-filter row have special negative
        /// handles, so they are let through first. Any other negative handle is a group row.
        /// </summary>
        private void gvPushToBeNotified_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle == GridControl.NewItemRowHandle || e.FocusedRowHandle == GridControl.AutoFilterRowHandle)
            {
                return;
            }

            // PREVENT FROM MOVING FOCUS ON GROUP ROW
            GridView view = (GridView)sender;
            // Nothing focused before, or keyboard movement, sends focus to handle 0. A left or
            // right mouse click sends it back to the previous row: clicking a group header while
            // row 5 has focus puts focus back on row 5.
            if (e.FocusedRowHandle < 0)
            {
                int invert = -1;
                if (e.PrevFocusedRowHandle == GridControl.InvalidRowHandle)
                {
                    invert = 0;
                }
                else if (MouseButtons == MouseButtons.Left || MouseButtons == MouseButtons.Right)
                {
                    invert = e.PrevFocusedRowHandle;
                }

                // The value assigned here is never negative, so the FocusedRowChanged event this
                // raises does not enter this branch again.
                view.FocusedRowHandle = invert < 0 ? 0 : invert;
            }
        }

        /// <summary>
        /// Turns the focused row handle into a data-source index. IsRowDisabled turns it back into
        /// a handle before it reads the row.
        /// </summary>
        private void gvPushToBeNotified_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;
            if (view != null)
            {
                e.Cancel = IsRowDisabled(view.GetDataSourceRowIndex(view.FocusedRowHandle));
            }
        }

        /// <summary>
        /// Reads the row's EVENT_TYPE and ITEM_STATUS and leaves the decision to the shared helper.
        /// If no row is found, it returns false and the row stays editable.
        /// </summary>
        private bool IsRowDisabled(int dataSourceRowIndex)
        {
            DataRow dr = gvPushToBeNotified.GetDataRow(gvPushToBeNotified.GetRowHandle(dataSourceRowIndex));
            if(dr == null)
            {
                return false;
            }

            return PushNotificationsShared.GetIsRowDisabled(SafeConvert.ToInt32(dr["EVENT_TYPE"]),SafeConvert.ToInt32(dr["ITEM_STATUS"]));
        }

        /// <summary>
        /// Runs once the table is bound. It makes EVENT_TYPE the only grouping and orders rows by
        /// ITEM_STATUS inside each group. BeginSort and EndSort batch these changes into one
        /// re-sort, and the finally block makes sure EndSort runs even if a column lookup throws.
        /// </summary>
        void DbController_AssignUnboundedControls(DbDataTable table)
        {
            gvPushToBeNotified.BeginSort();
            try
            {
                gvPushToBeNotified.ClearGrouping();
                gvPushToBeNotified.Columns["EVENT_TYPE"].GroupIndex = 0;
                // Groups are ordered by the stored numeric event type, not by the translated combo
                // text.
                gvPushToBeNotified.Columns["EVENT_TYPE"].SortMode = ColumnSortMode.Value;
                gvPushToBeNotified.Columns["ITEM_STATUS"].SortOrder = ColumnSortOrder.Ascending;
            }
            finally
            {
                gvPushToBeNotified.EndSort();
            }
            // Done after EndSort, so the groups already exist when they are expanded.
            gvPushToBeNotified.ExpandAllGroups();            
            gvPushToBeNotified.ClearSelection();

            gvPushToBeNotified.Columns["SEND_TYPE"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gvPushToBeNotified.Columns["MESSAGE"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gvPushToBeNotified.Columns["PUSH_VLDTY"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

            // The best fit runs first; the lines after it then adjust its result. ITEM_STATUS and
            // ENABLED are fixed at their best width, while SEND_TYPE and PUSH_VLDTY are only
            // capped at it.
            gvPushToBeNotified.BestFitColumns();
            gvPushToBeNotified.Columns["ITEM_STATUS"].Width = gvPushToBeNotified.CalcColumnBestWidth(gvPushToBeNotified.Columns["ITEM_STATUS"]);
            gvPushToBeNotified.Columns["SEND_TYPE"].MaxWidth = gvPushToBeNotified.CalcColumnBestWidth(gvPushToBeNotified.Columns["SEND_TYPE"]);
            gvPushToBeNotified.Columns["ENABLED"].Width = gvPushToBeNotified.CalcColumnBestWidth(gvPushToBeNotified.Columns["ENABLED"]);
            gvPushToBeNotified.Columns["PUSH_VLDTY"].MaxWidth = gvPushToBeNotified.CalcColumnBestWidth(gvPushToBeNotified.Columns["PUSH_VLDTY"]);
        }

        /// <summary>
        /// EVENT_TYPE is hidden because its value already shows as the group header. ITEM_STATUS
        /// cannot be edited, so each status row keeps the status it was created with.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            if(gvPushToBeNotified == null)
            {
                return;
            }
            gvPushToBeNotified.Columns["EVENT_TYPE"].Visible = false;
            gvPushToBeNotified.Columns["ITEM_STATUS"].OptionsColumn.AllowEdit = false; 

            gvPushToBeNotified.Columns["ITEM_STATUS"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
        }

        /// <summary>
        /// Removes the grouping and sorting that DbController_AssignUnboundedControls added, with
        /// the same single re-sort batch.
        /// </summary>
        private void dbController_UndoExtraControls()
        {
            if (gvPushToBeNotified == null)
            {
                return;
            }

            gvPushToBeNotified.BeginSort();
            gvPushToBeNotified.ClearGrouping();
            gvPushToBeNotified.ClearSorting();
            gvPushToBeNotified.EndSort();
        }

        private void tabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // If e or its page is null, the null comparison with 1 is true, so Undo and Update
            // stay enabled and no search runs.
            EnableToolbarUndo = e?.Page?.TabIndex != 1;
            EnableToolbarUpdate = e?.Page?.TabIndex != 1;
            (MdiParent as MainForm)?.ChildSelectionChanged(this);

            if (e?.Page?.TabIndex == 1)
            {
                QuavorixAppPushNotificationSearch();
            }
        }

        /// <summary>
        /// Makes sure the configuration grid has one row for every event type. An event type that
        /// has statuses gets one row per status; one without statuses gets a single row. Each
        /// existing row is matched by a linear scan over all data rows.
        /// </summary>
        private void grdPushNotif_DataSourceChanged(object sender, EventArgs e)
        {
            QUAVORIXGridView grv = gvPushToBeNotified;
            foreach (object eventType in Enum.GetValues(typeof(ZensaroPushEventType)))
            {
                // Painting is suspended for each event type while its rows are checked and added.
                grv.BeginUpdate();
                ComboItem[] statuses = PushNotificationsShared.GetItemStatusCombo(SafeConvert.ToInt32(eventType));
                if (statuses.Length > 0)
                {
                    // FOR EACH EVENT WITH ITEM STATUSES WE NEED TO CHECK IF THE ROW FOR EVERY STATUS EXISTS IN THE TABLE
                    // ELSE CREATE AN EMPTY ROW
                    foreach (int itemStatus in statuses.AsEnumerable().Select(t => t.ID))
                    {
                        bool found = false;
                        for (int i = 0; i < grv.DataRowCount; i++)
                        {
                            if (SafeConvert.ToInt32(grv.GetDataRow(i)["ITEM_STATUS"]) == itemStatus && SafeConvert.ToInt32(grv.GetDataRow(i)["EVENT_TYPE"]) == SafeConvert.ToInt32(eventType))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (found == false)
                        {
                            // The empty row is committed first, then read back as the last data
                            // row, filled in and committed again.
                            grv.AddNewRow();
                            grv.UpdateCurrentRow();
                            DataRow currentRow = grv.GetDataRow(grv.DataRowCount - 1);
                            currentRow["EVENT_TYPE"] = eventType;
                            currentRow["ITEM_STATUS"] = itemStatus;
                            currentRow["ENABLED"] = PushNotificationsShared.GetEnabledDefaultValue(itemStatus, SafeConvert.ToInt32(eventType));
                            currentRow["SEND_TYPE"] = PushNotificationsShared.GetSendTypeDefaultValue(SafeConvert.ToInt32(eventType));
                            // New rows start with a validity of 60.
                            currentRow["PUSH_VLDTY"] = 60;
                            grv.UpdateCurrentRow();
                        }
                    }
                }
                else
                {
                    // FOR EACH EVENT WITHOUT ITEM STATUSES WE NEED TO CHECK IF THE ROW EXISTS IN THE TABLE
                    // ELSE CREATE AN EMPTY ROW
                    bool found = false;
                    for (int i = 0; i < grv.DataRowCount; i++)
                    {
                        if (SafeConvert.ToInt32(grv.GetDataRow(i)["EVENT_TYPE"]) == SafeConvert.ToInt32(eventType))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                    {
                        grv.AddNewRow();
                        grv.UpdateCurrentRow();
                        DataRow currentRow = grv.GetDataRow(grv.DataRowCount - 1);
                        currentRow["EVENT_TYPE"] = eventType;
                        // An event type without statuses stores -1 as its status. Its ENABLED
                        // default is looked up with status 0.
                        currentRow["ITEM_STATUS"] = -1;
                        currentRow["ENABLED"] = PushNotificationsShared.GetEnabledDefaultValue(0, SafeConvert.ToInt32(eventType));
                        currentRow["SEND_TYPE"] = PushNotificationsShared.GetSendTypeDefaultValue(SafeConvert.ToInt32(eventType));
                        currentRow["PUSH_VLDTY"] = 60;
                        grv.UpdateCurrentRow();
                    }
                }

                grv.EndUpdate();
            }
        }

        private void btnRefreshOverview_Click(object sender, EventArgs e)
        {
            // Runs the same query as opening the overview tab, so the list is reloaded from the
            // database.
            QuavorixAppPushNotificationSearch();
        }

        /// <summary>
        /// Left-joins the customers table so that notifications without a matching card number
        /// still appear, with an empty CUSTOMER. The CASE has no ELSE, so any status other than 0,
        /// 1 or 2 comes back as NULL. EVENT_TYPE is cast to varchar so the DataTable column holds
        /// text and can take the translated names written below.
        /// </summary>
        bool QuavorixAppPushNotificationSearch()
        {
            string sqlStatement = "SELECT "
                    + "c.description AS CUSTOMER, "
                    + "p.creation_time AS CREATION_TIME, "
                    + "CAST(p.event_type AS varchar(50))  AS EVENT_TYPE, "
                    + "p.additional_information AS ADDITIONAL_INFO, "
                    + "(CASE \n "
                    + "WHEN p.status = 0 THEN 'NEW' "
                    + "WHEN p.status = 2 THEN 'ERROR' "
                    + "WHEN p.status = 1 THEN 'IN PROGRESS' "
                    + "END) AS STATUS "
                    + "FROM "
                    + "zensaro_push_notifications p "
                    + "LEFT JOIN customers c ON (c.card_num = p.card_num) "
                    + "ORDER BY p.id";

            grdPushNotificationOverview.BeginUpdate();
            // The whole query result is loaded at once, and the grid stays in update mode until
            // EndUpdate at the end.
            DataTable table = Globals.SelectDataTable(sqlStatement);

            //transalte event type
            foreach (DataRow row in table.Rows)
            {
                ZensaroPushEventType eventType;
                // Values that do not parse as ZensaroPushEventType keep their raw numeric text.
                if (Enum.TryParse(row["EVENT_TYPE"].ToString(), out eventType))
                {
                    row["EVENT_TYPE"] = Trl.TrlEnum(eventType);
                }
            }

            // Binding the table creates the grid columns from the query aliases. The column
            // lookups below depend on those exact names.
            grdPushNotificationOverview.DataSource = table;
            
            vwData.Columns["CUSTOMER"].Caption = Trl.T("Customer");
            vwData.Columns["CUSTOMER"].Fixed = FixedStyle.Left;
            vwData.Columns["CUSTOMER"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["CUSTOMER"].VisibleIndex = 0;

            vwData.Columns["CREATION_TIME"].Caption = Trl.T("Creation Time");
            vwData.Columns["CREATION_TIME"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["CREATION_TIME"].AppearanceHeader.TextOptions.WordWrap = WordWrap.NoWrap;
            // The Contains auto-filter matches the formatted text, which uses the short date and
            // time pattern "g", rather than the DateTime value.
            vwData.Columns["CREATION_TIME"].FilterMode = ColumnFilterMode.DisplayText;
            vwData.Columns["CREATION_TIME"].DisplayFormat.FormatType = FormatType.DateTime;
            vwData.Columns["CREATION_TIME"].DisplayFormat.FormatString = "g";
            SetDateTimeColumn(grdPushNotificationOverview, "CREATION_TIME");
            vwData.Columns["CREATION_TIME"].VisibleIndex = 1;

            vwData.Columns["EVENT_TYPE"].Caption = Trl.T("Event type");
            vwData.Columns["EVENT_TYPE"].Fixed = FixedStyle.Left;
            vwData.Columns["EVENT_TYPE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["EVENT_TYPE"].VisibleIndex = 2;

            vwData.Columns["ADDITIONAL_INFO"].Caption = Trl.T("Additional Info");
            vwData.Columns["ADDITIONAL_INFO"].Fixed = FixedStyle.Left;
            vwData.Columns["ADDITIONAL_INFO"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            // ADDITIONAL_INFO keeps a filter condition, but its auto-filter cell is turned off.
            vwData.Columns["ADDITIONAL_INFO"].OptionsFilter.AllowAutoFilter = false;
            vwData.Columns["ADDITIONAL_INFO"].VisibleIndex = 3;

            vwData.Columns["STATUS"].Caption = Trl.T("Status");
            vwData.Columns["STATUS"].Fixed = FixedStyle.Left;
            vwData.Columns["STATUS"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["STATUS"].VisibleIndex = 4;



            // Replaces the designer's setting of false, so columns fill the grid width before the
            // best fit runs.
            vwData.OptionsView.ColumnAutoWidth = true;
            vwData.BestFitColumns();
            grdPushNotificationOverview.EndUpdate();
            return true;
        }

        /// <summary>
        /// The editor is created and registered with the grid only on the first call, and it takes
        /// its name from that first column. Later calls reuse the same editor, and the column name
        /// is upper-cased before the lookup.
        /// </summary>
        private void SetDateTimeColumn(DevExpress.XtraGrid.GridControl grid, string columnName)
        {
            if (datetimeEditor == null)
            {
                datetimeEditor = new GridDateTimeEditor();
                datetimeEditor.Name = columnName;
                grid.RepositoryItems.Add(datetimeEditor);
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = datetimeEditor;
        }
    }
}
