using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Table icons (table table_icons) of the hall design: code, description, icon type,
  /// transparency and the picture (loaded from a file).
  /// </summary>
  public class TableIconsForm : FormBase
  {
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblIconType;
    private DbComboBox edIconType;
    private DbCheckEdit chkTransparent;
    private DbFieldRepository frBitmap;
    private DevExpress.XtraEditors.SimpleButton btnLoadImage;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public TableIconsForm()
    {
      InitializeComponent();
    }

    private void btnLoadImage_Click(object sender, System.EventArgs e)
    {
      using (var dialog = new System.Windows.Forms.OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif" })
        if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
          frBitmap.DbValue = System.IO.File.ReadAllBytes(dialog.FileName);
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
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblIconType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edIconType = new QUAVORIX.Admin.Components.DbComboBox();
      this.chkTransparent = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.frBitmap = new QUAVORIX.Admin.Components.DbFieldRepository { DbController = this.dbController, DbFieldName = "BITMAP_FILE", Name = "frBitmap", Visible = false };
      this.btnLoadImage = new DevExpress.XtraEditors.SimpleButton { Name = "btnLoadImage", Text = "Load image", Location = new System.Drawing.Point(171, 144), Size = new System.Drawing.Size(120, 23) };
      this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edIconType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkTransparent.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.lblIconType);
      this.pnlControls.Controls.Add(this.edIconType);
      this.pnlControls.Controls.Add(this.chkTransparent);
      this.pnlControls.Controls.Add(this.frBitmap);
      this.pnlControls.Controls.Add(this.btnLoadImage);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // dbController
      //
      this.dbController.DbTableName = "TABLE_ICONS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description ",
        "FROM table_icons t ",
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
      // lblIconType
      //
      this.lblIconType.Appearance.Options.UseTextOptions = true;
      this.lblIconType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblIconType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblIconType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblIconType.Location = new System.Drawing.Point(17, 80);
      this.lblIconType.Name = "lblIconType";
      this.lblIconType.Size = new System.Drawing.Size(150, 26);
      this.lblIconType.TabIndex = 4;
      this.lblIconType.Text = "Icon type";
      //
      // edIconType
      //
      this.edIconType.DbController = this.dbController;
      this.edIconType.DbFieldName = "ICON_TYPE";
      this.edIconType.DefaultValue = 1;
      this.edIconType.LabelControl = this.lblIconType;
      this.edIconType.Location = new System.Drawing.Point(171, 84);
      this.edIconType.Name = "edIconType";
      this.edIconType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Simple Tables", 1, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Complex Tables", 2, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Decorative", 3, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Wall patterns", 4, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Floor patterns", 5, -1)});
      this.edIconType.Size = new System.Drawing.Size(160, 20);
      this.edIconType.TabIndex = 5;
      //
      // chkTransparent
      //
      this.chkTransparent.DbController = this.dbController;
      this.chkTransparent.DbFieldName = "TRANSPARENT";
      this.chkTransparent.Location = new System.Drawing.Point(171, 114);
      this.chkTransparent.Name = "chkTransparent";
      this.chkTransparent.Properties.Caption = "Transparent";
      this.chkTransparent.Size = new System.Drawing.Size(260, 19);
      this.chkTransparent.TabIndex = 6;
      //
      // TableIconsForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Table icons";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "TableIconsForm";
      this.RibbonPageGroupName = "Table service";
      this.RibbonPageName = "Shops";
      this.Text = "Table icons definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edIconType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkTransparent.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
