/*
 * Edits a UOM group record from UOM_GROUPS (code and description) together with its sizes in
 * UOM_UNITS, which are linked through UOM_GROUP_ID and shown in an editable grid. The inherited
 * dbController binds the editors and the grid. It raises CheckUserInput, which can return false to
 * block a save. Grid events handle new rows and the IS_DEFAULT column so that no more than one
 * size is marked as the default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Views.Base;

namespace QUAVORIX.Admin
{
	public class UOMsForm : FormBase
	{
		protected DbTextEdit edCode;
		private QUAVORIXLabelControl lblCode;
		protected DbTextEdit edDescription;
		private QUAVORIXLabelControl lblDescription;
		/// <summary>
		/// Child grid of sizes, loaded in "is_default desc, factor" order so the default size is
		/// listed first.
		/// </summary>
		private DbGrid grdUOMUnits;
		protected GridView vwUOMUnits;
		private System.ComponentModel.IContainer components;

		public UOMsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps at most one default size in the group. Only a change that sets IS_DEFAULT to true
		/// is handled; clearing the flag passes through untouched.
		/// </summary>
		private void vwUOMUnits_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column.FieldName != "IS_DEFAULT")
				return;
			if (!Convert.ToBoolean(e.Value))
				return;

			// The edited row's ID is read before any flag is cleared, so the second loop can find
			// that row again.
			string UOMUnitID;
			// When the edited handle has no data row, the ID stays empty, so the flag is restored
			// only to a row whose ID text is also empty.
			if (vwUOMUnits.GetDataRow(e.RowHandle) == null)
				UOMUnitID = "";
			else
				UOMUnitID = vwUOMUnits.GetDataRow(e.RowHandle)["ID"].ToString();

			// Clears every row, the edited one included. Example: A is the default and the user
			// ticks C; A, B and C all become false here, and the next loop sets only C back to
			// true.
			for (int row = 0; row < vwUOMUnits.DataRowCount; row++)
			{
				DataRow dataRow = vwUOMUnits.GetDataRow(row);
				if (dataRow != null)
					dataRow["IS_DEFAULT"] = false;
			}
			// Stops at the first row with a matching ID, so that row alone gets the flag back.
			for (int row = 0; row < vwUOMUnits.DataRowCount; row++)
			{
				DataRow dataRow = vwUOMUnits.GetDataRow(row);
				if (dataRow != null && dataRow["ID"].ToString() == UOMUnitID)
				{
					dataRow["IS_DEFAULT"] = true;
					return;
				}
			}
		}

		/// <summary>
		/// New sizes start as non-default, so adding a row never creates a second default.
		/// </summary>
		private void vwUOMUnits_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			vwUOMUnits.GetDataRow(e.RowHandle)["IS_DEFAULT"] = false;
		}

		/// <summary>
		/// Save is refused when the group has no sizes or when any factor is empty, zero or negative. Only
		/// the first bad factor gets a cell error and a message.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// This counts records on the grid's data source, while the factor loop below walks the
			// view's data rows.
			if (grdUOMUnits.DataSource.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("It is necessary to insert at least a UOM!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			for (int i = 0; i < vwUOMUnits.DataRowCount; i++)
			{
				DataRow dataRow = vwUOMUnits.GetDataRow(i);
				// The DBNull test runs first, so Convert.ToDecimal never sees a null factor.
				// Factors of 0 or -1 fail, while 0.5 passes.
				if (dataRow != null && (Convert.IsDBNull(dataRow["FACTOR"]) || Convert.ToDecimal(dataRow["FACTOR"]) <= 0))
				{
					// Row index i is passed as the row, so the error marks the cell of the
					// offending size.
					grdUOMUnits.SetCellError(i, "FACTOR", Trl.T("The UOM factor value must be more than zero"));
					QUAVORIXMessageBox.Show(this, Trl.T("The UOM factor value must be more than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The search list is shown sorted by code, ascending.
		/// </summary>
		private void UOMsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
		{
			ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is null when no designer container was created; base.Dispose runs in both
			// cases.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QUAVORIX.Admin.UOMsForm));
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grdUOMUnits = new QUAVORIX.Admin.Components.DbGrid();
			this.vwUOMUnits = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdUOMUnits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwUOMUnits)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.grdUOMUnits);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Location = new System.Drawing.Point(225, 0);
			this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
			this.pnlControls.Size = new System.Drawing.Size(659, 561);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.DbTableName = "UOM_GROUPS";
			this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description FROM uom_groups ORDER BY code"};
			this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(134, 50);
			this.edCode.Margin = new System.Windows.Forms.Padding(2);
			this.edCode.Name = "edCode";
			this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
			this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(135, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(18, 47);
			this.lblCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(108, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(134, 92);
			this.edDescription.Margin = new System.Windows.Forms.Padding(2);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(278, 20);
			this.edDescription.TabIndex = 2;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(18, 89);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(108, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grdUOMUnits
			// 
			this.grdUOMUnits.CanMerge = false;
			this.grdUOMUnits.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdUOMUnits.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DESCRIPTION", "Description", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DISPLAY_DESCRIPTION", "Printed description", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FACTOR", "Factor", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FORMULA", "Formula", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("IS_DEFAULT", "Default", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdUOMUnits.DbController = this.dbController;
			this.grdUOMUnits.DbLanguageTableName = "LAN_UOM_UNITS";
			this.grdUOMUnits.DbTableName = "UOM_UNITS";
			this.grdUOMUnits.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdUOMUnits.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdUOMUnits.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
			this.grdUOMUnits.ForeignKeyField = "UOM_GROUP_ID";
			this.grdUOMUnits.Location = new System.Drawing.Point(22, 134);
			this.grdUOMUnits.MainView = this.vwUOMUnits;
			this.grdUOMUnits.Margin = new System.Windows.Forms.Padding(2);
			this.grdUOMUnits.Name = "grdUOMUnits";
			this.grdUOMUnits.OrderBy = "is_default desc, factor";
			this.grdUOMUnits.Size = new System.Drawing.Size(631, 416);
			this.grdUOMUnits.TabIndex = 3;
			this.grdUOMUnits.UseEmbeddedNavigator = true;
			this.grdUOMUnits.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwUOMUnits});
			// 
			// vwUOMUnits
			// 
			this.vwUOMUnits.GridControl = this.grdUOMUnits;
			this.vwUOMUnits.Name = "vwUOMUnits";
			this.vwUOMUnits.OptionsCustomization.AllowFilter = false;
			this.vwUOMUnits.OptionsCustomization.AllowGroup = false;
			this.vwUOMUnits.OptionsMenu.EnableColumnMenu = false;
			this.vwUOMUnits.OptionsMenu.EnableFooterMenu = false;
			this.vwUOMUnits.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwUOMUnits.OptionsView.EnableAppearanceEvenRow = true;
			this.vwUOMUnits.OptionsView.EnableAppearanceOddRow = true;
			this.vwUOMUnits.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwUOMUnits.OptionsView.ShowGroupPanel = false;
			this.vwUOMUnits.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwUOMUnits_InitNewRow);
			this.vwUOMUnits.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwUOMUnits_CellValueChanging);
			// 
			// UOMsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(884, 561);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ListSize = 215;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MenuText = "&UOM sizes";
			this.MinimumSize = new System.Drawing.Size(720, 510);
			this.Name = "UOMsForm";
			this.RibbonPageGroupName = "Sale items";
			this.RibbonPageName = "Sale items";
			this.Text = "UOM sizes definition";
			this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.UOMsForm_FillingSearchGrid);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdUOMUnits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwUOMUnits)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
