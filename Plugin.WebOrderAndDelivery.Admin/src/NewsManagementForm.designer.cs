using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;

using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;

namespace Plugin.WebOrderAndDelivery.Admin {
    public partial class NewsManagementForm {
        private IContainer components;

        private XtraTabControl tabControlNewsManagement;
        private XtraTabPage tabNews;
        private DbDateEdit edNewsValidUpTo;
        private QUAVORIXLabelControl lblNewsValidUpTo;
        private DbDateEdit edNewsValidFrom;
        private QUAVORIXLabelControl lblNewsCode;
        private DbTextEdit teNewsCode;
        private QUAVORIXLabelControl lblNewsValidFrom;
        private QUAVORIXLabelControl lblNewsTitle;
        protected DbMultiLanguageEdit medNewsTitle;
        protected QUAVORIXLabelControl lblNewsBody;
        protected DbMultiLanguageMemoEdit edNewsBody;
        protected DbSearchComboBox cbNewsVisibilityCriteria;
        protected QUAVORIXLabelControl lblNewsVisibilityCriteria;
        protected QUAVORIXImagesGridControl grdImages;
        protected QUAVORIXGridView gvImages;
        protected QUAVORIXLabelControl lblImage;

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsManagementForm));
            this.tabNews = new DevExpress.XtraTab.XtraTabPage();
            this.lblImage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdImages = new QUAVORIX.Admin.Components.QUAVORIXImagesGridControl();
            this.gvImages = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.lblNewsBody = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNewsBody = new QUAVORIX.Admin.Components.DbMultiLanguageMemoEdit();
            this.cbNewsVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblNewsVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblNewsValidFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblNewsTitle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.medNewsTitle = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblNewsCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.teNewsCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edNewsValidUpTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblNewsValidUpTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNewsValidFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.tabControlNewsManagement = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.tabNews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsBody.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNewsVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medNewsTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNewsCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidUpTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidUpTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlNewsManagement)).BeginInit();
            this.tabControlNewsManagement.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControlNewsManagement);
            this.pnlControls.Location = new System.Drawing.Point(305, 0);
            this.pnlControls.Size = new System.Drawing.Size(587, 573);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_ZENSARO_NEWS_MANAGEMENT";
            this.dbController.DbSearchTableAlias = "M";
            this.dbController.DbTableName = "ZENSARO_NEWS_MANAGEMENT";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Title",
        "Valid to"};
            this.dbController.SearchStatement = new string[] {
        "SELECT m.id, m.code, m.title, m.valid_to FROM zensaro_news_management m LEFT JOIN lan_zensaro_news_management lsl" +
            " ON (lsl.field_name = \'TITLE\' AND lsl.language_id = !!MainLanguageID AND lsl.pare" +
            "nt_id = m.id)",
        "ORDER BY m.valid_to desc"};
            // 
            // tabNews
            // 
            this.tabNews.Controls.Add(this.lblImage);
            this.tabNews.Controls.Add(this.grdImages);
            this.tabNews.Controls.Add(this.lblNewsBody);
            this.tabNews.Controls.Add(this.edNewsBody);
            this.tabNews.Controls.Add(this.cbNewsVisibilityCriteria);
            this.tabNews.Controls.Add(this.lblNewsVisibilityCriteria);
            this.tabNews.Controls.Add(this.lblNewsValidFrom);
            this.tabNews.Controls.Add(this.lblNewsTitle);
            this.tabNews.Controls.Add(this.medNewsTitle);
            this.tabNews.Controls.Add(this.lblNewsCode);
            this.tabNews.Controls.Add(this.teNewsCode);
            this.tabNews.Controls.Add(this.edNewsValidUpTo);
            this.tabNews.Controls.Add(this.lblNewsValidUpTo);
            this.tabNews.Controls.Add(this.edNewsValidFrom);
            this.tabNews.Name = "tabNews";
            this.tabNews.Size = new System.Drawing.Size(573, 537);
            this.tabNews.Text = "News";
            // 
            // lblImage
            // 
            this.lblImage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblImage.Appearance.Options.UseBackColor = true;
            this.lblImage.Appearance.Options.UseTextOptions = true;
            this.lblImage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblImage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblImage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblImage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblImage.Location = new System.Drawing.Point(10, 340);
            this.lblImage.Name = "lblImage";
            this.lblImage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblImage.Size = new System.Drawing.Size(108, 26);
            this.lblImage.TabIndex = 31;
            this.lblImage.Text = "Image : ";
            this.lblImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdImages
            // 
            this.grdImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | 
            System.Windows.Forms.AnchorStyles.Left) | 
            System.Windows.Forms.AnchorStyles.Right)));
            this.grdImages.DbController = this.dbController;
            this.grdImages.DbImagesTableName = "ZENSARO_NEWS_MGM_IMAGES";
            // 
            // grdImages.EmbeddedNavigator
            // 
            this.grdImages.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
            });
            this.grdImages.ForeignKeyImageField = "ZENSARO_NEWS_ID";
            this.grdImages.Location = new System.Drawing.Point(10, 372);
            this.grdImages.MainView = this.gvImages;
            this.grdImages.Name = "grdImages";
            this.grdImages.Size = new System.Drawing.Size(549, 129);
            this.grdImages.TabIndex = 30;
            this.grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvImages});
            // 
            // gvImages
            // 
            this.gvImages.BestFitEnabled = true;
            this.gvImages.GridControl = this.grdImages;
            this.gvImages.Name = "gvImages";
            this.gvImages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvImages.OptionsCustomization.AllowFilter = false;
            this.gvImages.OptionsCustomization.AllowGroup = false;
            this.gvImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvImages.OptionsView.ShowGroupPanel = false;
            this.gvImages.RowHeight = 109;
            // 
            // lblNewsBody
            // 
            this.lblNewsBody.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNewsBody.Appearance.Options.UseBackColor = true;
            this.lblNewsBody.Appearance.Options.UseTextOptions = true;
            this.lblNewsBody.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsBody.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsBody.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNewsBody.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsBody.Location = new System.Drawing.Point(10, 152);
            this.lblNewsBody.Name = "lblNewsBody";
            this.lblNewsBody.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsBody.Size = new System.Drawing.Size(108, 26);
            this.lblNewsBody.TabIndex = 29;
            this.lblNewsBody.Text = "Body";
            this.lblNewsBody.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNewsBody
            // 
            this.edNewsBody.DbController = this.dbController;
            this.edNewsBody.DbFieldName = "BODY";
            this.edNewsBody.EditValue = "";
            this.edNewsBody.Location = new System.Drawing.Point(120, 155);
            this.edNewsBody.MaxLineLength = new int?(4000);
            this.edNewsBody.Name = "edNewsBody";
            this.edNewsBody.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edNewsBody.Properties.Appearance.Options.UseFont = true;
            this.edNewsBody.Properties.MaxLength = 4000;
            this.edNewsBody.Size = new System.Drawing.Size(409, 175);
            this.edNewsBody.TabIndex = 28;
            // 
            // cbNewsVisibilityCriteria
            // 
            this.cbNewsVisibilityCriteria.AlphanumericSort = true;
            this.cbNewsVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_customers, 1) = 1",
        "!!VisibilityTableFilter",
        ""};
            this.cbNewsVisibilityCriteria.DbController = this.dbController;
            this.cbNewsVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbNewsVisibilityCriteria.EditValue = "";
            this.cbNewsVisibilityCriteria.EditWidth = 80;
            this.cbNewsVisibilityCriteria.LabelControl = this.lblNewsVisibilityCriteria;
            this.cbNewsVisibilityCriteria.Location = new System.Drawing.Point(120, 95);
            this.cbNewsVisibilityCriteria.Name = "cbNewsVisibilityCriteria";
            this.cbNewsVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbNewsVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbNewsVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbNewsVisibilityCriteria.Size = new System.Drawing.Size(409, 20);
            this.cbNewsVisibilityCriteria.TabIndex = 25;
            this.cbNewsVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblNewsVisibilityCriteria
            // 
            this.lblNewsVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNewsVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblNewsVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblNewsVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNewsVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsVisibilityCriteria.Location = new System.Drawing.Point(10, 92);
            this.lblNewsVisibilityCriteria.Name = "lblNewsVisibilityCriteria";
            this.lblNewsVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblNewsVisibilityCriteria.TabIndex = 26;
            this.lblNewsVisibilityCriteria.Text = "Visibility criteria";
            this.lblNewsVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNewsValidFrom
            // 
            this.lblNewsValidFrom.Appearance.Options.UseTextOptions = true;
            this.lblNewsValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsValidFrom.Location = new System.Drawing.Point(10, 62);
            this.lblNewsValidFrom.Name = "lblNewsValidFrom";
            this.lblNewsValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsValidFrom.Size = new System.Drawing.Size(107, 26);
            this.lblNewsValidFrom.TabIndex = 24;
            this.lblNewsValidFrom.Text = "Valid from";
            this.lblNewsValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNewsTitle
            // 
            this.lblNewsTitle.Appearance.Options.UseTextOptions = true;
            this.lblNewsTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsTitle.Location = new System.Drawing.Point(10, 122);
            this.lblNewsTitle.Name = "lblNewsTitle";
            this.lblNewsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsTitle.Size = new System.Drawing.Size(107, 26);
            this.lblNewsTitle.TabIndex = 23;
            this.lblNewsTitle.Text = "Title";
            this.lblNewsTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // medNewsTitle
            // 
            this.medNewsTitle.DbController = this.dbController;
            this.medNewsTitle.DbFieldName = "TITLE";
            this.medNewsTitle.EditValue = "";
            this.medNewsTitle.Location = new System.Drawing.Point(120, 125);
            this.medNewsTitle.Name = "medNewsTitle";
            this.medNewsTitle.Properties.MaxLength = 40;
            this.medNewsTitle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medNewsTitle.Size = new System.Drawing.Size(409, 20);
            this.medNewsTitle.TabIndex = 22;
            // 
            // lblNewsCode
            // 
            this.lblNewsCode.Appearance.Options.UseTextOptions = true;
            this.lblNewsCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsCode.Location = new System.Drawing.Point(10, 32);
            this.lblNewsCode.Name = "lblNewsCode";
            this.lblNewsCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsCode.Size = new System.Drawing.Size(107, 26);
            this.lblNewsCode.TabIndex = 19;
            this.lblNewsCode.Text = "Code";
            this.lblNewsCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teNewsCode
            // 
            this.teNewsCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teNewsCode.DbController = this.dbController;
            this.teNewsCode.DbFieldName = "CODE";
            this.teNewsCode.Location = new System.Drawing.Point(120, 35);
            this.teNewsCode.Name = "teNewsCode";
            this.teNewsCode.Properties.MaxLength = 80;
            this.teNewsCode.Size = new System.Drawing.Size(126, 20);
            this.teNewsCode.TabIndex = 20;
            // 
            // edNewsValidUpTo
            // 
            this.edNewsValidUpTo.DbController = this.dbController;
            this.edNewsValidUpTo.DbFieldName = "VALID_TO";
            this.edNewsValidUpTo.DbValue = ((object)(resources.GetObject("edNewsValidUpTo.DbValue")));
            this.edNewsValidUpTo.EditValue = null;
            this.edNewsValidUpTo.Location = new System.Drawing.Point(403, 65);
            this.edNewsValidUpTo.Name = "edNewsValidUpTo";
            this.edNewsValidUpTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edNewsValidUpTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edNewsValidUpTo.Properties.Mask.BeepOnError = true;
            this.edNewsValidUpTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edNewsValidUpTo.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edNewsValidUpTo.Size = new System.Drawing.Size(126, 20);
            this.edNewsValidUpTo.TabIndex = 16;
            // 
            // lblNewsValidUpTo
            // 
            this.lblNewsValidUpTo.Appearance.Options.UseTextOptions = true;
            this.lblNewsValidUpTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNewsValidUpTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewsValidUpTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNewsValidUpTo.Location = new System.Drawing.Point(299, 62);
            this.lblNewsValidUpTo.Name = "lblNewsValidUpTo";
            this.lblNewsValidUpTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNewsValidUpTo.Size = new System.Drawing.Size(98, 26);
            this.lblNewsValidUpTo.TabIndex = 18;
            this.lblNewsValidUpTo.Text = "Valid up to";
            this.lblNewsValidUpTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNewsValidFrom
            // 
            this.edNewsValidFrom.DbController = this.dbController;
            this.edNewsValidFrom.DbFieldName = "VALID_FROM";
            this.edNewsValidFrom.DbValue = ((object)(resources.GetObject("edNewsValidFrom.DbValue")));
            this.edNewsValidFrom.EditValue = null;
            this.edNewsValidFrom.Location = new System.Drawing.Point(120, 65);
            this.edNewsValidFrom.Name = "edNewsValidFrom";
            this.edNewsValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edNewsValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edNewsValidFrom.Properties.Mask.BeepOnError = true;
            this.edNewsValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edNewsValidFrom.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edNewsValidFrom.Size = new System.Drawing.Size(126, 20);
            this.edNewsValidFrom.TabIndex = 7;
            // 
            // tabControlNewsManagement
            // 
            this.tabControlNewsManagement.Location = new System.Drawing.Point(0, 0);
            this.tabControlNewsManagement.Name = "tabControlNewsManagement";
            this.tabControlNewsManagement.SelectedTabPage = this.tabNews;
            this.tabControlNewsManagement.Size = new System.Drawing.Size(579, 565);
            this.tabControlNewsManagement.TabIndex = 1;
            this.tabControlNewsManagement.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabNews});
            // 
            // NewsManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(892, 573);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 300;
            this.MenuText = "News Management";
            this.MinimumSize = new System.Drawing.Size(898, 597);
            this.Name = "NewsManagementForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Web Order And Delivery";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "News Management";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.tabNews.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsBody.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNewsVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medNewsTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNewsCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidUpTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidUpTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNewsValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlNewsManagement)).EndInit();
            this.tabControlNewsManagement.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
