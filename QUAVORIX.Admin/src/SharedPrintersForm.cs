using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Printers shared by the tills (table shared_printers): model, port, parameters and queue
  /// timings.
  /// </summary>
  public class SharedPrintersForm : FormBase
  {
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblPrinterModel;
    private DbTextEdit edPrinterModel;
    private QUAVORIXLabelControl lblPrinterPort;
    private DbTextEdit edPrinterPort;
    private QUAVORIXLabelControl lblAdditionalParameters;
    private DbTextEdit edAdditionalParameters;
    private QUAVORIXLabelControl lblQueuePollingDelay;
    private DbTextEdit edQueuePollingDelay;
    private QUAVORIXLabelControl lblQueueTimeout;
    private DbTextEdit edQueueTimeout;
    private QUAVORIXLabelControl lblJobDespoolInterval;
    private DbTextEdit edJobDespoolInterval;
    private QUAVORIXLabelControl lblJobDespoolTimeout;
    private DbTextEdit edJobDespoolTimeout;
    private QUAVORIXLabelControl lblRedirectionPrinter;
    private DbSearchComboBox cbRedirectionPrinter;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SharedPrintersForm()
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
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPrinterModel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPrinterModel = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPrinterPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPrinterPort = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblAdditionalParameters = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edAdditionalParameters = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblQueuePollingDelay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edQueuePollingDelay = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblQueueTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edQueueTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblJobDespoolInterval = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edJobDespoolInterval = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblJobDespoolTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edJobDespoolTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblRedirectionPrinter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbRedirectionPrinter = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinterModel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinterPort.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAdditionalParameters.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edQueuePollingDelay.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edQueueTimeout.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edJobDespoolInterval.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edJobDespoolTimeout.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbRedirectionPrinter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.lblPrinterModel);
      this.pnlControls.Controls.Add(this.edPrinterModel);
      this.pnlControls.Controls.Add(this.lblPrinterPort);
      this.pnlControls.Controls.Add(this.edPrinterPort);
      this.pnlControls.Controls.Add(this.lblAdditionalParameters);
      this.pnlControls.Controls.Add(this.edAdditionalParameters);
      this.pnlControls.Controls.Add(this.lblQueuePollingDelay);
      this.pnlControls.Controls.Add(this.edQueuePollingDelay);
      this.pnlControls.Controls.Add(this.lblQueueTimeout);
      this.pnlControls.Controls.Add(this.edQueueTimeout);
      this.pnlControls.Controls.Add(this.lblJobDespoolInterval);
      this.pnlControls.Controls.Add(this.edJobDespoolInterval);
      this.pnlControls.Controls.Add(this.lblJobDespoolTimeout);
      this.pnlControls.Controls.Add(this.edJobDespoolTimeout);
      this.pnlControls.Controls.Add(this.lblRedirectionPrinter);
      this.pnlControls.Controls.Add(this.cbRedirectionPrinter);
      this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
      this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // dbController
      //
      this.dbController.DbTableName = "SHARED_PRINTERS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(s.) ",
        "FROM shared_printers s ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(s.) ",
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
      // lblPrinterModel
      //
      this.lblPrinterModel.Appearance.Options.UseTextOptions = true;
      this.lblPrinterModel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinterModel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinterModel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinterModel.Location = new System.Drawing.Point(17, 80);
      this.lblPrinterModel.Name = "lblPrinterModel";
      this.lblPrinterModel.Size = new System.Drawing.Size(150, 26);
      this.lblPrinterModel.TabIndex = 4;
      this.lblPrinterModel.Text = "Printer model";
      //
      // edPrinterModel
      //
      this.edPrinterModel.DbController = this.dbController;
      this.edPrinterModel.DbFieldName = "PRINTER_MODEL";
      this.edPrinterModel.LabelControl = this.lblPrinterModel;
      this.edPrinterModel.Location = new System.Drawing.Point(171, 84);
      this.edPrinterModel.Name = "edPrinterModel";
      this.edPrinterModel.Size = new System.Drawing.Size(120, 20);
      this.edPrinterModel.TabIndex = 5;
      //
      // lblPrinterPort
      //
      this.lblPrinterPort.Appearance.Options.UseTextOptions = true;
      this.lblPrinterPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinterPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinterPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinterPort.Location = new System.Drawing.Point(17, 110);
      this.lblPrinterPort.Name = "lblPrinterPort";
      this.lblPrinterPort.Size = new System.Drawing.Size(150, 26);
      this.lblPrinterPort.TabIndex = 6;
      this.lblPrinterPort.Text = "Printer port";
      //
      // edPrinterPort
      //
      this.edPrinterPort.DbController = this.dbController;
      this.edPrinterPort.DbFieldName = "PRINTER_PORT";
      this.edPrinterPort.LabelControl = this.lblPrinterPort;
      this.edPrinterPort.Location = new System.Drawing.Point(171, 114);
      this.edPrinterPort.Name = "edPrinterPort";
      this.edPrinterPort.Size = new System.Drawing.Size(260, 20);
      this.edPrinterPort.TabIndex = 7;
      //
      // lblAdditionalParameters
      //
      this.lblAdditionalParameters.Appearance.Options.UseTextOptions = true;
      this.lblAdditionalParameters.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblAdditionalParameters.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblAdditionalParameters.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblAdditionalParameters.Location = new System.Drawing.Point(17, 140);
      this.lblAdditionalParameters.Name = "lblAdditionalParameters";
      this.lblAdditionalParameters.Size = new System.Drawing.Size(150, 26);
      this.lblAdditionalParameters.TabIndex = 8;
      this.lblAdditionalParameters.Text = "Additional parameters";
      //
      // edAdditionalParameters
      //
      this.edAdditionalParameters.DbController = this.dbController;
      this.edAdditionalParameters.DbFieldName = "ADDITIONAL_PARAMETERS";
      this.edAdditionalParameters.LabelControl = this.lblAdditionalParameters;
      this.edAdditionalParameters.Location = new System.Drawing.Point(171, 144);
      this.edAdditionalParameters.Name = "edAdditionalParameters";
      this.edAdditionalParameters.Size = new System.Drawing.Size(260, 20);
      this.edAdditionalParameters.TabIndex = 9;
      //
      // lblQueuePollingDelay
      //
      this.lblQueuePollingDelay.Appearance.Options.UseTextOptions = true;
      this.lblQueuePollingDelay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblQueuePollingDelay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblQueuePollingDelay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblQueuePollingDelay.Location = new System.Drawing.Point(17, 170);
      this.lblQueuePollingDelay.Name = "lblQueuePollingDelay";
      this.lblQueuePollingDelay.Size = new System.Drawing.Size(150, 26);
      this.lblQueuePollingDelay.TabIndex = 10;
      this.lblQueuePollingDelay.Text = "Queue polling delay";
      //
      // edQueuePollingDelay
      //
      this.edQueuePollingDelay.DbController = this.dbController;
      this.edQueuePollingDelay.DbFieldName = "QUEUE_POLLING_DELAY";
      this.edQueuePollingDelay.LabelControl = this.lblQueuePollingDelay;
      this.edQueuePollingDelay.Location = new System.Drawing.Point(171, 174);
      this.edQueuePollingDelay.Name = "edQueuePollingDelay";
      this.edQueuePollingDelay.Size = new System.Drawing.Size(120, 20);
      this.edQueuePollingDelay.TabIndex = 11;
      //
      // lblQueueTimeout
      //
      this.lblQueueTimeout.Appearance.Options.UseTextOptions = true;
      this.lblQueueTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblQueueTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblQueueTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblQueueTimeout.Location = new System.Drawing.Point(17, 200);
      this.lblQueueTimeout.Name = "lblQueueTimeout";
      this.lblQueueTimeout.Size = new System.Drawing.Size(150, 26);
      this.lblQueueTimeout.TabIndex = 12;
      this.lblQueueTimeout.Text = "Queue timeout";
      //
      // edQueueTimeout
      //
      this.edQueueTimeout.DbController = this.dbController;
      this.edQueueTimeout.DbFieldName = "QUEUE_TIMEOUT";
      this.edQueueTimeout.LabelControl = this.lblQueueTimeout;
      this.edQueueTimeout.Location = new System.Drawing.Point(171, 204);
      this.edQueueTimeout.Name = "edQueueTimeout";
      this.edQueueTimeout.Size = new System.Drawing.Size(120, 20);
      this.edQueueTimeout.TabIndex = 13;
      //
      // lblJobDespoolInterval
      //
      this.lblJobDespoolInterval.Appearance.Options.UseTextOptions = true;
      this.lblJobDespoolInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblJobDespoolInterval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblJobDespoolInterval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblJobDespoolInterval.Location = new System.Drawing.Point(17, 230);
      this.lblJobDespoolInterval.Name = "lblJobDespoolInterval";
      this.lblJobDespoolInterval.Size = new System.Drawing.Size(150, 26);
      this.lblJobDespoolInterval.TabIndex = 14;
      this.lblJobDespoolInterval.Text = "Job despool interval";
      //
      // edJobDespoolInterval
      //
      this.edJobDespoolInterval.DbController = this.dbController;
      this.edJobDespoolInterval.DbFieldName = "JOB_DESPOOL_INTERVAL";
      this.edJobDespoolInterval.LabelControl = this.lblJobDespoolInterval;
      this.edJobDespoolInterval.Location = new System.Drawing.Point(171, 234);
      this.edJobDespoolInterval.Name = "edJobDespoolInterval";
      this.edJobDespoolInterval.Size = new System.Drawing.Size(120, 20);
      this.edJobDespoolInterval.TabIndex = 15;
      //
      // lblJobDespoolTimeout
      //
      this.lblJobDespoolTimeout.Appearance.Options.UseTextOptions = true;
      this.lblJobDespoolTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblJobDespoolTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblJobDespoolTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblJobDespoolTimeout.Location = new System.Drawing.Point(17, 260);
      this.lblJobDespoolTimeout.Name = "lblJobDespoolTimeout";
      this.lblJobDespoolTimeout.Size = new System.Drawing.Size(150, 26);
      this.lblJobDespoolTimeout.TabIndex = 16;
      this.lblJobDespoolTimeout.Text = "Job despool timeout";
      //
      // edJobDespoolTimeout
      //
      this.edJobDespoolTimeout.DbController = this.dbController;
      this.edJobDespoolTimeout.DbFieldName = "JOB_DESPOOL_TIMEOUT";
      this.edJobDespoolTimeout.LabelControl = this.lblJobDespoolTimeout;
      this.edJobDespoolTimeout.Location = new System.Drawing.Point(171, 264);
      this.edJobDespoolTimeout.Name = "edJobDespoolTimeout";
      this.edJobDespoolTimeout.Size = new System.Drawing.Size(120, 20);
      this.edJobDespoolTimeout.TabIndex = 17;
      //
      // lblRedirectionPrinter
      //
      this.lblRedirectionPrinter.Appearance.Options.UseTextOptions = true;
      this.lblRedirectionPrinter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblRedirectionPrinter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblRedirectionPrinter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblRedirectionPrinter.Location = new System.Drawing.Point(17, 290);
      this.lblRedirectionPrinter.Name = "lblRedirectionPrinter";
      this.lblRedirectionPrinter.Size = new System.Drawing.Size(150, 26);
      this.lblRedirectionPrinter.TabIndex = 18;
      this.lblRedirectionPrinter.Text = "Redirection printer";
      //
      // cbRedirectionPrinter
      //
      this.cbRedirectionPrinter.ComboFillSql = new string[] {
        "SELECT shared_printers.id, shared_printers.code, shared_printers.description",
        "FROM shared_printers",
        "ORDER BY code"};
      this.cbRedirectionPrinter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbRedirectionPrinter.ToOpenFormName = "SharedPrintersForm";
      this.cbRedirectionPrinter.EditWidth = 80;
      this.cbRedirectionPrinter.DbController = this.dbController;
      this.cbRedirectionPrinter.DbFieldName = "RF_REDIRECTION_PRINTER_ID";
      this.cbRedirectionPrinter.LabelControl = this.lblRedirectionPrinter;
      this.cbRedirectionPrinter.Location = new System.Drawing.Point(171, 294);
      this.cbRedirectionPrinter.Name = "cbRedirectionPrinter";
      this.cbRedirectionPrinter.Size = new System.Drawing.Size(260, 20);
      this.cbRedirectionPrinter.TabIndex = 19;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 320);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 20;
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
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 324);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 21;
      //
      // SharedPrintersForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Shared printers";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "SharedPrintersForm";
      this.RibbonPageGroupName = "Devices";
      this.RibbonPageName = "System";
      this.Text = "Shared printers definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinterModel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinterPort.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAdditionalParameters.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edQueuePollingDelay.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edQueueTimeout.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edJobDespoolInterval.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edJobDespoolTimeout.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbRedirectionPrinter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
