/*
 * Lets the user schedule an update for each enabled till in a grid, save that schedule to
 * RT_TILLS_UPD, and export plugin set data to an Excel file. On load, PrepareComponents sets up
 * the till type editor and SelectData fills the grid from a joined query, turning stored minute
 * counts into TimeSpan values. The apply button copies the edit fields into every row the grid
 * filter leaves visible. The form's update action converts the times back to minutes and replaces
 * each till's stored record, then reloads the grid, while undo only reloads it. RowCellStyle
 * highlights rows whose scheduled serial number differs from the serial of the till's latest
 * closing.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.Globals;
using QUAVORIX.SharedData.DbData;
using System.Data;
using DevExpress.Utils;
using QUAVORIX.Admin;
using DevExpress.XtraEditors;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using System.IO;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    public partial class RTUpdateTIllForm : FormBase
    {
        /// <summary>
        /// Editor for the till_type column that shows a translated name for each numeric till type;
        /// PrepareComponents creates it and adds it to the grid.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox _riTillType;

        public RTUpdateTIllForm()
        {
            InitializeComponent();
        }

        private void RTUpdateTIllForm_Load(object sender, EventArgs e)
        {
            PrepareComponents();
            SelectData();
        }

        private void PrepareComponents()
        {
            // The four items pair a translated caption with the TillType value stored in
            // till_type; the image index -1 means no image is shown.
            _riTillType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            _riTillType.Name = "riTillType";
            _riTillType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Till"), (int)TillType.Till, -1));
            _riTillType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Card Loader"), (int)TillType.CardLoader, -1));
            _riTillType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Self Ordering"), (int)TillType.SelfOrdering, -1));
            _riTillType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Till") + " " + Trl.T("(OLD)"), (int)TillType.TillOld, -1));
            vwUpdateTill.GridControl.RepositoryItems.Add(_riTillType);
            // The column is looked up by its field name, so it only works while the designer's
            // till type column keeps the field "till_type".
            vwUpdateTill.Columns["till_type"].ColumnEdit = _riTillType;
        }

        private void SelectData()
        {
            // A local table with fixed column types, so start and end can hold TimeSpan values for
            // the time editors even though the query returns them as minute counts.
            DataTable SourceTable = new DataTable();
            SourceTable.Columns.Add("till_id", typeof(int));
            SourceTable.Columns.Add("shop_code", typeof(string));
            SourceTable.Columns.Add("shop_desc", typeof(string));
            SourceTable.Columns.Add("till_code", typeof(string));
            SourceTable.Columns.Add("till_desc", typeof(string));
            SourceTable.Columns.Add("till_type", typeof(int));
            SourceTable.Columns.Add("rtu_id", typeof(int));
            SourceTable.Columns.Add("rtu_date", typeof(DateTime));
            SourceTable.Columns.Add("rtu_start", typeof(TimeSpan));
            SourceTable.Columns.Add("rtu_end", typeof(TimeSpan));
            SourceTable.Columns.Add("rtu_new_ver", typeof(string));
            SourceTable.Columns.Add("rtu_new_build", typeof(int));
            SourceTable.Columns.Add("serial_number", typeof(string));
            SourceTable.Columns.Add("rtu_serial_to_update", typeof(string));

            // Only tills with at least one closing of level 1 that has both a date and a printer
            // serial appear, because the WHERE clause keeps just rts.Rn=1. Rn numbers each till's
            // closings from the newest, so serial_number is the serial of the latest one. Only
            // enabled tills of types 1, 3, 7 and 13 that have a shop are listed.
            var dt = Globals.SelectDataTable(
              @"SELECT
t.id AS till_id, 
s.code AS shop_code, 
s.description AS shop_desc,
t.code AS till_code, 
t.description AS till_desc, 
t.till_type AS till_type,
rtu.id AS rtu_id, 
rtu.upd_date AS rtu_date, 
rtu.upd_start AS rtu_start,
rtu.upd_end as rtu_end,
rtu.upd_new_version as rtu_new_ver,
rtu.upd_new_build as rtu_new_build, 
rts.fiscal_printer_serial_num as serial_number,
rtu.upd_serial_to_update as rtu_serial_to_update
FROM tills t
LEFT JOIN shops s on t.shop_id=s.id 
LEFT JOIN RT_TILLS_UPD rtu on rtu.till_id = t.id 
LEFT JOIN 
 (SELECT
  closing_level,
  closing_date,
  fiscal_printer_serial_num, 
  till_id, 
  shop_id, 
  row_number() OVER(PARTITION BY till_id, shop_id ORDER BY closing_date DESC) AS Rn
  FROM closings where closing_level=1 and closing_date is not null and fiscal_printer_serial_num is not null) rts on rts.till_id=t.id and rts.shop_id= s.id
WHERE
s.id = t.shop_id and t.till_type in (1,3,7,13) and t.enabled=1 and rts.Rn=1
ORDER BY s.code, t.code ");

            foreach (DataRow row in dt.Rows)
            {
                DataRow sourceRow = SourceTable.NewRow();
                // Every column in the query result must also exist in SourceTable, or the
                // assignment below throws. DataTable column lookup falls back to a
                // case-insensitive match, so result names that differ only in case still reach the
                // columns declared above.
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.ColumnName == "RTU_START" || col.ColumnName == "RTU_END")
                    {
                        // Stored start and end values are minutes since midnight; for example 90
                        // becomes new TimeSpan(0, 90, 0), shown as 01:30.
                        sourceRow[col.ColumnName] = new TimeSpan(0, SafeConvert.ToInt32(row[col.ColumnName]), 0);
                    }
                    else
                    {
                        sourceRow[col.ColumnName] = row[col.ColumnName];
                    }
                }

                SourceTable.Rows.Add(sourceRow);
            }

            // The new table replaces the grid's data, which drops any unsaved edits in the old
            // one.
            grdUpdateTill.DataSource = SourceTable;
            vwUpdateTill.BestFitColumns();
        }

        private void btnApplyPluginSet_Click(object sender, EventArgs e)
        {
            // DataRowCount and GetDataRow follow the current auto filter, so only the rows left
            // visible are changed; the rows are edited in memory and reach the database only
            // through the form's update action.
            for (int i = 0; i < vwUpdateTill.DataRowCount; i++)
            {
                var drow = vwUpdateTill.GetDataRow(i);
                drow["rtu_date"] = dbUpdDate.DbValue;
                // The time editors' DbValue is read as a minute count, so 90 gives 01:30.
                drow["rtu_start"] = new TimeSpan(0, SafeConvert.ToInt32(dbUpdStart.DbValue), 0);
                drow["rtu_end"] = new TimeSpan(0, SafeConvert.ToInt32(dbUpdEnd.DbValue), 0);
                // An empty version is stored as null and an empty build as 0.
                drow["rtu_new_ver"] = string.IsNullOrEmpty(cbUpdNewVersion.Text) ? (object)null : cbUpdNewVersion.Text;
                drow["rtu_new_build"] = string.IsNullOrEmpty(cbUpdNewBuild.Text) ? 0 : SafeConvert.ToInt32(cbUpdNewBuild.Text);
            }
        }

        private bool RTUpdateTIllForm_BeforeActionUndo()
        {
            // Reloading from the database discards every change made since the last load.
            SelectData();
            return true;
        }

        private bool RTUpdateTIllForm_BeforeActionUpdate()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Commits an edit still open in a cell to its DataRow, so the loop below reads the
                // value the user typed.
                vwUpdateTill.CloseEditor();
                vwUpdateTill.UpdateCurrentRow();

                bool isSaved = false;
                DataTable dt = grdUpdateTill.DataSource as DataTable;
                if (dt != null)
                {
                    // The loop goes over every row of the table, not just the rows the filter
                    // shows.
                    foreach (DataRow drow in dt.Rows)
                    {
                        int plugin_set_id = SafeConvert.ToInt32(drow["till_id"]);

                        if (plugin_set_id > 0)
                        {

                            // Start and end travel as TimeSpan text, for example "01:30:00", and
                            // are parsed back before being stored as minutes.
                            TimeSpan utime_start = TimeSpan.Parse(SafeConvert.ToString(drow["rtu_start"]));
                            TimeSpan utime_end = TimeSpan.Parse(SafeConvert.ToString(drow["rtu_end"]));
                            // Rows without a date are skipped, so any record already stored for
                            // that till stays as it is.
                            if (drow["rtu_date"] != DBNull.Value)
                            {
                                // The existing records for the till are deleted before one new
                                // record is inserted, so the till keeps a single record from this
                                // row.
                                Globals.Server.ExecuteSql(Globals.DbAlias, "DELETE FROM RT_TILLS_UPD WHERE till_id = " + plugin_set_id);
                                DbDataRecord rr = new DbDataRecord("RT_TILLS_UPD");
                                rr["ID"] = -1;
                                rr["till_id"] = plugin_set_id;
                                rr["upd_date"] = Convert.ToDateTime(drow["rtu_date"]).Date;
                                // TotalMinutes turns 01:30 back into 90, the same unit SelectData
                                // converts from.
                                rr["upd_start"] = utime_start.TotalMinutes;
                                rr["upd_end"] = utime_end.TotalMinutes;
                                // An empty version is saved as "0.0".
                                rr["upd_new_version"] = string.IsNullOrEmpty(SafeConvert.ToString(drow["rtu_new_ver"])) ? "0.0" : SafeConvert.ToString(drow["rtu_new_ver"]);
                                rr["upd_new_build"] = SafeConvert.ToInt32(drow["rtu_new_build"]);
                                // The serial stored for the update is taken from serial_number,
                                // the serial of the latest closing, not from the
                                // rtu_serial_to_update column.
                                rr["upd_serial_to_update"] = string.IsNullOrEmpty(SafeConvert.ToString(drow["serial_number"])) ? "" : SafeConvert.ToString(drow["serial_number"]);
                                Globals.InsertRecord(ref rr, true);
                            }
                        }
                    }
                }

                // isSaved stays false in this method, so the grid is reloaded after every save.
                if (!isSaved)
                {
                    SelectData();
                }

                return true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnExcelExport_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the user confirms a file name.
            if (sfdExcelExport.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fileName = sfdExcelExport.FileName;
            ExcelWriter writer = null;
            try
            {
                writer = new ExcelWriter(fileName);
                writer.AddBasicStyles();
                writer.AddWorksheet("QUAVORIX plugin sets export");
            }
            catch (IOException)
            {
                QUAVORIXMessageBox.Show(Trl.T("The destination file can not be accessed.\nIf it is open, close it before use the function."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string include_plugins = "";
                if (chkIncludeTillsNoPset.Checked)
                {
                    // The "LEFT " prefix turns the plugin set and plugin joins into left joins, so
                    // tills with no plugin set stay in the result with empty plugin columns.
                    include_plugins = "LEFT ";
                }

                DbDataTable dt = Globals.SelectTable(String.Format(@"SELECT
  pset.code AS pset_code, pset.description AS pset_desc,
  s.code AS shop_code, s.description AS shop_desc,
  t.code AS till_code, t.description AS till_description, t.till_type AS till_type,
  psetpl.plugin_name AS plugin_name, psetpl.plugin_description AS plugin_description, COALESCE(psetpl.enabled, 1) AS plugin_enabled,
  psetf.function_name AS function_name, psetf.function_description AS function_description, COALESCE(psetf.enabled, COALESCE(psetpl.enabled, 1)) AS function_enabled
FROM tills t
  JOIN shops s ON s.id = t.shop_id
  " + include_plugins + @"JOIN plugin_sets pset ON pset.id = t.plugin_set_id
  " + include_plugins + @"JOIN pluginset_plugins psetpl ON psetpl.plugin_set_id = pset.id
  LEFT JOIN pluginset_functions psetf ON psetf.pluginset_plugin_id = psetpl.id
ORDER BY pset.code, s.code, t.code, psetpl.plugin_name, psetf.function_name"));

                // Cell positions start at 1: the header goes in row 1 and data starts in row 2.
                uint tableRowsCount = 1;
                uint tableColsCount = 1;

                StringCollection headerNames = new StringCollection();
                headerNames.Add(Trl.T("Plugin set code"));
                headerNames.Add(Trl.T("Plugin set description"));
                headerNames.Add(Trl.T("Shop code"));
                headerNames.Add(Trl.T("Shop description"));
                headerNames.Add(Trl.T("Till code"));
                headerNames.Add(Trl.T("Till description"));
                headerNames.Add(Trl.T("Till type"));
                headerNames.Add(Trl.T("Plugin name"));
                headerNames.Add(Trl.T("Plugin description"));
                headerNames.Add(Trl.T("Plugin enabled"));
                headerNames.Add(Trl.T("Function name"));
                headerNames.Add(Trl.T("Function description"));
                headerNames.Add(Trl.T("Function enabled"));

                // The header order must match the order of the columns in the SELECT above,
                // because each data row is written in field order.
                foreach (string headerName in headerNames)
                {
                    writer.SetCellValue(tableColsCount++, tableRowsCount, headerName, false, true);
                }

                tableRowsCount++;

                if (dt != null)
                {
                    foreach (DbDataRecord dr in dt)
                    {
                        tableColsCount = 1;
                        for (int i = 0; i < dt.FieldCount; i++)
                        {
                            string name = dr.GetField(i).DbFieldName;
                            // Any column whose name contains "enabled" is written as a boolean
                            // cell rather than as text.
                            if (name.ToLower().Contains("enabled"))
                            {
                                writer.SetCellValue(tableColsCount++, tableRowsCount, SafeConvert.ToBoolean(dr[name]), null, true);
                            }
                            else if (name.ToLower() == "till_type")
                            {
                                int till_type = SafeConvert.ToInt32(dr["till_type"]);
                                // Till types not listed in the switch are written as "Unknown".
                                string till_type_text = Trl.T("Unknown");
                                switch (till_type)
                                {
                                    case (int)TillType.Till:
                                        till_type_text = Trl.T("Till");
                                        break;
                                    case (int)TillType.Pda:
                                        till_type_text = Trl.T("Handheld");
                                        break;
                                    case (int)TillType.CardLoader:
                                        till_type_text = Trl.T("Card Loader");
                                        break;
                                    case (int)TillType.PrinterServer:
                                        till_type_text = Trl.T("Kitchen Monitor");
                                        break;
                                    case (int)TillType.PaymentTerminal:
                                        till_type_text = Trl.T("Vending Machine");
                                        break;
                                    case (int)TillType.InfoTerminal:
                                        till_type_text = Trl.T("Info Terminal");
                                        break;
                                    case (int)TillType.WamosServer:
                                        till_type_text = Trl.T("Virtual Till");
                                        break;
                                }
                                writer.SetCellValue(tableColsCount++, tableRowsCount, till_type_text, false, true);
                            }
                            else
                            {
                                writer.SetCellValue(tableColsCount++, tableRowsCount, SafeConvert.ToString(dr[name]), false, true);
                            }
                        }
                        tableRowsCount++;
                    }
                }

                QUAVORIXMessageBox.Show(Trl.T("Operation complete"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                QUAVORIXMessageBox.Show(Trl.T("Error while exporting:\n{0}", ex.Message), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // The writer is closed after the success or error message has been shown,
                // including when the export fails.
                writer.Close();
                Cursor.Current = Cursors.Default;
            }
        }

        private void vwUpdateTill_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Only cells of the last closing serial column are styled; they turn light red when a
            // serial to update is set and differs from the serial of the latest closing. An empty
            // serial to update leaves the cell unstyled.
            System.Drawing.Color errcolor = System.Drawing.Color.FromArgb(255, 128, 128);
            if (e.Column == colSerialNumber)
            {
                string serialnum = SafeConvert.ToString(vwUpdateTill.GetRowCellValue(e.RowHandle, colSerialNumber));
                string SerialNumberToUpdate= SafeConvert.ToString(vwUpdateTill.GetRowCellValue(e.RowHandle, colSerialNumberToUpdate));
                if (!String.IsNullOrEmpty(SerialNumberToUpdate))
                {
                    if (serialnum != SerialNumberToUpdate)
                    {
                        e.Appearance.BackColor = errcolor;
                    }
                }
            }
        }
    }
}
