/*
 * Lets a user pick, for each item type, which columns appear and their relative widths, stored as
 * rows of a caller-named table keyed by a caller-named foreign key column. SetupForm loads every
 * row for the item into table, and choosing an item type runs RefreshColumns, which rebuilds the
 * checklist of offered columns and the width grid from the matching row. Checking items rebuilds
 * the grid. Saving deletes that type's rows and writes one row holding column codes and widths as
 * percentages of the grid's total width. The refreshingColumns flag keeps the check handler quiet
 * while controls are filled by code.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  public partial class TillColumnsDefinitionForm : DevExpress.XtraEditors.XtraForm
  {
    /// <summary>
    /// Holds the rows for itemID across all item types; the rows for one type are picked out in
    /// memory by item_code.
    /// </summary>
    DbDataTable table;
    int itemID;
    string tableName;
    string foreignKeyColumn;
    /// <summary>
    /// Counts down (-1, -2, ...) so each record added by this form gets a distinct negative ID.
    /// </summary>
    int newRecordID = -1;

    /// <summary>
    /// Mirrors the checklist entries in the same order, so a column's caption can be found from its
    /// code.
    /// </summary>
    readonly List<ColumnData> currentColumns = new List<ColumnData>();
    bool refreshingColumns;

    public TillColumnsDefinitionForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Call once after construction. The itemDescriptions keys become the combo values and their
    /// texts become the captions. SelectData must run before the index is set, because selecting
    /// index 0 fires cbItemType_SelectedIndexChanged, and RefreshColumns reads table.
    /// </summary>
    public void SetupForm(int itemID, ListDictionary itemDescriptions, string tableName, string foreignKeyColumn)
    {
      this.itemID = itemID;
      this.tableName = tableName;
      this.foreignKeyColumn = foreignKeyColumn;

      foreach (object itemCode in itemDescriptions.Keys)
      {
        string description = itemDescriptions[itemCode].ToString();
        cbItemType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(description, itemCode, -1));
      }

      SelectData();
      cbItemType.SelectedIndex = 0;

      Components.Globals.TranslateForm(this, false, null, null);
    }

    void SelectData()
    {
      // Replaces table with every row whose foreign key equals itemID, for all item types.
      string command = string.Format(
        "SELECT * FROM {0} WHERE {1} = {2}", tableName, foreignKeyColumn, itemID);
      table = Components.Globals.SelectTable(command);
    }

    private void btnSaveItem_Click(object sender, EventArgs e)
    {
      // An empty grid means no column is checked, so instead of saving an empty row the user is
      // offered a reset, which deletes and saves this type's rows.
      if (vwColumnWidths.Columns.Count == 0)
      {
        if (QUAVORIXMessageBox.Show(Translation.Trl.T("No column selected, do you want to reset to default?"), Translation.Trl.T("Question"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
          return;
        ResetItemData(true);
        SelectData();
        return;
      }
      
      if (QUAVORIXMessageBox.Show(Translation.Trl.T("Are you sure you want to save current selections?"), Translation.Trl.T("Question"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
        return;

      SaveCurrentItemData();
    }

    private void btnReset_Click(object sender, EventArgs e)
    {
      if (QUAVORIXMessageBox.Show(Translation.Trl.T("Are you sure you want to reset the item columns to the default?"), Translation.Trl.T("Question"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
        return;

      // After the deletion is saved and the data reloaded, RefreshColumns shows the state with no
      // stored row: nothing checked and an empty grid.
      ResetItemData(true);
      SelectData();
      RefreshColumns();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void cbItemType_SelectedIndexChanged(object sender, EventArgs e)
    {
      RefreshColumns();
    }

    /// <summary>
    /// Returns an empty caption when the code is not offered for the current item type.
    /// </summary>
    string GetColumnDescription(int columnCode)
    {
      foreach (ColumnData element in currentColumns)
      {
        if (element.ColumnCode == columnCode)
          return element.ColumnDescription;
      }
      return "";
    }


    class ColumnData
    {
      public readonly int ColumnCode;
      public readonly string ColumnDescription;

      public ColumnData(int code, string desc)
      {
        ColumnCode = code;
        ColumnDescription = desc;
      }
    }

    /// <summary>
    /// Each entry starts unchecked; RefreshColumns checks the stored ones afterwards.
    /// </summary>
    void AddColumn(int identifier, string translatedDescription)
    {
      currentColumns.Add(new ColumnData(identifier, translatedDescription));
      chlAvailableColumns.Items.Add(
        new DevExpress.XtraEditors.Controls.CheckedListBoxItem(new Components.DbCheckedListBox.ListboxItem(identifier, translatedDescription), false));
    }

    private void RefreshColumns()
    {
      refreshingColumns = true;

      try
      {
        chlAvailableColumns.Items.Clear();
        currentColumns.Clear();

        // Column codes are per item type: code 3 is Barcode for types 1, 2, 3 and 12 but Quantity
        // for types 4 to 7 and 11. Any other type leaves the checklist empty.
        switch (Convert.ToInt32(cbItemType.DbValue))
        {
          case 1:
          case 2:
          case 3:
          case 12:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(9, Translation.Trl.T("Short description"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Barcode"));
            AddColumn(4, Translation.Trl.T("Quantity"));
            AddColumn(5, Translation.Trl.T("Unit price"));
            AddColumn(6, Translation.Trl.T("Group A Code"));
            AddColumn(7, Translation.Trl.T("Group A Description"));
            AddColumn(8, Translation.Trl.T("VAT percent"));
            break;

          case 4:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Quantity"));
            AddColumn(4, Translation.Trl.T("Group A Code"));
            AddColumn(5, Translation.Trl.T("Group A Description"));
            break;

          case 5:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Quantity"));
            break;

          case 6:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Quantity"));
            break;

          case 7:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Quantity"));
            break;

          case 8:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            break;

          case 9:
            AddColumn(1, Translation.Trl.T("Order num."));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Call time"));
            break;

          case 10:
            AddColumn(1, Translation.Trl.T("Hall num."));
            AddColumn(2, Translation.Trl.T("Table num."));
            AddColumn(3, Translation.Trl.T("Bill num."));
            AddColumn(4, Translation.Trl.T("Guests"));
            break;

          case 11:
            AddColumn(1, Translation.Trl.T("Code"));
            AddColumn(2, Translation.Trl.T("Description"));
            AddColumn(3, Translation.Trl.T("Quantity"));
            AddColumn(4, Translation.Trl.T("Items amount"));
            break;

          case 25:
            AddColumn(1, Translation.Trl.T("Order num."));
            AddColumn(2, Translation.Trl.T("Description"));
            break;
        }

        // Cleared first, so an item type with no stored row shows an empty grid and an unchecked
        // separator.
        vwColumnWidths.Columns.Clear();
        chkDrawSeparator.Checked = false;

        DbDataRecord record = null;

        // Only the first row with a matching item_code is used.
        foreach (DbDataRecord r in table)
        {
          if (Convert.ToInt32(r["item_code"]) == Convert.ToInt32(cbItemType.DbValue))
          {
            record = r;
            break;
          }
        }

        if (record != null)
        {
          chkDrawSeparator.Checked = Convert.ToBoolean(record["draw_separator"]);
          // A row has five column slots. Slots whose code is null are skipped.
          for (int i = 1; i <= 5; i++)
          {
            string columnNameCode = "column_" + i + "_code";
            if (record[columnNameCode] != DBNull.Value)
            {
              System.Int32 columnCode = Convert.ToInt32(record["column_" + i + "_code"]);

              // This check fires ItemCheck, but the handler returns early while refreshingColumns
              // is set, so the grid is built here instead.
              chlAvailableColumns.SelectItem(columnCode, true);

              DevExpress.XtraGrid.Columns.GridColumn gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
              gridColumn.Caption = GetColumnDescription(columnCode);
              gridColumn.Name = columnCode.ToString();
              gridColumn.FieldName = columnCode.ToString();
              gridColumn.Visible = true;
              gridColumn.VisibleIndex = i - 1;

              vwColumnWidths.Columns.Add(gridColumn);
            }
          }

          // Best-fit widths set the total, and each stored percentage is applied to it. Example:
          // best-fit widths 60 and 140 give a total of 200, and stored sizes 25 and 75 become
          // widths 50 and 150.
          vwColumnWidths.BestFitColumns();

          int totalWidth = 0;
          for (int i = 0; i < vwColumnWidths.Columns.Count; ++i)
            totalWidth += vwColumnWidths.Columns[i].Width;

          // Size slot i is applied to the i-th grid column added above.
          for (int i = 1; i <= vwColumnWidths.Columns.Count; i++)
          {
            string columnName = "column_" + i + "_size";
            if (record[columnName] != DBNull.Value)
            {
              int columnWidth = (totalWidth * (Convert.ToInt32(record[columnName]))) / 100;
              vwColumnWidths.Columns[i - 1].Width = columnWidth;
            }
          }
        }
      }
      finally
      {
        refreshingColumns = false;
      }
    }

    /// <summary>
    /// Rebuilds the grid from every checked entry in checklist order, not in the order the user
    /// checked them. Widths return to best fit, so stored percentages are no longer shown.
    /// </summary>
    private void chlAvailableColumns_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
      if (refreshingColumns) return;

      vwColumnWidths.BeginUpdate();

      vwColumnWidths.Columns.Clear();

      int visibleIndex = 0;
      for (int i = 0; i < chlAvailableColumns.Items.Count; i++)
      {
        int code = chlAvailableColumns.GetItemID(i);

        if (chlAvailableColumns.GetItemChecked(i))
        {
          DevExpress.XtraGrid.Columns.GridColumn col = new DevExpress.XtraGrid.Columns.GridColumn();
          col.Caption = chlAvailableColumns.GetItemText(i);
          col.Name = code.ToString();
          col.Visible = true;
          col.VisibleIndex = visibleIndex++;

          vwColumnWidths.Columns.Add(col);
        }
      }

      vwColumnWidths.BestFitColumns();

      vwColumnWidths.EndUpdate();
    }

    private void chlAvailableColumns_ItemChecking(object sender, DevExpress.XtraEditors.Controls.ItemCheckingEventArgs e)
    {
      // OldValue 0 is Unchecked. A sixth check is cancelled because a row has only five column
      // slots.
      if (e.OldValue == 0 && e.NewValue == System.Windows.Forms.CheckState.Checked && chlAvailableColumns.CheckedItems.Count == 5)
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Collects the matching rows first and deletes them afterwards, so the deletions happen
    /// outside the enumeration of table. With save false, the deletions stay in memory until the
    /// caller's UpdateTable.
    /// </summary>
    void ResetItemData(bool save)
    {
      List<DbDataRecord> records = new List<DbDataRecord>();
      foreach (DbDataRecord r in table)
      {
        if (Convert.ToInt32(r["item_code"]) == Convert.ToInt32(cbItemType.DbValue))
        {
          records.Add(r);
        }
      }

      for (int i = 0; i < records.Count; i++)
        table.DeleteRecord(records[i].ID);

      if (save)
        Components.Globals.UpdateTable(table);
    }

    void SaveCurrentItemData()
    {
      // Deletes in memory only, so the removal of old rows and the new row are written by one
      // UpdateTable call.
      ResetItemData(false);

      int totalWidth = 0;
      for (int i = 0; i < vwColumnWidths.Columns.Count; ++i)
        totalWidth += vwColumnWidths.Columns[i].Width;

      DbDataRecord record = null;

      for (int i = 0; i < vwColumnWidths.Columns.Count; i++)
      {
        DevExpress.XtraGrid.Columns.GridColumn col = vwColumnWidths.Columns[i];

        int columnCode = Convert.ToInt32(col.Name);
        int index = col.VisibleIndex;
        // The percentage is truncated to an integer. Example: widths 50 and 150 of 200 give 25 and
        // 75, while widths 1 and 2 of 3 give 33 and 66, which sum to less than 100.
        int size = (col.Width * 100) / totalWidth;

        // Created on the first column only, so one row is written per item type, and every column
        // fills a slot in that row.
        if (record == null)
        {
          record = new DbDataRecord(tableName);
          record[foreignKeyColumn] = itemID;
          record["ID"] = newRecordID--;
          record["item_code"] = Convert.ToInt32(cbItemType.DbValue);
          table.AddRecord(record);
        }

        record["draw_separator"] = chkDrawSeparator.Checked;
        // The slot comes from VisibleIndex, so a column the user dragged in the grid is stored at
        // its displayed position.
        string columnPrefix = "column_" + Convert.ToString(index + 1) + "_";
        record[columnPrefix + "code"] = columnCode;
        record[columnPrefix + "size"] = size;
      }

      Components.Globals.UpdateTable(table);
      // Reloads table so later saves and resets work on the rows as stored after the update.
      SelectData();
    }
  }
}
