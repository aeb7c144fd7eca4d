/*
 * Builds an edit form whose two editors bind the CODE and DESCRIPTION fields of PROFIT_ACTIVITIES
 * through the shared dbController, with per-language descriptions kept in PROFIT_LAN_ACTIVITIES.
 * Both editors search with like matching, and the search list is sorted by code.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
namespace Plugin.ProfitCenters.Admin
{
    /// <summary>
    /// Edit form for activity codes and multilingual descriptions.
    /// </summary>
    public class ActivityForm : FormBase
    {
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tpMain = new DevExpress.XtraTab.XtraTabPage();
            this.lblDescription = new QUAVORIXLabelControl();
            this.lblCode = new QUAVORIXLabelControl();
            this.edDescription = new DbMultiLanguageEdit();
            this.edCode = new DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "PROFIT_LAN_ACTIVITIES";
            this.dbController.DbTableName = "PROFIT_ACTIVITIES";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "SELECT pa.id, pa.code, COALESCE(lol.description, lsl.description, pa.description)",
        "FROM profit_activities pa",
        "LEFT JOIN profit_lan_activities lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.lan" +
            "guage_id = !!CurrentLanguageID AND lol.parent_id = pa.id)",
        "LEFT JOIN profit_lan_activities lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.lan" +
            "guage_id = !!MainLanguageID AND lsl.parent_id = pa.id)",
        "WHERE 1=1",
        "ORDER BY code"};
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tpMain;
            this.tabControl.ShowTabHeader = DefaultBoolean.False;
            this.tabControl.Size = new System.Drawing.Size(773, 597);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpMain});
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.lblDescription);
            this.tpMain.Controls.Add(this.lblCode);
            this.tpMain.Controls.Add(this.edDescription);
            this.tpMain.Controls.Add(this.edCode);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(767, 591);
            this.tpMain.Text = "General Configuration";
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(4, 46);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(100, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(4, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(100, 26);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.Location = new System.Drawing.Point(113, 50);
            this.edDescription.Name = "edDescription";
            this.edDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDescription.SearchMode = DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(623, 20);
            this.edDescription.TabIndex = 4;
            // 
            // edCode
            // 
            this.edCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.Location = new System.Drawing.Point(113, 19);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(623, 20);
            this.edCode.TabIndex = 2;
            // 
            // ActivityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.MenuText = "Profit centers activities";
            this.Name = "ActivityForm";
            this.RelativeItemTypeName = "ProfitCentersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Profit centers";
            this.RibbonPageName = "Environment";
            this.Text = "Profit centers activities";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields

        /// <summary>
        /// Description falls back from the current language to the main language and then to the
        /// base column.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tpMain;
        private DbMultiLanguageEdit edDescription;
        private DbTextEdit edCode;
        private QUAVORIXLabelControl lblDescription;
        private QUAVORIXLabelControl lblCode;

        #endregion

        #region Constructors

        public ActivityForm()
            : base()
        {
            // InitializeComponent must run after the base constructor, because it uses pnlControls
            // and dbController but never creates them.
            InitializeComponent();
        }

        #endregion
    }
}
