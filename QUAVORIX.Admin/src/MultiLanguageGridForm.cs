using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Editing of the list values (VALUE) that a record owns in a child table: rows can be added,
    /// changed and deleted. When the window closes, the child table attached to the record (read
    /// from the database on Init when the record has none yet) holds the edited values; new rows
    /// get negative ids, as the save of the owner expects for inserts. Translations of the values
    /// (languageTableName) are not edited here.
    /// </summary>
    public class MultiLanguageGridForm : XtraForm
    {
        private readonly string tableName;
        private readonly string foreignKeyField;
        private readonly DataTable values;
        private GridControl grdValues;
        private GridView vwValues;
        private SimpleButton btnClose;
        private DbDataRecord ownerRecord;
        private DbDataTable valuesTable;

        public MultiLanguageGridForm(string tableName, string languageTableName, string foreignKeyField)
        {
            this.tableName = tableName;
            this.foreignKeyField = foreignKeyField;
            values = new DataTable();
            values.Columns.Add("ID", typeof(int));
            values.Columns.Add("VALUE", typeof(string));
            vwValues = new GridView();
            grdValues = new GridControl { MainView = vwValues, DataSource = values, Location = new Point(8, 8), Size = new Size(320, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            grdValues.ViewCollection.Add(vwValues);
            vwValues.GridControl = grdValues;
            vwValues.OptionsView.ShowGroupPanel = false;
            vwValues.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwValues.PopulateColumns();
            vwValues.Columns["ID"].Visible = false;
            vwValues.Columns["VALUE"].Caption = Trl.T("Value");
            btnClose = new SimpleButton { Text = Trl.T("Close"), DialogResult = DialogResult.OK, Location = new Point(240, 276), Size = new Size(88, 30),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(grdValues);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ClientSize = new Size(336, 314);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("List values");
        }

        public void Init(DbDataRecord record)
        {
            ownerRecord = record;
            valuesTable = record.GetTable(tableName);
            if (valuesTable == null)
            {
                valuesTable = record.ID > 0
                    ? Globals.SelectTable(tableName, string.Format("SELECT * FROM {0} WHERE {1} = {2}", tableName.ToLower(), foreignKeyField.ToLower(), record.ID))
                    : null;
                valuesTable = valuesTable ?? new DbDataTable(tableName);
                valuesTable.ForeignKeyField = foreignKeyField;
                record.AddOrReplaceTable(valuesTable);
            }
            values.Rows.Clear();
            foreach (DbDataRecord value in valuesTable)
                values.Rows.Add(value.ID, SafeConvert.ToString(value["VALUE"]));
            values.AcceptChanges();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            vwValues.CloseEditor();
            vwValues.UpdateCurrentRow();
            if (valuesTable != null)
                WriteBack();
            base.OnFormClosing(e);
        }

        /// <summary>Puts the rows of the grid into the record's child table.</summary>
        private void WriteBack()
        {
            var kept = new HashSet<int>();
            int newId = -1;
            foreach (DbDataRecord value in valuesTable)
                newId = Math.Min(newId, value.ID - 1);
            foreach (DataRow row in values.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string text = SafeConvert.ToString(row["VALUE"]);
                if (row["ID"] is int id)
                {
                    kept.Add(id);
                    DbDataRecord value = valuesTable.GetRecordByID(id);
                    if (value != null && SafeConvert.ToString(value["VALUE"]) != text)
                        value["VALUE"] = text;
                }
                else if (!string.IsNullOrEmpty(text))
                {
                    var value = new DbDataRecord(tableName) { ID = newId };
                    value[foreignKeyField] = ownerRecord.ID;
                    value["VALUE"] = text;
                    valuesTable.AddRecord(value);
                    kept.Add(newId);
                    row["ID"] = newId--;
                }
            }
            var removed = new List<DbDataRecord>();
            foreach (DbDataRecord value in valuesTable)
                if (!kept.Contains(value.ID))
                    removed.Add(value);
            foreach (DbDataRecord value in removed)
                valuesTable.DeleteRecord(value);
            values.AcceptChanges();
        }
    }
}
