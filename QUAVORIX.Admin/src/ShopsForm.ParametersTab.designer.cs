namespace QUAVORIX.Admin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    
    using System.Threading;
    
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTab;
    
    using QUAVORIX.SharedData;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Utilities;
    using QUAVORIX.Utilities.Win;
    
    
    /// <summary>
    /// The form for inserting/updating/deleting a shop
    /// </summary>
    public partial class ShopsForm : FormBase
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopsForm));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.lblDrawerCountRetries.Size = new System.Drawing.Size(132, 26);
            this.lblDrawerCountRetries.TabIndex = 7;
            this.lblDrawerCountRetries.Text = "Drawer count retries";
            this.lblDrawerCountRetries.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkDrawerChequesDetails
            // 
            this.chkDrawerChequesDetails.DbController = this.dbController;
            this.chkDrawerChequesDetails.DbFieldName = "DRAWER_CHEQUES_DETAILS";
            this.chkDrawerChequesDetails.Location = new System.Drawing.Point(7, 47);
            this.chkDrawerChequesDetails.Name = "chkDrawerChequesDetails";
            this.chkDrawerChequesDetails.Properties.Caption = "Drawer count cheques details";
            this.chkDrawerChequesDetails.Size = new System.Drawing.Size(304, 20);
            this.chkDrawerChequesDetails.TabIndex = 2;
            // 
            // dbFinalDrawerCountMandatory
            // 
            this.dbFinalDrawerCountMandatory.DbController = this.dbController;
            this.dbFinalDrawerCountMandatory.DbFieldName = "FINAL_DRAWER_COUNT_MANDATORY";
            this.dbFinalDrawerCountMandatory.Location = new System.Drawing.Point(339, 47);
            this.dbFinalDrawerCountMandatory.Name = "dbFinalDrawerCountMandatory";
            this.dbFinalDrawerCountMandatory.Properties.Caption = "Final drawer count mandatory";
            this.dbFinalDrawerCountMandatory.Size = new System.Drawing.Size(313, 20);
            this.dbFinalDrawerCountMandatory.TabIndex = 3;
            // 
            // dbDrawerCreditcardsDetails
            // 
            this.dbDrawerCreditcardsDetails.DbController = this.dbController;
            this.dbDrawerCreditcardsDetails.DbFieldName = "DRAWER_CREDITCARDS_DETAILS";
            this.dbDrawerCreditcardsDetails.Location = new System.Drawing.Point(7, 24);
            this.dbDrawerCreditcardsDetails.Name = "dbDrawerCreditcardsDetails";
            this.dbDrawerCreditcardsDetails.Properties.Caption = "Drawer count creditcards details";
            this.dbDrawerCreditcardsDetails.Size = new System.Drawing.Size(304, 20);
            this.dbDrawerCreditcardsDetails.TabIndex = 0;
            // 
            // dbInitalDrawerCountMandatory
            // 
            this.dbInitalDrawerCountMandatory.DbController = this.dbController;
            this.dbInitalDrawerCountMandatory.DbFieldName = "INITIAL_DRAWER_COUNT_MANDATORY";
            this.dbInitalDrawerCountMandatory.Location = new System.Drawing.Point(339, 24);
            this.dbInitalDrawerCountMandatory.Name = "dbInitalDrawerCountMandatory";
            this.dbInitalDrawerCountMandatory.Properties.Caption = "Initial drawer count mandatory";
            this.dbInitalDrawerCountMandatory.Size = new System.Drawing.Size(313, 20);
            this.dbInitalDrawerCountMandatory.TabIndex = 1;
            // 
            // tabParameters
            // 
            this.tabParameters.Controls.Add(this.grpOtherParameters);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Size = new System.Drawing.Size(676, 418);
            this.tabParameters.Text = "Parameters";
            // 
            // grpOtherParameters
            // 
            this.grpOtherParameters.Controls.Add(this.chkPrintTransactionBarcode);
            this.grpOtherParameters.Controls.Add(this.gcLocalDBParameters);
            this.grpOtherParameters.Controls.Add(this.gcP2PParameters);
            this.grpOtherParameters.Controls.Add(this.gcDietaryParameters);
            this.grpOtherParameters.Controls.Add(this.frDBEncryptionKey);
            this.grpOtherParameters.Controls.Add(this.edTCPConnectionTimeout);
            this.grpOtherParameters.Controls.Add(this.lblTCPConnectionTimeout);
            this.grpOtherParameters.Controls.Add(this.chkMultipleLogin);
            this.grpOtherParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOtherParameters.Location = new System.Drawing.Point(0, 0);
            this.grpOtherParameters.Name = "grpOtherParameters";
            this.grpOtherParameters.Size = new System.Drawing.Size(676, 418);
            this.grpOtherParameters.TabIndex = 1;
            this.grpOtherParameters.Text = "Parameters";
            // 
            // chkPrintTransactionBarcode
            // 
            this.chkPrintTransactionBarcode.DbController = this.dbController;
            this.chkPrintTransactionBarcode.DbFieldName = "PRINT_TRANSACTION_BARCODE";
            this.chkPrintTransactionBarcode.Location = new System.Drawing.Point(11, 54);
            this.chkPrintTransactionBarcode.Name = "chkPrintTransactionBarcode";
            this.chkPrintTransactionBarcode.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPrintTransactionBarcode.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.chkPrintTransactionBarcode.Properties.AutoHeight = false;
            this.chkPrintTransactionBarcode.Properties.Caption = "Print transaction barcode";
            this.chkPrintTransactionBarcode.Size = new System.Drawing.Size(168, 26);
            toolTipTitleItem1.Appearance.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem1.Text = "Print transaction barcode:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If checked the trans-id-barcode is added to the XML for the prints";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.chkPrintTransactionBarcode.SuperTip = superToolTip1;
            this.chkPrintTransactionBarcode.TabIndex = 42;
            // 
            // gcLocalDBParameters
            // 
            this.gcLocalDBParameters.Controls.Add(this.chkEncryptLocalDB);
            this.gcLocalDBParameters.Controls.Add(this.edDBEncryptionKey);
            this.gcLocalDBParameters.Controls.Add(this.lblDBEncryptionKey);
            this.gcLocalDBParameters.Controls.Add(this.edPartialLocalDbCustomersDays);
            this.gcLocalDBParameters.Controls.Add(this.lblPartialLocalDbArticlesDays);
            this.gcLocalDBParameters.Controls.Add(this.lblPartialLocalDbCustomersDays);
            this.gcLocalDBParameters.Controls.Add(this.edPartialLocalDbArticlesDays);
            this.gcLocalDBParameters.Location = new System.Drawing.Point(6, 86);
            this.gcLocalDBParameters.Name = "gcLocalDBParameters";
            this.gcLocalDBParameters.Size = new System.Drawing.Size(489, 132);
            this.gcLocalDBParameters.TabIndex = 41;
            this.gcLocalDBParameters.Text = "Local database parameters";
            // 
            // chkEncryptLocalDB
            // 
            this.chkEncryptLocalDB.DbController = this.dbController;
            this.chkEncryptLocalDB.DbFieldName = "ENCRYPT_LOCAL_DB";
            this.chkEncryptLocalDB.Location = new System.Drawing.Point(6, 23);
            this.chkEncryptLocalDB.Name = "chkEncryptLocalDB";
            this.chkEncryptLocalDB.Properties.AutoHeight = false;
            this.chkEncryptLocalDB.Properties.Caption = "Encrypt Local DB";
            this.chkEncryptLocalDB.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkEncryptLocalDB.Size = new System.Drawing.Size(218, 26);
            this.chkEncryptLocalDB.TabIndex = 2;
            this.chkEncryptLocalDB.CheckedChanged += new System.EventHandler(this.chkEncryptLocalDB_CheckedChanged);
            // 
            // edDBEncryptionKey
            // 
            this.edDBEncryptionKey.DbController = null;
            this.edDBEncryptionKey.DbFieldName = "LOCAL_DB_ENCRYPTION_KEY";
            this.edDBEncryptionKey.LabelControl = this.lblDBEncryptionKey;
            this.edDBEncryptionKey.Location = new System.Drawing.Point(211, 52);
            this.edDBEncryptionKey.Name = "edDBEncryptionKey";
            this.edDBEncryptionKey.Properties.PasswordChar = '•';
            this.edDBEncryptionKey.Size = new System.Drawing.Size(247, 20);
            toolTipTitleItem2.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            toolTipTitleItem2.Appearance.Options.UseImage = true;
            toolTipTitleItem2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            toolTipTitleItem2.Text = "Local DB Encryption Key";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "It is the key used for encrypting the local database of the cash registers for t" +
    "he current shop.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.edDBEncryptionKey.SuperTip = superToolTip2;
            this.edDBEncryptionKey.TabIndex = 3;
            // 
            // lblDBEncryptionKey
            // 
            this.lblDBEncryptionKey.Appearance.Options.UseTextOptions = true;
            this.lblDBEncryptionKey.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDBEncryptionKey.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDBEncryptionKey.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDBEncryptionKey.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDBEncryptionKey.Location = new System.Drawing.Point(6, 47);
            this.lblDBEncryptionKey.Name = "lblDBEncryptionKey";
            this.lblDBEncryptionKey.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDBEncryptionKey.Size = new System.Drawing.Size(194, 26);
            this.lblDBEncryptionKey.TabIndex = 7;
            this.lblDBEncryptionKey.Text = "Local DB Encryption Key";
            this.lblDBEncryptionKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPartialLocalDbCustomersDays
            // 
            this.edPartialLocalDbCustomersDays.DbController = this.dbController;
            this.edPartialLocalDbCustomersDays.DbFieldName = "PARTIAL_LOCALDB_CUST_DAYS";
            this.edPartialLocalDbCustomersDays.Location = new System.Drawing.Point(211, 104);
            this.edPartialLocalDbCustomersDays.Name = "edPartialLocalDbCustomersDays";
            this.edPartialLocalDbCustomersDays.Size = new System.Drawing.Size(74, 20);
            this.edPartialLocalDbCustomersDays.TabIndex = 5;
            // 
            // lblPartialLocalDbArticlesDays
            // 
            this.lblPartialLocalDbArticlesDays.Appearance.Options.UseTextOptions = true;
            this.lblPartialLocalDbArticlesDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPartialLocalDbArticlesDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPartialLocalDbArticlesDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPartialLocalDbArticlesDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPartialLocalDbArticlesDays.Location = new System.Drawing.Point(6, 74);
            this.lblPartialLocalDbArticlesDays.Name = "lblPartialLocalDbArticlesDays";
            this.lblPartialLocalDbArticlesDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPartialLocalDbArticlesDays.Size = new System.Drawing.Size(197, 26);
            this.lblPartialLocalDbArticlesDays.TabIndex = 1;
            this.lblPartialLocalDbArticlesDays.Text = "Partial LocalDB usage days for articles";
            this.lblPartialLocalDbArticlesDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPartialLocalDbCustomersDays
            // 
            this.lblPartialLocalDbCustomersDays.Appearance.Options.UseTextOptions = true;
            this.lblPartialLocalDbCustomersDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPartialLocalDbCustomersDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPartialLocalDbCustomersDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPartialLocalDbCustomersDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPartialLocalDbCustomersDays.Location = new System.Drawing.Point(6, 104);
            this.lblPartialLocalDbCustomersDays.Name = "lblPartialLocalDbCustomersDays";
            this.lblPartialLocalDbCustomersDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPartialLocalDbCustomersDays.Size = new System.Drawing.Size(205, 26);
            this.lblPartialLocalDbCustomersDays.TabIndex = 4;
            this.lblPartialLocalDbCustomersDays.Text = "Partial LocalDB usage days for customers";
            this.lblPartialLocalDbCustomersDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPartialLocalDbArticlesDays
            // 
            this.edPartialLocalDbArticlesDays.DbController = this.dbController;
            this.edPartialLocalDbArticlesDays.DbFieldName = "PARTIAL_LOCALDB_ART_DAYS";
            this.edPartialLocalDbArticlesDays.Location = new System.Drawing.Point(211, 78);
            this.edPartialLocalDbArticlesDays.Name = "edPartialLocalDbArticlesDays";
            this.edPartialLocalDbArticlesDays.Size = new System.Drawing.Size(74, 20);
            this.edPartialLocalDbArticlesDays.TabIndex = 4;
            // 
            // gcP2PParameters
            // 
            this.gcP2PParameters.Controls.Add(this.dbP2PProtocolType);
            this.gcP2PParameters.Controls.Add(this.lblProtocolType);
            this.gcP2PParameters.Controls.Add(this.chkMobileDevicesSendDB);
            this.gcP2PParameters.Location = new System.Drawing.Point(6, 224);
            this.gcP2PParameters.Name = "gcP2PParameters";
            this.gcP2PParameters.Size = new System.Drawing.Size(489, 90);
            this.gcP2PParameters.TabIndex = 40;
            this.gcP2PParameters.Text = "P2P Parameters";
            // 
            // dbP2PProtocolType
            // 
            this.dbP2PProtocolType.ComboFillSql = null;
            this.dbP2PProtocolType.DbController = this.dbController;
            this.dbP2PProtocolType.DbFieldName = "P2P_PROTOCOL_TYPE";
            this.dbP2PProtocolType.DefaultValue = 1;
            this.dbP2PProtocolType.EditValue = 2;
            this.dbP2PProtocolType.LabelControl = this.lblProtocolType;
            this.dbP2PProtocolType.Location = new System.Drawing.Point(211, 29);
            this.dbP2PProtocolType.Name = "dbP2PProtocolType";
            this.dbP2PProtocolType.NullDescription = "";
            this.dbP2PProtocolType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbP2PProtocolType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use dynamic addresses IPV4", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use static addresses IPV4", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use static addresses IPV6", 3, -1)});
            this.dbP2PProtocolType.Properties.PopupSizeable = true;
            this.dbP2PProtocolType.Size = new System.Drawing.Size(247, 20);
            this.dbP2PProtocolType.TabIndex = 6;
            // 
            // lblProtocolType
            // 
            this.lblProtocolType.Appearance.Options.UseTextOptions = true;
            this.lblProtocolType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblProtocolType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProtocolType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblProtocolType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProtocolType.Location = new System.Drawing.Point(5, 23);
            this.lblProtocolType.Name = "lblProtocolType";
            this.lblProtocolType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblProtocolType.Size = new System.Drawing.Size(205, 26);
            this.lblProtocolType.TabIndex = 40;
            this.lblProtocolType.Text = "Use P2P protocol type";
            this.lblProtocolType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkMobileDevicesSendDB
            // 
            this.chkMobileDevicesSendDB.DbController = this.dbController;
            this.chkMobileDevicesSendDB.DbFieldName = "MOBILE_DEVICES_SEND_DB";
            this.chkMobileDevicesSendDB.Location = new System.Drawing.Point(5, 53);
            this.chkMobileDevicesSendDB.Name = "chkMobileDevicesSendDB";
            this.chkMobileDevicesSendDB.Properties.AutoHeight = false;
            this.chkMobileDevicesSendDB.Properties.Caption = "Mobile devices send DB";
            this.chkMobileDevicesSendDB.Size = new System.Drawing.Size(221, 26);
            this.chkMobileDevicesSendDB.TabIndex = 7;
            // 
            // gcDietaryParameters
            // 
            this.gcDietaryParameters.Controls.Add(this.chkDisableButtons);
            this.gcDietaryParameters.Controls.Add(this.dbEnableImagesReminders);
            this.gcDietaryParameters.Controls.Add(this.lblEnableImagesReminders);
            this.gcDietaryParameters.Location = new System.Drawing.Point(6, 320);
            this.gcDietaryParameters.Name = "gcDietaryParameters";
            this.gcDietaryParameters.Size = new System.Drawing.Size(489, 93);
            this.gcDietaryParameters.TabIndex = 39;
            this.gcDietaryParameters.Text = "Dietary parameters";
            // 
            // chkDisableButtons
            // 
            this.chkDisableButtons.DbController = this.dbController;
            this.chkDisableButtons.DbFieldName = "DIETARY_DISABLE_BUTTONS";
            this.chkDisableButtons.Location = new System.Drawing.Point(8, 54);
            this.chkDisableButtons.Name = "chkDisableButtons";
            this.chkDisableButtons.Properties.AutoHeight = false;
            this.chkDisableButtons.Properties.Caption = "Disable buttons";
            this.chkDisableButtons.Size = new System.Drawing.Size(216, 26);
            this.chkDisableButtons.TabIndex = 9;
            this.chkDisableButtons.ToolTip = "If selected in presence of a customer into transaction the buttons related to it" +
    "ems to which the customer is allergic will be disabled.";
            // 
            // dbEnableImagesReminders
            // 
            this.dbEnableImagesReminders.ComboFillSql = null;
            this.dbEnableImagesReminders.DbController = this.dbController;
            this.dbEnableImagesReminders.DbFieldName = "ENABLE_IMAGES_REMINDERS";
            this.dbEnableImagesReminders.DefaultValue = -1;
            this.dbEnableImagesReminders.LabelControl = this.lblEnableImagesReminders;
            this.dbEnableImagesReminders.Location = new System.Drawing.Point(209, 28);
            this.dbEnableImagesReminders.Name = "dbEnableImagesReminders";
            this.dbEnableImagesReminders.NullDescription = "Use default";
            this.dbEnableImagesReminders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.dbEnableImagesReminders.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enable", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Disable", 2, -1)});
            this.dbEnableImagesReminders.Properties.PopupSizeable = true;
            this.dbEnableImagesReminders.Size = new System.Drawing.Size(108, 20);
            this.dbEnableImagesReminders.TabIndex = 8;
            this.dbEnableImagesReminders.ToolTip = "Show as reminder the allergens\'\'s small images under the keys, overrides the paramete" +
    "r at the level of the system parameters";
            // 
            // lblEnableImagesReminders
            // 
            this.lblEnableImagesReminders.Appearance.Options.UseTextOptions = true;
            this.lblEnableImagesReminders.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEnableImagesReminders.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEnableImagesReminders.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblEnableImagesReminders.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEnableImagesReminders.Location = new System.Drawing.Point(8, 22);
            this.lblEnableImagesReminders.Name = "lblEnableImagesReminders";
            this.lblEnableImagesReminders.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEnableImagesReminders.Size = new System.Drawing.Size(191, 26);
            this.lblEnableImagesReminders.TabIndex = 38;
            this.lblEnableImagesReminders.Text = "Enable images reminders";
            this.lblEnableImagesReminders.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frDBEncryptionKey
            // 
            this.frDBEncryptionKey.BackColor = System.Drawing.Color.Red;
            this.frDBEncryptionKey.DbController = this.dbController;
            this.frDBEncryptionKey.DbFieldName = "LOCAL_DB_ENCRYPTION_KEY";
            this.frDBEncryptionKey.Location = new System.Drawing.Point(599, 82);
            this.frDBEncryptionKey.Name = "frDBEncryptionKey";
            this.frDBEncryptionKey.Size = new System.Drawing.Size(120, 26);
            this.frDBEncryptionKey.TabIndex = 8;
            // 
            // edTCPConnectionTimeout
            // 
            this.edTCPConnectionTimeout.DbController = this.dbController;
            this.edTCPConnectionTimeout.DbFieldName = "TCP_CONNECTION_TIMEOUT";
            this.edTCPConnectionTimeout.DefaultValue = "5";
            this.edTCPConnectionTimeout.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edTCPConnectionTimeout.LabelControl = this.lblTCPConnectionTimeout;
            this.edTCPConnectionTimeout.Location = new System.Drawing.Point(419, 25);
            this.edTCPConnectionTimeout.Name = "edTCPConnectionTimeout";
            this.edTCPConnectionTimeout.Properties.Appearance.Options.UseTextOptions = true;
            this.edTCPConnectionTimeout.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTCPConnectionTimeout.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTCPConnectionTimeout.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTCPConnectionTimeout.Size = new System.Drawing.Size(75, 20);
            toolTipTitleItem3.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image3")));
            toolTipTitleItem3.Appearance.Options.UseImage = true;
            toolTipTitleItem3.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image4")));
            toolTipTitleItem3.Text = "TCP Connection Timeout";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "This value, expressed in seconds, defines the maximum number of seconds the syst" +
    "em waits when opening a new connection over the TCP P2P Channel. \r\nThe default v" +
    "alue is 5 seconds.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.edTCPConnectionTimeout.SuperTip = superToolTip3;
            this.edTCPConnectionTimeout.TabIndex = 1;
            // 
            // lblTCPConnectionTimeout
            // 
            this.lblTCPConnectionTimeout.Appearance.Options.UseTextOptions = true;
            this.lblTCPConnectionTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTCPConnectionTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTCPConnectionTimeout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTCPConnectionTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTCPConnectionTimeout.Location = new System.Drawing.Point(215, 21);
            this.lblTCPConnectionTimeout.Name = "lblTCPConnectionTimeout";
            this.lblTCPConnectionTimeout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTCPConnectionTimeout.Size = new System.Drawing.Size(194, 26);
            this.lblTCPConnectionTimeout.TabIndex = 7;
            this.lblTCPConnectionTimeout.Text = "TCP Connection Timeout (seconds)";
            this.lblTCPConnectionTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkMultipleLogin
            // 
            this.chkMultipleLogin.DbController = this.dbController;
            this.chkMultipleLogin.DbFieldName = "OPERATOR_MULTIPLE_LOGIN";
            this.chkMultipleLogin.Location = new System.Drawing.Point(12, 22);
            this.chkMultipleLogin.Name = "chkMultipleLogin";
            this.chkMultipleLogin.Properties.Appearance.Options.UseTextOptions = true;
            this.chkMultipleLogin.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.chkMultipleLogin.Properties.AutoHeight = false;
            this.chkMultipleLogin.Properties.Caption = "Operator multiple login";
            this.chkMultipleLogin.Size = new System.Drawing.Size(168, 26);
            toolTipTitleItem4.Text = "VAT Precollection article:";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "It is a technical article used by the system\r\nto perform the collection of VAT ap" +
    "plied to\r\nprepayment recharge operations on \r\nprecollected cards (mainly for cou" +
    "ntry IT)";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.chkMultipleLogin.SuperTip = superToolTip4;
            this.chkMultipleLogin.TabIndex = 0;
            // 
            // xrtpPricelevelPriorities
            // 
            this.xrtpPricelevelPriorities.Controls.Add(this.gbNewPricelevelFallback);
            this.xrtpPricelevelPriorities.Controls.Add(this.lblInfoPricelevel);
            this.xrtpPricelevelPriorities.Controls.Add(this.btnDeletePricelevel);
            this.xrtpPricelevelPriorities.Controls.Add(this.btnPricelevelFallbackUp);
            this.xrtpPricelevelPriorities.Controls.Add(this.btnPricelevelFallbackDown);
            this.xrtpPricelevelPriorities.Controls.Add(this.grdPLChain);
            this.xrtpPricelevelPriorities.Name = "xrtpPricelevelPriorities";
            this.xrtpPricelevelPriorities.Size = new System.Drawing.Size(676, 418);
            this.xrtpPricelevelPriorities.Text = "Pricelevel fallback chain";
            // 
            // gbNewPricelevelFallback
            // 
            this.gbNewPricelevelFallback.Controls.Add(this.lblMainPricelevel);
            this.gbNewPricelevelFallback.Controls.Add(this.cbMainPricelevel);
            this.gbNewPricelevelFallback.Controls.Add(this.btnAddPricelevelFallback);
            this.gbNewPricelevelFallback.Controls.Add(this.lblAlternativePricelevel);
            this.gbNewPricelevelFallback.Controls.Add(this.cbAlternativePricelevel);
            this.gbNewPricelevelFallback.Location = new System.Drawing.Point(40, 3);
            this.gbNewPricelevelFallback.MaximumSize = new System.Drawing.Size(693, 94);
            this.gbNewPricelevelFallback.Name = "gbNewPricelevelFallback";
            this.gbNewPricelevelFallback.Size = new System.Drawing.Size(643, 88);
            this.gbNewPricelevelFallback.TabIndex = 0;
            this.gbNewPricelevelFallback.Text = "Insert new pricelevel";
            // 
            // lblMainPricelevel
            // 
            this.lblMainPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblMainPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMainPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMainPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblMainPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMainPricelevel.Location = new System.Drawing.Point(5, 25);
            this.lblMainPricelevel.Name = "lblMainPricelevel";
            this.lblMainPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMainPricelevel.Size = new System.Drawing.Size(196, 26);
            this.lblMainPricelevel.TabIndex = 0;
            this.lblMainPricelevel.Text = "Select pricelevel of interest";
            this.lblMainPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMainPricelevel
            // 
            this.cbMainPricelevel.AlphanumericSort = true;
            this.cbMainPricelevel.ComboFillSql = new string[] {
        "SELECT ",
        "p1.id,",
        "p1.code,",
        "COALESCE(lolfc2a.description, lslfc2a.description, p1.description)",
        "FROM pricelevels p1 ",
        "LEFT JOIN lan_pricelevels lolfc2a ON (lolfc2a.field_name = \'DESCRIPTION\' AND lolfc" +
            "2a.language_id = !!CurrentLanguageID AND lolfc2a.parent_id = p1.id)",
        "LEFT JOIN lan_pricelevels lslfc2a ON (lslfc2a.field_name = \'DESCRIPTION\' AND lslfc" +
            "2a.language_id = !!MainLanguageID AND lslfc2a.parent_id = p1.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter ",
        "!!ShopPricelevelFilter ",
        "ORDER BY p1.code"};
            this.cbMainPricelevel.DbController = null;
            this.cbMainPricelevel.DbFieldName = null;
            this.cbMainPricelevel.EditWidth = 80;
            this.cbMainPricelevel.LabelControl = this.lblMainPricelevel;
            this.cbMainPricelevel.Location = new System.Drawing.Point(207, 28);
            this.cbMainPricelevel.Name = "cbMainPricelevel";
            this.cbMainPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.cbMainPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbMainPricelevel.Size = new System.Drawing.Size(359, 20);
            this.cbMainPricelevel.TabIndex = 1;
            this.cbMainPricelevel.ToOpenFormName = null;
            // 
            // btnAddPricelevelFallback
            // 
            this.btnAddPricelevelFallback.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnAddPricelevelFallback.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.add;
            this.btnAddPricelevelFallback.Location = new System.Drawing.Point(586, 28);
            this.btnAddPricelevelFallback.Name = "btnAddPricelevelFallback";
            this.btnAddPricelevelFallback.Size = new System.Drawing.Size(46, 46);
            this.btnAddPricelevelFallback.TabIndex = 4;
            this.btnAddPricelevelFallback.Click += new System.EventHandler(this.btnAddPricelevelFallback_Click);
            // 
            // lblAlternativePricelevel
            // 
            this.lblAlternativePricelevel.Appearance.Options.UseTextOptions = true;
            this.lblAlternativePricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAlternativePricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAlternativePricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAlternativePricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAlternativePricelevel.Location = new System.Drawing.Point(5, 51);
            this.lblAlternativePricelevel.Name = "lblAlternativePricelevel";
            this.lblAlternativePricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAlternativePricelevel.Size = new System.Drawing.Size(196, 26);
            this.lblAlternativePricelevel.TabIndex = 2;
            this.lblAlternativePricelevel.Text = "Select alternative pricelevel";
            this.lblAlternativePricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAlternativePricelevel
            // 
            this.cbAlternativePricelevel.AlphanumericSort = true;
            this.cbAlternativePricelevel.ComboFillSql = new string[] {
        "SELECT ",
        "p1.id,",
        "p1.code,",
        "COALESCE(lolfc2a.description, lslfc2a.description, p1.description)",
        "FROM pricelevels p1 ",
        "LEFT JOIN lan_pricelevels lolfc2a ON (lolfc2a.field_name = \'DESCRIPTION\' AND lolfc" +
            "2a.language_id = !!CurrentLanguageID AND lolfc2a.parent_id = p1.id)",
        "LEFT JOIN lan_pricelevels lslfc2a ON (lslfc2a.field_name = \'DESCRIPTION\' AND lslfc" +
            "2a.language_id = !!MainLanguageID AND lslfc2a.parent_id = p1.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter ",
        "!!ShopPricelevelFilter ",
        "ORDER BY p1.code"};
            this.cbAlternativePricelevel.DbController = null;
            this.cbAlternativePricelevel.DbFieldName = null;
            this.cbAlternativePricelevel.EditWidth = 80;
            this.cbAlternativePricelevel.LabelControl = this.lblAlternativePricelevel;
            this.cbAlternativePricelevel.Location = new System.Drawing.Point(207, 54);
            this.cbAlternativePricelevel.Name = "cbAlternativePricelevel";
            this.cbAlternativePricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.cbAlternativePricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAlternativePricelevel.Size = new System.Drawing.Size(359, 20);
            this.cbAlternativePricelevel.TabIndex = 3;
            this.cbAlternativePricelevel.ToOpenFormName = null;
            // 
            // lblInfoPricelevel
            // 
            this.lblInfoPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblInfoPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblInfoPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblInfoPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblInfoPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblInfoPricelevel.Location = new System.Drawing.Point(40, 97);
            this.lblInfoPricelevel.Name = "lblInfoPricelevel";
            this.lblInfoPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInfoPricelevel.Size = new System.Drawing.Size(489, 21);
            this.lblInfoPricelevel.TabIndex = 1;
            this.lblInfoPricelevel.Text = "Move alternative pricelevels in priority order (top row gets highest priority)";
            this.lblInfoPricelevel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnDeletePricelevel
            // 
            this.btnDeletePricelevel.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnDeletePricelevel.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Delete;
            this.btnDeletePricelevel.Location = new System.Drawing.Point(3, 189);
            this.btnDeletePricelevel.Name = "btnDeletePricelevel";
            this.btnDeletePricelevel.Size = new System.Drawing.Size(32, 28);
            this.btnDeletePricelevel.TabIndex = 4;
            this.btnDeletePricelevel.Click += new System.EventHandler(this.btnDeletePricelevel_Click);
            // 
            // btnPricelevelFallbackUp
            // 
            this.btnPricelevelFallbackUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnPricelevelFallbackUp.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.arrow_up;
            this.btnPricelevelFallbackUp.Location = new System.Drawing.Point(3, 124);
            this.btnPricelevelFallbackUp.Name = "btnPricelevelFallbackUp";
            this.btnPricelevelFallbackUp.Size = new System.Drawing.Size(32, 28);
            this.btnPricelevelFallbackUp.TabIndex = 2;
            this.btnPricelevelFallbackUp.Click += new System.EventHandler(this.btnPricelevelFallbackUp_Click);
            // 
            // btnPricelevelFallbackDown
            // 
            this.btnPricelevelFallbackDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnPricelevelFallbackDown.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.arrow_down;
            this.btnPricelevelFallbackDown.Location = new System.Drawing.Point(3, 157);
            this.btnPricelevelFallbackDown.Name = "btnPricelevelFallbackDown";
            this.btnPricelevelFallbackDown.Size = new System.Drawing.Size(32, 28);
            this.btnPricelevelFallbackDown.TabIndex = 3;
            this.btnPricelevelFallbackDown.Click += new System.EventHandler(this.btnPricelevelFallbackDown_Click);
            // 
            // grdPLChain
            // 
            this.grdPLChain.CanMerge = false;
            this.grdPLChain.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPLChain.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData(FldNamePricelevelId, "Pricelevel", new string[] {
                        "SELECT ",
                        "p1.id,",
                        "CAST(p1.code AS VARCHAR(30))||\' \'||COALESCE(lolfc2a.description, lslfc2a.description, p1.description)",
                        "FROM pricelevels p1 ",
                        "LEFT JOIN lan_pricelevels lolfc2a ON (lolfc2a.field_name = \'DESCRIPTION\' AND lolfc" +
                            "2a.language_id = !!CurrentLanguageID AND lolfc2a.parent_id = p1.id)",
                        "LEFT JOIN lan_pricelevels lslfc2a ON (lslfc2a.field_name = \'DESCRIPTION\' AND lslfc" +
                            "2a.language_id = !!MainLanguageID AND lslfc2a.parent_id = p1.id)",
                        "WHERE 1=1",
                        "!!ShopPricelevelFilter"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.Int, false, DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData("ALT_PRICELEVEL_ID", "Alternative pricelevel", new string[] {
                        "SELECT ",
                        "p2.id,",
                        "CAST(p2.code AS VARCHAR(30))||\' \'||COALESCE(lolfc2.description, lslfc2.description, p2.description)",
                        "FROM pricelevels p2 ",
                        "LEFT JOIN lan_pricelevels lolfc2 ON (lolfc2.field_name = \'DESCRIPTION\' AND lolfc2.lan" +
                            "guage_id = !!CurrentLanguageID AND lolfc2.parent_id = p2.id)",
                        "LEFT JOIN lan_pricelevels lslfc2 ON (lslfc2.field_name = \'DESCRIPTION\' AND lslfc2.langu" +
                            "age_id = !!MainLanguageID AND lslfc2.parent_id = p2.id)",
                        "WHERE 1=1",
                        "!!ShopPricelevelFilter"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.Int, false, DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData(FldNamePriority, "Priority", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Hidden, null, System.Drawing.Color.Red, GridColumnFieldTypes.Int, false, DbSortMode.Default)});
            this.grdPLChain.DbController = this.dbController;
            this.grdPLChain.DbTableName = TblNamePLFallbacks;
            this.grdPLChain.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPLChain.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPLChain.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPLChain.ForeignKeyField = "SHOP_ID";
            this.grdPLChain.Location = new System.Drawing.Point(40, 124);
            this.grdPLChain.MainView = this.gvwPLChain;
            this.grdPLChain.Name = "grdPLChain";
            this.grdPLChain.Size = new System.Drawing.Size(633, 291);
            this.grdPLChain.TabIndex = 5;
            this.grdPLChain.UseEmbeddedNavigator = true;
            this.grdPLChain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvwPLChain});
            // 
            // gvwPLChain
            // 
            this.gvwPLChain.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gvwPLChain.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.DetailTip.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.DetailTip.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gvwPLChain.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.Empty.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.Empty.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gvwPLChain.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.FixedLine.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.FixedLine.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gvwPLChain.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.FocusedCell.Options.UseFont = true;
            this.gvwPLChain.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gvwPLChain.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gvwPLChain.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.FocusedRow.Options.UseFont = true;
            this.gvwPLChain.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gvwPLChain.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.GroupButton.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gvwPLChain.Appearance.GroupButton.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gvwPLChain.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gvwPLChain.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gvwPLChain.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gvwPLChain.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gvwPLChain.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gvwPLChain.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.GroupRow.BackColor = System.Drawing.Color.SteelBlue;
            this.gvwPLChain.Appearance.GroupRow.ForeColor = System.Drawing.Color.Gainsboro;
            this.gvwPLChain.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.GroupRow.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gvwPLChain.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gvwPLChain.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gvwPLChain.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gvwPLChain.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gvwPLChain.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gvwPLChain.Appearance.HorzLine.Options.UseBackColor = true;
            this.gvwPLChain.Appearance.HorzLine.Options.UseForeColor = true;
        }
    }
}
