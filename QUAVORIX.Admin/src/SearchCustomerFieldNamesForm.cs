using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Names of the customer fields the tills search by (table customer_search_fields).
  /// </summary>
  public class SearchCustomerFieldNamesForm : FormBase
  {
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SearchCustomerFieldNamesForm()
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
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // dbController
      //
      this.dbController.DbTableName = "CUSTOMER_SEARCH_FIELDS";
      this.dbController.SearchColumnNames = new string[] {
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, description ",
        "FROM customer_search_fields c ",
        "ORDER BY description"};
      //
      // lblDescription
      //
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(17, 20);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(150, 26);
      this.lblDescription.TabIndex = 0;
      this.lblDescription.Text = "Description";
      //
      // edDescription
      //
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(171, 24);
      this.edDescription.Name = "edDescription";
      this.edDescription.Size = new System.Drawing.Size(260, 20);
      this.edDescription.TabIndex = 1;
      //
      // SearchCustomerFieldNamesForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Customer search field names";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "SearchCustomerFieldNamesForm";
      this.RibbonPageGroupName = "Customers";
      this.RibbonPageName = "Environment";
      this.Text = "Customer search field names definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
