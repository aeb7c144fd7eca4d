namespace Report.DrinkDispenser {
	partial class DrinkDispenserParametersForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Report.DrinkDispenser.DrinkDispenserParametersForm));
            this.deDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.deDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDrinkDispenser = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.gcErrorTypes = new DevExpress.XtraEditors.GroupControl();
            this.clbErrorTypes = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcErrorDates = new DevExpress.XtraEditors.GroupControl();
            this.cbDrinkDispenser = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorTypes)).BeginInit();
            this.gcErrorTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbErrorTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorDates)).BeginInit();
            this.gcErrorDates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDrinkDispenser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(599, 375);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 375);
            this.btnStart.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(719, 52);
            this.lblTitle.Text = "Error Dispenser Items Report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(249, 365);
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.Size = new System.Drawing.Size(75, 20);
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.Size = new System.Drawing.Size(75, 20);
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(14, 207);
            this.lCustomReports.Size = new System.Drawing.Size(45, 20);
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(65, 207);
            this.cbCustomReports.Size = new System.Drawing.Size(38, 20);
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(629, 22);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(549, 15);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(599, 12);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(124, 207);
            // 
            // deDateFrom
            // 
            this.deDateFrom.DbController = null;
            this.deDateFrom.DbFieldName = null;
            this.deDateFrom.DbValue = ((object)(resources.GetObject("deDateFrom.DbValue")));
            this.deDateFrom.EditValue = null;
            this.deDateFrom.LabelControl = this.lblDateFrom;
            this.deDateFrom.Location = new System.Drawing.Point(97, 26);
            this.deDateFrom.Name = "deDateFrom";
            this.deDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateFrom.Properties.Mask.BeepOnError = true;
            this.deDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.deDateFrom.Properties.NullDate = "";
            this.deDateFrom.Size = new System.Drawing.Size(237, 20);
            this.deDateFrom.TabIndex = 3;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateFrom.Location = new System.Drawing.Point(3, 20);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(88, 26);
            this.lblDateFrom.TabIndex = 7;
            this.lblDateFrom.Text = "Date From";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deDateTo
            // 
            this.deDateTo.DbController = null;
            this.deDateTo.DbFieldName = null;
            this.deDateTo.DbValue = ((object)(resources.GetObject("deDateTo.DbValue")));
            this.deDateTo.EditValue = null;
            this.deDateTo.LabelControl = this.lblDateTo;
            this.deDateTo.Location = new System.Drawing.Point(97, 52);
            this.deDateTo.Name = "deDateTo";
            this.deDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateTo.Properties.Mask.BeepOnError = true;
            this.deDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.deDateTo.Properties.NullDate = "";
            this.deDateTo.Size = new System.Drawing.Size(237, 20);
            this.deDateTo.TabIndex = 4;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateTo.Location = new System.Drawing.Point(5, 48);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(86, 27);
            this.lblDateTo.TabIndex = 8;
            this.lblDateTo.Text = "Date To";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDrinkDispenser
            // 
            this.lblDrinkDispenser.Appearance.Options.UseTextOptions = true;
            this.lblDrinkDispenser.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblDrinkDispenser.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDrinkDispenser.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDrinkDispenser.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDrinkDispenser.Location = new System.Drawing.Point(12, 58);
            this.lblDrinkDispenser.Name = "lblDrinkDispenser";
            this.lblDrinkDispenser.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDrinkDispenser.Size = new System.Drawing.Size(105, 26);
            this.lblDrinkDispenser.TabIndex = 9;
            this.lblDrinkDispenser.Text = "Drink Dispenser";
            this.lblDrinkDispenser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(357, 90);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(350, 139);
            this.gcOperators.TabIndex = 65;
            this.gcOperators.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 23);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(346, 114);
            this.clbOperators.TabIndex = 53;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblParametersSet.Location = new System.Drawing.Point(14, 175);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(105, 26);
            this.lblParametersSet.TabIndex = 69;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(135, 181);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(211, 20);
            this.dbReportParameterSaver.TabIndex = 68;
            // 
            // gcErrorTypes
            // 
            this.gcErrorTypes.Controls.Add(this.clbErrorTypes);
            this.gcErrorTypes.Location = new System.Drawing.Point(12, 235);
            this.gcErrorTypes.Name = "gcErrorTypes";
            this.gcErrorTypes.Size = new System.Drawing.Size(695, 115);
            this.gcErrorTypes.TabIndex = 66;
            this.gcErrorTypes.Text = "Error Types";
            // 
            // clbErrorTypes
            // 
            this.clbErrorTypes.CheckOnClick = true;
            this.clbErrorTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbErrorTypes.ListFillSql = new string[0];
            this.clbErrorTypes.Location = new System.Drawing.Point(2, 23);
            this.clbErrorTypes.Name = "clbErrorTypes";
            this.clbErrorTypes.NullDescription = null;
            this.clbErrorTypes.SearchMinNumChars = 0;
            this.clbErrorTypes.SearchText = "";
            this.clbErrorTypes.SelectedIndex = -1;
            this.clbErrorTypes.Size = new System.Drawing.Size(691, 90);
            this.clbErrorTypes.TabIndex = 53;
            // 
            // gcErrorDates
            // 
            this.gcErrorDates.Controls.Add(this.lblDateFrom);
            this.gcErrorDates.Controls.Add(this.deDateFrom);
            this.gcErrorDates.Controls.Add(this.deDateTo);
            this.gcErrorDates.Controls.Add(this.lblDateTo);
            this.gcErrorDates.Location = new System.Drawing.Point(12, 90);
            this.gcErrorDates.Name = "gcErrorDates";
            this.gcErrorDates.Size = new System.Drawing.Size(339, 79);
            this.gcErrorDates.TabIndex = 74;
            this.gcErrorDates.Text = "Error date";
            // 
            // cbDrinkDispenser
            // 
            this.cbDrinkDispenser.AlphanumericSort = true;
            this.cbDrinkDispenser.ComboFillSql = new string[] {
        "SELECT",
        "id, code, description",
        "FROM",
        "drink_dispensers"};
            this.cbDrinkDispenser.DbController = null;
            this.cbDrinkDispenser.DbFieldName = "";
            this.cbDrinkDispenser.EditValue = "";
            this.cbDrinkDispenser.EditWidth = 80;
            this.cbDrinkDispenser.Location = new System.Drawing.Point(135, 62);
            this.cbDrinkDispenser.Name = "cbDrinkDispenser";
            this.cbDrinkDispenser.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cbDrinkDispenser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDrinkDispenser.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDrinkDispenser.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbDrinkDispenser.Size = new System.Drawing.Size(570, 20);
            this.cbDrinkDispenser.TabIndex = 75;
            this.cbDrinkDispenser.ToOpenFormName = null;
            // 
            // DrinkDispenserParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 434);
            this.Controls.Add(this.cbDrinkDispenser);
            this.Controls.Add(this.gcErrorDates);
            this.Controls.Add(this.gcErrorTypes);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.lblDrinkDispenser);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("DrinkDispenserParametersForm.IconOptions.Icon")));
            this.MenuText = "Error Dispenser Items Report";
            this.Name = "DrinkDispenserParametersForm";
            this.ReportName = "Drink Dispenser Error";
            this.RibbonBigButton = true;
            this.Text = "Drink Dispenser Error";
            this.Load += new System.EventHandler(this.DrinkDispenserParametersForm_Load);
            this.Controls.SetChildIndex(this.lblDrinkDispenser, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gcErrorTypes, 0);
            this.Controls.SetChildIndex(this.gcErrorDates, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.cbDrinkDispenser, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorTypes)).EndInit();
            this.gcErrorTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbErrorTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorDates)).EndInit();
            this.gcErrorDates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDrinkDispenser.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
