/*
 * Keyboard macro records in the MACROS table are edited here through the form's dbController,
 * which binds the code, description, visibility-criteria and two check-box editors to their
 * columns. Two buttons act on the one selected macro: one opens its key layout in KeyboardConfig,
 * the other passes its ID to CopyMacroConfiguration. When the selection changes, the configure
 * button is enabled or disabled according to IsSelectionReadOnly. When the controller clears extra
 * controls in read-only mode, the copy button is disabled. InitializeComponent builds all controls
 * and wires these handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.SharedData;
using DevExpress.XtraTab;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Utilities;
using static QUAVORIX.Admin.CopyConfigForm;

namespace QUAVORIX.Admin
{
	public class MacrosForm : FormBase
	{
		private DbTextEdit edCode;
		private DbTextEdit edDescription;
		private QUAVORIXLabelControl lblCode;
		private QUAVORIXLabelControl lblDescription;
		private DbCheckEdit chkStopOnCancel;
		private DbCheckEdit chkUseFirstQuantity;
		private DevExpress.XtraEditors.SimpleButton btnMacroConfig;
		private DevExpress.XtraEditors.SimpleButton btnCopyMacro;
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		System.ComponentModel.IContainer components;
		public MacrosForm() : base()
		{
			InitializeComponent();
		}

		private void btnMacroConfig_Click(object sender, EventArgs e)
		{
			// Acts only when exactly one macro is selected; otherwise it returns silently, unlike
			// the copy button, which warns for zero or several.
			if (dbController.SelectedRecords.RecordCount == 0 || dbController.SelectedRecords.RecordCount > 1)
				return;

			// Index 0 is the only record, since the guard above has let exactly one selection
			// through.
			QUAVORIX.SharedData.DbData.DbDataRecord selectedRecord = dbController.SelectedRecords.GetRecord(0);
			KeyboardConfig keyboardConfig = new KeyboardConfig();
			try
			{
				// The layout editor opens for this macro's ID in 4:3 format and inherits the
				// form's ReadOnly state, so a read-only user can view but not change keys.
				keyboardConfig.ConfigureKeyboard(this, selectedRecord.ID, KeyboardConfig.KeyboardTypes.Macro, KeyboardConfig.AspectRatios.Format_4_3, KeyboardConfig.PopupTypeEnum.None, ReadOnly);
			}
			finally
			{
				// Disposed in finally so the editor's resources are released even if configuration
				// throws.
				keyboardConfig.Dispose();
			}
		}

		private void btnCopyMacro_Click(object sender, EventArgs e)
		{
			// An empty selection gets its own warning, separate from the several-records case
			// below.
			if (dbController.SelectedRecords.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(Trl.T("No macro selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Copying needs a single source macro, so multiple selection is rejected with a
			// warning rather than copying the first.
			if (dbController.SelectedRecords.RecordCount > 1)
			{
				QUAVORIXMessageBox.Show(Trl.T("More than one macro selected, please select only one"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			QUAVORIX.SharedData.DbData.DbDataRecord selectedRecord = dbController.SelectedRecords.GetRecord(0);
			// Only the ID of the single selected macro is passed on.
			CopyMacroConfiguration(selectedRecord.ID);
		}

		/// <summary>
		/// Raised by dbController through the ClearExtraControls subscription made in
		/// InitializeComponent.
		/// </summary>
		private void dbController_ClearExtraControls()
		{
			if (ReadOnly)
			{
				// Only disables the button in read-only mode; it never re-enables it here.
				btnCopyMacro.Enabled = false;
			}
		}

		private void MacrosForm_SelectionChanged()
		{
			// Configuration is blocked per selection, so a read-only record cannot have its keys
			// edited.
			btnMacroConfig.Enabled = !IsSelectionReadOnly();
		}
		protected override void Dispose(bool disposing)
		{
			// Designer components are released before the base form disposes its own resources.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer-built layout; the SQL search and combo fill are given as fragment arrays
		/// containing !! markers, left as written.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacrosForm));
			edCode = new DbTextEdit();
			lblCode = new QUAVORIXLabelControl();
			edDescription = new DbTextEdit();
			lblDescription = new QUAVORIXLabelControl();
			chkStopOnCancel = new DbCheckEdit();
			chkUseFirstQuantity = new DbCheckEdit();
			btnMacroConfig = new DevExpress.XtraEditors.SimpleButton();
			btnCopyMacro = new DevExpress.XtraEditors.SimpleButton();
			cbVisibilityCriteria = new DbSearchComboBox();
			lblVisibilityCriteria = new QUAVORIXLabelControl();
			((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
			pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)edCode.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)edDescription.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)chkStopOnCancel.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)chkUseFirstQuantity.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cbVisibilityCriteria.Properties).BeginInit();
			SuspendLayout();
			pnlControls.Controls.Add(cbVisibilityCriteria);
			pnlControls.Controls.Add(lblVisibilityCriteria);
			pnlControls.Controls.Add(btnCopyMacro);
			pnlControls.Controls.Add(btnMacroConfig);
			pnlControls.Controls.Add(chkUseFirstQuantity);
			pnlControls.Controls.Add(chkStopOnCancel);
			pnlControls.Controls.Add(lblDescription);
			pnlControls.Controls.Add(lblCode);
			pnlControls.Controls.Add(edDescription);
			pnlControls.Controls.Add(edCode);
			pnlControls.Size = new System.Drawing.Size(587, 498);
			dbController.DbTableName = "MACROS";
			dbController.SearchColumnNames = new string[] { "Code", "Description" };
			dbController.SearchStatement = new string[] { "SELECT id,code,description, !!ReadOnlyVisibility(m.) ", "FROM macros m ", "WHERE 1=1 ", "!!VisibilityChildFilter(m.) ", "ORDER BY code" };
			dbController.ClearExtraControls += new SimpleEvent(dbController_ClearExtraControls);
			edCode.DbController = dbController;
			edCode.DbFieldName = "CODE";
			edCode.LabelControl = lblCode;
			edCode.Location = new System.Drawing.Point(120, 52);
			edCode.Name = "edCode";
			edCode.SearchMode = DbSearchMode.Equal;
			edCode.Size = new System.Drawing.Size(104, 20);
			edCode.TabIndex = 1;
			lblCode.Appearance.Options.UseTextOptions = true;
			lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblCode.Location = new System.Drawing.Point(16, 49);
			lblCode.Name = "lblCode";
			lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblCode.Size = new System.Drawing.Size(96, 26);
			lblCode.TabIndex = 0;
			lblCode.Text = "Code";
			lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			edDescription.DbController = dbController;
			edDescription.DbFieldName = "DESCRIPTION";
			edDescription.LabelControl = lblDescription;
			edDescription.Location = new System.Drawing.Point(120, 95);
			edDescription.Name = "edDescription";
			edDescription.SearchMode = DbSearchMode.Like;
			edDescription.Size = new System.Drawing.Size(248, 20);
			edDescription.TabIndex = 2;
			lblDescription.Appearance.Options.UseTextOptions = true;
			lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblDescription.Location = new System.Drawing.Point(16, 92);
			lblDescription.Name = "lblDescription";
			lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblDescription.Size = new System.Drawing.Size(96, 26);
			lblDescription.TabIndex = 2;
			lblDescription.Text = "Description";
			lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			chkStopOnCancel.DbController = dbController;
			chkStopOnCancel.DbFieldName = "STOP_ON_CANCEL";
			chkStopOnCancel.Location = new System.Drawing.Point(17, 217);
			chkStopOnCancel.Name = "chkStopOnCancel";
			chkStopOnCancel.Properties.Caption = "Stop on cancel";
			chkStopOnCancel.Size = new System.Drawing.Size(248, 19);
			chkStopOnCancel.TabIndex = 4;
			chkUseFirstQuantity.DbController = dbController;
			chkUseFirstQuantity.DbFieldName = "USE_FIRST_QUANTITY";
			chkUseFirstQuantity.Location = new System.Drawing.Point(17, 183);
			chkUseFirstQuantity.Name = "chkUseFirstQuantity";
			chkUseFirstQuantity.Properties.Caption = "Use first quantity";
			chkUseFirstQuantity.Size = new System.Drawing.Size(248, 19);
			chkUseFirstQuantity.TabIndex = 3;
			btnMacroConfig.Location = new System.Drawing.Point(24, 457);
			btnMacroConfig.Name = "btnMacroConfig";
			btnMacroConfig.Size = new System.Drawing.Size(128, 34);
			btnMacroConfig.TabIndex = 5;
			btnMacroConfig.Text = "Configure Macro";
			btnMacroConfig.Click += new System.EventHandler(btnMacroConfig_Click);
			btnCopyMacro.Location = new System.Drawing.Point(168, 457);
			btnCopyMacro.Name = "btnCopyMacro";
			btnCopyMacro.Size = new System.Drawing.Size(128, 34);
			btnCopyMacro.TabIndex = 6;
			btnCopyMacro.Text = "Copy Configuration";
			btnCopyMacro.Click += new System.EventHandler(btnCopyMacro_Click);
			cbVisibilityCriteria.AlphanumericSort = true;
			cbVisibilityCriteria.ComboFillSql = new string[]
   {
	"SELECT ",
	"visibility_criteria.id,",
	"  visibility_criteria.code,",
	"  visibility_criteria.description,",
	"  !!ReadOnlyVisibilityTable",
	"FROM visibility_criteria",
	"WHERE",
	"!!VisibilityTableFilter"
   };
			cbVisibilityCriteria.DbController = dbController;
			cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			cbVisibilityCriteria.EditValue = "";
			cbVisibilityCriteria.EditWidth = 80;
			cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
			cbVisibilityCriteria.Location = new System.Drawing.Point(120, 134);
			cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			cbVisibilityCriteria.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cbVisibilityCriteria.SearchColumnNames = new string[] { "Code", "Description" };
			cbVisibilityCriteria.SearchMode = DbSearchMode.Equal;
			cbVisibilityCriteria.Size = new System.Drawing.Size(248, 20);
			cbVisibilityCriteria.TabIndex = 57;
			cbVisibilityCriteria.ToOpenFormName = null;
			lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			lblVisibilityCriteria.Location = new System.Drawing.Point(16, 130);
			lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			lblVisibilityCriteria.Size = new System.Drawing.Size(85, 26);
			lblVisibilityCriteria.TabIndex = 58;
			lblVisibilityCriteria.Text = "Visibility criteria";
			lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			ClientSize = new System.Drawing.Size(784, 498);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MenuText = "&Keyboard macros";
			MinimumSize = new System.Drawing.Size(640, 517);
			Name = "MacrosForm";
			RibbonPageGroupName = "Shops";
			RibbonPageName = "Shops";
			Text = "Keyboard macros definition";
			SelectionChanged += new SelectionChangedEvent(MacrosForm_SelectionChanged);
			((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
			pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)edCode.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)edDescription.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)chkStopOnCancel.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)chkUseFirstQuantity.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cbVisibilityCriteria.Properties).EndInit();
			ResumeLayout(false);
		}
	}
}
