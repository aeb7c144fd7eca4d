using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace QUAVORIX.Admin
{
    public class FiscallyRelevantEventAlertParameters : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;

        protected QUAVORIXGroupControl grpRecipients;
        protected DbGrid grdRecipients;
        protected GridView vwRecipients;
        protected DbSearchComboBox cbSmtpSettings;
        protected QUAVORIXLabelControl lblSmtpSettings;

        public FiscallyRelevantEventAlertParameters()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FiscallyRelevantEventAlertParameters));
            this.grpRecipients = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.grdRecipients = new QUAVORIX.Admin.Components.DbGrid();
            this.vwRecipients = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbSmtpSettings = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblSmtpSettings = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecipients)).BeginInit();
            this.grpRecipients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.cbSmtpSettings);
            this.pnlControls.Controls.Add(this.lblSmtpSettings);
            this.pnlControls.Controls.Add(this.grpRecipients);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(785, 546);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "FISCAL_ALERT_PARAMS";
            this.dbController.MultipleSelection = false;
            // 
            // grpRecipients
            // 
            this.grpRecipients.Controls.Add(this.grdRecipients);
            this.grpRecipients.Location = new System.Drawing.Point(12, 65);
            this.grpRecipients.Name = "grpRecipients";
            this.grpRecipients.Size = new System.Drawing.Size(761, 267);
            this.grpRecipients.TabIndex = 9;
            this.grpRecipients.Text = "Email recipients";
            // 
            // grdRecipients
            // 
            this.grdRecipients.CanMerge = false;
            this.grdRecipients.ChildGrids = new DbGrid[] {};
            this.grdRecipients.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("EMAIL", "Mail address", null, default(DbSearchMode), null, "", null, false, int.MaxValue, default(ColumnModes), null, System.Drawing.Color.Red, default(GridColumnFieldTypes), false)});
            this.grdRecipients.DbController = dbController;
            this.grdRecipients.DbTableName = "FISCAL_ALERT_RECIP_DETAILS";
            this.grdRecipients.Location = new System.Drawing.Point(5, 23);
            this.grdRecipients.MainView = this.vwRecipients;
            this.grdRecipients.Name = "grdRecipients";
            this.grdRecipients.Size = new System.Drawing.Size(751, 239);
            this.grdRecipients.TabIndex = 0;
            this.grdRecipients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRecipients});
            // 
            // vwRecipients
            // 
            this.vwRecipients.GridControl = this.grdRecipients;
            this.vwRecipients.Name = "vwRecipients";
            this.vwRecipients.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            // 
            // cbSmtpSettings
            // 
            this.cbSmtpSettings.AlphanumericSort = true;
            this.cbSmtpSettings.ComboFillSql = new[] { "SELECT ", "s.id,", "s.code,", "s.description,", "FROM smtp_settings s" };
            this.cbSmtpSettings.DbController = this.dbController;
            this.cbSmtpSettings.DbFieldName = "SMTP_SETTINGS_ID";
            this.cbSmtpSettings.EditWidth = 80;
            this.cbSmtpSettings.ExactMatch = false;
            this.cbSmtpSettings.LabelControl = this.lblSmtpSettings;
            this.cbSmtpSettings.Location = new System.Drawing.Point(128, 26);
            this.cbSmtpSettings.Name = "cbSmtpSettings";
            this.cbSmtpSettings.Properties.Buttons.AddRange(new[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cbSmtpSettings.SearchColumnNames = new[] { "Code", "Description" };
            this.cbSmtpSettings.Size = new System.Drawing.Size(368, 20);
            this.cbSmtpSettings.TabIndex = 31;
            this.cbSmtpSettings.ToOpenFormName = null;
            // 
            // lblSmtpSettings
            // 
            this.lblSmtpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSmtpSettings.Appearance.Options.UseBackColor = true;
            this.lblSmtpSettings.Appearance.Options.UseTextOptions = true;
            this.lblSmtpSettings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpSettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpSettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSmtpSettings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSmtpSettings.Location = new System.Drawing.Point(12, 18);
            this.lblSmtpSettings.Name = "lblSmtpSettings";
            this.lblSmtpSettings.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSmtpSettings.Size = new System.Drawing.Size(114, 29);
            this.lblSmtpSettings.TabIndex = 30;
            this.lblSmtpSettings.Text = "SMTP Settings";
            this.lblSmtpSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FiscallyRelevantEventAlertParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(785, 546);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Mail alert";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "FiscallyRelevantEventAlertParameters";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Fiscal alert";
            this.RibbonPageName = "System";
            this.Text = "Fiscal error alert parameters";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpRecipients)).EndInit();
            this.grpRecipients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
