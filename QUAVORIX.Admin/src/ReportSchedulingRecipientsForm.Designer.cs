using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace QUAVORIX.Admin
{
    public class ReportSchedulingRecipientsForm : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.IContainer components = null;

        public ReportSchedulingRecipientsForm()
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSchedulingRecipientsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grpRecipients = new DevExpress.XtraEditors.GroupControl();
            this.grdRecipients = new QUAVORIX.Admin.Components.DbGrid();
            this.vwRecipients = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecipients)).BeginInit();
            this.grpRecipients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRecipients)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grpRecipients);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Location = new System.Drawing.Point(240, 0);
            this.pnlControls.Size = new System.Drawing.Size(654, 572);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "REPORT_SS_RECIP_GROUPS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM REPORT_SS_RECIP_GROUPS",
        "ORDER BY code, description"};
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(17, 59);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(105, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(128, 62);
            this.edDescription.Name = "edDescription";
            this.edDescription.Properties.Appearance.Options.UseTextOptions = true;
            this.edDescription.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edDescription.Properties.MaxLength = 40;
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(259, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(17, 29);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(105, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(128, 32);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Appearance.Options.UseTextOptions = true;
            this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edCode.Properties.MaxLength = 40;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(259, 20);
            this.edCode.TabIndex = 1;
            // 
            // grpRecipients
            // 
            this.grpRecipients.Controls.Add(this.grdRecipients);
            this.grpRecipients.Location = new System.Drawing.Point(6, 91);
            this.grpRecipients.Name = "grpRecipients";
            this.grpRecipients.Size = new System.Drawing.Size(636, 469);
            this.grpRecipients.TabIndex = 4;
            this.grpRecipients.Text = "Recipients";
            // 
            // grdRecipients
            // 
            this.grdRecipients.CanMerge = false;
            this.grdRecipients.ChildGrids = new DbGrid[] {};
            this.grdRecipients.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("EMAIL", "Email", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, default(ColumnModes), null, System.Drawing.Color.Transparent, default(GridColumnFieldTypes), false, default(DbSortMode)),
            new GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT shops.id, shops.code, shops.description",
                        "FROM shops",
                        "WHERE",
                        "!!ShopsFilter"}, default(DbSearchMode), null, "", null, false, int.MaxValue, default(ColumnModes), null, System.Drawing.Color.Red, default(GridColumnFieldTypes), false, DbSortMode.Default)});
            this.grdRecipients.DbController = dbController;
            this.grdRecipients.DbTableName = "REPORT_SS_RECIP_DETAILS";
            this.grdRecipients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdRecipients.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdRecipients.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdRecipients.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdRecipients.ForeignKeyField = "RECIP_GROUP_ID";
            this.grdRecipients.Location = new System.Drawing.Point(2, 23);
            this.grdRecipients.MainView = this.vwRecipients;
            this.grdRecipients.Name = "grdRecipients";
            this.grdRecipients.Size = new System.Drawing.Size(632, 444);
            this.grdRecipients.TabIndex = 0;
            this.grdRecipients.UseEmbeddedNavigator = true;
            this.grdRecipients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRecipients});
            // 
            // vwRecipients
            // 
            this.vwRecipients.GridControl = this.grdRecipients;
            this.vwRecipients.Name = "vwRecipients";
            this.vwRecipients.OptionsCustomization.AllowFilter = false;
            this.vwRecipients.OptionsCustomization.AllowGroup = false;
            this.vwRecipients.OptionsMenu.EnableColumnMenu = false;
            this.vwRecipients.OptionsMenu.EnableFooterMenu = false;
            this.vwRecipients.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwRecipients.OptionsView.EnableAppearanceEvenRow = true;
            this.vwRecipients.OptionsView.EnableAppearanceOddRow = true;
            this.vwRecipients.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.vwRecipients.OptionsView.ShowGroupPanel = false;
            //
            // ReportSchedulingRecipientsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(894, 572);
            this.EnableToolbarUndo = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 230;
            this.MenuText = "Scheduling recipients";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ReportSchedulingRecipientsForm";
            this.RelativeItemPosition = RelativeItemPositionStyle.Right;
            this.RelativeRibbonPageGroupName = "Scheduling";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "Report scheduling service";
            this.RibbonPageGroupName = "Report scheduling service";
            this.RibbonPageName = "Scheduler";
            this.Text = "Report sched. service recipients";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRecipients)).EndInit();
            this.grpRecipients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRecipients)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIXLabelControl lblDescription;
        private DbTextEdit edDescription;
        private QUAVORIXLabelControl lblCode;
        private DbTextEdit edCode;
        protected GroupControl grpRecipients;
        protected DbGrid grdRecipients;
        protected GridView vwRecipients;
    }
}
