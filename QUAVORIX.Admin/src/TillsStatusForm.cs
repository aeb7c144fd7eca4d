/*
 * Shows three read-only grids on tabs: till status, the latest admin client login per terminal,
 * and admin session leases. Nothing loads until a search raises BeforeActionSearch. The handler
 * then refills the admin usage grid and the lease grid, builds one SQL string for the tills,
 * passes it through SqlParser, binds the result, and sets captions, filters, editors and widths by
 * column name. Cell-paint handlers draw a warning or check icon beside version text and a warning
 * beside old bookkeeping dates. A display-text handler hides next-package details that match the
 * installed package. The two date editors are created lazily and reused by all three grids on
 * every later search.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraLayout;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;
using DevExpress.Utils;
using DevExpress.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;
using System.Data;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.Admin.Admin;

namespace QUAVORIX.Admin {
    /// <summary>
    /// This form shows till and admin client status on three read-only tabs. Its toolbar editing
    /// actions are turned off in InitializeComponent.
    /// </summary>
    public class TillsStatusForm: FormBase {
        /// <summary>
        /// Stays null until the first SetDateTimeColumn call, then is reused for every date-time
        /// column on all three grids for the life of the form.
        /// </summary>
        private Components.GridDateTimeEditor datetimeEditor;
        /// <summary>
        /// Stays null until the first SetDateColumn call. In this form only CURRBOOKKEEPING uses
        /// it.
        /// </summary>
        private Components.GridDateEditor dateEditor;
        private DevExpress.XtraGrid.Views.Grid.GridView vwData;
        private DevExpress.XtraGrid.GridControl grdData;
        /// <summary>
        /// Positions in this list matter. The draw handlers pick images 3 and 4 by index, and the
        /// combo items in InitializeComponent refer to images 0 to 7 by index, so reordering the
        /// list changes every icon.
        /// </summary>
        private System.Windows.Forms.ImageList imlImages;
        /// <summary>
        /// Assigned to STOP_UPDATE_ACTIVE. Its single item has the string value "1", which matches
        /// the query's CAST of stop_update_active to VARCHAR(1).
        /// </summary>
        private RepositoryItemImageComboBox repOFFCombo;
        /// <summary>
        /// Assigned to ONOFF. Its "ON" and "OFF" item values match the two strings produced by the
        /// query's CASE on ts.onoff.
        /// </summary>
        private RepositoryItemImageComboBox repONOFFCombo;
        private RepositoryItemImageComboBox repNetworkOracle;
        /// <summary>
        /// Assigned to ALIVESTATUS. Its first three items map status 0, 1 and 2 to images 5, 6 and
        /// 7.
        /// </summary>
        private RepositoryItemImageComboBox repNetwork;
        private DevExpress.XtraGrid.GridControl grdAdminStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView vwAdminStatus;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabTillsStatus;
        private DevExpress.XtraTab.XtraTabPage tabAdminStatus;
        private DevExpress.XtraTab.XtraTabPage tabAdminLease;
        private DevExpress.XtraGrid.GridControl grdAdminLeaseStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView vwAdminLeaseStatus;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// All controls and event wiring come from InitializeComponent. The grids stay empty until
        /// the first search.
        /// </summary>
        public TillsStatusForm() : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before each search. It refreshes the admin usage and lease tabs first, then
        /// rebuilds the till query and grid. Returning true lets the search continue.
        /// </summary>
        private bool TillsStatusForm_BeforeActionSearch() {
            // Both admin grids are refilled before the till query is built. If either call throws,
            // the search stops before the tills grid is rebound.
            FillAdminStatus();
            FillAdminLease();

            // Both CASE expressions turn DIFF_DAYS into minutes by multiplying by 1440.
            // ALIVESTATUS is 0 under an hour, 1 under a day and 2 otherwise, and repNetwork maps
            // these to its images. For example, a last ping 0.5 days ago gives 720 minutes, which
            // is status 1. A NULL last_ping fails every WHEN and falls through to 2. A till with
            // no till_status_data row is shown as 'OFF' because of the COALESCE to 1.
            string querySelect = @"SELECT CAST(shops.{0} AS VARCHAR(30))||' '||shops.description AS SHOP, 
CAST(t.code AS VARCHAR(30))||' '||t.description AS TILL, 
av.version || CASE WHEN av.terminal_version IS NULL THEN '' ELSE ' / ' END || COALESCE(av.terminal_version, '') AS LASTVERSION, 
atus.last_package, CAST(atus.stop_update_active AS VARCHAR(1)) AS STOP_UPDATE_ACTIVE, atus.next_package, atus.next_package_complete, atus.next_package_active_date, CASE 
  WHEN DIFF_DAYS(GETDATE(), at.last_ping) * 1440 < 60 THEN 0 
  WHEN DIFF_DAYS(GETDATE(), at.last_ping) * 1440 >= 60 AND 
       DIFF_DAYS(GETDATE(), at.last_ping) * 1440 < 1440 THEN 1 
  ELSE 2 
END AS ALIVESTATUS, 
CAST(DIFF_DAYS(GETDATE(), at.last_ping) * 1440 AS INTEGER) AS ALIVEMINUTES, 
CASE WHEN COALESCE(ts.onoff,1) = 0 THEN 'ON' ELSE 'OFF' END AS ONOFF, 
ts.reloaddb_timestamp AS RELOADDB, 
ts.lasttrans_timestamp AS LASTTRANS, 
CAST(at.invalid_transactions AS VARCHAR(10))||'/'||CAST(at.offline_transactions AS VARCHAR(10)) AS INVALID_TRANSACTIONS,
(SELECT count(*) FROM su_tables WHERE last_operation_till_id = t.id) AS OPENTABLES, 
";
            // The operator column is appended only under this flag. The caption block further down
            // checks the same flag because Columns["CURROPERATOR"] exists only when it was
            // selected. The two conditions must stay in step.
            if(SystemParameters.LogActiveOperators)
                querySelect +=
@"CAST(o.code AS VARCHAR(20))||' '||o.description AS CURROPERATOR, 

";
            // The aggregates below group the 30-day closings per till. closing_level 1 rows feed
            // the primary-shift columns and level 2 rows feed the secondary ones. A NULL
            // closing_date is what the query counts as an open shift.
            querySelect +=
@"SUM(CASE WHEN c.closing_date IS NULL AND c.closing_level = 1 THEN 1 ELSE 0 END) AS PRISHIFTOPEN, 

";
            // Earliest opening_date among open level-1 shifts. It is NULL when the till has no
            // open level-1 shift in the window.
            querySelect +=
@"MIN(CASE WHEN c.closing_date IS NULL AND c.closing_level = 1 THEN c.opening_date ELSE NULL END) AS PRISHIFTOLDEST, 

";
            // Latest closing_date among level-1 shifts already closed in the window.
            querySelect +=
@"MAX(CASE WHEN c.closing_date IS NOT NULL AND c.closing_level = 1 THEN c.closing_date ELSE NULL END) AS LASTPRISHIFTCLOSED, 

";
            // If several level-1 shifts are open, MAX keeps the newest bookkeeping date.
            // vwData_CustomDrawCell puts a warning beside this value once it is at least 24 hours
            // old.
            querySelect +=
@"MAX(CASE WHEN c.closing_date IS NULL AND c.closing_level = 1 THEN c.bookkeeping_date ELSE NULL END) AS CURRBOOKKEEPING, 

";
            // Same count as PRISHIFTOPEN, but for level-2 closings.
            querySelect +=
@"SUM(CASE WHEN c.closing_date IS NULL AND c.closing_level = 2 THEN 1 ELSE 0 END) AS SECSHIFTOPEN, 

";
            // Earliest opening_date of an open level-2 shift, or NULL if none.
            querySelect += 
@"MIN(CASE WHEN c.closing_date IS NULL AND c.closing_level = 2 THEN c.opening_date ELSE NULL END) AS SECSHIFTOLDEST, 

";
            // This is the last select item, so it has no trailing comma; FROM follows directly.
            // Keep the final aggregate comma-free when reordering or adding appends.
            querySelect +=
@"MAX(CASE WHEN c.closing_date IS NOT NULL AND c.closing_level = 2 THEN c.closing_date ELSE NULL END) AS LASTSECSHIFTCLOSED 

";

            // The 30-day window on closings sits in the ON clause, not in WHERE. This keeps tills
            // with no recent closings in the result, with zero shift counts and NULL dates.
            querySelect +=
@"FROM tills t 
  INNER JOIN shops ON shops.id=t.shop_id 
  LEFT JOIN ad_versions av ON av.till_id=t.id 
  LEFT JOIN ad_tillalive at ON at.till_id=t.id 
  LEFT JOIN ad_till_update_status atus ON (atus.till_id = t.id)   LEFT JOIN till_status_data ts ON ts.till_id=t.id 
  LEFT JOIN ad_active_operators aa ON aa.till_id=t.id 
  LEFT JOIN operators o ON o.id=aa.operator_id 
  LEFT JOIN closings c ON (c.till_id = t.id AND opening_date >= ADD_DAYS(GETDATE(), -30)) 

";
            // The GROUP BY must list every non-aggregated column in the select list. A column
            // added above has to be added here too, or the query fails. The !!ShopsFilter token is
            // left in the text for SqlParser to handle.
            querySelect +=
@"WHERE 1=1 
!!ShopsFilter 
AND t.enabled = 1 
AND (t.till_type IN(1,3,4,5,6,7,9,12,13) OR (t.till_type=2 AND av.version IS NOT NULL) OR (t.till_type BETWEEN 80 AND 99)) 
 GROUP BY shops.code, shops.description, t.code, t.description, av.version, av.terminal_version, 
atus.last_package, atus.stop_update_active, atus.next_package, 
atus.next_package_complete, atus.next_package_active_date, 
at.last_ping, ts.onoff, ts.reloaddb_timestamp, 
ts.lasttrans_timestamp, at.invalid_transactions, at.offline_transactions, 
t.id, o.code, o.description 
ORDER BY shops.{0}, t.code";

            // string.Format runs over the whole query, so {0} becomes the shop column for both the
            // label and the ORDER BY. Any literal brace added to the SQL must be doubled.
            querySelect = string.Format(querySelect, ShopCodeFieldName);

            // The parser runs on the already formatted text, so it sees the real shop column name
            // in both places.
            querySelect = new SqlParser(querySelect).ToString();
            // BeginUpdate and EndUpdate wrap the rebinding and all column setup, so the grid
            // repaints once rather than after each change.
            grdData.BeginUpdate();
            // Binding this table gives the view its columns. Every name looked up in Columns below
            // must be an alias the query returns, which is why CURROPERATOR is guarded.
            DataTable TillsData = Components.Globals.SelectDataTable(querySelect);
            grdData.DataSource = TillsData;
            vwData.Columns["SHOP"].Caption = Trl.T("Shop");
            // SHOP and TILL are pinned to the left. ColumnAutoWidth is off, so the many status
            // columns scroll horizontally while these two stay visible.
            vwData.Columns["SHOP"].Fixed = FixedStyle.Left;
            // Contains lets the auto-filter row match text anywhere in the cell, so part of a shop
            // code or description is enough.
            vwData.Columns["SHOP"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["TILL"].Caption = Trl.T("Till");
            vwData.Columns["TILL"].Fixed = FixedStyle.Left;
            vwData.Columns["TILL"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["LASTVERSION"].Caption = Trl.T("Version");
            vwData.Columns["LASTVERSION"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["STOP_UPDATE_ACTIVE"].Caption = Trl.T("Stop update active");
            vwData.Columns["LAST_PACKAGE"].Caption = Trl.T("Package installed on till");
            vwData.Columns["LAST_PACKAGE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["LAST_PACKAGE"].AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            vwData.Columns["NEXT_PACKAGE"].Caption = Trl.T("Package in distribution");
            vwData.Columns["NEXT_PACKAGE"].AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            vwData.Columns["NEXT_PACKAGE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            // Value mode filters on the stored value, not the shown text. This matters because
            // vwData_CustomColumnDisplayText blanks these cells whenever the next package equals
            // the installed one.
            vwData.Columns["NEXT_PACKAGE"].FilterMode = ColumnFilterMode.Value;
            vwData.Columns["NEXT_PACKAGE_COMPLETE"].Caption = Trl.T("Package Complete");
            vwData.Columns["NEXT_PACKAGE_COMPLETE"].AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            vwData.Columns["NEXT_PACKAGE_COMPLETE"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            vwData.Columns["NEXT_PACKAGE_COMPLETE"].FilterMode = ColumnFilterMode.Value;
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].Caption = Trl.T("Package Activation");
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].FilterMode = ColumnFilterMode.Value;
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].DisplayFormat.FormatType = FormatType.DateTime;
            // "g" is the current culture's short date plus short time pattern.
            vwData.Columns["NEXT_PACKAGE_ACTIVE_DATE"].DisplayFormat.FormatString = "g";
            vwData.Columns["ALIVESTATUS"].Caption = Trl.T("Alive");
            vwData.Columns["ALIVEMINUTES"].Caption = Trl.T("Al.min.");
            vwData.Columns["ALIVEMINUTES"].OptionsFilter.AllowAutoFilter = false;
            vwData.Columns["ONOFF"].Caption = Trl.T("On/Off");
            vwData.Columns["LASTTRANS"].Caption = Trl.T("Last transaction");
            vwData.Columns["LASTTRANS"].OptionsFilter.AllowAutoFilter = false;
            vwData.Columns["INVALID_TRANSACTIONS"].Caption = Trl.T("Invalid/Offline Trn.");
            vwData.Columns["RELOADDB"].Caption = Trl.T("Last DB refresh");
            vwData.Columns["RELOADDB"].OptionsFilter.AllowAutoFilter = false;
            vwData.Columns["OPENTABLES"].Caption = Trl.T("Open tables");
            vwData.Columns["OPENTABLES"].OptionsFilter.AllowAutoFilter = false;
            if(SystemParameters.LogActiveOperators) {
                vwData.Columns["CURROPERATOR"].Caption = Trl.T("Current operator");
                vwData.Columns["CURROPERATOR"].OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            }
            vwData.Columns["PRISHIFTOPEN"].Caption = Trl.T("Pri.shifts open");
            vwData.Columns["PRISHIFTOLDEST"].Caption = Trl.T("Oldest pri.shift");
            vwData.Columns["LASTPRISHIFTCLOSED"].Caption = Trl.T("Last pri.shift closed");
            vwData.Columns["CURRBOOKKEEPING"].Caption = Trl.T("Curr.bookkeeping");
            vwData.Columns["SECSHIFTOPEN"].Caption = Trl.T("Sec.shifts open");
            vwData.Columns["SECSHIFTOLDEST"].Caption = Trl.T("Oldest sec.shift");
            vwData.Columns["LASTSECSHIFTCLOSED"].Caption = Trl.T("Last sec.shift closed");

            // Lower-case names work because SetDateTimeColumn upper-cases them. By this point
            // FillAdminStatus has already created the shared editor, so these calls only assign
            // it.
            SetDateTimeColumn(grdData, "lasttrans");
            SetDateTimeColumn(grdData, "prishiftoldest");
            SetDateTimeColumn(grdData, "lastprishiftclosed");
            SetDateTimeColumn(grdData, "secshiftoldest");
            SetDateTimeColumn(grdData, "lastsecshiftclosed");
            // CURRBOOKKEEPING alone gets the date-only editor. The other dates keep their time
            // part.
            SetDateColumn(grdData, "currbookkeeping");
            SetDateTimeColumn(grdData, "reloaddb");
            // These image combos turn the raw ONOFF strings, the ALIVESTATUS codes and the
            // STOP_UPDATE_ACTIVE flag into icons with text.
            vwData.Columns["ONOFF"].ColumnEdit = repONOFFCombo;
            vwData.Columns["ALIVESTATUS"].ColumnEdit = repNetwork;
            vwData.Columns["STOP_UPDATE_ACTIVE"].ColumnEdit = repOFFCombo;
            // Fits every column to its content. The version column is widened afterwards because a
            // later fit would overwrite the extra width.
            vwData.BestFitColumns();
            // The 20 extra pixels leave room for the icon drawn before the version text, which
            // BestFitColumns does not account for.
            vwData.Columns["LASTVERSION"].Width = vwData.Columns["LASTVERSION"].Width + 20;
            grdData.EndUpdate();
            return true;
        }

        /// <summary>
        /// This is virtual so a derived form can label and order shops by a different shops column.
        /// </summary>
        protected virtual string ShopCodeFieldName {
            get { return "code"; }
        }

        /// <summary>
        /// One date-time editor is created on first use and shared by every column and grid that
        /// calls this. It takes its Name from the first column passed. Column names are upper-cased
        /// to match the field names the queries return.
        /// </summary>
        private void SetDateTimeColumn(GridControl grid, string columnName) {
            // The null check creates the editor once per form instance. Later calls, including
            // calls for other grids, only assign the existing one.
            if(datetimeEditor == null) {
                datetimeEditor = new Components.GridDateTimeEditor();
                datetimeEditor.Name = columnName;
                // The editor is registered only with the grid passed on that first call. Other
                // grids just reference it through ColumnEdit.
                grid.RepositoryItems.Add(datetimeEditor);
            }
            ((GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = datetimeEditor;
        }

        /// <summary>
        /// The date editor is likewise created once and reused for later date columns.
        /// </summary>
        private void SetDateColumn(GridControl grid, string columnName) {
            if(dateEditor == null) {
                dateEditor = new Components.GridDateEditor();
                dateEditor.Name = columnName;
                grdData.RepositoryItems.Add(dateEditor);
            }

            ((GridView)grid.MainView).Columns[columnName.ToUpper()].ColumnEdit = dateEditor;
        }

        /// <summary>
        /// Negative handles are the auto-filter and group rows, which have no DataRow to read.
        /// </summary>
        private void vwData_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if(e.RowHandle < 0)
                return;

            // Only LASTVERSION and CURRBOOKKEEPING are painted here. Every other cell returns with
            // Handled still false and is drawn normally.
            if(e.Column.FieldName == "LASTVERSION") {
                string sAdminVersion = Components.Globals.AdminVersion;
                // With no admin version known there is nothing to compare, so the cell falls back
                // to normal drawing without an icon.
                if (String.IsNullOrEmpty(sAdminVersion))
                    return;

                sAdminVersion = new QUAVORIXVersion(sAdminVersion).ToString(3, true);

                // The raw query value comes from the bound DataRow, not from e.DisplayText, so the
                // comparison ignores any display formatting.
                string sTillVersion = ((GridView)sender).GetDataRow(e.RowHandle)["LASTVERSION"].ToString();
                if (String.IsNullOrEmpty(sTillVersion))
                    return;

                // Only the part before "/" is compared, because LASTVERSION may carry " /
                // terminal_version" appended by the query.
                if (sTillVersion.IndexOf("/") > 0)
                    sTillVersion = sTillVersion.Substring(0, sTillVersion.IndexOf("/") - 1).TrimEnd();
                
                Bitmap icon;
                // The till version is compared with the admin version cut to three parts. Image 3
                // is the warning sign and image 4 is the check mark.
                if(sTillVersion != sAdminVersion)
                    icon = new Bitmap(imlImages.Images[3]);
                else
                    icon = new Bitmap(imlImages.Images[4]);

                // The destination keeps the icon's own width but takes the full cell height, so
                // DrawImage stretches the icon vertically to the row height.
                Rectangle iconBound = new Rectangle(e.Bounds.X, e.Bounds.Y, icon.Width, e.Bounds.Height);
                e.Graphics.DrawImage(icon, iconBound, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);

                // The text is drawn 2 pixels right of the icon. Handled stops the grid from
                // drawing the cell again over the icon.
                iconBound = new Rectangle(iconBound.Right + 2, e.Bounds.Y, e.Bounds.Width - iconBound.Width - 2, e.Bounds.Height);
                e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, e.Cache.GetSolidBrush(e.Appearance.ForeColor), iconBound);
                // The copied bitmap is disposed right after drawing, because a new copy is made
                // for every visible cell on each repaint.
                icon.Dispose();
                e.Handled = true;
            } else if(e.Column.FieldName == "CURRBOOKKEEPING") {
                // GetDataRow maps the view handle to its source row, so the value read is correct
                // even while the grid is sorted or filtered.
                DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
                
                // DBNull here means MAX found no open level-1 shift in the 30-day window, so no
                // icon is drawn.
                if(row["CURRBOOKKEEPING"] == DBNull.Value || row["CURRBOOKKEEPING"].ToString() == "")
                    return;

                DateTime dt;
                // A value that cannot be converted to a date leaves the cell to default drawing
                // instead of throwing inside the paint event.
                try { dt = Convert.ToDateTime(row["CURRBOOKKEEPING"]); }
                catch { return; }

                // No warning while the open bookkeeping date is within the last 24 hours. For
                // example, at Tuesday 10:00 a bookkeeping date of Monday 09:00 is 25 hours old and
                // gets the warning icon.
                if(dt > DateTime.Now.AddHours(-24))
                    return;

                // Only the warning icon is used in this column. A recent bookkeeping date gets no
                // icon at all, not a check mark.
                Bitmap icon = new Bitmap(imlImages.Images[3]);

                Rectangle iconBound = new Rectangle(e.Bounds.X, e.Bounds.Y, icon.Width, e.Bounds.Height);
                e.Graphics.DrawImage(icon, iconBound, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);

                // The text rectangle starts 2 pixels past the icon and takes the rest of the cell
                // width, matching the layout of the version column.
                iconBound = new Rectangle(iconBound.Right + 2, e.Bounds.Y, e.Bounds.Width - iconBound.Width - 2, e.Bounds.Height);
                e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, e.Cache.GetSolidBrush(e.Appearance.ForeColor), iconBound);
                icon.Dispose();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fills the admin status tab with one row per terminal from admin_usage_log: the latest
        /// login time and the version logged with it. Each search runs it first, so on the first
        /// search this is where the shared date-time editor gets created.
        /// </summary>
        private void FillAdminStatus() {
            // The join with the per-terminal MAX(login_timestamp) keeps one row per terminal, its
            // latest login. Two logs sharing that exact timestamp would both appear.
            DataTable AdminData = Components.Globals.SelectDataTable("SELECT a1.login_timestamp AS last_login, " +
                                                                           "a1.terminal_name AS terminal_name, " +
                                                                           "a1.version AS lastversion FROM admin_usage_log a1, " +
                                                                           "(SELECT MAX(login_timestamp) login_timestamp, terminal_name FROM admin_usage_log GROUP BY terminal_name) a2 " +
                                                                           "WHERE a1.terminal_name = a2.terminal_name AND " +
                                                                           "a1.login_timestamp = a2.login_timestamp");
            grdAdminStatus.DataSource = AdminData;
            vwAdminStatus.Columns["LAST_LOGIN"].Caption = Trl.T("Last usage");
            vwAdminStatus.Columns["TERMINAL_NAME"].Caption = Trl.T("Last usage terminal");
            vwAdminStatus.Columns["LASTVERSION"].Caption = Trl.T("Version");
            
            // Because this runs first in every search, the first call creates the shared date-time
            // editor here, registers it on grdAdminStatus and names it LAST_LOGIN. The tills and
            // lease grids then reuse it.
            SetDateTimeColumn(grdAdminStatus, "LAST_LOGIN");
            vwAdminStatus.BestFitColumns();
            // The same 20-pixel allowance for the version icon as on the tills grid.
            vwAdminStatus.Columns["LASTVERSION"].Width = vwAdminStatus.Columns["LASTVERSION"].Width + 20;
        }

        /// <summary>
        /// Marks each terminal's logged version with a check when it equals the running admin
        /// software version, and with a warning otherwise.
        /// </summary>
        private void vwAdminStatus_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if(e.Column.FieldName == "LASTVERSION") {
                // AdminVersion only decides whether any icon is drawn. The value actually compared
                // is built from SoftwareVersion below.
                if(Components.Globals.AdminVersion == "")
                    return;

                string sVersion = ((GridView)sender).GetDataRow(e.RowHandle)["LASTVERSION"].ToString();
                if(string.IsNullOrEmpty(sVersion))
                    return;

                // This is the same trimming as on the tills grid. For "3.2.1 / 7" the '/' is at
                // index 6, so Substring(0, 5) keeps "3.2.1". The > 0 test skips a leading '/',
                // which would give a negative length.
                if(sVersion.IndexOf("/") > 0)
                    sVersion = sVersion.Substring(0, sVersion.IndexOf("/") - 1).TrimEnd();

                Bitmap icon;
                // Release-candidate versions are compared in full; all other versions are compared
                // on their first three parts only.
                string sAdminVersion = Components.Globals.SoftwareVersion.IsRCVersion ? Components.Globals.SoftwareVersion.ToString()
                    : Components.Globals.SoftwareVersion.ToString(3, true);

                // An exact string comparison, so "3.2.1" against "3.2.10" counts as a mismatch and
                // shows the warning.
                if(sVersion != sAdminVersion)
                    icon = new Bitmap(imlImages.Images[3]);
                else
                    icon = new Bitmap(imlImages.Images[4]);

                Rectangle iconBound = new Rectangle(e.Bounds.X, e.Bounds.Y, icon.Width, e.Bounds.Height);
                e.Graphics.DrawImage(icon, iconBound, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);

                iconBound = new Rectangle(iconBound.Right + 2, e.Bounds.Y, e.Bounds.Width - iconBound.Width - 2, e.Bounds.Height);
                e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, new SolidBrush(e.Appearance.ForeColor), iconBound);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The lease rows come from the front-end server for the current database alias, not from
        /// the SQL queries used elsewhere on this form.
        /// </summary>
        private void FillAdminLease() {
            // The lease rows are fetched fresh on each search, so the tab shows leases as they
            // stand at search time.
            DataTable LeaseData = FrontEndServer.GetLeaseData(Components.Globals.DbAlias);
            grdAdminLeaseStatus.DataSource = LeaseData;

            vwAdminLeaseStatus.Columns["COMPUTER_NAME"].Caption = Trl.T("Computer name");
            vwAdminLeaseStatus.Columns["USER_NAME"].Caption = Trl.T("User name");
            vwAdminLeaseStatus.Columns["SESSION_START"].Caption = Trl.T("Session start");
            vwAdminLeaseStatus.Columns["LEASE_EXPIRATION"].Caption = Trl.T("Session expiration");

            // FillAdminStatus has already created the shared editor, so these two calls only
            // assign it to the lease columns.
            SetDateTimeColumn(grdAdminLeaseStatus, "SESSION_START");
            SetDateTimeColumn(grdAdminLeaseStatus, "LEASE_EXPIRATION");
        }

        /// <summary>
        /// The three next-package columns are blanked when the next package equals the one already
        /// installed, so only pending distributions show. Both DBNull values render as "" through
        /// ToString, so a till with neither package is blanked too.
        /// </summary>
        private void vwData_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            // Every other column keeps its default display text.
            if(e.Column.FieldName != "NEXT_PACKAGE" && e.Column.FieldName != "NEXT_PACKAGE_COMPLETE" && e.Column.FieldName != "NEXT_PACKAGE_ACTIVE_DATE")
                return;

            // A negative index has no source row, so there are no package values to compare.
            if(e.ListSourceRowIndex < 0)
                return;

            // The as-cast returns quietly if the handler is ever raised by a view that is not a
            // GridView.
            var view = sender as GridView;
            if(view == null) return;

            // Values are read by list-source index, so the comparison uses the stored values
            // whatever the view's sort or filter.
            string NEXT_PACKAGE = view.GetListSourceRowCellValue(e.ListSourceRowIndex, "NEXT_PACKAGE").ToString();
            string LAST_PACKAGE = view.GetListSourceRowCellValue(e.ListSourceRowIndex, "LAST_PACKAGE").ToString();

            // For example, if LAST_PACKAGE and NEXT_PACKAGE are both 12, all three cells show
            // blank. With NEXT_PACKAGE 13, they show the pending package.
            if(NEXT_PACKAGE == LAST_PACKAGE) {
                e.DisplayText = "";
                return;
            }

            // Only the completion column gets new text. The package name and the activation date
            // keep their normal formatted text.
            if(e.Column.FieldName == "NEXT_PACKAGE_COMPLETE") {
                // Only the value 1 counts as complete; anything else, including NULL, reads "No".
                if(QUAVORIX.Utilities.SafeConvert.ToInt32(e.Value) == 1)
                    e.DisplayText = Trl.T("Yes");
                else
                    e.DisplayText = Trl.T("No");

                return;
            }
        }

        /// <summary>
        /// Creates and wires the controls, the image list and the repository items. It attaches the
        /// two vwData handlers, the vwAdminStatus paint handler and the BeforeActionSearch handler
        /// that loads all data. The BeginInit/EndInit and SuspendLayout/ResumeLayout pairs bracket
        /// the setup so each control applies its properties together.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TillsStatusForm));
            grdData = new DevExpress.XtraGrid.GridControl();
            vwData = new DevExpress.XtraGrid.Views.Grid.GridView();
            repOFFCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            imlImages = new System.Windows.Forms.ImageList(components);
            repONOFFCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repNetwork = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repNetworkOracle = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            grdAdminStatus = new DevExpress.XtraGrid.GridControl();
            vwAdminStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repositoryItemImageComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabTillsStatus = new DevExpress.XtraTab.XtraTabPage();
            tabAdminStatus = new DevExpress.XtraTab.XtraTabPage();
            tabAdminLease = new DevExpress.XtraTab.XtraTabPage();
            grdAdminLeaseStatus = new DevExpress.XtraGrid.GridControl();
            vwAdminLeaseStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemImageComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repositoryItemImageComboBox5 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            repositoryItemImageComboBox6 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)this.pnlControls).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.grdData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.vwData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repOFFCombo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repONOFFCombo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repNetwork).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repNetworkOracle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grdAdminStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.vwAdminStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.tabControl).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabTillsStatus.SuspendLayout();
            this.tabAdminStatus.SuspendLayout();
            this.tabAdminLease.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.grdAdminLeaseStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.vwAdminLeaseStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox6).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(827, 560);
            // 
            // dbController
            // 
            this.dbController.SearchStatement = new string[0];
            // 
            // grdData
            // 
            this.grdData.Location = new System.Drawing.Point(3, 3);
            this.grdData.MainView = this.vwData;
            this.grdData.Name = "grdData";
            this.grdData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repOFFCombo,
            this.repONOFFCombo,
            this.repNetwork,
            this.repNetworkOracle});
            this.grdData.Size = new System.Drawing.Size(813, 523);
            this.grdData.TabIndex = 1;
            this.grdData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwData});
            // 
            // vwData
            // 
            this.vwData.ColumnPanelRowHeight = 35;
            this.vwData.GridControl = this.grdData;
            this.vwData.Name = "vwData";
            this.vwData.OptionsBehavior.Editable = false;
            this.vwData.OptionsDetail.EnableDetailToolTip = true;
            this.vwData.OptionsView.ColumnAutoWidth = false;
            this.vwData.OptionsView.ShowAutoFilterRow = true;
            this.vwData.OptionsView.ShowGroupPanel = false;
            this.vwData.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwData_CustomDrawCell);
            this.vwData.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.vwData_CustomColumnDisplayText);
            // 
            // repOFFCombo
            // 
            this.repOFFCombo.AllowFocused = false;
            this.repOFFCombo.AutoHeight = false;
            this.repOFFCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repOFFCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Stop", "1", 1)});
            this.repOFFCombo.Name = "repOFFCombo";
            this.repOFFCombo.SmallImages = this.imlImages;
            // 
            // imlImages
            // 
            this.imlImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlImages.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlImages, 8);
            this.imlImages.TransparentColor = System.Drawing.Color.Transparent;
            this.imlImages.Images.SetKeyName(0, "nav_plain_green.png");
            this.imlImages.Images.SetKeyName(1, "nav_plain_red.png");
            this.imlImages.Images.SetKeyName(2, "nav_plain_yellow.png");
            this.imlImages.Images.SetKeyName(3, "sign_warning.png");
            this.imlImages.Images.SetKeyName(4, "check.png");
            this.imlImages.Images.SetKeyName(5, "led_green.png");
            this.imlImages.Images.SetKeyName(6, "led_yellow.png");
            this.imlImages.Images.SetKeyName(7, "led_red.png");
            // 
            // repONOFFCombo
            // 
            this.repONOFFCombo.AllowFocused = false;
            this.repONOFFCombo.AutoHeight = false;
            this.repONOFFCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repONOFFCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", resources.GetObject("repONOFFCombo.Items"), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
            this.repONOFFCombo.Name = "repONOFFCombo";
            this.repONOFFCombo.SmallImages = this.imlImages;
            // 
            // repNetwork
            // 
            this.repNetwork.AllowFocused = false;
            this.repNetwork.AutoHeight = false;
            this.repNetwork.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repNetwork.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
            2,
            0,
            0,
            0}), 7)});
            this.repNetwork.Name = "repNetwork";
            this.repNetwork.SmallImages = this.imlImages;
            // 
            // repNetworkOracle
            // 
            this.repNetworkOracle.AllowFocused = false;
            this.repNetworkOracle.AutoHeight = false;
            this.repNetworkOracle.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repNetworkOracle.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
            this.repNetworkOracle.Name = "repNetworkOracle";
            this.repNetworkOracle.SmallImages = this.imlImages;
            // 
            // grdAdminStatus
            // 
            this.grdAdminStatus.Location = new System.Drawing.Point(0, 0);
            this.grdAdminStatus.MainView = this.vwAdminStatus;
            this.grdAdminStatus.Name = "grdAdminStatus";
            this.grdAdminStatus.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2,
            this.repositoryItemImageComboBox3});
            this.grdAdminStatus.Size = new System.Drawing.Size(821, 531);
            this.grdAdminStatus.TabIndex = 2;
            this.grdAdminStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAdminStatus});
            // 
            // vwAdminStatus
            // 
            this.vwAdminStatus.GridControl = this.grdAdminStatus;
            this.vwAdminStatus.Name = "vwAdminStatus";
            this.vwAdminStatus.OptionsBehavior.Editable = false;
            this.vwAdminStatus.OptionsDetail.EnableDetailToolTip = true;
            this.vwAdminStatus.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwAdminStatus_CustomDrawCell);
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AllowFocused = false;
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", resources.GetObject("repositoryItemImageComboBox1.Items"), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imlImages;
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.AllowFocused = false;
            this.repositoryItemImageComboBox2.AutoHeight = false;
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
            2,
            0,
            0,
            0}), 7)});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.SmallImages = this.imlImages;
            // 
            // repositoryItemImageComboBox3
            // 
            this.repositoryItemImageComboBox3.AllowFocused = false;
            this.repositoryItemImageComboBox3.AutoHeight = false;
            this.repositoryItemImageComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox3.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
            this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
            this.repositoryItemImageComboBox3.SmallImages = this.imlImages;
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabTillsStatus;
            this.tabControl.Size = new System.Drawing.Size(823, 556);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTillsStatus,
            this.tabAdminStatus,
            this.tabAdminLease});
            // 
            // tabTillsStatus
            // 
            this.tabTillsStatus.Controls.Add(this.grdData);
            this.tabTillsStatus.Name = "tabTillsStatus";
            this.tabTillsStatus.Size = new System.Drawing.Size(821, 531);
            this.tabTillsStatus.Text = "Tills Status";
            // 
            // tabAdminStatus
            // 
            this.tabAdminStatus.Controls.Add(this.grdAdminStatus);
            this.tabAdminStatus.Name = "tabAdminStatus";
            this.tabAdminStatus.Size = new System.Drawing.Size(821, 531);
            this.tabAdminStatus.Text = "Admin status";
            // 
            // tabAdminLease
            // 
            this.tabAdminLease.Controls.Add(this.grdAdminLeaseStatus);
            this.tabAdminLease.Name = "tabAdminLease";
            this.tabAdminLease.Size = new System.Drawing.Size(821, 531);
            this.tabAdminLease.Text = "Admin lease status";
            // 
            // grdAdminLeaseStatus
            // 
            this.grdAdminLeaseStatus.Location = new System.Drawing.Point(0, 0);
            this.grdAdminLeaseStatus.MainView = this.vwAdminLeaseStatus;
            this.grdAdminLeaseStatus.Name = "grdAdminLeaseStatus";
            this.grdAdminLeaseStatus.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox4,
            this.repositoryItemImageComboBox5,
            this.repositoryItemImageComboBox6});
            this.grdAdminLeaseStatus.Size = new System.Drawing.Size(821, 531);
            this.grdAdminLeaseStatus.TabIndex = 3;
            this.grdAdminLeaseStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAdminLeaseStatus});
            // 
            // vwAdminLeaseStatus
            // 
            this.vwAdminLeaseStatus.GridControl = this.grdAdminLeaseStatus;
            this.vwAdminLeaseStatus.Name = "vwAdminLeaseStatus";
            this.vwAdminLeaseStatus.OptionsBehavior.Editable = false;
            this.vwAdminLeaseStatus.OptionsDetail.EnableDetailToolTip = true;
            // 
            // repositoryItemImageComboBox4
            // 
            this.repositoryItemImageComboBox4.AllowFocused = false;
            this.repositoryItemImageComboBox4.AutoHeight = false;
            this.repositoryItemImageComboBox4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox4.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", resources.GetObject("repositoryItemImageComboBox4.Items"), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
            this.repositoryItemImageComboBox4.Name = "repositoryItemImageComboBox4";
            this.repositoryItemImageComboBox4.SmallImages = this.imlImages;
            // 
            // repositoryItemImageComboBox5
            // 
            this.repositoryItemImageComboBox5.AllowFocused = false;
            this.repositoryItemImageComboBox5.AutoHeight = false;
            this.repositoryItemImageComboBox5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox5.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
            2,
            0,
            0,
            0}), 7)});
            this.repositoryItemImageComboBox5.Name = "repositoryItemImageComboBox5";
            this.repositoryItemImageComboBox5.SmallImages = this.imlImages;
            // 
            // repositoryItemImageComboBox6
            // 
            this.repositoryItemImageComboBox6.AllowFocused = false;
            this.repositoryItemImageComboBox6.AutoHeight = false;
            this.repositoryItemImageComboBox6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
            0,
            0,
            0,
            0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
            1,
            0,
            0,
            0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
            this.repositoryItemImageComboBox6.Name = "repositoryItemImageComboBox6";
            this.repositoryItemImageComboBox6.SmallImages = this.imlImages;
            // 
            // TillsStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(827, 560);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Till status";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "TillsStatusForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Monitoring";
            this.RibbonPageName = "Tasks";
            this.Text = "Tills and Admins status";
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.TillsStatusForm_BeforeActionSearch);
            ((System.ComponentModel.ISupportInitialize)this.pnlControls).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.grdData).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.vwData).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repOFFCombo).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repONOFFCombo).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repNetwork).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repNetworkOracle).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grdAdminStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.vwAdminStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.tabControl).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabTillsStatus.ResumeLayout(false);
            this.tabAdminStatus.ResumeLayout(false);
            this.tabAdminLease.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.grdAdminLeaseStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.vwAdminLeaseStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox5).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox6).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// These six combos are registered in the repositories of the admin status and lease grids,
        /// three in each.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox4;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox5;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox6;
    }
}
