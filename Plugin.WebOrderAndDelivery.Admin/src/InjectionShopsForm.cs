/*
 * Builds a one-tab admin page around an editable grid of push settings, then makes the grid's
 * status column depend on each row's EVENT_TYPE. InitializeComponent creates the controls and
 * binds the grid to its table. The constructor then attaches the view's event handlers and fills
 * the event and receiver combos. At run time, the display-text, editor and showing-editor handlers
 * ask PushNotificationsShared for labels, lists and the disabled rule of the row's event.
 * CellValueChanged writes the defaults, including the -1 status marker that the display handler
 * later blanks. The handlers keep no state of their own; they share only the grid's rows and the
 * focused row handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

using Plugin.OrderAndDelivery.SharedClasses;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Per-shop grid of push notification settings, stored in ZENSARO_SHOP_PUSH_CONFIG and linked by
    /// SHOP_ID. The status list, defaults and editability of each row depend on its event type.
    /// </summary>
    public class InjectionShopsForm : QUAVORIX.Admin.Components.FormBase
    {
        public InjectionShopsForm()
        {
            InitializeComponent();

            // Handlers are attached only after InitializeComponent, because gvPushToBeNotified is
            // null until it runs.
            gvPushToBeNotified.CustomRowCellEdit += gvPushToBeNotified_CustomRowCellEdit;
            gvPushToBeNotified.CustomColumnDisplayText += gvPushToBeNotified_CustomColumnDisplayText;
            // The same handler serves display and in-place editing, so the open editor shows the
            // same per-event status list as the cell.
            gvPushToBeNotified.CustomRowCellEditForEditing += gvPushToBeNotified_CustomRowCellEdit;
            gvPushToBeNotified.ShowingEditor += gvPushToBeNotified_ShowingEditor;
            gvPushToBeNotified.CellValueChanged += gvPushToBeNotified_CellValueChanged;

            // The DbColumns only exist after InitializeComponent, so the combo lists must be
            // filled here and not before.
            grdPushToBeNotified.DbColumns["EVENT_TYPE"].ComboItems.AddRange(PushNotificationsShared.GetItemCombo<ZensaroPushEventType>());
            grdPushToBeNotified.DbColumns["SEND_TYPE"].ComboItems.AddRange(PushNotificationsShared.GetItemCombo<ZensaroPushSendReceivers>());

            // Runs last, once the columns and their combo items exist.
            gvPushToBeNotified.BestFitColumns();
        }

        /// <summary>
        /// Changes only the ITEM_STATUS text; every other column keeps the grid's own display text.
        /// </summary>
        private void gvPushToBeNotified_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            GridView gv = sender as GridView;
            if (gv != null)
            {
                // The list source index is turned into a row handle and then into a DataRow,
                // because the status label also needs that row's EVENT_TYPE.
                DataRow row = gv.GetDataRow(gv.GetRowHandle(e.ListSourceRowIndex));
                if (row == null)
                {
                    return;
                }

                // The field name is compared in upper case, so the column's casing does not
                // matter.
                if (e.Column.FieldName.ToUpper() == "ITEM_STATUS")
                {
                    // -1 marks an event type that has no status list, so the cell is shown blank
                    // instead of as a number.
                    if (e.Value == null || e.Value == DBNull.Value || SafeConvert.ToInt32(e.Value) == -1)
                    {
                        e.DisplayText = String.Empty;
                    }
                    else
                    {
                        // A status value has no fixed label; its text depends on the row's event
                        // type as well.
                        e.DisplayText = PushNotificationsShared.GetItemStatusString(SafeConvert.ToInt32(row["EVENT_TYPE"]), SafeConvert.ToInt32(e.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Refills the fields that depend on the event once a new EVENT_TYPE is chosen in the
        /// focused row.
        /// </summary>
        private void gvPushToBeNotified_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow drItem = gvPushToBeNotified.GetDataRow(e.RowHandle);
            if (drItem == null)
            {
                return;
            }

            // Only a change the user makes in the focused row resets the defaults. The assignments
            // below fire this event again, but for other columns, so they do not loop.
            if (gvPushToBeNotified.FocusedRowHandle != e.RowHandle)
            {
                return;
            }

            // The branch depends on whether the new event has a status list. For example, an event
            // whose status combo is empty gets ITEM_STATUS -1, so its status cell shows blank.
            if (sender is GridView && (e.Column.FieldName.ToUpper() == "EVENT_TYPE"))
            {
                // Changing the event type always resets status, enabled, receivers and validity,
                // overwriting what the user had entered.
                if (PushNotificationsShared.GetItemStatusCombo(SafeConvert.ToInt32(drItem["EVENT_TYPE"])).Length > 0)
                {
                    // 0 selects the first status of the new event's list. The enabled default is
                    // asked for with 1 here and 0 in the branch without a status list.
                    drItem["ITEM_STATUS"] = 0;
                    drItem["ENABLED"] = PushNotificationsShared.GetEnabledDefaultValue(1, SafeConvert.ToInt32(drItem["EVENT_TYPE"]));
                    drItem["SEND_TYPE"] = PushNotificationsShared.GetSendTypeDefaultValue(SafeConvert.ToInt32(drItem["EVENT_TYPE"]));
                    // Both branches set the same SEND_TYPE default and a validity of 60. They
                    // differ only in ITEM_STATUS and in the first argument given to
                    // GetEnabledDefaultValue.
                    drItem["PUSH_VLDTY"] = 60;
                }
                else
                {
                    // -1 is the "no status" marker that the display text handler blanks out.
                    drItem["ITEM_STATUS"] = -1;
                    drItem["ENABLED"] = PushNotificationsShared.GetEnabledDefaultValue(0, SafeConvert.ToInt32(drItem["EVENT_TYPE"]));
                    drItem["SEND_TYPE"] = PushNotificationsShared.GetSendTypeDefaultValue(SafeConvert.ToInt32(drItem["EVENT_TYPE"]));
                    drItem["PUSH_VLDTY"] = 60;
                }
            }
        }

        /// <summary>
        /// Chooses the ITEM_STATUS editor for the focused row. Its list is rebuilt from the row's
        /// current EVENT_TYPE each time the grid asks.
        /// </summary>
        private void gvPushToBeNotified_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            DataRow drItem = gvPushToBeNotified.GetDataRow(e.RowHandle);
            if (drItem == null)
            {
                return;
            }

            // Non-focused rows keep the column's default editor. Their text still comes from
            // CustomColumnDisplayText.
            if (gvPushToBeNotified.FocusedRowHandle != e.RowHandle)
            {
                return;
            }

            GridView gv = sender as GridView;
            // The handler returns without changes unless the view has an ITEM_STATUS column and
            // the cell asked about is in it.
            if (gv != null && gv.Columns["ITEM_STATUS"] != null && e.Column.FieldName.ToUpper() == "ITEM_STATUS")
            {
                // The combo is built for each call because its items depend on the row's
                // EVENT_TYPE.
                GridComboBox icItems = new GridComboBox((DbGrid)gv.GridControl);
                icItems.Items.Clear();

                foreach (ComboItem item in PushNotificationsShared.GetItemStatusCombo(SafeConvert.ToInt32(drItem["EVENT_TYPE"])))
                {
                    // Each status becomes an item with Description as its text and ID as its
                    // stored value; image index -1 means no image is shown.
                    icItems.Items.Add(new ImageComboBoxItem(item.Description, item.ID, -1));
                }

                if (icItems.Items.Count > 0)
                {
                    e.RepositoryItem = icItems;
                }
                else
                {
                    // Null falls back to the column's own editor when the event has no statuses.
                    e.RepositoryItem = null;
                }
            }
        }

        /// <summary>
        /// Fires before any cell editor opens. The decision is made from the focused row, not from
        /// the clicked column.
        /// </summary>
        private void gvPushToBeNotified_ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            if (view != null)
            {
                // IsRowDisabled turns this index back into a row handle. If no DataRow is found
                // for it, the row counts as enabled and the editor opens.
                int dataSourceRowIndex = view.GetDataSourceRowIndex(view.FocusedRowHandle);
                // Cancelling here stops every cell of the focused row from opening an editor, not
                // just one column.
                e.Cancel = IsRowDisabled(dataSourceRowIndex);
            }
        }

        /// <summary>
        /// Returns the shared rule for the row's EVENT_TYPE and ITEM_STATUS pair. A missing row
        /// yields false, so editing is allowed.
        /// </summary>
        private bool IsRowDisabled(int dataSourceRowIndex)
        {
            DataRow dr = gvPushToBeNotified.GetDataRow(gvPushToBeNotified.GetRowHandle(dataSourceRowIndex));
            if (dr == null)
            {
                return false;
            }

            return PushNotificationsShared.GetIsRowDisabled(SafeConvert.ToInt32(dr["EVENT_TYPE"]), SafeConvert.ToInt32(dr["ITEM_STATUS"]));
        }

        /// <summary>
        /// Standard dispose pattern: the components container is released only on an explicit
        /// dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab, group box, label and grid. The grid gets seven columns and the
        /// ZENSARO_SHOP_PUSH_CONFIG tables, is linked by SHOP_ID and ordered by ITEM_STATUS. It
        /// hides seven built-in navigator buttons, adds an export button, and takes new rows
        /// through a new-item row at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pgZensaroShops = new DevExpress.XtraTab.XtraTabPage();
            this.gcPushShopToBeNotified = new DevExpress.XtraEditors.GroupControl();
            this.grdPushToBeNotified = new QUAVORIX.Admin.Components.DbGrid();
            this.gvPushToBeNotified = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.lblPushShopConfiguration = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pgZensaroShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPushShopToBeNotified)).BeginInit();
            this.gcPushShopToBeNotified.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPushToBeNotified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPushToBeNotified)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "GROUPS";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.pgZensaroShops;
            this.tabControl.Size = new System.Drawing.Size(765, 591);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgZensaroShops});
            // 
            // pgZensaroShops
            // 
            this.pgZensaroShops.Controls.Add(this.gcPushShopToBeNotified);
            this.pgZensaroShops.Name = "pgZensaroShops";
            this.pgZensaroShops.Size = new System.Drawing.Size(759, 563);
            this.pgZensaroShops.Text = "Push Notifications";
            // 
            // gcPushShopToBeNotified
            // 
            this.gcPushShopToBeNotified.AutoSize = true;
            this.gcPushShopToBeNotified.Controls.Add(this.grdPushToBeNotified);
            this.gcPushShopToBeNotified.Controls.Add(this.lblPushShopConfiguration);
            this.gcPushShopToBeNotified.Location = new System.Drawing.Point(8, 17);
            this.gcPushShopToBeNotified.Name = "gcPushShopToBeNotified";
            this.gcPushShopToBeNotified.Size = new System.Drawing.Size(738, 377);
            this.gcPushShopToBeNotified.TabIndex = 47;
            this.gcPushShopToBeNotified.Text = "Push notifications to be notified";
            // 
            // grdPushToBeNotified
            // 
            this.grdPushToBeNotified.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdPushToBeNotified.CanMerge = false;
            this.grdPushToBeNotified.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPushToBeNotified.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("EVENT_TYPE", "Event type", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_STATUS", " ", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ENABLED", "Enabled", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TITLE", "Title", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MESSAGE", "Message", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("SEND_TYPE", "Receivers", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PUSH_VLDTY", "Validity", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPushToBeNotified.DbController = this.dbController;
            this.grdPushToBeNotified.DbLanguageTableName = "LAN_ZENSARO_SHOP_PUSH_CONFIG";
            this.grdPushToBeNotified.DbTableName = "ZENSARO_SHOP_PUSH_CONFIG";
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPushToBeNotified.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPushToBeNotified.ForeignKeyField = "SHOP_ID";
            this.grdPushToBeNotified.Location = new System.Drawing.Point(7, 50);
            this.grdPushToBeNotified.MainView = this.gvPushToBeNotified;
            this.grdPushToBeNotified.Name = "grdPushToBeNotified";
            this.grdPushToBeNotified.OrderBy = "ITEM_STATUS";
            this.grdPushToBeNotified.Size = new System.Drawing.Size(726, 312);
            this.grdPushToBeNotified.TabIndex = 15;
            this.grdPushToBeNotified.UseEmbeddedNavigator = true;
            this.grdPushToBeNotified.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPushToBeNotified});
            // 
            // gvPushToBeNotified
            // 
            this.gvPushToBeNotified.BestFitEnabled = true;
            this.gvPushToBeNotified.GridControl = this.grdPushToBeNotified;
            this.gvPushToBeNotified.Name = "gvPushToBeNotified";
            this.gvPushToBeNotified.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvPushToBeNotified.OptionsView.ShowGroupPanel = false;
            // 
            // lblPushShopConfiguration
            // 
            this.lblPushShopConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPushShopConfiguration.Appearance.Options.UseBackColor = true;
            this.lblPushShopConfiguration.Appearance.Options.UseTextOptions = true;
            this.lblPushShopConfiguration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPushShopConfiguration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPushShopConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPushShopConfiguration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblPushShopConfiguration.Location = new System.Drawing.Point(7, 23);
            this.lblPushShopConfiguration.Name = "lblPushShopConfiguration";
            this.lblPushShopConfiguration.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPushShopConfiguration.Size = new System.Drawing.Size(726, 26);
            this.lblPushShopConfiguration.TabIndex = 14;
            this.lblPushShopConfiguration.Text = "Defines if the new event has to be notified";
            this.lblPushShopConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InjectionShopsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "InjectionShopsForm";
            this.Text = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pgZensaroShops.ResumeLayout(false);
            this.pgZensaroShops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPushShopToBeNotified)).EndInit();
            this.gcPushShopToBeNotified.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPushToBeNotified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPushToBeNotified)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraTab.XtraTabControl tabControl;

        private DevExpress.XtraTab.XtraTabPage pgZensaroShops;
        private DevExpress.XtraEditors.GroupControl gcPushShopToBeNotified;
        /// <summary>
        /// The constructor reads its EVENT_TYPE and SEND_TYPE DbColumns to fill the combo lists.
        /// </summary>
        private DbGrid grdPushToBeNotified;
        /// <summary>
        /// The view whose events carry all the per-row rules above; every handler reads its
        /// FocusedRowHandle.
        /// </summary>
        private QUAVORIXGridView gvPushToBeNotified;
        private System.ComponentModel.IContainer components;
        protected QUAVORIXLabelControl lblPushShopConfiguration;
    }
}
