/*
 * Edits measure units stored in MEASURE_UNITS through the base form's dbController, with
 * translated texts in LAN_MEASURE_UNITS. InitializeComponent binds each editor to a column and
 * attaches three handlers: selection change, type combo change and input check. A single selected
 * record flagged IS_STANDARD locks insert, delete and all but four fields. Any other selection
 * enables everything, and CheckMeasureUnitType then reapplies the Count-type rule to the separator
 * checkbox. dbController_CheckUserInput rejects an input factor or maximum value that is zero or
 * below.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QUAVORIX.Admin.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;

namespace QUAVORIX.Admin
{
    public class MeasureUnitsForm : QUAVORIX.Admin.Components.FormBase
	{
		protected QUAVORIX.Admin.Components.DbTextEdit edCode;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;

		protected QUAVORIX.Admin.Components.DbCheckEdit chkIsValid;

		protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medDescription;

		protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medShortDescription;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblShortDescription;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNumberOfDecimals;

		protected QUAVORIX.Admin.Components.DbTextEdit edNumberOfDecimals;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxValue;

		protected QUAVORIX.Admin.Components.DbTextEdit edMaxValue;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInputFactor;

		protected QUAVORIX.Admin.Components.DbTextEdit edInputFactor;

		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInputDescription;

		protected QUAVORIX.Admin.Components.DbMultiLanguageEdit medInputDescription;

		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMeasureUnitType;

		protected QUAVORIX.Admin.Components.DbComboBox cbMeasureUnitType;

		protected QUAVORIX.Admin.Components.DbCheckEdit chkUseDecimalSeparator;

		private System.ComponentModel.IContainer components;

		public MeasureUnitsForm()
		{
			InitializeComponent();
		}

		private void MeasureUnitsForm_SelectionChanged()
		{
			if (dbController.SelectedRecords.RecordCount == 1)
			{
				// A standard record disables insert, delete and most fields; any other selection
				// count leaves everything enabled.
				EnableFormControls(!QUAVORIX.Utilities.SafeConvert.ToBoolean(dbController.SelectedRecords.GetRecord(0)["IS_STANDARD"]));
			}
			else
			{
				EnableFormControls(enable: true);
			}
		}

		/// <summary>
		/// Insert and delete follow the same flag as the field controls.
		/// </summary>
		private void EnableFormControls(bool enable)
		{
			// Insert and delete always get the same value, set in one chained assignment.
			base.EnableToolbarDelete = (base.EnableToolbarInsert = enable);
			if (enable)
			{
				// Labels are enabled too, since the loop covers every child of pnlControls.
				foreach (Control control in pnlControls.Controls)
				{
					control.Enabled = true;
				}
				// Re-applies the count-type rule after the loop above re-enabled every control,
				// including the separator checkbox.
				CheckMeasureUnitType();
				return;
			}
			foreach (Control control in pnlControls.Controls)
			{
				// A standard unit keeps only validity and the three descriptions editable; code,
				// type, decimals, factor, maximum and the separator flag stay locked.
				control.Enabled = control.Name.Equals(chkIsValid.Name) || control.Name.Equals(medShortDescription.Name) || control.Name.Equals(medDescription.Name) || control.Name.Equals(medInputDescription.Name);
			}
		}

		/// <summary>
		/// Returns the verdict to dbController through its CheckUserInput event. Example: input
		/// factor 0 and max value 5 show one warning and return false; 2 and 5 return true with no
		/// dialog.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// Both checks run so the user sees every failing rule in one pass rather than only the
			// first.
			bool result = true;
			// A blank or unparsable value converts to 0 here, so it is rejected like an explicit
			// zero.
			if (QUAVORIX.Utilities.SafeConvert.ToInt32(edInputFactor.DbValue) <= 0)
			{
				QUAVORIXMessageBox.Show(this, QUAVORIX.Translation.Trl.T("The input factor must be more than zero"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = false;
			}
			if (QUAVORIX.Utilities.SafeConvert.ToInt32(edMaxValue.DbValue) <= 0)
			{
				QUAVORIXMessageBox.Show(this, QUAVORIX.Translation.Trl.T("The max value must be more than zero"), QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Fires on every type change, so choosing Count clears the separator at once; switching to
		/// another type afterwards does not restore the old check.
		/// </summary>
		private void cbMeasureUnitType_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckMeasureUnitType();
		}

		private void CheckMeasureUnitType()
		{
			// Type 1 is the "Count" item, so the separator is forced off and cannot be switched
			// back on.
			if (QUAVORIX.Utilities.SafeConvert.ToInt32(cbMeasureUnitType.DbValue) == 1)
			{
				// Unchecking comes before disabling, so a Count unit loaded with the flag set
				// shows it cleared and locked.
				chkUseDecimalSeparator.Checked = false;
				chkUseDecimalSeparator.Enabled = false;
			}
			else
			{
				// Other types only unlock the box and keep its current check state.
				chkUseDecimalSeparator.Enabled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets dbController to single selection. Its search query takes each description from the
		/// current-language row, then the main-language row, then the base column. The combo maps
		/// Count through Time to the values 1 to 6, and CheckMeasureUnitType compares the selected
		/// value against 1.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QUAVORIX.Admin.MeasureUnitsForm));
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.chkIsValid = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.lblMaxValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edMaxValue = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblInputFactor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edInputFactor = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblInputDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.medInputDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.lblNumberOfDecimals = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edNumberOfDecimals = new QUAVORIX.Admin.Components.DbTextEdit();
			this.medShortDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.lblShortDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblMeasureUnitType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbMeasureUnitType = new QUAVORIX.Admin.Components.DbComboBox();
			this.chkUseDecimalSeparator = new QUAVORIX.Admin.Components.DbCheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edMaxValue.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edInputFactor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.medInputDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edNumberOfDecimals.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.medShortDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMeasureUnitType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseDecimalSeparator.Properties)).BeginInit();
			base.SuspendLayout();
			this.pnlControls.Controls.Add(this.chkUseDecimalSeparator);
			this.pnlControls.Controls.Add(this.lblMeasureUnitType);
			this.pnlControls.Controls.Add(this.cbMeasureUnitType);
			this.pnlControls.Controls.Add(this.lblMaxValue);
			this.pnlControls.Controls.Add(this.edMaxValue);
			this.pnlControls.Controls.Add(this.lblInputFactor);
			this.pnlControls.Controls.Add(this.edInputFactor);
			this.pnlControls.Controls.Add(this.lblInputDescription);
			this.pnlControls.Controls.Add(this.medInputDescription);
			this.pnlControls.Controls.Add(this.lblNumberOfDecimals);
			this.pnlControls.Controls.Add(this.edNumberOfDecimals);
			this.pnlControls.Controls.Add(this.medShortDescription);
			this.pnlControls.Controls.Add(this.lblShortDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.medDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.chkIsValid);
			this.pnlControls.Size = new System.Drawing.Size(587, 483);
			this.pnlControls.TabIndex = 0;
			this.dbController.DbLanguageTableName = "LAN_MEASURE_UNITS";
			this.dbController.DbSearchTableAlias = "M";
			this.dbController.DbTableName = "MEASURE_UNITS";
			this.dbController.MultipleSelection = false;
			this.dbController.SearchColumnNames = new string[2]
			{
				"Description",
				"Short description"
			};
			this.dbController.SearchStatement = new string[11]
			{
				"SELECT ",
				"m.id,",
				"COALESCE(lol.description, lsl.description, m.description) description,",
				"COALESCE(lal.description, lel.description, m.short_description) short_description ",
				"FROM measure_units m",
				"LEFT JOIN lan_measure_units lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = m.id)",
				"LEFT JOIN lan_measure_units lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = m.id)",
				"LEFT JOIN lan_measure_units lal ON (lal.field_name = 'SHORT_DESCRIPTION' AND lal.language_id = !!CurrentLanguageID AND lal.parent_id = m.id)",
				"LEFT JOIN lan_measure_units lel ON (lel.field_name = 'SHORT_DESCRIPTION' AND lel.language_id = !!MainLanguageID AND lel.parent_id = m.id)",
				"WHERE 1=1",
				"ORDER BY m.id"
			};
			this.dbController.CheckUserInput += dbController_CheckUserInput;
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(124, 14);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(104, 20);
			this.edCode.TabIndex = 2;
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(9, 11);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(109, 26);
			this.lblCode.TabIndex = 1;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(9, 69);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(109, 26);
			this.lblDescription.TabIndex = 6;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkIsValid.DbController = this.dbController;
			this.chkIsValid.DbFieldName = "IS_VALID";
			this.chkIsValid.Location = new System.Drawing.Point(248, 15);
			this.chkIsValid.Name = "chkIsValid";
			this.chkIsValid.Properties.Caption = "Measure unit valid";
			this.chkIsValid.Size = new System.Drawing.Size(139, 19);
			this.chkIsValid.TabIndex = 3;
			this.medDescription.DbController = this.dbController;
			this.medDescription.DbFieldName = "DESCRIPTION";
			this.medDescription.EditValue = "";
			this.medDescription.LabelControl = this.lblDescription;
			this.medDescription.Location = new System.Drawing.Point(124, 72);
			this.medDescription.Name = "medDescription";
			this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.medDescription.Size = new System.Drawing.Size(263, 20);
			this.medDescription.TabIndex = 7;
			this.lblMaxValue.Appearance.Options.UseTextOptions = true;
			this.lblMaxValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblMaxValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblMaxValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblMaxValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblMaxValue.Location = new System.Drawing.Point(9, 215);
			this.lblMaxValue.Name = "lblMaxValue";
			this.lblMaxValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblMaxValue.Size = new System.Drawing.Size(109, 26);
			this.lblMaxValue.TabIndex = 16;
			this.lblMaxValue.Text = "Max value";
			this.lblMaxValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.edMaxValue.DbController = this.dbController;
			this.edMaxValue.DbFieldName = "MAX_VALUE";
			this.edMaxValue.LabelControl = this.lblMaxValue;
			this.edMaxValue.Location = new System.Drawing.Point(124, 218);
			this.edMaxValue.Name = "edMaxValue";
			this.edMaxValue.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edMaxValue.Size = new System.Drawing.Size(104, 20);
			this.edMaxValue.TabIndex = 17;
			this.lblInputFactor.Appearance.Options.UseTextOptions = true;
			this.lblInputFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblInputFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblInputFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblInputFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblInputFactor.Location = new System.Drawing.Point(9, 186);
			this.lblInputFactor.Name = "lblInputFactor";
			this.lblInputFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblInputFactor.Size = new System.Drawing.Size(109, 26);
			this.lblInputFactor.TabIndex = 14;
			this.lblInputFactor.Text = "Input factor";
			this.lblInputFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.edInputFactor.DbController = this.dbController;
			this.edInputFactor.DbFieldName = "INPUT_FACTOR";
			this.edInputFactor.LabelControl = this.lblInputFactor;
			this.edInputFactor.Location = new System.Drawing.Point(124, 189);
			this.edInputFactor.Name = "edInputFactor";
			this.edInputFactor.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edInputFactor.Size = new System.Drawing.Size(104, 20);
			this.edInputFactor.TabIndex = 15;
			this.lblInputDescription.Appearance.Options.UseTextOptions = true;
			this.lblInputDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblInputDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblInputDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblInputDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblInputDescription.Location = new System.Drawing.Point(9, 157);
			this.lblInputDescription.Name = "lblInputDescription";
			this.lblInputDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblInputDescription.Size = new System.Drawing.Size(109, 26);
			this.lblInputDescription.TabIndex = 12;
			this.lblInputDescription.Text = "Input description";
			this.lblInputDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.medInputDescription.DbController = this.dbController;
			this.medInputDescription.DbFieldName = "INPUT_DESCRIPTION";
			this.medInputDescription.EditValue = "";
			this.medInputDescription.LabelControl = this.lblInputDescription;
			this.medInputDescription.Location = new System.Drawing.Point(124, 160);
			this.medInputDescription.Name = "medInputDescription";
			this.medInputDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.medInputDescription.Size = new System.Drawing.Size(104, 20);
			this.medInputDescription.TabIndex = 13;
			this.lblNumberOfDecimals.Appearance.Options.UseTextOptions = true;
			this.lblNumberOfDecimals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblNumberOfDecimals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblNumberOfDecimals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblNumberOfDecimals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblNumberOfDecimals.Location = new System.Drawing.Point(9, 128);
			this.lblNumberOfDecimals.Name = "lblNumberOfDecimals";
			this.lblNumberOfDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblNumberOfDecimals.Size = new System.Drawing.Size(109, 26);
			this.lblNumberOfDecimals.TabIndex = 10;
			this.lblNumberOfDecimals.Text = "Decimal digits";
			this.lblNumberOfDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.edNumberOfDecimals.DbController = this.dbController;
			this.edNumberOfDecimals.DbFieldName = "NUM_DECIMALS";
			this.edNumberOfDecimals.LabelControl = this.lblNumberOfDecimals;
			this.edNumberOfDecimals.Location = new System.Drawing.Point(124, 131);
			this.edNumberOfDecimals.Name = "edNumberOfDecimals";
			this.edNumberOfDecimals.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edNumberOfDecimals.Size = new System.Drawing.Size(72, 20);
			this.edNumberOfDecimals.TabIndex = 11;
			this.medShortDescription.DbController = this.dbController;
			this.medShortDescription.DbFieldName = "SHORT_DESCRIPTION";
			this.medShortDescription.EditValue = "";
			this.medShortDescription.LabelControl = this.lblShortDescription;
			this.medShortDescription.Location = new System.Drawing.Point(124, 43);
			this.medShortDescription.Name = "medShortDescription";
			this.medShortDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.medShortDescription.Size = new System.Drawing.Size(263, 20);
			this.medShortDescription.TabIndex = 5;
			this.lblShortDescription.Appearance.Options.UseTextOptions = true;
			this.lblShortDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblShortDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblShortDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblShortDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblShortDescription.Location = new System.Drawing.Point(9, 40);
			this.lblShortDescription.Name = "lblShortDescription";
			this.lblShortDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblShortDescription.Size = new System.Drawing.Size(109, 26);
			this.lblShortDescription.TabIndex = 4;
			this.lblShortDescription.Text = "Short description";
			this.lblShortDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMeasureUnitType.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblMeasureUnitType.Appearance.Options.UseBackColor = true;
			this.lblMeasureUnitType.Appearance.Options.UseTextOptions = true;
			this.lblMeasureUnitType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblMeasureUnitType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblMeasureUnitType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblMeasureUnitType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblMeasureUnitType.Location = new System.Drawing.Point(9, 98);
			this.lblMeasureUnitType.Name = "lblMeasureUnitType";
			this.lblMeasureUnitType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblMeasureUnitType.Size = new System.Drawing.Size(109, 26);
			this.lblMeasureUnitType.TabIndex = 8;
			this.lblMeasureUnitType.Text = "Measure unit type";
			this.lblMeasureUnitType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMeasureUnitType.ComboFillSql = null;
			this.cbMeasureUnitType.DbController = this.dbController;
			this.cbMeasureUnitType.DbFieldName = "MEASURE_UNIT_TYPE";
			this.cbMeasureUnitType.EditValue = "";
			this.cbMeasureUnitType.LabelControl = this.lblMeasureUnitType;
			this.cbMeasureUnitType.Location = new System.Drawing.Point(124, 101);
			this.cbMeasureUnitType.Name = "cbMeasureUnitType";
			this.cbMeasureUnitType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
			{
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			this.cbMeasureUnitType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[6]
			{
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Count", 1, -1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Weight", 2, -1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Volume", 3, -1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Length", 4, -1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Area", 5, -1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Time", 6, -1)
			});
			this.cbMeasureUnitType.Properties.PopupSizeable = true;
			this.cbMeasureUnitType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbMeasureUnitType.Size = new System.Drawing.Size(151, 20);
			this.cbMeasureUnitType.TabIndex = 9;
			this.cbMeasureUnitType.SelectedIndexChanged += new System.EventHandler(cbMeasureUnitType_SelectedIndexChanged);
			this.chkUseDecimalSeparator.DbController = this.dbController;
			this.chkUseDecimalSeparator.DbFieldName = "USE_DECIMAL_SEPARATOR";
			this.chkUseDecimalSeparator.Location = new System.Drawing.Point(12, 253);
			this.chkUseDecimalSeparator.Name = "chkUseDecimalSeparator";
			this.chkUseDecimalSeparator.Properties.Caption = "Use decimal separator";
			this.chkUseDecimalSeparator.Size = new System.Drawing.Size(216, 19);
			this.chkUseDecimalSeparator.TabIndex = 3;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.ClientSize = new System.Drawing.Size(784, 483);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MenuText = "Measure units";
			base.MinimumSize = new System.Drawing.Size(640, 517);
			base.Name = "MeasureUnitsForm";
			base.RibbonPageGroupName = "Sale items";
			base.RibbonPageName = "Sale items";
			this.Text = "Measure units definition";
			base.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(MeasureUnitsForm_SelectionChanged);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edMaxValue.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edInputFactor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.medInputDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edNumberOfDecimals.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.medShortDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMeasureUnitType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseDecimalSeparator.Properties)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
