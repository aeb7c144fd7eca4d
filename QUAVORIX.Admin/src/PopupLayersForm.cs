using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Popup layers of the till keyboards (table popup_layers): code, description, type,
  /// position, aspect ratio and window behaviour.
  /// </summary>
  public class PopupLayersForm : FormBase
  {
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblPopupType;
    private DbTextEdit edPopupType;
    private QUAVORIXLabelControl lblPosX;
    private DbTextEdit edPosX;
    private QUAVORIXLabelControl lblPosY;
    private DbTextEdit edPosY;
    private QUAVORIXLabelControl lblAspectRatio;
    private DbTextEdit edAspectRatio;
    private DbCheckEdit chkFullScreen;
    private DbCheckEdit chkModalWindow;
    private DbCheckEdit chkShowTitle;
    private DbCheckEdit chkAutoClosing;
    private DbCheckEdit chkCloseByItemType;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public PopupLayersForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      this.tabControl = new DevExpress.XtraTab.XtraTabControl();
      this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPopupType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPopupType = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPosX = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPosX = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPosY = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPosY = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblAspectRatio = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edAspectRatio = new QUAVORIX.Admin.Components.DbTextEdit();
      this.chkFullScreen = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkModalWindow = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkShowTitle = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkAutoClosing = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkCloseByItemType = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabMainDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPopupType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPosX.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPosY.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAspectRatio.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkFullScreen.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkModalWindow.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkShowTitle.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkAutoClosing.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkCloseByItemType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.tabControl);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // tabControl
      //
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabPage = this.tabMainDefinitions;
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.tabMainDefinitions});
      //
      // tabMainDefinitions
      //
      this.tabMainDefinitions.Name = "tabMainDefinitions";
      this.tabMainDefinitions.Text = "Main definitions";
      this.tabMainDefinitions.Controls.Add(this.lblCode);
      this.tabMainDefinitions.Controls.Add(this.edCode);
      this.tabMainDefinitions.Controls.Add(this.lblDescription);
      this.tabMainDefinitions.Controls.Add(this.edDescription);
      this.tabMainDefinitions.Controls.Add(this.lblPopupType);
      this.tabMainDefinitions.Controls.Add(this.edPopupType);
      this.tabMainDefinitions.Controls.Add(this.lblPosX);
      this.tabMainDefinitions.Controls.Add(this.edPosX);
      this.tabMainDefinitions.Controls.Add(this.lblPosY);
      this.tabMainDefinitions.Controls.Add(this.edPosY);
      this.tabMainDefinitions.Controls.Add(this.lblAspectRatio);
      this.tabMainDefinitions.Controls.Add(this.edAspectRatio);
      this.tabMainDefinitions.Controls.Add(this.chkFullScreen);
      this.tabMainDefinitions.Controls.Add(this.chkModalWindow);
      this.tabMainDefinitions.Controls.Add(this.chkShowTitle);
      this.tabMainDefinitions.Controls.Add(this.chkAutoClosing);
      this.tabMainDefinitions.Controls.Add(this.chkCloseByItemType);
      this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
      this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
      //
      // dbController
      //
      this.dbController.DbTableName = "POPUP_LAYERS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(p.) ",
        "FROM popup_layers p ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(p.) ",
        "ORDER BY code"};
      //
      // lblCode
      //
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(17, 20);
      this.lblCode.Name = "lblCode";
      this.lblCode.Size = new System.Drawing.Size(150, 26);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      //
      // edCode
      //
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(171, 24);
      this.edCode.Name = "edCode";
      this.edCode.Size = new System.Drawing.Size(120, 20);
      this.edCode.TabIndex = 1;
      //
      // lblDescription
      //
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(17, 50);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(150, 26);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      //
      // edDescription
      //
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(171, 54);
      this.edDescription.Name = "edDescription";
      this.edDescription.Size = new System.Drawing.Size(260, 20);
      this.edDescription.TabIndex = 3;
      //
      // lblPopupType
      //
      this.lblPopupType.Appearance.Options.UseTextOptions = true;
      this.lblPopupType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPopupType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPopupType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPopupType.Location = new System.Drawing.Point(17, 80);
      this.lblPopupType.Name = "lblPopupType";
      this.lblPopupType.Size = new System.Drawing.Size(150, 26);
      this.lblPopupType.TabIndex = 4;
      this.lblPopupType.Text = "Popup type";
      //
      // edPopupType
      //
      this.edPopupType.DbController = this.dbController;
      this.edPopupType.DbFieldName = "POPUP_TYPE";
      this.edPopupType.LabelControl = this.lblPopupType;
      this.edPopupType.Location = new System.Drawing.Point(171, 84);
      this.edPopupType.Name = "edPopupType";
      this.edPopupType.Size = new System.Drawing.Size(120, 20);
      this.edPopupType.TabIndex = 5;
      //
      // lblPosX
      //
      this.lblPosX.Appearance.Options.UseTextOptions = true;
      this.lblPosX.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPosX.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPosX.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPosX.Location = new System.Drawing.Point(17, 110);
      this.lblPosX.Name = "lblPosX";
      this.lblPosX.Size = new System.Drawing.Size(150, 26);
      this.lblPosX.TabIndex = 6;
      this.lblPosX.Text = "Position X";
      //
      // edPosX
      //
      this.edPosX.DbController = this.dbController;
      this.edPosX.DbFieldName = "POS_X";
      this.edPosX.LabelControl = this.lblPosX;
      this.edPosX.Location = new System.Drawing.Point(171, 114);
      this.edPosX.Name = "edPosX";
      this.edPosX.Size = new System.Drawing.Size(120, 20);
      this.edPosX.TabIndex = 7;
      //
      // lblPosY
      //
      this.lblPosY.Appearance.Options.UseTextOptions = true;
      this.lblPosY.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPosY.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPosY.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPosY.Location = new System.Drawing.Point(17, 140);
      this.lblPosY.Name = "lblPosY";
      this.lblPosY.Size = new System.Drawing.Size(150, 26);
      this.lblPosY.TabIndex = 8;
      this.lblPosY.Text = "Position Y";
      //
      // edPosY
      //
      this.edPosY.DbController = this.dbController;
      this.edPosY.DbFieldName = "POS_Y";
      this.edPosY.LabelControl = this.lblPosY;
      this.edPosY.Location = new System.Drawing.Point(171, 144);
      this.edPosY.Name = "edPosY";
      this.edPosY.Size = new System.Drawing.Size(120, 20);
      this.edPosY.TabIndex = 9;
      //
      // lblAspectRatio
      //
      this.lblAspectRatio.Appearance.Options.UseTextOptions = true;
      this.lblAspectRatio.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblAspectRatio.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblAspectRatio.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblAspectRatio.Location = new System.Drawing.Point(17, 170);
      this.lblAspectRatio.Name = "lblAspectRatio";
      this.lblAspectRatio.Size = new System.Drawing.Size(150, 26);
      this.lblAspectRatio.TabIndex = 10;
      this.lblAspectRatio.Text = "Aspect ratio";
      //
      // edAspectRatio
      //
      this.edAspectRatio.DbController = this.dbController;
      this.edAspectRatio.DbFieldName = "ASPECT_RATIO";
      this.edAspectRatio.LabelControl = this.lblAspectRatio;
      this.edAspectRatio.Location = new System.Drawing.Point(171, 174);
      this.edAspectRatio.Name = "edAspectRatio";
      this.edAspectRatio.Size = new System.Drawing.Size(120, 20);
      this.edAspectRatio.TabIndex = 11;
      //
      // chkFullScreen
      //
      this.chkFullScreen.DbController = this.dbController;
      this.chkFullScreen.DbFieldName = "FULL_SCREEN";
      this.chkFullScreen.Location = new System.Drawing.Point(171, 204);
      this.chkFullScreen.Name = "chkFullScreen";
      this.chkFullScreen.Properties.Caption = "Full screen";
      this.chkFullScreen.Size = new System.Drawing.Size(260, 19);
      this.chkFullScreen.TabIndex = 12;
      //
      // chkModalWindow
      //
      this.chkModalWindow.DbController = this.dbController;
      this.chkModalWindow.DbFieldName = "MODAL_WINDOW";
      this.chkModalWindow.Location = new System.Drawing.Point(171, 234);
      this.chkModalWindow.Name = "chkModalWindow";
      this.chkModalWindow.Properties.Caption = "Modal window";
      this.chkModalWindow.Size = new System.Drawing.Size(260, 19);
      this.chkModalWindow.TabIndex = 13;
      //
      // chkShowTitle
      //
      this.chkShowTitle.DbController = this.dbController;
      this.chkShowTitle.DbFieldName = "SHOW_TITLE";
      this.chkShowTitle.Location = new System.Drawing.Point(171, 264);
      this.chkShowTitle.Name = "chkShowTitle";
      this.chkShowTitle.Properties.Caption = "Show title";
      this.chkShowTitle.Size = new System.Drawing.Size(260, 19);
      this.chkShowTitle.TabIndex = 14;
      //
      // chkAutoClosing
      //
      this.chkAutoClosing.DbController = this.dbController;
      this.chkAutoClosing.DbFieldName = "AUTO_CLOSING";
      this.chkAutoClosing.Location = new System.Drawing.Point(171, 294);
      this.chkAutoClosing.Name = "chkAutoClosing";
      this.chkAutoClosing.Properties.Caption = "Close automatically";
      this.chkAutoClosing.Size = new System.Drawing.Size(260, 19);
      this.chkAutoClosing.TabIndex = 15;
      //
      // chkCloseByItemType
      //
      this.chkCloseByItemType.DbController = this.dbController;
      this.chkCloseByItemType.DbFieldName = "CLOSE_BY_ITEM_TYPE";
      this.chkCloseByItemType.Location = new System.Drawing.Point(171, 324);
      this.chkCloseByItemType.Name = "chkCloseByItemType";
      this.chkCloseByItemType.Properties.Caption = "Close by item type";
      this.chkCloseByItemType.Size = new System.Drawing.Size(260, 19);
      this.chkCloseByItemType.TabIndex = 16;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 350);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 17;
      this.lblVisibilityCriteria.Text = "Visibility criteria";
      //
      // cbVisibilityCriteria
      //
      this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT visibility_criteria.id, visibility_criteria.code, visibility_criteria.description, !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "WHERE 1=1",
        "!!VisibilityTableFilter"};
      this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbVisibilityCriteria.ToOpenFormName = null;
      this.cbVisibilityCriteria.EditWidth = 80;
      this.cbVisibilityCriteria.DbController = this.dbController;
      this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 354);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 18;
      //
      // PopupLayersForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Popup layers";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "PopupLayersForm";
      this.RibbonPageGroupName = "Shops";
      this.RibbonPageName = "Shops";
      this.Text = "Popup layers definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPopupType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPosX.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPosY.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAspectRatio.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkFullScreen.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkModalWindow.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkShowTitle.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkAutoClosing.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkCloseByItemType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
