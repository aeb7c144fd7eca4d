namespace QUAVORIX.Admin
{
    partial class CoursesForm
    {
        /// <summary>
        ///  Designer variabel used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  This method is required for Windows Forms designer support.
        ///  Do not change the method contents inside the source code editor. The Forms designer might
        ///  not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoursesForm));
            this.lblIndicatorText = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCourseOrder = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCourseOrder = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCallerText = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkImmediatePrint = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.medIndicatorText = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.medCallerText = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtpMain = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCourseOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkImmediatePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medIndicatorText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medCallerText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.xtpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(587, 496);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_COURSES";
            this.dbController.DbSearchTableAlias = "C";
            this.dbController.DbTableName = "COURSES";
            this.dbController.SearchColumnNames = new string[] {
        "Course order",
        "Indicator"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "c.id, ",
        "c.course_order,",
        "COALESCE(lol.description, lsl.description, c.indicator_text)",
        "FROM courses c ",
        "LEFT JOIN lan_courses lol ON (lol.field_name = \'INDICATOR_TEXT\' AND lol.language_i" +
            "d = !!CurrentLanguageID AND lol.parent_id = c.id)",
        "LEFT JOIN lan_courses lsl ON (lsl.field_name = \'INDICATOR_TEXT\' AND lsl.language_i" +
            "d = !!MainLanguageID AND lsl.parent_id = c.id)",
        "WHERE 1=1",
        "ORDER BY c.course_order"};
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsertUpdate);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsertUpdate);
            // 
            // lblIndicatorText
            // 
            this.lblIndicatorText.Appearance.Options.UseTextOptions = true;
            this.lblIndicatorText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblIndicatorText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblIndicatorText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblIndicatorText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblIndicatorText.Location = new System.Drawing.Point(13, 58);
            this.lblIndicatorText.Name = "lblIndicatorText";
            this.lblIndicatorText.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblIndicatorText.Size = new System.Drawing.Size(98, 26);
            this.lblIndicatorText.TabIndex = 2;
            this.lblIndicatorText.Text = "Indicator";
            this.lblIndicatorText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCourseOrder
            // 
            this.lblCourseOrder.Appearance.Options.UseTextOptions = true;
            this.lblCourseOrder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCourseOrder.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCourseOrder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCourseOrder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCourseOrder.Location = new System.Drawing.Point(13, 15);
            this.lblCourseOrder.Name = "lblCourseOrder";
            this.lblCourseOrder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCourseOrder.Size = new System.Drawing.Size(98, 26);
            this.lblCourseOrder.TabIndex = 0;
            this.lblCourseOrder.Text = "Course order";
            this.lblCourseOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCourseOrder
            // 
            this.edCourseOrder.DbController = this.dbController;
            this.edCourseOrder.DbFieldName = "COURSE_ORDER";
            this.edCourseOrder.LabelControl = this.lblCourseOrder;
            this.edCourseOrder.Location = new System.Drawing.Point(117, 18);
            this.edCourseOrder.Name = "edCourseOrder";
            this.edCourseOrder.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCourseOrder.Size = new System.Drawing.Size(104, 20);
            this.edCourseOrder.TabIndex = 1;
            // 
            // lblCallerText
            // 
            this.lblCallerText.Appearance.Options.UseTextOptions = true;
            this.lblCallerText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCallerText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCallerText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCallerText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCallerText.Location = new System.Drawing.Point(13, 101);
            this.lblCallerText.Name = "lblCallerText";
            this.lblCallerText.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCallerText.Size = new System.Drawing.Size(98, 26);
            this.lblCallerText.TabIndex = 4;
            this.lblCallerText.Text = "Caller";
            this.lblCallerText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkImmediatePrint
            // 
            this.chkImmediatePrint.DbController = this.dbController;
            this.chkImmediatePrint.DbFieldName = "IMMEDIATE_PRINT";
            this.chkImmediatePrint.Location = new System.Drawing.Point(13, 147);
            this.chkImmediatePrint.Name = "chkImmediatePrint";
            this.chkImmediatePrint.Properties.Caption = "Print immediately";
            this.chkImmediatePrint.Size = new System.Drawing.Size(160, 19);
            this.chkImmediatePrint.TabIndex = 6;
            // 
            // medIndicatorText
            // 
            this.medIndicatorText.DbController = this.dbController;
            this.medIndicatorText.DbFieldName = "INDICATOR_TEXT";
            this.medIndicatorText.EditValue = "";
            this.medIndicatorText.LabelControl = this.lblIndicatorText;
            this.medIndicatorText.Location = new System.Drawing.Point(117, 61);
            this.medIndicatorText.Name = "medIndicatorText";
            this.medIndicatorText.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medIndicatorText.Size = new System.Drawing.Size(248, 20);
            this.medIndicatorText.TabIndex = 3;
            // 
            // medCallerText
            // 
            this.medCallerText.DbController = this.dbController;
            this.medCallerText.DbFieldName = "CALLER_TEXT";
            this.medCallerText.EditValue = "";
            this.medCallerText.LabelControl = this.lblCallerText;
            this.medCallerText.Location = new System.Drawing.Point(117, 104);
            this.medCallerText.Name = "medCallerText";
            this.medCallerText.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medCallerText.Size = new System.Drawing.Size(248, 20);
            this.medCallerText.TabIndex = 5;
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.xtpMain;
            this.tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.tabControl.Size = new System.Drawing.Size(583, 492);
            this.tabControl.TabIndex = 7;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpMain});
            // 
            // xtpMain
            // 
            this.xtpMain.Controls.Add(this.lblCourseOrder);
            this.xtpMain.Controls.Add(this.medCallerText);
            this.xtpMain.Controls.Add(this.edCourseOrder);
            this.xtpMain.Controls.Add(this.medIndicatorText);
            this.xtpMain.Controls.Add(this.lblIndicatorText);
            this.xtpMain.Controls.Add(this.chkImmediatePrint);
            this.xtpMain.Controls.Add(this.lblCallerText);
            this.xtpMain.Name = "xtpMain";
            this.xtpMain.Size = new System.Drawing.Size(577, 486);
            this.xtpMain.Text = " Main parameters";
            // 
            // CoursesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 496);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Courses";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CoursesForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Table service";
            this.RibbonPageName = "Shops";
            this.Text = "Courses definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCourseOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkImmediatePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medIndicatorText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medCallerText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.xtpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblIndicatorText;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCallerText;
        private QUAVORIX.Admin.Components.DbCheckEdit chkImmediatePrint;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCourseOrder;
        private QUAVORIX.Admin.Components.DbTextEdit edCourseOrder;
        private QUAVORIX.Admin.Components.DbMultiLanguageEdit medIndicatorText;
        private QUAVORIX.Admin.Components.DbMultiLanguageEdit medCallerText;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage xtpMain;
    }
}
