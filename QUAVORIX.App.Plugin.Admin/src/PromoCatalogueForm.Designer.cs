namespace QUAVORIX.App.Plugin.Admin
{
  partial class PromoCatalogueForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
    private void InitializeComponent() {
      this.lblPromotion = new System.Windows.Forms.Label();
      this.cbPromotion = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblPointsNeeded = new System.Windows.Forms.Label();
      this.tbPointsNeeded = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblInfoText = new System.Windows.Forms.Label();
      this.meInfoText = new QUAVORIX.Admin.Components.DbMemoEdit();
      this.grpGroupImage = new System.Windows.Forms.GroupBox();
      this.btnClearImage = new DevExpress.XtraEditors.SimpleButton();
      this.btnSetImage = new DevExpress.XtraEditors.SimpleButton();
      this.pbImage = new System.Windows.Forms.PictureBox();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbPromotion.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tbPointsNeeded.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.meInfoText.Properties)).BeginInit();
      this.grpGroupImage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.grpGroupImage);
      this.pnlControls.Controls.Add(this.meInfoText);
      this.pnlControls.Controls.Add(this.lblInfoText);
      this.pnlControls.Controls.Add(this.tbPointsNeeded);
      this.pnlControls.Controls.Add(this.lblPointsNeeded);
      this.pnlControls.Controls.Add(this.cbPromotion);
      this.pnlControls.Controls.Add(this.lblPromotion);
      this.pnlControls.Controls.SetChildIndex(this.lblPromotion, 0);
      this.pnlControls.Controls.SetChildIndex(this.cbPromotion, 0);
      this.pnlControls.Controls.SetChildIndex(this.lblPointsNeeded, 0);
      this.pnlControls.Controls.SetChildIndex(this.tbPointsNeeded, 0);
      this.pnlControls.Controls.SetChildIndex(this.lblInfoText, 0);
      this.pnlControls.Controls.SetChildIndex(this.meInfoText, 0);
      this.pnlControls.Controls.SetChildIndex(this.grpGroupImage, 0);
      // 
      // dbController
      // 
      this.dbController.DbTableName = "APP_PRIZE_CATALOGUE";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Points"};
      this.dbController.SearchStatement = new string[] {
        "select app_prize_catalogue.id,",
        "promotions.code, app_prize_catalogue.points_needed",
        "from",
        "promotions,",
        "app_prize_catalogue",
        "where app_prize_catalogue.promotion_id=promotions.id"};
      this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
      // 
      // lblPromotion
      // 
      this.lblPromotion.AutoSize = true;
      this.lblPromotion.Location = new System.Drawing.Point(13, 56);
      this.lblPromotion.Name = "lblPromotion";
      this.lblPromotion.Size = new System.Drawing.Size(55, 13);
      this.lblPromotion.TabIndex = 1;
      this.lblPromotion.Text = "Promotion";
      // 
      // cbPromotion
      // 
      this.cbPromotion.ComboFillSql = new string[] {
        "select id, code, description from promotions",
        "where is_valid=1",
        "order by code"};
      this.cbPromotion.DbController = this.dbController;
      this.cbPromotion.DbFieldName = "PROMOTION_ID";
      this.cbPromotion.EditWidth = 80;
      this.cbPromotion.Label = this.lblPromotion;
      this.cbPromotion.Location = new System.Drawing.Point(107, 53);
      this.cbPromotion.Name = "cbPromotion";
      this.cbPromotion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbPromotion.SearchColumnNames = new string[] {
      "Code",
      "Description"};
      this.cbPromotion.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.cbPromotion.Size = new System.Drawing.Size(428, 20);
      this.cbPromotion.TabIndex = 2;
      // 
      // lblPointsNeeded
      // 
      this.lblPointsNeeded.AutoSize = true;
      this.lblPointsNeeded.Location = new System.Drawing.Point(13, 103);
      this.lblPointsNeeded.Name = "lblPointsNeeded";
      this.lblPointsNeeded.Size = new System.Drawing.Size(75, 13);
      this.lblPointsNeeded.TabIndex = 3;
      this.lblPointsNeeded.Text = "Points needed";
      // 
      // tbPointsNeeded
      // 
      this.tbPointsNeeded.DbController = this.dbController;
      this.tbPointsNeeded.DbFieldName = "POINTS_NEEDED";
      this.tbPointsNeeded.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
      this.tbPointsNeeded.Label = this.lblPointsNeeded;
      this.tbPointsNeeded.Location = new System.Drawing.Point(107, 100);
      this.tbPointsNeeded.Name = "tbPointsNeeded";
      this.tbPointsNeeded.Properties.Appearance.Options.UseTextOptions = true;
      this.tbPointsNeeded.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.tbPointsNeeded.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.tbPointsNeeded.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.tbPointsNeeded.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.tbPointsNeeded.Size = new System.Drawing.Size(100, 20);
      this.tbPointsNeeded.TabIndex = 4;
      // 
      // lblInfoText
      // 
      this.lblInfoText.AutoSize = true;
      this.lblInfoText.Location = new System.Drawing.Point(13, 153);
      this.lblInfoText.Name = "lblInfoText";
      this.lblInfoText.Size = new System.Drawing.Size(50, 13);
      this.lblInfoText.TabIndex = 5;
      this.lblInfoText.Text = "Info text";
      // 
      // meInfoText
      // 
      this.meInfoText.DbController = this.dbController;
      this.meInfoText.DbFieldName = "INFO_TEXT";
      this.meInfoText.Label = this.lblInfoText;
      this.meInfoText.Location = new System.Drawing.Point(107, 150);
      this.meInfoText.Name = "meInfoText";
      this.meInfoText.Size = new System.Drawing.Size(428, 96);
      this.meInfoText.TabIndex = 6;
      // 
      // grpGroupImage
      // 
      this.grpGroupImage.Controls.Add(this.btnClearImage);
      this.grpGroupImage.Controls.Add(this.btnSetImage);
      this.grpGroupImage.Controls.Add(this.pbImage);
      this.grpGroupImage.Location = new System.Drawing.Point(16, 261);
      this.grpGroupImage.Name = "grpGroupImage";
      this.grpGroupImage.Size = new System.Drawing.Size(564, 194);
      this.grpGroupImage.TabIndex = 13;
      this.grpGroupImage.TabStop = false;
      this.grpGroupImage.Text = "Image";
      // 
      // btnClearImage
      // 
      this.btnClearImage.Location = new System.Drawing.Point(101, 167);
      this.btnClearImage.Name = "btnClearImage";
      this.btnClearImage.Size = new System.Drawing.Size(87, 23);
      this.btnClearImage.TabIndex = 8;
      this.btnClearImage.Text = "Clear";
      this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
      // 
      // btnSetImage
      // 
      this.btnSetImage.Location = new System.Drawing.Point(6, 167);
      this.btnSetImage.Name = "btnSetImage";
      this.btnSetImage.Size = new System.Drawing.Size(87, 23);
      this.btnSetImage.TabIndex = 7;
      this.btnSetImage.Text = "Set image";
      this.btnSetImage.Click += new System.EventHandler(this.btnSetImage_Click);
      // 
      // pbImage
      // 
      this.pbImage.Location = new System.Drawing.Point(6, 20);
      this.pbImage.Name = "pbImage";
      this.pbImage.Size = new System.Drawing.Size(540, 141);
      this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pbImage.TabIndex = 0;
      this.pbImage.TabStop = false;
      // 
      // PromoCatalogueForm
      // 
      this.ClientSize = new System.Drawing.Size(784, 496);
      this.RibbonPageName = "Apps";
      this.MenuText = "Promo Catalogue";
      this.Name = "PromoCatalogueForm";
      this.Text = "Promo Prizes Catalogue";
      this.BeforeActionClear += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PromoCatalogueForm_BeforeActionClear);
      this.pnlControls.ResumeLayout(false);
      this.pnlControls.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbPromotion.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tbPointsNeeded.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.meInfoText.Properties)).EndInit();
      this.grpGroupImage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private QUAVORIX.Admin.Components.DbSearchComboBox cbPromotion;
    private System.Windows.Forms.Label lblPromotion;
    private QUAVORIX.Admin.Components.DbTextEdit tbPointsNeeded;
    private System.Windows.Forms.Label lblPointsNeeded;
    private QUAVORIX.Admin.Components.DbMemoEdit meInfoText;
    private System.Windows.Forms.Label lblInfoText;
    private System.Windows.Forms.GroupBox grpGroupImage;
    private DevExpress.XtraEditors.SimpleButton btnClearImage;
    private DevExpress.XtraEditors.SimpleButton btnSetImage;
    private System.Windows.Forms.PictureBox pbImage;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
  }
}
