using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.SecondDisplayEnhanced.Admin
{
  partial class SecondDisplayForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private SimpleButton btnConfigureDisplay;
    protected QUAVORIXLabelControl lblDescription;
    protected QUAVORIXLabelControl lblCode;
    protected DbTextEdit edDescription;
    protected DbTextEdit edCode;
    private SimpleButton btnCopyConfiguration;
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    private DevExpress.XtraTab.XtraTabPage tabItemFont;
    private SimpleButton btnColumnsDefinition;
    protected DbGrid grdItemFonts;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwItemFonts;
    private QUAVORIXLabelControl lblLogoutDistributionSet;
    private DbSearchComboBox cbLogoutDistributionSet;
    private DbSearchComboBox cbIdleDistributionSet;
    private QUAVORIXLabelControl lblIdleDistributionSet;
    private QUAVORIXLabelControl lblIdleTimeout;
    private DbTimeEdit edIdleTimeout;
    protected DbComboBox cbAspectRatio;
    protected QUAVORIXLabelControl lblAspectRatio;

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

    /// <summary>
    /// Field, storing the item descriptions
    /// </summary>
    private System.Collections.Specialized.ListDictionary itemDescriptions = new System.Collections.Specialized.ListDictionary();



    #region Custom event handlers

    /// <summary>
    /// Handles the Click event of the btnConfigureDisplay control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void btnConfigureDisplay_Click(object sender, EventArgs e)
    {
      if (dbController.SelectedRecords.RecordCount == 0)
      {
        QUAVORIXMessageBox.Show(this, Trl.T("No popup layer selected"), Trl.T("Warning"),
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Stop);
        return;
      }
      if (dbController.SelectedRecords.RecordCount > 1)
      {
        QUAVORIXMessageBox.Show(this, Trl.T("Only one popup at a time can be configured"), Trl.T("Warning"),
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Stop);
        return;
      }

      // get current record details.
      QUAVORIX.SharedData.DbData.DbDataRecord currentRecord = dbController.SelectedRecords.GetRecord(0);

      var kc = new KeyboardConfig();
      var aspectRatio = (KeyboardConfig.AspectRatios)Enum.ToObject(typeof(KeyboardConfig.AspectRatios), cbAspectRatio.DbValue);
      kc.ConfigureCustomKeyboard(this, currentRecord, Trl.T("Second display {0} - {1}", edCode.DbValue, edDescription.DbValue), 1,
          KeyboardConfig.KeyboardTypes.Customer,
          aspectRatio,
          KeyboardConfig.PopupTypeEnum.CustomerDisplay,
          false, null, null,
          "SELECT * FROM secdisp_info_texts WHERE second_display_id = " + currentRecord.ID.ToString(), "second_display_id",
          "SELECT * FROM secdisp_graphic_items WHERE second_display_id = " + currentRecord.ID.ToString(), "second_display_id",
          null, null, null, null, null, null,
          "SELECT * FROM secdisp_parameters WHERE second_display_id = " + currentRecord.ID.ToString(), "second_display_id", null, null, null, null, null, false, false, false, true, false, true);
    }

    /// <summary>
    /// Handles the Click event of the btnCopyConfiguration control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void btnCopyConfiguration_Click(object sender, EventArgs e)
    {
      if (dbController.SelectedRecords.RecordCount == 0)
      {
        QUAVORIXMessageBox.Show(Trl.T("No display selected"), Trl.T("Warning"),
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Warning);
        return;
      }
      if (dbController.SelectedRecords.RecordCount > 1)
      {
        QUAVORIXMessageBox.Show(Trl.T("More than one display selected, please select only one"), Trl.T("Warning"),
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Warning);
        return;
      }
      QUAVORIX.Admin.SecDisplayCopyConfigForm.CopySecondDisplayConfiguration(dbController.SelectedRecords.GetRecord(0).ID);
    }


    /// <summary>
    /// Show and hide grid columns
    /// </summary>
    private void ShowHideColumns()
    {
      DevExpress.XtraGrid.Views.Grid.GridView tempView = (DevExpress.XtraGrid.Views.Grid.GridView)grdItemFonts.MainView;
      for (int i = 0; i < tempView.Columns.Count; i++)
      {
        if (tempView.Columns[i].FieldName.ToUpper() != "FONT_NAME" &&
            tempView.Columns[i].FieldName.ToUpper() != "HIDE_LINE")
        {
          tempView.Columns[i].VisibleIndex = -1;
        }
      }
    }


    /// <summary>
    /// Handles the DataSourceChanged event of the grdItemFonts control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void grdItemFonts_DataSourceChanged(object sender, EventArgs e)
    {
      ShowHideColumns();
      DevExpress.XtraGrid.Views.Grid.GridView tempView = (DevExpress.XtraGrid.Views.Grid.GridView)grdItemFonts.MainView;
      tempView.BeginUpdate();
      itemDescriptions.Clear();
      itemDescriptions.Add(1, Trl.T("Articles"));
      itemDescriptions.Add(2, Trl.T("Automatic articles"));
      itemDescriptions.Add(3, Trl.T("Subsidized article"));
      itemDescriptions.Add(4, Trl.T("Discounts"));
      itemDescriptions.Add(5, Trl.T("Menu"));
      itemDescriptions.Add(6, Trl.T("Article comments"));
      itemDescriptions.Add(7, Trl.T("Payments"));
      itemDescriptions.Add(8, Trl.T("Transaction causals"));
      itemDescriptions.Add(9, Trl.T("Course indicators"));
      itemDescriptions.Add(10, Trl.T("Table description"));
      itemDescriptions.Add(11, Trl.T("Promotions"));
      itemDescriptions.Add(12, Trl.T("Negative articles"));
      itemDescriptions.Add(13, Trl.T("Menu articles"));
      itemDescriptions.Add(14, Trl.T("Customer"));
      itemDescriptions.Add(15, Trl.T("Subsidy"));
      if (QUAVORIX.Admin.Admin.AddTaxes)
      {
        itemDescriptions.Add(16, Trl.T("Tax subtotal"));
      }
      itemDescriptions.Add(17, Trl.T("Offered articles"));
      itemDescriptions.Add(18, Trl.T("Discarded articles"));
      itemDescriptions.Add(19, Trl.T("Voided articles"));
      itemDescriptions.Add(20, Trl.T("Voided menus"));
      itemDescriptions.Add(21, Trl.T("Voided article comments"));
      itemDescriptions.Add(22, Trl.T("Voided menu article"));
      foreach (int itemCode in itemDescriptions.Keys)
      {
        bool isFound = false;
        for (int i = 0; i < tempView.DataRowCount; i++)
        {
          if (Convert.ToInt32(tempView.GetDataRow(i)["ITEM_CODE"]) == itemCode)
          {
            isFound = true;
            break;
          }
        }
        if (!isFound)
        {
          tempView.AddNewRow();
          tempView.UpdateCurrentRow();
          var row = tempView.GetDataRow(tempView.DataRowCount - 1);
          row["ITEM_CODE"] = itemCode;
          row["FONT_NAME"] = DbItemFont.DefaultItemFont.FontName;
          row["FONT_SIZE"] = DbItemFont.DefaultItemFont.FontSize;
          if (itemCode >= 19 && itemCode <= 22) //voided items
          {
            row["FONT_ATTRIBUTES"] = DbItemFont.DefaultItemFont.FontAttributes | 8;// Underline
          }
          else
          {
            row["FONT_ATTRIBUTES"] = DbItemFont.DefaultItemFont.FontAttributes;
          }
          row["FONT_COLOR"] = DbItemFont.DefaultItemFont.FontColor;
          row["HIDE_LINE"] = false;
        }
      }
      tempView.EndUpdate();
    }

    /// <summary>
    /// Gridview cell edit
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void grdItemFonts_Click(object sender, EventArgs e)
    {
      var row = vwItemFonts.GetDataRow(vwItemFonts.FocusedRowHandle);
      if (row == null)
      {
        return;
      }
      vwItemFonts.FocusedRowHandle = int.MinValue;
      if (vwItemFonts.FocusedColumn.FieldName.ToUpper() == "FONT_NAME")
      {
        // Open the standard font dialog
        GetFontColor(row, out var originalFont, out var originalColor);
        var dialog = new System.Windows.Forms.FontDialog();
        dialog.Font = originalFont;
        dialog.Color = originalColor;
        dialog.ShowColor = true;
        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          row["FONT_NAME"] = dialog.Font.Name;
          row["FONT_SIZE"] = dialog.Font.Size;
          if (QUAVORIX.Utilities.SafeConvert.ToInt32(row["ITEM_CODE"]) >= 19 && QUAVORIX.Utilities.SafeConvert.ToInt32(row["ITEM_CODE"]) <= 22) //voided items
          {
            row["FONT_ATTRIBUTES"] = 8;// Underline
          }
          else
          {
            row["FONT_ATTRIBUTES"] = row["FONT_ATTRIBUTES"] = dialog.Font.Style;
          }
          row["FONT_COLOR"] = dialog.Color.ToArgb() & 0x00ffffff;
        }
        dialog.Dispose();
        originalFont.Dispose();
      }
      else
      if (vwItemFonts.FocusedColumn.FieldName.ToUpper() == "HIDE_LINE")
      {
        row["HIDE_LINE"] = !QUAVORIX.Utilities.SafeConvert.ToBoolean(row["HIDE_LINE"]);
      }
    }

    /// <summary>
    /// Handles the Click event of the btnColumnsDefinition_Click.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void btnColumnsDefinition_Click(object sender, EventArgs e)
    {
      if (dbController.SelectedRecords.RecordCount == 1)
      {
        QUAVORIX.SharedData.DbData.DbDataRecord currentRecord = dbController.SelectedRecords.GetRecord(0);
        TillColumnsDefinitionForm currentColumnDefinitionForm = new TillColumnsDefinitionForm();
        currentColumnDefinitionForm.SetupForm(currentRecord.ID, itemDescriptions, "secdisp_item_columns", "second_display_id");
        currentColumnDefinitionForm.ShowDialog();
        currentColumnDefinitionForm.Dispose();
      }
    }

    /// <summary>
    /// Height of the row in the gridView
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vwItemFonts_CalcRowHeight(object sender, DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs e)
    {
      if (!DesignMode)
      {
        // we are in runtime
        var row = vwItemFonts.GetDataRow(e.RowHandle);
        var fontSize = Convert.ToSingle(row["FONT_SIZE"]);
        e.RowHeight = Convert.ToInt32(fontSize * 2.0f);
      }
    }

    /// <summary>
    /// Gets the font color.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="font">The font.</param>
    /// <param name="color">The color.</param>
    private void GetFontColor(System.Data.DataRow row, out System.Drawing.Font font, out System.Drawing.Color color)
    {
      font = new System.Drawing.Font(Convert.ToString(row["FONT_NAME"]), Convert.ToSingle(row["FONT_SIZE"]),
      (System.Drawing.FontStyle)Enum.ToObject(typeof(System.Drawing.FontStyle), Convert.ToInt32(row["FONT_ATTRIBUTES"])));
      int rgb = Convert.ToInt32(row["FONT_COLOR"]);
      int red = (rgb >> 16) & 0xff;
      int green = (rgb >> 8) & 0xff;
      int blue = rgb & 0xff;
      color = System.Drawing.Color.FromArgb(red, green, blue);
    }

    /// <summary>
    /// Set the font for the font cell
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vwItemFonts_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
    {
      if (e.Column.FieldName.ToUpper() == "FONT_NAME")
      {
        var row = vwItemFonts.GetDataRow(e.RowHandle);
        GetFontColor(row, out var font, out var color);
        int itemCode = Convert.ToInt32(row["ITEM_CODE"]);
        if (itemDescriptions[itemCode] != null)
        {
          string description = itemDescriptions[itemCode].ToString();
          using (var brush = new System.Drawing.SolidBrush(color))
          {
            e.Graphics.DrawString(description, font, brush, e.Bounds);
          }
          e.Handled = true;
        }
        font.Dispose();
      }
    }


    #endregion Custom event handlers
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecondDisplayForm));
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.tabControl = new DevExpress.XtraTab.XtraTabControl();
      this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
      this.cbAspectRatio = new DbComboBox();
      this.lblAspectRatio = new QUAVORIXLabelControl();
      this.lblIdleTimeout = new QUAVORIXLabelControl();
      this.edIdleTimeout = new DbTimeEdit();
      this.cbIdleDistributionSet = new DbSearchComboBox();
      this.lblIdleDistributionSet = new QUAVORIXLabelControl();
      this.cbLogoutDistributionSet = new DbSearchComboBox();
      this.lblLogoutDistributionSet = new QUAVORIXLabelControl();
      this.tabItemFont = new DevExpress.XtraTab.XtraTabPage();
      this.btnColumnsDefinition = new DevExpress.XtraEditors.SimpleButton();
      this.grdItemFonts = new QUAVORIX.Admin.Components.DbGrid();
      this.vwItemFonts = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.btnConfigureDisplay = new DevExpress.XtraEditors.SimpleButton();
      this.btnCopyConfiguration = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabMainDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbAspectRatio.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edIdleTimeout.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIdleDistributionSet.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbLogoutDistributionSet.Properties)).BeginInit();
      this.tabItemFont.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdItemFonts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwItemFonts)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.tabControl);
      this.pnlControls.Controls.Add(this.btnCopyConfiguration);
      this.pnlControls.Controls.Add(this.btnConfigureDisplay);
      this.pnlControls.Size = new System.Drawing.Size(587, 483);
      // 
      // dbController
      // 
      this.dbController.DbTableName = "SECOND_DISPLAYS";
      this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description ",
        "FROM second_displays",
        "order by code"};
      // 
      // lblDescription
      // 
      this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblDescription.Appearance.Options.UseBackColor = true;
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblDescription.Location = new System.Drawing.Point(8, 40);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDescription.Size = new System.Drawing.Size(127, 26);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblCode
      // 
      this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblCode.Appearance.Options.UseBackColor = true;
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblCode.Location = new System.Drawing.Point(8, 14);
      this.lblCode.Name = "lblCode";
      this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCode.Size = new System.Drawing.Size(127, 26);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDescription
      // 
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(141, 44);
      this.edDescription.Name = "edDescription";
      this.edDescription.SearchMode = DbSearchMode.Like;
      this.edDescription.Size = new System.Drawing.Size(296, 20);
      this.edDescription.TabIndex = 3;
      // 
      // edCode
      // 
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(141, 18);
      this.edCode.Name = "edCode";
      this.edCode.SearchMode = DbSearchMode.Equal;
      this.edCode.Size = new System.Drawing.Size(152, 20);
      this.edCode.TabIndex = 1;
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabPage = this.tabMainDefinitions;
      this.tabControl.Size = new System.Drawing.Size(582, 437);
      this.tabControl.TabIndex = 34;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabItemFont});
      // 
      // tabMainDefinitions
      // 
      this.tabMainDefinitions.Controls.Add(this.cbAspectRatio);
      this.tabMainDefinitions.Controls.Add(this.lblAspectRatio);
      this.tabMainDefinitions.Controls.Add(this.lblIdleTimeout);
      this.tabMainDefinitions.Controls.Add(this.edIdleTimeout);
      this.tabMainDefinitions.Controls.Add(this.cbIdleDistributionSet);
      this.tabMainDefinitions.Controls.Add(this.lblIdleDistributionSet);
      this.tabMainDefinitions.Controls.Add(this.cbLogoutDistributionSet);
      this.tabMainDefinitions.Controls.Add(this.lblLogoutDistributionSet);
      this.tabMainDefinitions.Controls.Add(this.lblCode);
      this.tabMainDefinitions.Controls.Add(this.edCode);
      this.tabMainDefinitions.Controls.Add(this.lblDescription);
      this.tabMainDefinitions.Controls.Add(this.edDescription);
      this.tabMainDefinitions.Name = "tabMainDefinitions";
      this.tabMainDefinitions.Size = new System.Drawing.Size(576, 409);
      this.tabMainDefinitions.Text = "Main definitions";
      // 
      // cbAspectRatio
      // 
      this.cbAspectRatio.ComboFillSql = null;
      this.cbAspectRatio.DbController = this.dbController;
      this.cbAspectRatio.DbFieldName = "ASPECT_RATIO";
      this.cbAspectRatio.EditValue = "dbComboBox1";
      this.cbAspectRatio.LabelControl = this.lblAspectRatio;
      this.cbAspectRatio.Location = new System.Drawing.Point(141, 70);
      this.cbAspectRatio.Name = "cbAspectRatio";
      this.cbAspectRatio.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbAspectRatio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4:3", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("16:9", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3:2", 3, -1)});
      this.cbAspectRatio.Properties.PopupSizeable = true;
      this.cbAspectRatio.SearchMode = DbSearchMode.Equal;
      this.cbAspectRatio.Size = new System.Drawing.Size(96, 20);
      this.cbAspectRatio.TabIndex = 5;
      // 
      // lblAspectRatio
      // 
      this.lblAspectRatio.Appearance.Options.UseTextOptions = true;
      this.lblAspectRatio.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblAspectRatio.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblAspectRatio.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblAspectRatio.Location = new System.Drawing.Point(8, 66);
      this.lblAspectRatio.Name = "lblAspectRatio";
      this.lblAspectRatio.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblAspectRatio.Size = new System.Drawing.Size(127, 26);
      this.lblAspectRatio.TabIndex = 4;
      this.lblAspectRatio.Text = "Aspect ratio";
      this.lblAspectRatio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblIdleTimeout
      // 
      this.lblIdleTimeout.Appearance.Options.UseTextOptions = true;
      this.lblIdleTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblIdleTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblIdleTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblIdleTimeout.Location = new System.Drawing.Point(8, 144);
      this.lblIdleTimeout.Name = "lblIdleTimeout";
      this.lblIdleTimeout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblIdleTimeout.Size = new System.Drawing.Size(127, 26);
      this.lblIdleTimeout.TabIndex = 10;
      this.lblIdleTimeout.Text = "Idle timeout";
      this.lblIdleTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edIdleTimeout
      // 
      this.edIdleTimeout.DbController = this.dbController;
      this.edIdleTimeout.DbFieldName = "IDLE_TIMEOUT";
      this.edIdleTimeout.DbValue = 0;
      this.edIdleTimeout.DefaultValue = 600;
      this.edIdleTimeout.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
      this.edIdleTimeout.LabelControl = this.lblIdleTimeout;
      this.edIdleTimeout.Location = new System.Drawing.Point(141, 148);
      this.edIdleTimeout.Name = "edIdleTimeout";
      this.edIdleTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edIdleTimeout.Properties.Mask.EditMask = "HH:mm";
      this.edIdleTimeout.Size = new System.Drawing.Size(96, 20);
      this.edIdleTimeout.TabIndex = 11;
      // 
      // cbIdleDistributionSet
      // 
      this.cbIdleDistributionSet.ComboFillSql = new string[] {
        "SELECT ds1.id, ds1.code, ds1.description",
        "FROM distribution_sets ds1",
        "WHERE 1=1",
        "ORDER BY ds1.code"};
      this.cbIdleDistributionSet.DbController = this.dbController;
      this.cbIdleDistributionSet.DbFieldName = "IDLE_DISTRSET_ID";
      this.cbIdleDistributionSet.EditWidth = 80;
      this.cbIdleDistributionSet.LabelControl = this.lblIdleDistributionSet;
      this.cbIdleDistributionSet.Location = new System.Drawing.Point(141, 122);
      this.cbIdleDistributionSet.Name = "cbIdleDistributionSet";
      this.cbIdleDistributionSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbIdleDistributionSet.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbIdleDistributionSet.SearchMode = DbSearchMode.Equal;
      this.cbIdleDistributionSet.Size = new System.Drawing.Size(296, 20);
      this.cbIdleDistributionSet.TabIndex = 9;
      this.cbIdleDistributionSet.ToOpenFormName = null;
      // 
      // lblIdleDistributionSet
      // 
      this.lblIdleDistributionSet.Appearance.Options.UseTextOptions = true;
      this.lblIdleDistributionSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblIdleDistributionSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblIdleDistributionSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblIdleDistributionSet.Location = new System.Drawing.Point(8, 118);
      this.lblIdleDistributionSet.Name = "lblIdleDistributionSet";
      this.lblIdleDistributionSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblIdleDistributionSet.Size = new System.Drawing.Size(127, 26);
      this.lblIdleDistributionSet.TabIndex = 8;
      this.lblIdleDistributionSet.Text = "Idle distribution set";
      this.lblIdleDistributionSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbLogoutDistributionSet
      // 
      this.cbLogoutDistributionSet.ComboFillSql = new string[] {
        "SELECT ds1.id, ds1.code, ds1.description",
        "FROM distribution_sets ds1",
        "WHERE 1=1",
        "ORDER BY ds1.code"};
      this.cbLogoutDistributionSet.DbController = this.dbController;
      this.cbLogoutDistributionSet.DbFieldName = "LOGOUT_DISTRSET_ID";
      this.cbLogoutDistributionSet.EditWidth = 80;
      this.cbLogoutDistributionSet.LabelControl = this.lblLogoutDistributionSet;
      this.cbLogoutDistributionSet.Location = new System.Drawing.Point(141, 96);
      this.cbLogoutDistributionSet.Name = "cbLogoutDistributionSet";
      this.cbLogoutDistributionSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbLogoutDistributionSet.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbLogoutDistributionSet.SearchMode = DbSearchMode.Equal;
      this.cbLogoutDistributionSet.Size = new System.Drawing.Size(296, 20);
      this.cbLogoutDistributionSet.TabIndex = 7;
      this.cbLogoutDistributionSet.ToOpenFormName = null;
      // 
      // lblLogoutDistributionSet
      // 
      this.lblLogoutDistributionSet.Appearance.Options.UseTextOptions = true;
      this.lblLogoutDistributionSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblLogoutDistributionSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblLogoutDistributionSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblLogoutDistributionSet.Location = new System.Drawing.Point(8, 92);
      this.lblLogoutDistributionSet.Name = "lblLogoutDistributionSet";
      this.lblLogoutDistributionSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblLogoutDistributionSet.Size = new System.Drawing.Size(127, 26);
      this.lblLogoutDistributionSet.TabIndex = 6;
      this.lblLogoutDistributionSet.Text = "Logout distribution set";
      this.lblLogoutDistributionSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabItemFont
      // 
      this.tabItemFont.Controls.Add(this.btnColumnsDefinition);
      this.tabItemFont.Controls.Add(this.grdItemFonts);
      this.tabItemFont.Name = "tabItemFont";
      this.tabItemFont.Size = new System.Drawing.Size(576, 409);
      this.tabItemFont.Text = "Item font and color";
      // 
      // btnColumnsDefinition
      // 
      this.btnColumnsDefinition.Location = new System.Drawing.Point(441, 15);
      this.btnColumnsDefinition.Name = "btnColumnsDefinition";
      this.btnColumnsDefinition.Size = new System.Drawing.Size(125, 30);
      this.btnColumnsDefinition.TabIndex = 48;
      this.btnColumnsDefinition.Text = "Columns definition";
      this.btnColumnsDefinition.Click += new System.EventHandler(this.btnColumnsDefinition_Click);
      // 
      // grdItemFonts
      // 
      this.grdItemFonts.CanMerge = true;
      this.grdItemFonts.ChildGrids = new DbGrid[0];
      this.grdItemFonts.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ITEM_CODE", "", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_NAME", "Item font", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_SIZE", "", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_ATTRIBUTES", "", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FONT_COLOR", "", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("HIDE_LINE", "Hide line", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default)});
      this.grdItemFonts.DbController = this.dbController;
      this.grdItemFonts.DbTableName = "SECDISP_ITEM_FONTS";
      // 
      // 
      // 
      this.grdItemFonts.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.grdItemFonts.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdItemFonts.ForeignKeyField = "SECOND_DISPLAY_ID";
      this.grdItemFonts.Location = new System.Drawing.Point(6, 6);
      this.grdItemFonts.MainView = this.vwItemFonts;
      this.grdItemFonts.Name = "grdItemFonts";
      this.grdItemFonts.OrderBy = "item_code";
      this.grdItemFonts.Size = new System.Drawing.Size(428, 396);
      this.grdItemFonts.TabIndex = 47;
      this.grdItemFonts.UseEmbeddedNavigator = true;
      this.grdItemFonts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwItemFonts});
      this.grdItemFonts.DataSourceChanged += new System.EventHandler(this.grdItemFonts_DataSourceChanged);
      this.grdItemFonts.Click += new System.EventHandler(this.grdItemFonts_Click);
      // 
      // vwItemFonts
      // 
      this.vwItemFonts.GridControl = this.grdItemFonts;
      this.vwItemFonts.Name = "vwItemFonts";
      this.vwItemFonts.OptionsBehavior.Editable = false;
      this.vwItemFonts.OptionsCustomization.AllowFilter = false;
      this.vwItemFonts.OptionsCustomization.AllowGroup = false;
      this.vwItemFonts.OptionsCustomization.AllowSort = false;
      this.vwItemFonts.OptionsMenu.EnableColumnMenu = false;
      this.vwItemFonts.OptionsMenu.EnableFooterMenu = false;
      this.vwItemFonts.OptionsMenu.EnableGroupPanelMenu = false;
      this.vwItemFonts.OptionsView.EnableAppearanceEvenRow = true;
      this.vwItemFonts.OptionsView.EnableAppearanceOddRow = true;
      this.vwItemFonts.OptionsView.RowAutoHeight = true;
      this.vwItemFonts.OptionsView.ShowGroupPanel = false;
      this.vwItemFonts.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwItemFonts_CustomDrawCell);
      this.vwItemFonts.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.vwItemFonts_CalcRowHeight);
      // 
      // btnConfigureDisplay
      // 
      this.btnConfigureDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnConfigureDisplay.Location = new System.Drawing.Point(450, 443);
      this.btnConfigureDisplay.Name = "btnConfigureDisplay";
      this.btnConfigureDisplay.Size = new System.Drawing.Size(125, 30);
      this.btnConfigureDisplay.TabIndex = 1;
      this.btnConfigureDisplay.Text = "Configure display";
      this.btnConfigureDisplay.Click += new System.EventHandler(this.btnConfigureDisplay_Click);
      // 
      // btnCopyConfiguration
      // 
      this.btnCopyConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCopyConfiguration.Location = new System.Drawing.Point(319, 443);
      this.btnCopyConfiguration.Name = "btnCopyConfiguration";
      this.btnCopyConfiguration.Size = new System.Drawing.Size(125, 30);
      this.btnCopyConfiguration.TabIndex = 0;
      this.btnCopyConfiguration.Text = "Copy configuration";
      this.btnCopyConfiguration.Click += new System.EventHandler(this.btnCopyConfiguration_Click);
      // 
      // SecondDisplayForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 483);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "Second Display";
      this.MinimumSize = new System.Drawing.Size(640, 517);
      this.Name = "SecondDisplayForm";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Shops";
      this.RibbonPageName = "Shops";
      this.Text = "Second Display Definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cbAspectRatio.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edIdleTimeout.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbIdleDistributionSet.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbLogoutDistributionSet.Properties)).EndInit();
      this.tabItemFont.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdItemFonts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwItemFonts)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion // Windows Form Designer generated code
  }
}
