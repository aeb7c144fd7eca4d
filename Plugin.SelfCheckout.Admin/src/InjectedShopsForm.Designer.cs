namespace Plugin.SelfCheckout.Admin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;
    using Plugin.SelfCheckout.SharedClasses;
    using Plugin.SelfCheckout.SharedClasses.Enums;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Compression.Checksums;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;
    using Constants = Plugin.SelfCheckout.SharedClasses.Constants;

    public class InjectedShopsForm : FormBase
    {
        private System.ComponentModel.IContainer components;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtpSCOShops;
        private XtraTabControl tabControlShopSCO;
        private XtraTabPage tpShopSCOConfigPage1;
        private GroupControl gcOperator;
        private QUAVORIXLabelControl lblAdministratorPassword;
        private DbTextEdit edAdministratorPassword;
        private QUAVORIXLabelControl lblSCOOperator;
        private DbSearchComboBox cbSCOOperator;
        private GroupControl grpSCOImagesSize_Groups;
        private DbTextEdit edSCOGroupPictureHeight;
        private QUAVORIXLabelControl lblSCOGroupPictureHeight;
        private DbTextEdit edSCOGroupPictureWidth;
        private QUAVORIXLabelControl lblSCOGroupPictureWidth;
        private GroupControl gcOutOfOrder;
        protected DbMultiLanguageEdit medOutOfOrder;
        protected QUAVORIXLabelControl lblOutOfOrderMessage;
        private GroupControl grpSCOImagesSize_Articles;
        private DbTextEdit edSCOArtPictureHeight;
        private QUAVORIXLabelControl lblSCOArtPictureHeight;
        private DbTextEdit edSCOArtPictureWidth;
        private QUAVORIXLabelControl lblSCOArtPictureWidth;
        private GroupControl grpSCOImages;
        private PictureEdit pbshopSCOImage;
        private DbGrid grdShopSCOImage;
        private GridView vwShopSCOImages;
        private XtraTabPage tpShopSCOConfigPage2;
        private GroupControl gcOverrideColorsConfiguration;
        private DbGrid grdSCOLedColors;
        private GridView vwSCOLedColors;
        protected QUAVORIXLabelControl lblShortDescription;
        private GroupControl gcRandomControl;
        private DbTextEdit teAboveAmount;
        protected QUAVORIXLabelControl lblAboveAmount;
        private DbTextEdit teEveryNrTransactions;
        protected QUAVORIXLabelControl lblEveryNrTransactions;
        protected DbMultiLanguageEdit medDescription;
        protected QUAVORIXLabelControl lblControlMessage;
        private DbCheckEdit chkRandomControl;
        private GroupControl gcShopsEnableStatus;
        private DbGrid grdShopsStatusConfiguration;
        private GridView gvShopsStatusConfiguration;
        protected QUAVORIXLabelControl lblShopsStatusConfiguration;
        private GroupControl grpSCOImagesSize_Menus;
        private DbTextEdit edSCOMnuPictureHeight;
        private QUAVORIXLabelControl lblSCOMnuPictureHeight;
        private DbTextEdit edSCOMnuPictureWidth;
        private QUAVORIXLabelControl lblSCOMnuPictureWidth;
        private XtraOpenFileDialog shopOpenFileDialog;
        private readonly RepositoryItemComboBox _cbImageIdentifiers;

        public InjectedShopsForm()
        {
            this.InitializeComponent();
            this._cbImageIdentifiers = new RepositoryItemComboBox();
        }

        private void vwShopSCOImages_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName == "FILE_CRC")
            {
                EditorButton keyPropertiesButton = new EditorButton { Kind = ButtonPredefines.Close, Tag = "MODIFY", ToolTip = Trl.T("Modify key properties") };

                RepositoryItemButtonEdit repKeyProperties = new RepositoryItemButtonEdit
                {
                    AutoHeight = false,
                    TextEditStyle = TextEditStyles.DisableTextEditor,
                    Name = "repKeyProperties"
                };
                repKeyProperties.Buttons.Clear();
                repKeyProperties.Buttons.AddRange(new[] { keyPropertiesButton });
                repKeyProperties.ButtonClick += this.RepKeyPropertiesOnButtonClick;
                
                e.RepositoryItem = repKeyProperties;
            }
        }

        private void RepKeyPropertiesOnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs)
        {
            switch (buttonPressedEventArgs.Button.Tag.ToString())
            {
                case "MODIFY":
                    this.shopOpenFileDialog.FileName = null;
                    this.shopOpenFileDialog.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
                    this.shopOpenFileDialog.Title = Trl.T("Choose an image file");
                    if (this.shopOpenFileDialog.ShowDialog() == DialogResult.OK)
                    {

                        if (new System.IO.FileInfo(this.shopOpenFileDialog.FileName).Length > 5000000)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Operation aborted: only files smaller than 5MB are allowed"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        System.IO.FileStream file = new System.IO.FileStream(this.shopOpenFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        byte[] buffer = new byte[file.Length];
                        file.Read(buffer, 0, buffer.Length);
                        file.Close();

                        System.Drawing.Bitmap image;
                        try
                        {
                            image = new System.Drawing.Bitmap(new System.IO.MemoryStream(buffer));
                        }
                        catch (ArgumentException)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Operation aborted: the selected file is not a valid image"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        DataRow row;
                        if (this.vwShopSCOImages.DataRowCount > 0)
                        {
                            row = this.vwShopSCOImages.GetDataRow(this.vwShopSCOImages.FocusedRowHandle);
                        }
                        else
                        {
                            this.vwShopSCOImages.AddNewRow();
                            this.vwShopSCOImages.UpdateCurrentRow();
                            row = this.vwShopSCOImages.GetDataRow(this.vwShopSCOImages.DataRowCount - 1);
                        }
                        if( null == row )
                        {
                            return;
                        }
                        row["BITMAP_FILE"] = buffer;
                        
                        QUAVORIX.Compression.Checksums.Crc32 crc = new Crc32();
                        crc.Update(buffer);

                        row["FILE_CRC"] = (crc.Value % 999999999);

                        this.pbshopSCOImage.Image = image;
                    }
                    break;
                case "RESET":
                    if (this.dbController.SelectedRecords.RecordCount == 0)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("No record selected"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (this.dbController.SelectedRecords.RecordCount > 1)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("This operation can be performed only on a single record"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DataRow focusedRow = this.vwShopSCOImages.GetDataRow(this.vwShopSCOImages.FocusedRowHandle);
                    if (focusedRow != null)
                    {
                        focusedRow.Delete();
                    }
                    this.pbshopSCOImage.Image = null;
                    break;
                default:
                    break;
            }
        }

        private void vwShopSCOImages_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow row = this.vwShopSCOImages.GetDataRow(e.FocusedRowHandle);
            this.SetImageFromRow(row);
        }

        private void SetImageFromRow(DataRow row)
        {
            System.Drawing.Image previous = this.pbshopSCOImage.Image;
            if (row == null || row["BITMAP_FILE"] == DBNull.Value)
            {
                this.pbshopSCOImage.Image = null;
            }
            else
            {
                byte[] bitmapData = (byte[])row["BITMAP_FILE"];
                System.Drawing.Bitmap image = new System.Drawing.Bitmap(new System.IO.MemoryStream(bitmapData));
                this.pbshopSCOImage.Image = image;
            }
            if (previous != null)
            {
                previous.Dispose();
            }
        }

        private bool dbController_CheckUserInput()
        {
            for (int i = 0; i < this.vwShopSCOImages.DataRowCount; i++)
            {
                DataRow row = this.vwShopSCOImages.GetDataRow(i);
                row.ClearErrors();

                string imageIdentifier = SafeConvert.ToString(row["IMAGE_IDENTIFIER"]);
                if (!string.IsNullOrEmpty(imageIdentifier))
                {
                    if (imageIdentifier.Contains(" "))
                    {
                        string errorTxt = Trl.T("Image identifier cannot contain spaces");
                        row.SetColumnError("IMAGE_IDENTIFIER", errorTxt);
                        QUAVORIXMessageBox.Show(errorTxt, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }

        private void grdShopSCOImage_DataSourceChanged(object sender, System.EventArgs e)
        {
            List<string> imgLst = Constants.GetListSCOShopImages().Select<ScoShopImages, string>(i => Constants.StringValueOfEnum(i)).ToList();
            EventManager.ImageIdentifierInitialized(imgLst);

            this._cbImageIdentifiers.Items.Clear();
            this._cbImageIdentifiers.Items.AddRange(imgLst.ToList());
        }

        private ComboItem[] GetStatusItemCombo()
        {
            List<ScoStatusValues> statuses = Constants.GetListSCOStatus(); 

            List<ComboItem> cbi = new List<ComboItem>();
            foreach (ScoStatusValues s in statuses)
            {
                cbi.Add(new ComboItem((int)s, Trl.TrlEnum(s)));
            }

            return cbi.ToArray();
        }

        private void grdSCOLedColors_DataSourceChanged(object sender, EventArgs e)
        {
            ComboItem[] cbi = this.GetStatusItemCombo();
            this.grdSCOLedColors.DbColumns["SCO_STATUS"].ComboItems.Clear();
            this.grdSCOLedColors.DbColumns["SCO_STATUS"].ComboItems.AddRange(cbi);
        }

        private void grdShopsStatusConfiguration_DataSourceChanged(object sender, System.EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView vw = this.grdShopsStatusConfiguration.MainView;
            vw.BeginUpdate();

            foreach(ScoStatusValues stat in Constants.GetListSCOStatus())
            {
                int val = (int)stat;
                bool trovato = false;
                for (int i = 0; i < vw.DataRowCount; i++)
                {
                    if (Convert.ToInt32(vw.GetDataRow(i)["SCO_STATUS"]) == val)
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                {
                    vw.AddNewRow();
                    vw.UpdateCurrentRow();//ciò che faremo perde senso se non lo registriamo subito
                    DataRow rigaInserita = vw.GetDataRow(vw.DataRowCount - 1);
                    rigaInserita["SCO_STATUS"] = val;
                    rigaInserita["ENABLED"] = true;
                    rigaInserita["ALERT"] = true;
                    rigaInserita["BLOCKING"] = false;
                }
            }
            vw.EndUpdate();
        }

        private void grdShopsStatusConfiguration_Load(object sender, System.EventArgs e)
        {
            ComboItem[] cbi = this.GetStatusItemCombo();
            this.grdShopsStatusConfiguration.DbColumns["SCO_STATUS"].ComboItems.AddRange(cbi);
        }

        private void grdShopsStatusConfiguration_Click(object sender, System.EventArgs e)
        {
	        DevExpress.XtraGrid.Views.Grid.GridView vw = this.grdShopsStatusConfiguration.MainView;

	        DataRow row = vw.GetDataRow(vw.FocusedRowHandle);
            if( null == row )
            {
                return;
            }
            
            vw.FocusedRowHandle = int.MinValue;

            if (vw.FocusedColumn.FieldName.ToUpper() == "ENABLED")
            {
                row["ENABLED"] = !(SafeConvert.ToBoolean(row["ENABLED"]));
            }
            if (vw.FocusedColumn.FieldName.ToUpper() == "ALERT")
            {
                row["ALERT"] = !(SafeConvert.ToBoolean(row["ALERT"]));
            }
            if (vw.FocusedColumn.FieldName.ToUpper() == "BLOCKING")
            {
                row["BLOCKING"] = !(SafeConvert.ToBoolean(row["BLOCKING"]));
            }
        }

        private void vwShopSCOImages_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName == "IMAGE_IDENTIFIER")
            {
                e.RepositoryItem = this._cbImageIdentifiers;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtpSCOShops = new DevExpress.XtraTab.XtraTabPage();
            this.tabControlShopSCO = new DevExpress.XtraTab.XtraTabControl();
            this.tpShopSCOConfigPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.grpSCOImagesSize_Menus = new DevExpress.XtraEditors.GroupControl();
            this.edSCOMnuPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOMnuPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOMnuPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOMnuPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcShopsEnableStatus = new DevExpress.XtraEditors.GroupControl();
            this.grdShopsStatusConfiguration = new QUAVORIX.Admin.Components.DbGrid();
            this.gvShopsStatusConfiguration = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblShopsStatusConfiguration = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcOperator = new DevExpress.XtraEditors.GroupControl();
            this.lblAdministratorPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAdministratorPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbSCOOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.grpSCOImagesSize_Groups = new DevExpress.XtraEditors.GroupControl();
            this.edSCOGroupPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOGroupPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOGroupPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOGroupPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcOutOfOrder = new DevExpress.XtraEditors.GroupControl();
            this.medOutOfOrder = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblOutOfOrderMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpSCOImagesSize_Articles = new DevExpress.XtraEditors.GroupControl();
            this.edSCOArtPictureHeight = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOArtPictureHeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOArtPictureWidth = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSCOArtPictureWidth = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpSCOImages = new DevExpress.XtraEditors.GroupControl();
            this.pbshopSCOImage = new DevExpress.XtraEditors.PictureEdit();
            this.grdShopSCOImage = new QUAVORIX.Admin.Components.DbGrid();
            this.vwShopSCOImages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tpShopSCOConfigPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gcOverrideColorsConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.grdSCOLedColors = new QUAVORIX.Admin.Components.DbGrid();
            this.vwSCOLedColors = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblShortDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcRandomControl = new DevExpress.XtraEditors.GroupControl();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblControlMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.teEveryNrTransactions = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblEveryNrTransactions = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.teAboveAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblAboveAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkRandomControl = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.shopOpenFileDialog = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtpSCOShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlShopSCO)).BeginInit();
            this.tabControlShopSCO.SuspendLayout();
            this.tpShopSCOConfigPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Menus)).BeginInit();
            this.grpSCOImagesSize_Menus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOMnuPictureHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOMnuPictureWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShopsEnableStatus)).BeginInit();
            this.gcShopsEnableStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopsStatusConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShopsStatusConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperator)).BeginInit();
            this.gcOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edAdministratorPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSCOOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Groups)).BeginInit();
            this.grpSCOImagesSize_Groups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOGroupPictureHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOGroupPictureWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOutOfOrder)).BeginInit();
            this.gcOutOfOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.medOutOfOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Articles)).BeginInit();
            this.grpSCOImagesSize_Articles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOArtPictureHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOArtPictureWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImages)).BeginInit();
            this.grpSCOImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbshopSCOImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopSCOImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopSCOImages)).BeginInit();
            this.tpShopSCOConfigPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverrideColorsConfiguration)).BeginInit();
            this.gcOverrideColorsConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSCOLedColors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSCOLedColors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcRandomControl)).BeginInit();
            this.gcRandomControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teEveryNrTransactions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teAboveAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRandomControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(1004, 736);
            this.dbController.CheckUserInput += new CheckUserInputEvent(this.dbController_CheckUserInput);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtpSCOShops;
            this.xtraTabControl1.Size = new System.Drawing.Size(1000, 732);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpSCOShops});
            // 
            // xtpSCOShops
            // 
            this.xtpSCOShops.Controls.Add(this.tabControlShopSCO);
            this.xtpSCOShops.Name = "xtpSCOShops";
            this.xtpSCOShops.Size = new System.Drawing.Size(994, 704);
            this.xtpSCOShops.Text = "Self-Checkout configuration";
            // 
            // tabControlShopSCO
            // 
            this.tabControlShopSCO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlShopSCO.Location = new System.Drawing.Point(0, 0);
            this.tabControlShopSCO.Name = "tabControlShopSCO";
            this.tabControlShopSCO.SelectedTabPage = this.tpShopSCOConfigPage1;
            this.tabControlShopSCO.Size = new System.Drawing.Size(994, 704);
            this.tabControlShopSCO.TabIndex = 17;
            this.tabControlShopSCO.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpShopSCOConfigPage1,
            this.tpShopSCOConfigPage2});
            // 
            // tpShopSCOConfigPage1
            // 
            this.tpShopSCOConfigPage1.Controls.Add(this.grpSCOImagesSize_Menus);
            this.tpShopSCOConfigPage1.Controls.Add(this.gcShopsEnableStatus);
            this.tpShopSCOConfigPage1.Controls.Add(this.gcOperator);
            this.tpShopSCOConfigPage1.Controls.Add(this.grpSCOImagesSize_Groups);
            this.tpShopSCOConfigPage1.Controls.Add(this.gcOutOfOrder);
            this.tpShopSCOConfigPage1.Controls.Add(this.grpSCOImagesSize_Articles);
            this.tpShopSCOConfigPage1.Controls.Add(this.grpSCOImages);
            this.tpShopSCOConfigPage1.Name = "tpShopSCOConfigPage1";
            this.tpShopSCOConfigPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tpShopSCOConfigPage1.Size = new System.Drawing.Size(988, 676);
            this.tpShopSCOConfigPage1.Text = "SCO Configuration Page 1";
            // 
            // grpSCOImagesSize_Menus
            // 
            this.grpSCOImagesSize_Menus.Controls.Add(this.edSCOMnuPictureHeight);
            this.grpSCOImagesSize_Menus.Controls.Add(this.lblSCOMnuPictureHeight);
            this.grpSCOImagesSize_Menus.Controls.Add(this.edSCOMnuPictureWidth);
            this.grpSCOImagesSize_Menus.Controls.Add(this.lblSCOMnuPictureWidth);
            this.grpSCOImagesSize_Menus.Location = new System.Drawing.Point(764, 107);
            this.grpSCOImagesSize_Menus.Name = "grpSCOImagesSize_Menus";
            this.grpSCOImagesSize_Menus.Size = new System.Drawing.Size(211, 95);
            this.grpSCOImagesSize_Menus.TabIndex = 16;
            this.grpSCOImagesSize_Menus.Text = "Images size override - Menus";
            // 
            // edSCOMnuPictureHeight
            // 
            this.edSCOMnuPictureHeight.DbController = this.dbController;
            this.edSCOMnuPictureHeight.DbFieldName = "SCO_MNU_PICSIZE_HEIGHT";
            this.edSCOMnuPictureHeight.LabelControl = this.lblSCOMnuPictureHeight;
            this.edSCOMnuPictureHeight.Location = new System.Drawing.Point(113, 49);
            this.edSCOMnuPictureHeight.Name = "edSCOMnuPictureHeight";
            this.edSCOMnuPictureHeight.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOMnuPictureHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOMnuPictureHeight.Size = new System.Drawing.Size(87, 20);
            this.edSCOMnuPictureHeight.TabIndex = 15;
            // 
            // lblSCOMnuPictureHeight
            // 
            this.lblSCOMnuPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOMnuPictureHeight.Location = new System.Drawing.Point(13, 45);
            this.lblSCOMnuPictureHeight.Name = "lblSCOMnuPictureHeight";
            this.lblSCOMnuPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOMnuPictureHeight.Size = new System.Drawing.Size(94, 26);
            this.lblSCOMnuPictureHeight.TabIndex = 14;
            this.lblSCOMnuPictureHeight.Text = "Height";
            this.lblSCOMnuPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSCOMnuPictureWidth
            // 
            this.edSCOMnuPictureWidth.DbController = this.dbController;
            this.edSCOMnuPictureWidth.DbFieldName = "SCO_MNU_PICSIZE_WIDTH";
            this.edSCOMnuPictureWidth.LabelControl = this.lblSCOMnuPictureWidth;
            this.edSCOMnuPictureWidth.Location = new System.Drawing.Point(113, 23);
            this.edSCOMnuPictureWidth.Name = "edSCOMnuPictureWidth";
            this.edSCOMnuPictureWidth.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOMnuPictureWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOMnuPictureWidth.Size = new System.Drawing.Size(87, 20);
            this.edSCOMnuPictureWidth.TabIndex = 13;
            // 
            // lblSCOMnuPictureWidth
            // 
            this.lblSCOMnuPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOMnuPictureWidth.Location = new System.Drawing.Point(13, 19);
            this.lblSCOMnuPictureWidth.Name = "lblSCOMnuPictureWidth";
            this.lblSCOMnuPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOMnuPictureWidth.Size = new System.Drawing.Size(94, 26);
            this.lblSCOMnuPictureWidth.TabIndex = 12;
            this.lblSCOMnuPictureWidth.Text = "Width";
            this.lblSCOMnuPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gcShopsEnableStatus
            // 
            this.gcShopsEnableStatus.Controls.Add(this.grdShopsStatusConfiguration);
            this.gcShopsEnableStatus.Controls.Add(this.lblShopsStatusConfiguration);
            this.gcShopsEnableStatus.Location = new System.Drawing.Point(410, 193);
            this.gcShopsEnableStatus.Name = "gcShopsEnableStatus";
            this.gcShopsEnableStatus.Size = new System.Drawing.Size(348, 367);
            this.gcShopsEnableStatus.TabIndex = 17;
            this.gcShopsEnableStatus.Text = "Status configuration";
            // 
            // grdShopsStatusConfiguration
            // 
            this.grdShopsStatusConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grdShopsStatusConfiguration.CanMerge = true;
            this.grdShopsStatusConfiguration.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdShopsStatusConfiguration.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SCO_STATUS", "SCO status", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ENABLED", "Enabled", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ALERT", "Alert", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BLOCKING", "Blocking", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdShopsStatusConfiguration.DbController = this.dbController;
            this.grdShopsStatusConfiguration.DbTableName = "SCO_SHOPS_STATUS";
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopsStatusConfiguration.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopsStatusConfiguration.ForeignKeyField = "SHOP_ID";
            this.grdShopsStatusConfiguration.Location = new System.Drawing.Point(5, 55);
            this.grdShopsStatusConfiguration.MainView = this.gvShopsStatusConfiguration;
            this.grdShopsStatusConfiguration.Name = "grdShopsStatusConfiguration";
            this.grdShopsStatusConfiguration.OrderBy = "sco_status";
            this.grdShopsStatusConfiguration.Size = new System.Drawing.Size(338, 307);
            this.grdShopsStatusConfiguration.TabIndex = 15;
            this.grdShopsStatusConfiguration.UseEmbeddedNavigator = true;
            this.grdShopsStatusConfiguration.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvShopsStatusConfiguration});
            this.grdShopsStatusConfiguration.DataSourceChanged += new System.EventHandler(this.grdShopsStatusConfiguration_DataSourceChanged);
            this.grdShopsStatusConfiguration.Load += new System.EventHandler(this.grdShopsStatusConfiguration_Load);
            this.grdShopsStatusConfiguration.Click += new System.EventHandler(this.grdShopsStatusConfiguration_Click);
            // 
            // gvShopsStatusConfiguration
            // 
            this.gvShopsStatusConfiguration.GridControl = this.grdShopsStatusConfiguration;
            this.gvShopsStatusConfiguration.Name = "gvShopsStatusConfiguration";
            this.gvShopsStatusConfiguration.OptionsCustomization.AllowColumnMoving = false;
            this.gvShopsStatusConfiguration.OptionsCustomization.AllowFilter = false;
            this.gvShopsStatusConfiguration.OptionsCustomization.AllowGroup = false;
            this.gvShopsStatusConfiguration.OptionsMenu.EnableColumnMenu = false;
            this.gvShopsStatusConfiguration.OptionsMenu.EnableFooterMenu = false;
            this.gvShopsStatusConfiguration.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvShopsStatusConfiguration.OptionsView.EnableAppearanceEvenRow = true;
            this.gvShopsStatusConfiguration.OptionsView.EnableAppearanceOddRow = true;
            this.gvShopsStatusConfiguration.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvShopsStatusConfiguration.OptionsView.ShowGroupPanel = false;
            // 
            // lblShopsStatusConfiguration
            // 
            this.lblShopsStatusConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblShopsStatusConfiguration.Appearance.Options.UseBackColor = true;
            this.lblShopsStatusConfiguration.Appearance.Options.UseTextOptions = true;
            this.lblShopsStatusConfiguration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShopsStatusConfiguration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShopsStatusConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblShopsStatusConfiguration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShopsStatusConfiguration.Location = new System.Drawing.Point(7, 23);
            this.lblShopsStatusConfiguration.Name = "lblShopsStatusConfiguration";
            this.lblShopsStatusConfiguration.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShopsStatusConfiguration.Size = new System.Drawing.Size(341, 26);
            this.lblShopsStatusConfiguration.TabIndex = 14;
            this.lblShopsStatusConfiguration.Text = "Defines the status configuration to be used across all tills of the shop. Can be " +
    "overridden at till level.";
            this.lblShopsStatusConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcOperator
            // 
            this.gcOperator.Controls.Add(this.lblAdministratorPassword);
            this.gcOperator.Controls.Add(this.edAdministratorPassword);
            this.gcOperator.Controls.Add(this.lblSCOOperator);
            this.gcOperator.Controls.Add(this.cbSCOOperator);
            this.gcOperator.Location = new System.Drawing.Point(3, 6);
            this.gcOperator.Name = "gcOperator";
            this.gcOperator.Size = new System.Drawing.Size(755, 95);
            this.gcOperator.TabIndex = 1;
            this.gcOperator.Text = "Operator settings";
            // 
            // lblAdministratorPassword
            // 
            this.lblAdministratorPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAdministratorPassword.Location = new System.Drawing.Point(7, 22);
            this.lblAdministratorPassword.Name = "lblAdministratorPassword";
            this.lblAdministratorPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAdministratorPassword.Size = new System.Drawing.Size(225, 20);
            this.lblAdministratorPassword.TabIndex = 2;
            this.lblAdministratorPassword.Text = "Administrator password";
            this.lblAdministratorPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edAdministratorPassword
            // 
            this.edAdministratorPassword.DbController = this.dbController;
            this.edAdministratorPassword.DbFieldName = "SCO_ADMIN_PWD";
            this.edAdministratorPassword.LabelControl = this.lblAdministratorPassword;
            this.edAdministratorPassword.Location = new System.Drawing.Point(238, 23);
            this.edAdministratorPassword.Name = "edAdministratorPassword";
            this.edAdministratorPassword.Size = new System.Drawing.Size(395, 20);
            this.edAdministratorPassword.TabIndex = 3;
            // 
            // lblSCOOperator
            // 
            this.lblSCOOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOOperator.Location = new System.Drawing.Point(7, 48);
            this.lblSCOOperator.Name = "lblSCOOperator";
            this.lblSCOOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOOperator.Size = new System.Drawing.Size(225, 20);
            this.lblSCOOperator.TabIndex = 4;
            this.lblSCOOperator.Text = "Operator";
            this.lblSCOOperator.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbSCOOperator
            // 
            this.cbSCOOperator.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM operators ",
        "!!VisibilityChildFilter ",
        "ORDER BY code"};
            this.cbSCOOperator.DbController = this.dbController;
            this.cbSCOOperator.DbFieldName = "SCO_OPERATOR_ID";
            this.cbSCOOperator.EditWidth = 80;
            this.cbSCOOperator.LabelControl = this.lblSCOOperator;
            this.cbSCOOperator.Location = new System.Drawing.Point(238, 49);
            this.cbSCOOperator.Name = "cbSCOOperator";
            this.cbSCOOperator.NullDescription = "None";
            this.cbSCOOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbSCOOperator.Size = new System.Drawing.Size(395, 20);
            this.cbSCOOperator.TabIndex = 5;
            this.cbSCOOperator.ToOpenFormName = null;
            // 
            // grpSCOImagesSize_Groups
            // 
            this.grpSCOImagesSize_Groups.Controls.Add(this.edSCOGroupPictureHeight);
            this.grpSCOImagesSize_Groups.Controls.Add(this.lblSCOGroupPictureHeight);
            this.grpSCOImagesSize_Groups.Controls.Add(this.edSCOGroupPictureWidth);
            this.grpSCOImagesSize_Groups.Controls.Add(this.lblSCOGroupPictureWidth);
            this.grpSCOImagesSize_Groups.Location = new System.Drawing.Point(764, 208);
            this.grpSCOImagesSize_Groups.Name = "grpSCOImagesSize_Groups";
            this.grpSCOImagesSize_Groups.Size = new System.Drawing.Size(211, 95);
            this.grpSCOImagesSize_Groups.TabIndex = 16;
            this.grpSCOImagesSize_Groups.Text = "Images size override - Groups";
            // 
            // edSCOGroupPictureHeight
            // 
            this.edSCOGroupPictureHeight.DbController = this.dbController;
            this.edSCOGroupPictureHeight.DbFieldName = "SCO_GRP_PICSIZE_HEIGHT";
            this.edSCOGroupPictureHeight.LabelControl = this.lblSCOGroupPictureHeight;
            this.edSCOGroupPictureHeight.Location = new System.Drawing.Point(113, 49);
            this.edSCOGroupPictureHeight.Name = "edSCOGroupPictureHeight";
            this.edSCOGroupPictureHeight.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOGroupPictureHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOGroupPictureHeight.Size = new System.Drawing.Size(87, 20);
            this.edSCOGroupPictureHeight.TabIndex = 20;
            // 
            // lblSCOGroupPictureHeight
            // 
            this.lblSCOGroupPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOGroupPictureHeight.Location = new System.Drawing.Point(13, 45);
            this.lblSCOGroupPictureHeight.Name = "lblSCOGroupPictureHeight";
            this.lblSCOGroupPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOGroupPictureHeight.Size = new System.Drawing.Size(94, 26);
            this.lblSCOGroupPictureHeight.TabIndex = 19;
            this.lblSCOGroupPictureHeight.Text = "Height";
            this.lblSCOGroupPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSCOGroupPictureWidth
            // 
            this.edSCOGroupPictureWidth.DbController = this.dbController;
            this.edSCOGroupPictureWidth.DbFieldName = "SCO_GRP_PICSIZE_WIDTH";
            this.edSCOGroupPictureWidth.LabelControl = this.lblSCOGroupPictureWidth;
            this.edSCOGroupPictureWidth.Location = new System.Drawing.Point(113, 23);
            this.edSCOGroupPictureWidth.Name = "edSCOGroupPictureWidth";
            this.edSCOGroupPictureWidth.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOGroupPictureWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOGroupPictureWidth.Size = new System.Drawing.Size(87, 20);
            this.edSCOGroupPictureWidth.TabIndex = 18;
            // 
            // lblSCOGroupPictureWidth
            // 
            this.lblSCOGroupPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOGroupPictureWidth.Location = new System.Drawing.Point(13, 19);
            this.lblSCOGroupPictureWidth.Name = "lblSCOGroupPictureWidth";
            this.lblSCOGroupPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOGroupPictureWidth.Size = new System.Drawing.Size(94, 26);
            this.lblSCOGroupPictureWidth.TabIndex = 17;
            this.lblSCOGroupPictureWidth.Text = "Width";
            this.lblSCOGroupPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gcOutOfOrder
            // 
            this.gcOutOfOrder.Controls.Add(this.medOutOfOrder);
            this.gcOutOfOrder.Controls.Add(this.lblOutOfOrderMessage);
            this.gcOutOfOrder.Location = new System.Drawing.Point(3, 107);
            this.gcOutOfOrder.Name = "gcOutOfOrder";
            this.gcOutOfOrder.Size = new System.Drawing.Size(755, 80);
            this.gcOutOfOrder.TabIndex = 6;
            this.gcOutOfOrder.Text = "Out of order";
            // 
            // medOutOfOrder
            // 
            this.medOutOfOrder.DbController = this.dbController;
            this.medOutOfOrder.DbFieldName = "SCO_OUT_OF_ORDER_MSG";
            this.medOutOfOrder.EditValue = "";
            this.medOutOfOrder.Location = new System.Drawing.Point(238, 33);
            this.medOutOfOrder.Name = "medOutOfOrder";
            ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(this.medOutOfOrder.Properties)).MaxLength = 40;
            this.medOutOfOrder.Size = new System.Drawing.Size(395, 20);
            this.medOutOfOrder.TabIndex = 8;
            // 
            // lblOutOfOrderMessage
            // 
            this.lblOutOfOrderMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOutOfOrderMessage.Appearance.Options.UseBackColor = true;
            this.lblOutOfOrderMessage.Appearance.Options.UseTextOptions = true;
            this.lblOutOfOrderMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOutOfOrderMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOutOfOrderMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOutOfOrderMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOutOfOrderMessage.Location = new System.Drawing.Point(7, 29);
            this.lblOutOfOrderMessage.Name = "lblOutOfOrderMessage";
            this.lblOutOfOrderMessage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOutOfOrderMessage.Size = new System.Drawing.Size(225, 26);
            this.lblOutOfOrderMessage.TabIndex = 7;
            this.lblOutOfOrderMessage.Text = "Message";
            this.lblOutOfOrderMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpSCOImagesSize_Articles
            // 
            this.grpSCOImagesSize_Articles.Controls.Add(this.edSCOArtPictureHeight);
            this.grpSCOImagesSize_Articles.Controls.Add(this.lblSCOArtPictureHeight);
            this.grpSCOImagesSize_Articles.Controls.Add(this.edSCOArtPictureWidth);
            this.grpSCOImagesSize_Articles.Controls.Add(this.lblSCOArtPictureWidth);
            this.grpSCOImagesSize_Articles.Location = new System.Drawing.Point(764, 6);
            this.grpSCOImagesSize_Articles.Name = "grpSCOImagesSize_Articles";
            this.grpSCOImagesSize_Articles.Size = new System.Drawing.Size(211, 95);
            this.grpSCOImagesSize_Articles.TabIndex = 11;
            this.grpSCOImagesSize_Articles.Text = "Images size override - Articles";
            // 
            // edSCOArtPictureHeight
            // 
            this.edSCOArtPictureHeight.DbController = this.dbController;
            this.edSCOArtPictureHeight.DbFieldName = "SCO_ART_PICSIZE_HEIGHT";
            this.edSCOArtPictureHeight.LabelControl = this.lblSCOArtPictureHeight;
            this.edSCOArtPictureHeight.Location = new System.Drawing.Point(113, 49);
            this.edSCOArtPictureHeight.Name = "edSCOArtPictureHeight";
            this.edSCOArtPictureHeight.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOArtPictureHeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOArtPictureHeight.Size = new System.Drawing.Size(87, 20);
            this.edSCOArtPictureHeight.TabIndex = 15;
            // 
            // lblSCOArtPictureHeight
            // 
            this.lblSCOArtPictureHeight.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOArtPictureHeight.Location = new System.Drawing.Point(13, 45);
            this.lblSCOArtPictureHeight.Name = "lblSCOArtPictureHeight";
            this.lblSCOArtPictureHeight.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOArtPictureHeight.Size = new System.Drawing.Size(94, 26);
            this.lblSCOArtPictureHeight.TabIndex = 14;
            this.lblSCOArtPictureHeight.Text = "Height";
            this.lblSCOArtPictureHeight.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSCOArtPictureWidth
            // 
            this.edSCOArtPictureWidth.DbController = this.dbController;
            this.edSCOArtPictureWidth.DbFieldName = "SCO_ART_PICSIZE_WIDTH";
            this.edSCOArtPictureWidth.LabelControl = this.lblSCOArtPictureWidth;
            this.edSCOArtPictureWidth.Location = new System.Drawing.Point(113, 23);
            this.edSCOArtPictureWidth.Name = "edSCOArtPictureWidth";
            this.edSCOArtPictureWidth.Properties.Appearance.Options.UseTextOptions = true;
            this.edSCOArtPictureWidth.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSCOArtPictureWidth.Size = new System.Drawing.Size(87, 20);
            this.edSCOArtPictureWidth.TabIndex = 13;
            // 
            // lblSCOArtPictureWidth
            // 
            this.lblSCOArtPictureWidth.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOArtPictureWidth.Location = new System.Drawing.Point(13, 19);
            this.lblSCOArtPictureWidth.Name = "lblSCOArtPictureWidth";
            this.lblSCOArtPictureWidth.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOArtPictureWidth.Size = new System.Drawing.Size(94, 26);
            this.lblSCOArtPictureWidth.TabIndex = 12;
            this.lblSCOArtPictureWidth.Text = "Width";
            this.lblSCOArtPictureWidth.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // grpSCOImages
            // 
            this.grpSCOImages.Controls.Add(this.pbshopSCOImage);
            this.grpSCOImages.Controls.Add(this.grdShopSCOImage);
            this.grpSCOImages.Location = new System.Drawing.Point(3, 193);
            this.grpSCOImages.Name = "grpSCOImages";
            this.grpSCOImages.Size = new System.Drawing.Size(401, 367);
            this.grpSCOImages.TabIndex = 9;
            this.grpSCOImages.Text = "Additional images";
            // 
            // pbshopSCOImage
            // 
            this.pbshopSCOImage.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbshopSCOImage.Location = new System.Drawing.Point(5, 23);
            this.pbshopSCOImage.Name = "pbshopSCOImage";
            this.pbshopSCOImage.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbshopSCOImage.Properties.Appearance.Options.UseBackColor = true;
            this.pbshopSCOImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pbshopSCOImage.Size = new System.Drawing.Size(180, 90);
            this.pbshopSCOImage.TabIndex = 7;
            // 
            // grdShopSCOImage
            // 
            this.grdShopSCOImage.CanMerge = false;
            this.grdShopSCOImage.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdShopSCOImage.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("IMAGE_IDENTIFIER", "Identifier", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BITMAP_FILE", "Image", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("FILE_CRC", "Actions", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdShopSCOImage.DbController = this.dbController;
            this.grdShopSCOImage.DbTableName = "SHOP_SCO_IMAGES";
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopSCOImage.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopSCOImage.ForeignKeyField = "SHOP_ID";
            this.grdShopSCOImage.Location = new System.Drawing.Point(5, 119);
            this.grdShopSCOImage.MainView = this.vwShopSCOImages;
            this.grdShopSCOImage.Name = "grdShopSCOImage";
            this.grdShopSCOImage.Size = new System.Drawing.Size(391, 243);
            this.grdShopSCOImage.TabIndex = 10;
            this.grdShopSCOImage.UseEmbeddedNavigator = true;
            this.grdShopSCOImage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopSCOImages});
            this.grdShopSCOImage.DataSourceChanged += new System.EventHandler(this.grdShopSCOImage_DataSourceChanged);
            // 
            // vwShopSCOImages
            // 
            this.vwShopSCOImages.GridControl = this.grdShopSCOImage;
            this.vwShopSCOImages.Name = "vwShopSCOImages";
            this.vwShopSCOImages.OptionsCustomization.AllowFilter = false;
            this.vwShopSCOImages.OptionsCustomization.AllowGroup = false;
            this.vwShopSCOImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopSCOImages.OptionsView.ShowGroupPanel = false;
            this.vwShopSCOImages.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwShopSCOImages_CustomRowCellEdit);
            this.vwShopSCOImages.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwShopSCOImages_FocusedRowChanged);
            this.vwShopSCOImages.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwShopSCOImages_CustomRowCellEditForEditing);
            // 
            // tpShopSCOConfigPage2
            // 
            this.tpShopSCOConfigPage2.Controls.Add(this.gcOverrideColorsConfiguration);
            this.tpShopSCOConfigPage2.Controls.Add(this.gcRandomControl);
            this.tpShopSCOConfigPage2.Name = "tpShopSCOConfigPage2";
            this.tpShopSCOConfigPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tpShopSCOConfigPage2.Size = new System.Drawing.Size(988, 676);
            this.tpShopSCOConfigPage2.Text = "SCO Configuration Page 2";
            // 
            // gcOverrideColorsConfiguration
            // 
            this.gcOverrideColorsConfiguration.Controls.Add(this.grdSCOLedColors);
            this.gcOverrideColorsConfiguration.Controls.Add(this.lblShortDescription);
            this.gcOverrideColorsConfiguration.Location = new System.Drawing.Point(4, 160);
            this.gcOverrideColorsConfiguration.Name = "gcOverrideColorsConfiguration";
            this.gcOverrideColorsConfiguration.Size = new System.Drawing.Size(749, 356);
            this.gcOverrideColorsConfiguration.TabIndex = 10;
            this.gcOverrideColorsConfiguration.Text = "Colors configuration overrides";
            // 
            // grdSCOLedColors
            // 
            this.grdSCOLedColors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grdSCOLedColors.CanMerge = true;
            this.grdSCOLedColors.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdSCOLedColors.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SCO_STATUS", "SCO status", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RED", "R (0-255)", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("GREEN", "G (0-255)", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BLUE", "B (0-255)", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BLINK", "Blinking", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BLINK_TIME_ON", "Blink time on (ms)", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("BLINK_TIME_OFF", "Blink time off (ms)", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdSCOLedColors.DbController = this.dbController;
            this.grdSCOLedColors.DbTableName = "SCO_SHOPS_LED_COLORS";
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdSCOLedColors.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdSCOLedColors.ForeignKeyField = "SHOP_ID";
            this.grdSCOLedColors.Location = new System.Drawing.Point(7, 55);
            this.grdSCOLedColors.MainView = this.vwSCOLedColors;
            this.grdSCOLedColors.Name = "grdSCOLedColors";
            this.grdSCOLedColors.OrderBy = "sco_status";
            this.grdSCOLedColors.Size = new System.Drawing.Size(737, 274);
            this.grdSCOLedColors.TabIndex = 11;
            this.grdSCOLedColors.UseEmbeddedNavigator = true;
            this.grdSCOLedColors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwSCOLedColors});
            this.grdSCOLedColors.DataSourceChanged += new System.EventHandler(this.grdSCOLedColors_DataSourceChanged);
            // 
            // vwSCOLedColors
            // 
            this.vwSCOLedColors.GridControl = this.grdSCOLedColors;
            this.vwSCOLedColors.Name = "vwSCOLedColors";
            this.vwSCOLedColors.OptionsCustomization.AllowColumnMoving = false;
            this.vwSCOLedColors.OptionsCustomization.AllowFilter = false;
            this.vwSCOLedColors.OptionsCustomization.AllowGroup = false;
            this.vwSCOLedColors.OptionsMenu.EnableColumnMenu = false;
            this.vwSCOLedColors.OptionsMenu.EnableFooterMenu = false;
            this.vwSCOLedColors.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwSCOLedColors.OptionsView.EnableAppearanceEvenRow = true;
            this.vwSCOLedColors.OptionsView.EnableAppearanceOddRow = true;
            this.vwSCOLedColors.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwSCOLedColors.OptionsView.ShowGroupPanel = false;
            // 
            // lblShortDescription
            // 
            this.lblShortDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblShortDescription.Appearance.Options.UseBackColor = true;
            this.lblShortDescription.Appearance.Options.UseTextOptions = true;
            this.lblShortDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShortDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShortDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblShortDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShortDescription.Location = new System.Drawing.Point(7, 23);
            this.lblShortDescription.Name = "lblShortDescription";
            this.lblShortDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShortDescription.Size = new System.Drawing.Size(747, 26);
            this.lblShortDescription.TabIndex = 10;
            this.lblShortDescription.Text = "Defines the color schema to be used across all tills of the shop. Can be override" +
    "n at till level.";
            this.lblShortDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcRandomControl
            // 
            this.gcRandomControl.Controls.Add(this.medDescription);
            this.gcRandomControl.Controls.Add(this.teEveryNrTransactions);
            this.gcRandomControl.Controls.Add(this.teAboveAmount);
            this.gcRandomControl.Controls.Add(this.lblControlMessage);
            this.gcRandomControl.Controls.Add(this.lblEveryNrTransactions);
            this.gcRandomControl.Controls.Add(this.lblAboveAmount);
            this.gcRandomControl.Controls.Add(this.chkRandomControl);
            this.gcRandomControl.Location = new System.Drawing.Point(4, 6);
            this.gcRandomControl.Name = "gcRandomControl";
            this.gcRandomControl.Size = new System.Drawing.Size(749, 148);
            this.gcRandomControl.TabIndex = 2;
            this.gcRandomControl.Text = "Random control configuration";
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "SCO_RC_MESSAGE";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblControlMessage;
            this.medDescription.Location = new System.Drawing.Point(272, 23);
            this.medDescription.Name = "medDescription";
            ((DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)(this.medDescription.Properties)).MaxLength = 40;
            this.medDescription.Size = new System.Drawing.Size(359, 20);
            this.medDescription.TabIndex = 4;
            // 
            // lblControlMessage
            // 
            this.lblControlMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblControlMessage.Appearance.Options.UseBackColor = true;
            this.lblControlMessage.Appearance.Options.UseTextOptions = true;
            this.lblControlMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblControlMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblControlMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblControlMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblControlMessage.Location = new System.Drawing.Point(7, 19);
            this.lblControlMessage.Name = "lblControlMessage";
            this.lblControlMessage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblControlMessage.Size = new System.Drawing.Size(259, 26);
            this.lblControlMessage.TabIndex = 3;
            this.lblControlMessage.Text = "Control message";
            this.lblControlMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teEveryNrTransactions
            // 
            this.teEveryNrTransactions.DbController = this.dbController;
            this.teEveryNrTransactions.DbFieldName = "SCO_RC_NR_TRX";
            this.teEveryNrTransactions.LabelControl = this.lblEveryNrTransactions;
            this.teEveryNrTransactions.Location = new System.Drawing.Point(272, 49);
            this.teEveryNrTransactions.Name = "teEveryNrTransactions";
            this.teEveryNrTransactions.Size = new System.Drawing.Size(119, 20);
            this.teEveryNrTransactions.TabIndex = 6;
            // 
            // lblEveryNrTransactions
            // 
            this.lblEveryNrTransactions.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblEveryNrTransactions.Appearance.Options.UseBackColor = true;
            this.lblEveryNrTransactions.Appearance.Options.UseTextOptions = true;
            this.lblEveryNrTransactions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEveryNrTransactions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEveryNrTransactions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEveryNrTransactions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEveryNrTransactions.Location = new System.Drawing.Point(7, 45);
            this.lblEveryNrTransactions.Name = "lblEveryNrTransactions";
            this.lblEveryNrTransactions.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEveryNrTransactions.Size = new System.Drawing.Size(259, 26);
            this.lblEveryNrTransactions.TabIndex = 5;
            this.lblEveryNrTransactions.Text = "Every X transactions";
            this.lblEveryNrTransactions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teAboveAmount
            // 
            this.teAboveAmount.DbController = this.dbController;
            this.teAboveAmount.DbFieldName = "SCO_RC_AMOUNT";
            this.teAboveAmount.LabelControl = this.lblAboveAmount;
            this.teAboveAmount.Location = new System.Drawing.Point(272, 75);
            this.teAboveAmount.Name = "teAboveAmount";
            this.teAboveAmount.Size = new System.Drawing.Size(119, 20);
            this.teAboveAmount.TabIndex = 8;
            // 
            // lblAboveAmount
            // 
            this.lblAboveAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblAboveAmount.Appearance.Options.UseBackColor = true;
            this.lblAboveAmount.Appearance.Options.UseTextOptions = true;
            this.lblAboveAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAboveAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAboveAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblAboveAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAboveAmount.Location = new System.Drawing.Point(7, 71);
            this.lblAboveAmount.Name = "lblAboveAmount";
            this.lblAboveAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAboveAmount.Size = new System.Drawing.Size(259, 26);
            this.lblAboveAmount.TabIndex = 7;
            this.lblAboveAmount.Text = "Above amount";
            this.lblAboveAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkRandomControl
            // 
            this.chkRandomControl.DbController = this.dbController;
            this.chkRandomControl.DbFieldName = "SCO_RC_ENABLED";
            this.chkRandomControl.Location = new System.Drawing.Point(7, 103);
            this.chkRandomControl.Name = "chkRandomControl";
            this.chkRandomControl.Properties.Caption = "Enabled";
            this.chkRandomControl.Size = new System.Drawing.Size(220, 19);
            this.chkRandomControl.TabIndex = 2;
            // 
            // shopOpenFileDialog
            // 
            this.shopOpenFileDialog.FileName = null;
            this.shopOpenFileDialog.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
            this.shopOpenFileDialog.Title = "Choose a bitmap file";
            // 
            // InjectedShopsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1201, 736);
            this.Name = "InjectedShopsForm";
            this.Text = "InjectedShopsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtpSCOShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlShopSCO)).EndInit();
            this.tabControlShopSCO.ResumeLayout(false);
            this.tpShopSCOConfigPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Menus)).EndInit();
            this.grpSCOImagesSize_Menus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSCOMnuPictureHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOMnuPictureWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShopsEnableStatus)).EndInit();
            this.gcShopsEnableStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdShopsStatusConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShopsStatusConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperator)).EndInit();
            this.gcOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edAdministratorPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSCOOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Groups)).EndInit();
            this.grpSCOImagesSize_Groups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSCOGroupPictureHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOGroupPictureWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOutOfOrder)).EndInit();
            this.gcOutOfOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.medOutOfOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImagesSize_Articles)).EndInit();
            this.grpSCOImagesSize_Articles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSCOArtPictureHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOArtPictureWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOImages)).EndInit();
            this.grpSCOImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbshopSCOImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopSCOImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopSCOImages)).EndInit();
            this.tpShopSCOConfigPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOverrideColorsConfiguration)).EndInit();
            this.gcOverrideColorsConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSCOLedColors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSCOLedColors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcRandomControl)).EndInit();
            this.gcRandomControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teEveryNrTransactions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teAboveAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRandomControl.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
