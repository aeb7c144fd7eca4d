namespace QUAVORIX.App.Plugin.Admin
{
  partial class PricelevelChannelsForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PricelevelChannelsForm));
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.txtCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.txtDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.txtDescription);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.txtCode);
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Size = new System.Drawing.Size(687, 561);
      // 
      // dbController
      // 
      this.dbController.DbTableName = "PRICELEVEL_CHANNELS";
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM pricelevel_channels",
        "ORDER BY code"};
      // 
      // lblCode
      // 
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(13, 18);
      this.lblCode.Name = "lblCode";
      this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCode.Size = new System.Drawing.Size(211, 18);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      this.lblCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // txtCode
      // 
      this.txtCode.DbController = this.dbController;
      this.txtCode.DbFieldName = "CODE";
      this.txtCode.LabelControl = this.lblCode;
      this.txtCode.Location = new System.Drawing.Point(230, 15);
      this.txtCode.Name = "txtCode";
      this.txtCode.Size = new System.Drawing.Size(194, 20);
      this.txtCode.TabIndex = 1;
      // 
      // txtDescription
      // 
      this.txtDescription.DbController = this.dbController;
      this.txtDescription.DbFieldName = "DESCRIPTION";
      this.txtDescription.LabelControl = this.lblDescription;
      this.txtDescription.Location = new System.Drawing.Point(230, 41);
      this.txtDescription.Name = "txtDescription";
      this.txtDescription.Size = new System.Drawing.Size(445, 20);
      this.txtDescription.TabIndex = 3;
      // 
      // lblDescription
      // 
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(13, 44);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDescription.Size = new System.Drawing.Size(211, 18);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // PricelevelChannelsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(884, 561);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "Pricelevel Channel";
      this.Name = "PricelevelChannelsForm";
      this.RelativeItemTypeName = "PricelevelsForm";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Pricelists";
      this.RibbonPageName = "Sale items";
      this.Text = "Pricelevel Channels";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private QUAVORIX.Admin.Components.DbTextEdit txtDescription;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
    private QUAVORIX.Admin.Components.DbTextEdit txtCode;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
  }
}
