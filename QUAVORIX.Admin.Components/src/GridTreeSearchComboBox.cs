/*
 * Grid cell editor that picks a record ID from a tree search popup and keeps a readable text for
 * it in the focused data row. Opening the popup copies ComboFillSql, passes the copy through
 * Globals.ModifyFillComboSQL, and loads the popup with the cell's current ID. When a value is
 * chosen, the ID goes into the row column named after the editor and a description goes into the
 * same name plus _LOOKUP. Display text is read back from that column when the focused row holds
 * the same ID. Otherwise it comes from the popup, or else from a one-row query.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Data;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
	public class GridTreeSearchComboBox : RepositoryItemPopupContainerEdit
	{
		public bool Nullable;
		public string NullDescription;
		public SqlParser ComboFillSql;
		public int MaxRecords;
		public string[] SearchColumnNames;
		public bool ShowFullDescription;
		public char DescSeparator = '\\';
		public bool LeftToRightDesc = true;

		readonly string ownerViewName;

		public GridTreeSearchComboBox(DbGrid ownerGrid, string ownerViewName)
		{
			this.PopupSizeable = true;
			this.NullDescription = "";
			this.ComboFillSql = null;
			this.MaxRecords = Int32.MaxValue;
			this.SearchColumnNames = new string[] { Trl.T("Code"), Trl.T("Description") };
			this.ShowFullDescription = false;

			this.Buttons.Clear();
			this.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
			this.ownerViewName = ownerViewName;
			this.ownerGrid = ownerGrid;
			// The PopupControl property below casts this back, so it has to stay a
			// TreeSearchPopup.
			base.PopupControl = new TreeSearchPopup();

			QueryPopUp += new System.ComponentModel.CancelEventHandler(GridTreeSearchComboBox_QueryPopUp);
			QueryResultValue += new QueryResultValueEventHandler(GridTreeSearchComboBox_QueryResultValue);
			QueryDisplayText += new QueryDisplayTextEventHandler(GridTreeSearchComboBox_QueryDisplayText);
		}

		public string DbFieldName
		{
			get
			{
				// The repository item's Name doubles as the data column name, read as row[Name]
				// and row[Name + "_LOOKUP"].
				return this.Name;
			}
		}

		/// <summary>
		/// Asks the popup first and only queries the database when the popup cannot describe
		/// recordID.
		/// </summary>
		public void GetCodeDescription(object recordID, out string editText, out string comboString)
		{
			bool okTree = PopupControl.GetCodeDescription(recordID, out editText, out comboString);
			if (!okTree)
			{
				// A fresh parser built from OriginalSql keeps the added id condition off the
				// shared ComboFillSql.
				SqlParser sql = new SqlParser(ComboFillSql.OriginalSql);
				sql.AdditionalConditions = String.Format("AND id={0}", recordID);
				Globals.ModifyFillComboSQL(this, sql);// if someone wants to modify the sql
				MemDataTable t = new MemDataTable(Globals.GetCompressedLookupValues(sql.ToString()), false);
				if (t.Rows.Count > 0)
				{
					DataRow row = t.Rows[0];
					editText = row[2].ToString();
					// With row[2] = A01, row[3] = Widget and row[4] = Blue, editText becomes A01
					// and "Widget Blue " is appended to comboString.
					for (int i = 3; i < t.Columns.Count; i++)
						comboString = comboString + row[i] + " ";
				}
			}
		}

		public new TreeSearchPopup PopupControl
		{
			get { return (TreeSearchPopup)base.PopupControl; }
		}

		private readonly DbGrid ownerGrid;
		public DbGrid OwnerGrid
		{
			get { return ownerGrid; }
		}

		/// <summary>
		/// Only a view with the owner view's name that is also focused counts. Null means no row,
		/// which every caller treats as nothing to read or update.
		/// </summary>
		private DataRow GetDataRow()
		{
			foreach (DevExpress.XtraGrid.Views.Grid.GridView view in OwnerGrid.Views)
			{
				if (view.Name == ownerViewName && view.IsFocusedView)
				{
					return view.GetDataRow(view.FocusedRowHandle);
				}
			}
			return null;
		}

		/// <summary>
		/// Returns 0 when there is no focused row or the cell is DBNull; the result handler also
		/// maps an ID of 0 to DBNull.
		/// </summary>
		private int GetFieldValue()
		{
			int fieldValue = 0;
			DataRow row = GetDataRow();
			if (row != null)
			{
				object refValue = row[this.Name];
				if (!(refValue is System.DBNull))
					fieldValue = Convert.ToInt32(refValue);
			}
			return fieldValue;
		}

		private void GridTreeSearchComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadPopupData();
		}

		internal void LoadPopupData()
		{
			// GetACopy keeps edits made by ModifyFillComboSQL out of ComboFillSql for later
			// openings.
			SqlParser sql = ComboFillSql.GetACopy();
			Globals.ModifyFillComboSQL(this, sql);						// if someone wants to modify the sql
			PopupControl.Initialize(sql, SearchColumnNames, MaxRecords, Nullable, NullDescription, this.ShowFullDescription, GetFieldValue());
		}
		public string GetItemDescription(object fieldValue)
		{
			string nullDescription, comboString;
			GetCodeDescription(fieldValue, out nullDescription, out comboString);
			// Joins the edit text and the combo string with a space; the display handler trims the
			// trailing space this leaves.
			return nullDescription + " " + comboString;
		}

		void GridTreeSearchComboBox_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
		{
			DataRow row = GetDataRow();
			if (e.Value == null)
			{
				// When using navigator, SetNewID sets a null value, so resulting value is null
				return;
			}
			else if (e.Value is System.DBNull)
			{
				// For DBNull, the lookup text becomes NullDescription and DBNull is stored as the
				// ID further down.
				if (row != null)
				{
					row[this.Name + "_LOOKUP"] = NullDescription;
				}
			}
			else
			{
				int fieldValue = Convert.ToInt32(e.Value);
				if (row != null)
				{
					row[this.Name + "_LOOKUP"] = GetItemDescription(fieldValue);
				}
				// An ID of 0 is stored as DBNull, after its _LOOKUP text has already been taken
				// from GetItemDescription(0).
				if (fieldValue == 0)
				{
					e.Value = System.DBNull.Value;
				}
			}
			if (row != null)
			{
				row[this.Name] = e.Value;
			}
		}

		void GridTreeSearchComboBox_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
		{
			if (e.EditValue is System.DBNull)
			{
				e.DisplayText = NullDescription;
				return;
			}
			// With a focused row holding this id, the stored "_LOOKUP" text wins over a popup lookup.
			if (e.EditValue != null)
			{
				DataRow row = GetDataRow();
				if (row != null && Convert.ToString(row[this.Name]) == Convert.ToString(e.EditValue))
				{
					e.DisplayText = row[this.Name + "_LOOKUP"].ToString();
					return;
				}
			}
			// Reached for a null EditValue, for no focused row, or for a row holding a different
			// ID; the description is looked up fresh.
			e.DisplayText = GetItemDescription(e.EditValue).TrimEnd();
		}

		public void Clear()
		{
			PopupControl.Clear();
		}
	}
}
