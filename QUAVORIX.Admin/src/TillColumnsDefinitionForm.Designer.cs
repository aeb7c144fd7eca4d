namespace QUAVORIX.Admin
{
  partial class TillColumnsDefinitionForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblItemType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.btnReset = new DevExpress.XtraEditors.SimpleButton();
      this.btnSaveItem = new DevExpress.XtraEditors.SimpleButton();
      this.chlAvailableColumns = new QUAVORIX.Admin.Components.DbCheckedListBox();
      this.cbItemType = new QUAVORIX.Admin.Components.DbComboBox();
      this.grdColumnWidths = new QUAVORIX.Admin.Components.DbGrid();
      this.vwColumnWidths = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.btnClose = new DevExpress.XtraEditors.SimpleButton();
      this.chkDrawSeparator = new QUAVORIX.Admin.Components.DbCheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.chlAvailableColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbItemType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdColumnWidths)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwColumnWidths)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkDrawSeparator.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // lblItemType
      // 
      this.lblItemType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblItemType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblItemType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblItemType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblItemType.Location = new System.Drawing.Point(12, 2);
      this.lblItemType.Name = "lblItemType";
      this.lblItemType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblItemType.Size = new System.Drawing.Size(111, 26);
      this.lblItemType.TabIndex = 0;
      this.lblItemType.Text = "Item type";
      this.lblItemType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnReset
      // 
      this.btnReset.Location = new System.Drawing.Point(150, 72);
      this.btnReset.Name = "btnReset";
      this.btnReset.Size = new System.Drawing.Size(185, 35);
      this.btnReset.TabIndex = 3;
      this.btnReset.Text = "Reset to default";
      this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
      // 
      // btnSaveItem
      // 
      this.btnSaveItem.Location = new System.Drawing.Point(150, 31);
      this.btnSaveItem.Name = "btnSaveItem";
      this.btnSaveItem.Size = new System.Drawing.Size(185, 35);
      this.btnSaveItem.TabIndex = 2;
      this.btnSaveItem.Text = "Save current item settings";
      this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
      // 
      // chlAvailableColumns
      // 
      this.chlAvailableColumns.CheckOnClick = true;
      this.chlAvailableColumns.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
      this.chlAvailableColumns.Location = new System.Drawing.Point(380, 8);
      this.chlAvailableColumns.Name = "chlAvailableColumns";
      this.chlAvailableColumns.SearchMinNumChars = 0;
      this.chlAvailableColumns.SelectedIndex = -1;
      this.chlAvailableColumns.Size = new System.Drawing.Size(194, 193);
      this.chlAvailableColumns.TabIndex = 7;
      this.chlAvailableColumns.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.chlAvailableColumns_ItemCheck);
      this.chlAvailableColumns.ItemChecking += new DevExpress.XtraEditors.Controls.ItemCheckingEventHandler(this.chlAvailableColumns_ItemChecking);
      // 
      // cbItemType
      // 
      this.cbItemType.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM tablename",
        "ORDER BY code"};
      this.cbItemType.DbController = null;
      this.cbItemType.DbFieldName = null;
      this.cbItemType.Location = new System.Drawing.Point(129, 5);
      this.cbItemType.Name = "cbItemType";
      this.cbItemType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbItemType.Properties.PopupSizeable = true;
      this.cbItemType.Size = new System.Drawing.Size(238, 20);
      this.cbItemType.TabIndex = 1;
      this.cbItemType.SelectedIndexChanged += new System.EventHandler(this.cbItemType_SelectedIndexChanged);
      // 
      // grdColumnWidths
      // 
      this.grdColumnWidths.CanMerge = false;
      this.grdColumnWidths.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
      this.grdColumnWidths.DbController = null;
      this.grdColumnWidths.DbTableName = null;
      this.grdColumnWidths.Location = new System.Drawing.Point(12, 207);
      this.grdColumnWidths.MainView = this.vwColumnWidths;
      this.grdColumnWidths.Name = "grdColumnWidths";
      this.grdColumnWidths.Size = new System.Drawing.Size(562, 127);
      this.grdColumnWidths.TabIndex = 6;
      this.grdColumnWidths.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwColumnWidths});
      // 
      // vwColumnWidths
      // 
      this.vwColumnWidths.GridControl = this.grdColumnWidths;
      this.vwColumnWidths.Name = "vwColumnWidths";
      this.vwColumnWidths.OptionsBehavior.Editable = false;
      this.vwColumnWidths.OptionsCustomization.AllowGroup = false;
      this.vwColumnWidths.OptionsView.ShowGroupPanel = false;
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(150, 141);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(185, 35);
      this.btnClose.TabIndex = 4;
      this.btnClose.Text = "Cancel";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // chkDrawSeparator
      // 
      this.chkDrawSeparator.DbController = null;
      this.chkDrawSeparator.DbFieldName = null;
      this.chkDrawSeparator.Location = new System.Drawing.Point(13, 182);
      this.chkDrawSeparator.Name = "chkDrawSeparator";
      this.chkDrawSeparator.Properties.Caption = "Draw item separator";
      this.chkDrawSeparator.Size = new System.Drawing.Size(211, 19);
      this.chkDrawSeparator.TabIndex = 5;
      // 
      // TillColumnsDefinitionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(586, 346);
      this.ControlBox = false;
      this.Controls.Add(this.chkDrawSeparator);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.grdColumnWidths);
      this.Controls.Add(this.chlAvailableColumns);
      this.Controls.Add(this.cbItemType);
      this.Controls.Add(this.btnSaveItem);
      this.Controls.Add(this.btnReset);
      this.Controls.Add(this.lblItemType);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "TillColumnsDefinitionForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Till columns definition";
      ((System.ComponentModel.ISupportInitialize)(this.chlAvailableColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbItemType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdColumnWidths)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwColumnWidths)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkDrawSeparator.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblItemType;
    private DevExpress.XtraEditors.SimpleButton btnReset;
    private DevExpress.XtraEditors.SimpleButton btnSaveItem;
    private QUAVORIX.Admin.Components.DbComboBox cbItemType;
    private QUAVORIX.Admin.Components.DbCheckedListBox chlAvailableColumns;
    private QUAVORIX.Admin.Components.DbGrid grdColumnWidths;
    private DevExpress.XtraGrid.Views.Grid.GridView vwColumnWidths;
    private DevExpress.XtraEditors.SimpleButton btnClose;
    private QUAVORIX.Admin.Components.DbCheckEdit chkDrawSeparator;
  }
}
