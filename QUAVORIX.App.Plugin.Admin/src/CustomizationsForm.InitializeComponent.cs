/*
 * Builds a six-tab editor whose field editors and grids share dbController, set to the SHOPS
 * table; each grid links its own table by a foreign-key field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace QUAVORIX.App.Plugin.Admin
{
	public partial class CustomizationsForm : FormBase
	{
		/// <summary>
		/// Layout stays suspended and BeginInit pending until every control is configured, then
		/// EndInit and ResumeLayout run; gbTakeAway and gdTAOpenings start disabled, and
		/// grdGroupImages and grdShopMenus start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.sourceTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.ArticlesFormPage = new DevExpress.XtraTab.XtraTabPage();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.gdCustomLabels = new QUAVORIX.Admin.Components.DbGrid();
			this.gvCustomLabels = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.llCopyToAllShops = new System.Windows.Forms.LinkLabel();
			this.gdShopVisibility = new QUAVORIX.Admin.Components.DbGrid();
			this.gvShopVisibility = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.GroupsFormPage = new DevExpress.XtraTab.XtraTabPage();
			this.grpGroupImage = new System.Windows.Forms.GroupBox();
			this.grdGroupImages = new QUAVORIX.Admin.Components.DbGrid();
			this.vwGroupImages = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.btnClearImage = new DevExpress.XtraEditors.SimpleButton();
			this.btnSetImage = new DevExpress.XtraEditors.SimpleButton();
			this.pbGroupImage = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbGroupAppOrder = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblGroupAppOrder = new System.Windows.Forms.Label();
			this.cbVisibleToApp = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.cbVisibleToAppTA = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ShopsFormPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.dbCheckEditEnableExport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.tbAppCurrency = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label11 = new System.Windows.Forms.Label();
			this.tbAppDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label10 = new System.Windows.Forms.Label();
			this.cbMyStatus = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.dbTextShopOpenings = new QUAVORIX.Admin.Components.DbMemoEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.grdOpenings = new QUAVORIX.Admin.Components.DbGrid();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tbEmail = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblAddress3 = new System.Windows.Forms.Label();
			this.lblAddress2 = new System.Windows.Forms.Label();
			this.tbAddress3 = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tbAddress2 = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tbAddress1 = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblAddress1 = new System.Windows.Forms.Label();
			this.lblExtraInfos = new System.Windows.Forms.Label();
			this.tbExtraInfos = new QUAVORIX.Admin.Components.DbMemoEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.tbLongitude = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tbLatitude = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblPhone = new System.Windows.Forms.Label();
			this.tbPhone = new QUAVORIX.Admin.Components.DbTextEdit();
			this.ShopsFormPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.dbSearchCB_Till_AutoProc = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbPaypalSignature = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tbPaypalPassword = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.tbPaypalUserID = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.gbTakeAway = new System.Windows.Forms.GroupBox();
			this.grpOrderTemplates = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
			this.lbOrdInvoiceTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbOrdInvoiceTemplate = new QUAVORIX.Admin.Components.DbComboBox();
			this.lbOrderTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbOrderTemplate = new QUAVORIX.Admin.Components.DbComboBox();
			this.cbTAProdCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cbAutoProcessOrders = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.gdTAOpenings = new QUAVORIX.Admin.Components.DbGrid();
			this.gvTAOpenings = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tbTAToProdCenters = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.tbTAMaxModification = new QUAVORIX.Admin.Components.DbTextEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.cbTaOverrideHours = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.cbTakeAwayEnabled = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.ShopsFormPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.btnAddImage = new DevExpress.XtraEditors.SimpleButton();
			this.pnlMenus = new System.Windows.Forms.Panel();
			this.grdShopMenus = new QUAVORIX.Admin.Components.DbGrid();
			this.vwShopMenus = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabVoiceOrderApp = new DevExpress.XtraTab.XtraTabPage();
			this.chkVoiceOrderEnableApp = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.SelfDeliveryHallComboApp = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.SelfDeliveryHallLabelApp = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.RiderDeliveryHallsComboApp = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblRiderDeliveryHallApp = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.mnuMenuImages = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sourceTabControl)).BeginInit();
			this.sourceTabControl.SuspendLayout();
			this.ArticlesFormPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gdCustomLabels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvCustomLabels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gdShopVisibility)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvShopVisibility)).BeginInit();
			this.GroupsFormPage.SuspendLayout();
			this.grpGroupImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdGroupImages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwGroupImages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGroupImage)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbGroupAppOrder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibleToApp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibleToAppTA.Properties)).BeginInit();
			this.ShopsFormPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dbCheckEditEnableExport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAppCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAppDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextShopOpenings.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdOpenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbEmail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbExtraInfos.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbLongitude.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbLatitude.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPhone.Properties)).BeginInit();
			this.ShopsFormPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dbSearchCB_Till_AutoProc.Properties)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalSignature.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalUserID.Properties)).BeginInit();
			this.gbTakeAway.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpOrderTemplates)).BeginInit();
			this.grpOrderTemplates.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbOrdInvoiceTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbOrderTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTAProdCenter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbAutoProcessOrders.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gdTAOpenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTAOpenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTAToProdCenters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTAMaxModification.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTaOverrideHours.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTakeAwayEnabled.Properties)).BeginInit();
			this.ShopsFormPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdShopMenus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwShopMenus)).BeginInit();
			this.tabVoiceOrderApp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkVoiceOrderEnableApp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SelfDeliveryHallComboApp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RiderDeliveryHallsComboApp.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.sourceTabControl);
			this.pnlControls.Size = new System.Drawing.Size(707, 648);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "SHOPS";
			this.dbController.MultipleSelection = false;
			// 
			// sourceTabControl
			// 
			this.sourceTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sourceTabControl.Location = new System.Drawing.Point(2, 2);
			this.sourceTabControl.Name = "sourceTabControl";
			this.sourceTabControl.SelectedTabPage = this.ArticlesFormPage;
			this.sourceTabControl.Size = new System.Drawing.Size(703, 644);
			this.sourceTabControl.TabIndex = 1;
			this.sourceTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.ArticlesFormPage,
			this.GroupsFormPage,
			this.ShopsFormPage1,
			this.ShopsFormPage2,
			this.ShopsFormPage3,
			this.tabVoiceOrderApp});
			// 
			// ArticlesFormPage
			// 
			this.ArticlesFormPage.Controls.Add(this.groupControl1);
			this.ArticlesFormPage.Controls.Add(this.groupControl2);
			this.ArticlesFormPage.Name = "ArticlesFormPage";
			this.ArticlesFormPage.Size = new System.Drawing.Size(701, 619);
			this.ArticlesFormPage.Text = "App parameters";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.gdCustomLabels);
			this.groupControl1.Location = new System.Drawing.Point(10, 220);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(569, 207);
			this.groupControl1.TabIndex = 35;
			this.groupControl1.Text = "Custom Labels";
			// 
			// gdCustomLabels
			// 
			this.gdCustomLabels.CanMerge = false;
			this.gdCustomLabels.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.gdCustomLabels.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("LABEL_ID", "Custom Label", new string[] {
			"select id, code ||\' \'||description",
			"from custom_labels"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.gdCustomLabels.DbController = this.dbController;
			this.gdCustomLabels.DbTableName = "ARTICLE_CUSTOM_LABELS";
			this.gdCustomLabels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.gdCustomLabels.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.gdCustomLabels.ForeignKeyField = "ARTICLE_ID";
			this.gdCustomLabels.Location = new System.Drawing.Point(2, 23);
			this.gdCustomLabels.MainView = this.gvCustomLabels;
			this.gdCustomLabels.Name = "gdCustomLabels";
			this.gdCustomLabels.Size = new System.Drawing.Size(565, 182);
			this.gdCustomLabels.TabIndex = 5;
			this.gdCustomLabels.UseEmbeddedNavigator = true;
			this.gdCustomLabels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvCustomLabels});
			// 
			// gvCustomLabels
			// 
			this.gvCustomLabels.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.gvCustomLabels.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.gvCustomLabels.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.gvCustomLabels.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.gvCustomLabels.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvCustomLabels.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.DetailTip.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.DetailTip.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvCustomLabels.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.Empty.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.Empty.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.gvCustomLabels.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.gvCustomLabels.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvCustomLabels.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.EvenRow.Options.UseFont = true;
			this.gvCustomLabels.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvCustomLabels.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.gvCustomLabels.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvCustomLabels.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvCustomLabels.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.gvCustomLabels.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvCustomLabels.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.gvCustomLabels.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FixedLine.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvCustomLabels.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FocusedCell.Options.UseFont = true;
			this.gvCustomLabels.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.gvCustomLabels.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.gvCustomLabels.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FocusedRow.Options.UseFont = true;
			this.gvCustomLabels.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.GroupButton.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvCustomLabels.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvCustomLabels.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.gvCustomLabels.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvCustomLabels.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvCustomLabels.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.HideSelectionRow.Options.UseFont = true;
			this.gvCustomLabels.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.HorzLine.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.gvCustomLabels.Appearance.OddRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.OddRow.Options.UseFont = true;
			this.gvCustomLabels.Appearance.OddRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.gvCustomLabels.Appearance.Preview.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.Preview.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvCustomLabels.Appearance.Row.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.Row.Options.UseFont = true;
			this.gvCustomLabels.Appearance.Row.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvCustomLabels.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.RowSeparator.Options.UseFont = true;
			this.gvCustomLabels.Appearance.RowSeparator.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.gvCustomLabels.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvCustomLabels.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.gvCustomLabels.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.SelectedRow.Options.UseFont = true;
			this.gvCustomLabels.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvCustomLabels.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.gvCustomLabels.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.gvCustomLabels.Appearance.VertLine.Options.UseBackColor = true;
			this.gvCustomLabels.Appearance.VertLine.Options.UseForeColor = true;
			this.gvCustomLabels.GridControl = this.gdCustomLabels;
			this.gvCustomLabels.Name = "gvCustomLabels";
			this.gvCustomLabels.OptionsCustomization.AllowFilter = false;
			this.gvCustomLabels.OptionsCustomization.AllowGroup = false;
			this.gvCustomLabels.OptionsMenu.EnableColumnMenu = false;
			this.gvCustomLabels.OptionsMenu.EnableFooterMenu = false;
			this.gvCustomLabels.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvCustomLabels.OptionsView.EnableAppearanceEvenRow = true;
			this.gvCustomLabels.OptionsView.EnableAppearanceOddRow = true;
			this.gvCustomLabels.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gvCustomLabels.OptionsView.ShowGroupPanel = false;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.llCopyToAllShops);
			this.groupControl2.Controls.Add(this.gdShopVisibility);
			this.groupControl2.Location = new System.Drawing.Point(10, 3);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(569, 211);
			this.groupControl2.TabIndex = 34;
			this.groupControl2.Text = "App visibility per Shop";
			// 
			// llCopyToAllShops
			// 
			this.llCopyToAllShops.AutoSize = true;
			this.llCopyToAllShops.Location = new System.Drawing.Point(6, 191);
			this.llCopyToAllShops.Name = "llCopyToAllShops";
			this.llCopyToAllShops.Size = new System.Drawing.Size(248, 13);
			this.llCopyToAllShops.TabIndex = 6;
			this.llCopyToAllShops.TabStop = true;
			this.llCopyToAllShops.Text = "Copy selected row to all shops of same Shop Type";
			this.llCopyToAllShops.VisitedLinkColor = System.Drawing.Color.Blue;
			this.llCopyToAllShops.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCopyToAllShops_LinkClicked);
			// 
			// gdShopVisibility
			// 
			this.gdShopVisibility.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gdShopVisibility.CanMerge = true;
			this.gdShopVisibility.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.gdShopVisibility.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
			"SELECT shops.id,CAST(shops.code AS VARCHAR(30))||\' \'||shops.description",
			"FROM shops",
			"ORDER BY shops.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("VISIBLE_TO_APP", "Visible to App", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
			new QUAVORIX.Admin.Components.ComboItem(1, "Not visible"),
			new QUAVORIX.Admin.Components.ComboItem(0, "Visible")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("VISIBLE_TO_APP_TA", "Visible for Take-Away", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
			new QUAVORIX.Admin.Components.ComboItem(1, "Not visible"),
			new QUAVORIX.Admin.Components.ComboItem(0, "Visible")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.gdShopVisibility.DbController = this.dbController;
			this.gdShopVisibility.DbTableName = "APP_ART_PER_SHOP_VISIBLE";
			this.gdShopVisibility.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.gdShopVisibility.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.gdShopVisibility.ForeignKeyField = "ARTICLE_ID";
			this.gdShopVisibility.Location = new System.Drawing.Point(2, 22);
			this.gdShopVisibility.MainView = this.gvShopVisibility;
			this.gdShopVisibility.Name = "gdShopVisibility";
			this.gdShopVisibility.Size = new System.Drawing.Size(565, 168);
			this.gdShopVisibility.TabIndex = 5;
			this.gdShopVisibility.UseEmbeddedNavigator = true;
			this.gdShopVisibility.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvShopVisibility});
			// 
			// gvShopVisibility
			// 
			this.gvShopVisibility.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.gvShopVisibility.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.gvShopVisibility.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.gvShopVisibility.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.gvShopVisibility.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvShopVisibility.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.DetailTip.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.DetailTip.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvShopVisibility.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.Empty.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.Empty.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.gvShopVisibility.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.gvShopVisibility.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvShopVisibility.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.EvenRow.Options.UseFont = true;
			this.gvShopVisibility.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvShopVisibility.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.gvShopVisibility.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvShopVisibility.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvShopVisibility.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.gvShopVisibility.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvShopVisibility.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.gvShopVisibility.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FixedLine.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvShopVisibility.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FocusedCell.Options.UseFont = true;
			this.gvShopVisibility.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.gvShopVisibility.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.gvShopVisibility.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FocusedRow.Options.UseFont = true;
			this.gvShopVisibility.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.GroupButton.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvShopVisibility.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvShopVisibility.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.gvShopVisibility.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvShopVisibility.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvShopVisibility.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.HideSelectionRow.Options.UseFont = true;
			this.gvShopVisibility.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.HorzLine.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.gvShopVisibility.Appearance.OddRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.OddRow.Options.UseFont = true;
			this.gvShopVisibility.Appearance.OddRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.gvShopVisibility.Appearance.Preview.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.Preview.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvShopVisibility.Appearance.Row.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.Row.Options.UseFont = true;
			this.gvShopVisibility.Appearance.Row.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvShopVisibility.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.RowSeparator.Options.UseFont = true;
			this.gvShopVisibility.Appearance.RowSeparator.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.gvShopVisibility.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvShopVisibility.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.gvShopVisibility.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.SelectedRow.Options.UseFont = true;
			this.gvShopVisibility.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvShopVisibility.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.gvShopVisibility.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.gvShopVisibility.Appearance.VertLine.Options.UseBackColor = true;
			this.gvShopVisibility.Appearance.VertLine.Options.UseForeColor = true;
			this.gvShopVisibility.GridControl = this.gdShopVisibility;
			this.gvShopVisibility.Name = "gvShopVisibility";
			this.gvShopVisibility.OptionsCustomization.AllowFilter = false;
			this.gvShopVisibility.OptionsCustomization.AllowGroup = false;
			this.gvShopVisibility.OptionsMenu.EnableColumnMenu = false;
			this.gvShopVisibility.OptionsMenu.EnableFooterMenu = false;
			this.gvShopVisibility.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvShopVisibility.OptionsView.EnableAppearanceEvenRow = true;
			this.gvShopVisibility.OptionsView.EnableAppearanceOddRow = true;
			this.gvShopVisibility.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gvShopVisibility.OptionsView.ShowGroupPanel = false;
			// 
			// GroupsFormPage
			// 
			this.GroupsFormPage.Controls.Add(this.grpGroupImage);
			this.GroupsFormPage.Controls.Add(this.groupBox1);
			this.GroupsFormPage.Name = "GroupsFormPage";
			this.GroupsFormPage.Size = new System.Drawing.Size(701, 619);
			this.GroupsFormPage.Text = "App parameters";
			// 
			// grpGroupImage
			// 
			this.grpGroupImage.Controls.Add(this.grdGroupImages);
			this.grpGroupImage.Controls.Add(this.btnClearImage);
			this.grpGroupImage.Controls.Add(this.btnSetImage);
			this.grpGroupImage.Controls.Add(this.pbGroupImage);
			this.grpGroupImage.Location = new System.Drawing.Point(19, 186);
			this.grpGroupImage.Name = "grpGroupImage";
			this.grpGroupImage.Size = new System.Drawing.Size(616, 194);
			this.grpGroupImage.TabIndex = 34;
			this.grpGroupImage.TabStop = false;
			this.grpGroupImage.Text = "Image";
			// 
			// grdGroupImages
			// 
			this.grdGroupImages.CanMerge = false;
			this.grdGroupImages.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdGroupImages.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("IMAGE_NUMBER", "ImageNumber", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("FILE_CRC", "FileCRC", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("BITMAP_FILE", "BitmapFile", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdGroupImages.DbController = this.dbController;
			this.grdGroupImages.DbTableName = "GROUP_IMAGES";
			this.grdGroupImages.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdGroupImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdGroupImages.ForeignKeyField = "GROUP_ID";
			this.grdGroupImages.Location = new System.Drawing.Point(35, 30);
			this.grdGroupImages.MainView = this.vwGroupImages;
			this.grdGroupImages.Name = "grdGroupImages";
			this.grdGroupImages.Size = new System.Drawing.Size(498, 131);
			this.grdGroupImages.TabIndex = 18;
			this.grdGroupImages.UseEmbeddedNavigator = true;
			this.grdGroupImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.vwGroupImages});
			this.grdGroupImages.Visible = false;
			// 
			// vwGroupImages
			// 
			this.vwGroupImages.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.vwGroupImages.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.vwGroupImages.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.vwGroupImages.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.vwGroupImages.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.vwGroupImages.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.DetailTip.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.DetailTip.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.vwGroupImages.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.Empty.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.Empty.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.vwGroupImages.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.vwGroupImages.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.vwGroupImages.Appearance.EvenRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.EvenRow.Options.UseFont = true;
			this.vwGroupImages.Appearance.EvenRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwGroupImages.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.vwGroupImages.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwGroupImages.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.vwGroupImages.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.vwGroupImages.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwGroupImages.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.FilterPanel.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FilterPanel.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.vwGroupImages.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.FixedLine.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FixedLine.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.vwGroupImages.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.FocusedCell.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FocusedCell.Options.UseFont = true;
			this.vwGroupImages.Appearance.FocusedCell.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.vwGroupImages.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.vwGroupImages.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.FocusedRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FocusedRow.Options.UseFont = true;
			this.vwGroupImages.Appearance.FocusedRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.FooterPanel.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.FooterPanel.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.GroupButton.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.GroupButton.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.GroupButton.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.vwGroupImages.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.vwGroupImages.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.GroupFooter.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.GroupFooter.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.vwGroupImages.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.GroupPanel.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.GroupPanel.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.GroupRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.GroupRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.vwGroupImages.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwGroupImages.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.HideSelectionRow.Options.UseFont = true;
			this.vwGroupImages.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.HorzLine.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.HorzLine.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.vwGroupImages.Appearance.OddRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.OddRow.Options.UseFont = true;
			this.vwGroupImages.Appearance.OddRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.vwGroupImages.Appearance.Preview.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.Preview.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.vwGroupImages.Appearance.Row.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.Row.Options.UseFont = true;
			this.vwGroupImages.Appearance.Row.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.vwGroupImages.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.RowSeparator.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.RowSeparator.Options.UseFont = true;
			this.vwGroupImages.Appearance.RowSeparator.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.vwGroupImages.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwGroupImages.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.vwGroupImages.Appearance.SelectedRow.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.SelectedRow.Options.UseFont = true;
			this.vwGroupImages.Appearance.SelectedRow.Options.UseForeColor = true;
			this.vwGroupImages.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.vwGroupImages.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.vwGroupImages.Appearance.VertLine.Options.UseBackColor = true;
			this.vwGroupImages.Appearance.VertLine.Options.UseForeColor = true;
			this.vwGroupImages.GridControl = this.grdGroupImages;
			this.vwGroupImages.Name = "vwGroupImages";
			this.vwGroupImages.OptionsCustomization.AllowFilter = false;
			this.vwGroupImages.OptionsCustomization.AllowGroup = false;
			this.vwGroupImages.OptionsMenu.EnableColumnMenu = false;
			this.vwGroupImages.OptionsMenu.EnableFooterMenu = false;
			this.vwGroupImages.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwGroupImages.OptionsView.ShowGroupPanel = false;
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
			// pbGroupImage
			// 
			this.pbGroupImage.Location = new System.Drawing.Point(6, 20);
			this.pbGroupImage.Name = "pbGroupImage";
			this.pbGroupImage.Size = new System.Drawing.Size(540, 141);
			this.pbGroupImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbGroupImage.TabIndex = 0;
			this.pbGroupImage.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbGroupAppOrder);
			this.groupBox1.Controls.Add(this.lblGroupAppOrder);
			this.groupBox1.Controls.Add(this.cbVisibleToApp);
			this.groupBox1.Controls.Add(this.cbVisibleToAppTA);
			this.groupBox1.Location = new System.Drawing.Point(19, 19);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(249, 140);
			this.groupBox1.TabIndex = 33;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "App";
			// 
			// tbGroupAppOrder
			// 
			this.tbGroupAppOrder.DbController = this.dbController;
			this.tbGroupAppOrder.DbFieldName = "APP_ORDER";
			this.tbGroupAppOrder.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.tbGroupAppOrder.Label = this.lblGroupAppOrder;
			this.tbGroupAppOrder.Location = new System.Drawing.Point(124, 90);
			this.tbGroupAppOrder.Name = "tbGroupAppOrder";
			this.tbGroupAppOrder.Properties.Appearance.Options.UseTextOptions = true;
			this.tbGroupAppOrder.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.tbGroupAppOrder.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbGroupAppOrder.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbGroupAppOrder.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.tbGroupAppOrder.Size = new System.Drawing.Size(100, 20);
			this.tbGroupAppOrder.TabIndex = 33;
			// 
			// lblGroupAppOrder
			// 
			this.lblGroupAppOrder.AutoSize = true;
			this.lblGroupAppOrder.Location = new System.Drawing.Point(10, 93);
			this.lblGroupAppOrder.Name = "lblGroupAppOrder";
			this.lblGroupAppOrder.Size = new System.Drawing.Size(105, 13);
			this.lblGroupAppOrder.TabIndex = 32;
			this.lblGroupAppOrder.Text = "Group order position";
			// 
			// cbVisibleToApp
			// 
			this.cbVisibleToApp.DbController = this.dbController;
			this.cbVisibleToApp.DbFieldName = "VISIBLE_TO_APP";
			this.cbVisibleToApp.Location = new System.Drawing.Point(6, 20);
			this.cbVisibleToApp.Name = "cbVisibleToApp";
			this.cbVisibleToApp.Properties.Caption = "Group is visible to app";
			this.cbVisibleToApp.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibleToApp.Size = new System.Drawing.Size(155, 20);
			this.cbVisibleToApp.TabIndex = 13;
			// 
			// cbVisibleToAppTA
			// 
			this.cbVisibleToAppTA.DbController = this.dbController;
			this.cbVisibleToAppTA.DbFieldName = "VISIBLE_TO_APP_TA";
			this.cbVisibleToAppTA.Location = new System.Drawing.Point(6, 51);
			this.cbVisibleToAppTA.Name = "cbVisibleToAppTA";
			this.cbVisibleToAppTA.Properties.Caption = "Group is visible to app (Take Away)";
			this.cbVisibleToAppTA.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibleToAppTA.Size = new System.Drawing.Size(253, 20);
			this.cbVisibleToAppTA.TabIndex = 31;
			// 
			// ShopsFormPage1
			// 
			this.ShopsFormPage1.Controls.Add(this.dbCheckEditEnableExport);
			this.ShopsFormPage1.Controls.Add(this.tbAppCurrency);
			this.ShopsFormPage1.Controls.Add(this.label11);
			this.ShopsFormPage1.Controls.Add(this.tbAppDescription);
			this.ShopsFormPage1.Controls.Add(this.label10);
			this.ShopsFormPage1.Controls.Add(this.cbMyStatus);
			this.ShopsFormPage1.Controls.Add(this.label9);
			this.ShopsFormPage1.Controls.Add(this.dbTextShopOpenings);
			this.ShopsFormPage1.Controls.Add(this.label7);
			this.ShopsFormPage1.Controls.Add(this.grdOpenings);
			this.ShopsFormPage1.Controls.Add(this.tbEmail);
			this.ShopsFormPage1.Controls.Add(this.lblEmail);
			this.ShopsFormPage1.Controls.Add(this.lblAddress3);
			this.ShopsFormPage1.Controls.Add(this.lblAddress2);
			this.ShopsFormPage1.Controls.Add(this.tbAddress3);
			this.ShopsFormPage1.Controls.Add(this.tbAddress2);
			this.ShopsFormPage1.Controls.Add(this.tbAddress1);
			this.ShopsFormPage1.Controls.Add(this.lblAddress1);
			this.ShopsFormPage1.Controls.Add(this.lblExtraInfos);
			this.ShopsFormPage1.Controls.Add(this.tbExtraInfos);
			this.ShopsFormPage1.Controls.Add(this.label1);
			this.ShopsFormPage1.Controls.Add(this.tbLongitude);
			this.ShopsFormPage1.Controls.Add(this.tbLatitude);
			this.ShopsFormPage1.Controls.Add(this.lblPhone);
			this.ShopsFormPage1.Controls.Add(this.tbPhone);
			this.ShopsFormPage1.Name = "ShopsFormPage1";
			this.ShopsFormPage1.Size = new System.Drawing.Size(701, 619);
			this.ShopsFormPage1.Text = "Data for apps";
			// 
			// dbCheckEditEnableExport
			// 
			this.dbCheckEditEnableExport.DbController = this.dbController;
			this.dbCheckEditEnableExport.DbFieldName = "IS_ENABLED_FOR_EXPORT";
			this.dbCheckEditEnableExport.Location = new System.Drawing.Point(416, 81);
			this.dbCheckEditEnableExport.Name = "dbCheckEditEnableExport";
			this.dbCheckEditEnableExport.Properties.Caption = "Enable for Export";
			this.dbCheckEditEnableExport.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.dbCheckEditEnableExport.Size = new System.Drawing.Size(281, 20);
			this.dbCheckEditEnableExport.TabIndex = 74;
			// 
			// tbAppCurrency
			// 
			this.tbAppCurrency.DbController = this.dbController;
			this.tbAppCurrency.DbFieldName = "APP_CURRENCY";
			this.tbAppCurrency.Label = this.label11;
			this.tbAppCurrency.Location = new System.Drawing.Point(534, 54);
			this.tbAppCurrency.Name = "tbAppCurrency";
			this.tbAppCurrency.Size = new System.Drawing.Size(164, 20);
			this.tbAppCurrency.TabIndex = 72;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(413, 57);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(115, 13);
			this.label11.TabIndex = 73;
			this.label11.Text = "Currency (empty  = €)";
			// 
			// tbAppDescription
			// 
			this.tbAppDescription.DbController = this.dbController;
			this.tbAppDescription.DbFieldName = "APP_DESCRIPTION";
			this.tbAppDescription.Label = this.label10;
			this.tbAppDescription.Location = new System.Drawing.Point(153, 23);
			this.tbAppDescription.Name = "tbAppDescription";
			this.tbAppDescription.Size = new System.Drawing.Size(250, 20);
			this.tbAppDescription.TabIndex = 70;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(18, 26);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(98, 13);
			this.label10.TabIndex = 71;
			this.label10.Text = "Description for app";
			// 
			// cbMyStatus
			// 
			this.cbMyStatus.FormattingEnabled = true;
			this.cbMyStatus.Items.AddRange(new object[] {
			"OFF",
			"ON"});
			this.cbMyStatus.Location = new System.Drawing.Point(534, 23);
			this.cbMyStatus.Name = "cbMyStatus";
			this.cbMyStatus.Size = new System.Drawing.Size(164, 21);
			this.cbMyStatus.TabIndex = 69;
			this.cbMyStatus.SelectedIndexChanged += new System.EventHandler(this.cbMyStatus_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(413, 26);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(116, 13);
			this.label9.TabIndex = 68;
			this.label9.Text = "Enable Export for Web";
			// 
			// dbTextShopOpenings
			// 
			this.dbTextShopOpenings.DbController = this.dbController;
			this.dbTextShopOpenings.DbFieldName = "APP_TEXTUAL_OPENINGS";
			this.dbTextShopOpenings.Label = this.label7;
			this.dbTextShopOpenings.Location = new System.Drawing.Point(324, 272);
			this.dbTextShopOpenings.MaxLineLength = null;
			this.dbTextShopOpenings.Name = "dbTextShopOpenings";
			this.dbTextShopOpenings.Size = new System.Drawing.Size(250, 105);
			this.dbTextShopOpenings.TabIndex = 67;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(321, 256);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(115, 13);
			this.label7.TabIndex = 66;
			this.label7.Text = "Textual shop openings";
			// 
			// grdOpenings
			// 
			this.grdOpenings.CanMerge = true;
			this.grdOpenings.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdOpenings.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
			new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
			new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
			new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
			new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
			new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
			new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
			new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
			new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
			new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
			new QUAVORIX.Admin.Components.ComboItem(9, "Weekend"),
			new QUAVORIX.Admin.Components.ComboItem(11, "Monday/Thursday")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "From time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "To time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdOpenings.DbController = this.dbController;
			this.grdOpenings.DbTableName = "SHOP_OPENINGS";
			this.grdOpenings.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdOpenings.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdOpenings.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdOpenings.ForeignKeyField = "SHOP_ID";
			this.grdOpenings.Location = new System.Drawing.Point(10, 272);
			this.grdOpenings.MainView = this.gridView1;
			this.grdOpenings.Name = "grdOpenings";
			this.grdOpenings.OrderBy = "day_of_week,start_time";
			this.grdOpenings.Size = new System.Drawing.Size(308, 178);
			this.grdOpenings.TabIndex = 65;
			this.grdOpenings.UseEmbeddedNavigator = true;
			this.grdOpenings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.gridView1.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gridView1.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.gridView1.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.gridView1.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.gridView1.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gridView1.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gridView1.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gridView1.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.DetailTip.Options.UseBackColor = true;
			this.gridView1.Appearance.DetailTip.Options.UseForeColor = true;
			this.gridView1.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gridView1.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.Empty.Options.UseBackColor = true;
			this.gridView1.Appearance.Empty.Options.UseForeColor = true;
			this.gridView1.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.gridView1.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.gridView1.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gridView1.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridView1.Appearance.EvenRow.Options.UseFont = true;
			this.gridView1.Appearance.EvenRow.Options.UseForeColor = true;
			this.gridView1.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gridView1.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.gridView1.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gridView1.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gridView1.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gridView1.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gridView1.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.gridView1.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gridView1.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.gridView1.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FixedLine.Options.UseBackColor = true;
			this.gridView1.Appearance.FixedLine.Options.UseForeColor = true;
			this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gridView1.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedCell.Options.UseFont = true;
			this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.gridView1.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.gridView1.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedRow.Options.UseFont = true;
			this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridView1.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gridView1.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.GroupButton.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gridView1.Appearance.GroupButton.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gridView1.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gridView1.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gridView1.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.gridView1.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.GroupRow.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupRow.Options.UseForeColor = true;
			this.gridView1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gridView1.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gridView1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gridView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridView1.Appearance.HideSelectionRow.Options.UseFont = true;
			this.gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridView1.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.HorzLine.Options.UseBackColor = true;
			this.gridView1.Appearance.HorzLine.Options.UseForeColor = true;
			this.gridView1.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.gridView1.Appearance.OddRow.Options.UseBackColor = true;
			this.gridView1.Appearance.OddRow.Options.UseFont = true;
			this.gridView1.Appearance.OddRow.Options.UseForeColor = true;
			this.gridView1.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.gridView1.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.gridView1.Appearance.Preview.Options.UseBackColor = true;
			this.gridView1.Appearance.Preview.Options.UseForeColor = true;
			this.gridView1.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gridView1.Appearance.Row.Options.UseBackColor = true;
			this.gridView1.Appearance.Row.Options.UseFont = true;
			this.gridView1.Appearance.Row.Options.UseForeColor = true;
			this.gridView1.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.gridView1.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gridView1.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gridView1.Appearance.RowSeparator.Options.UseFont = true;
			this.gridView1.Appearance.RowSeparator.Options.UseForeColor = true;
			this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.gridView1.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gridView1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridView1.Appearance.SelectedRow.Options.UseFont = true;
			this.gridView1.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridView1.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.gridView1.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.gridView1.Appearance.VertLine.Options.UseBackColor = true;
			this.gridView1.Appearance.VertLine.Options.UseForeColor = true;
			this.gridView1.GridControl = this.grdOpenings;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsView.EnableAppearanceOddRow = true;
			this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// tbEmail
			// 
			this.tbEmail.DbController = this.dbController;
			this.tbEmail.DbFieldName = "EMAIL";
			this.tbEmail.Label = this.lblEmail;
			this.tbEmail.Location = new System.Drawing.Point(153, 165);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(250, 20);
			this.tbEmail.TabIndex = 64;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Location = new System.Drawing.Point(18, 168);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(72, 13);
			this.lblEmail.TabIndex = 63;
			this.lblEmail.Text = "Email address";
			// 
			// lblAddress3
			// 
			this.lblAddress3.AutoSize = true;
			this.lblAddress3.Location = new System.Drawing.Point(18, 109);
			this.lblAddress3.Name = "lblAddress3";
			this.lblAddress3.Size = new System.Drawing.Size(77, 13);
			this.lblAddress3.TabIndex = 62;
			this.lblAddress3.Text = "Address Line 3";
			// 
			// lblAddress2
			// 
			this.lblAddress2.AutoSize = true;
			this.lblAddress2.Location = new System.Drawing.Point(18, 83);
			this.lblAddress2.Name = "lblAddress2";
			this.lblAddress2.Size = new System.Drawing.Size(77, 13);
			this.lblAddress2.TabIndex = 61;
			this.lblAddress2.Text = "Address Line 2";
			// 
			// tbAddress3
			// 
			this.tbAddress3.DbController = this.dbController;
			this.tbAddress3.DbFieldName = "ADDRESS3";
			this.tbAddress3.Label = this.lblAddress3;
			this.tbAddress3.Location = new System.Drawing.Point(153, 106);
			this.tbAddress3.Name = "tbAddress3";
			this.tbAddress3.Size = new System.Drawing.Size(250, 20);
			this.tbAddress3.TabIndex = 52;
			// 
			// tbAddress2
			// 
			this.tbAddress2.DbController = this.dbController;
			this.tbAddress2.DbFieldName = "ADDRESS2";
			this.tbAddress2.Label = this.lblAddress2;
			this.tbAddress2.Location = new System.Drawing.Point(153, 80);
			this.tbAddress2.Name = "tbAddress2";
			this.tbAddress2.Size = new System.Drawing.Size(250, 20);
			this.tbAddress2.TabIndex = 51;
			// 
			// tbAddress1
			// 
			this.tbAddress1.DbController = this.dbController;
			this.tbAddress1.DbFieldName = "ADDRESS1";
			this.tbAddress1.Label = this.lblAddress1;
			this.tbAddress1.Location = new System.Drawing.Point(153, 54);
			this.tbAddress1.Name = "tbAddress1";
			this.tbAddress1.Size = new System.Drawing.Size(250, 20);
			this.tbAddress1.TabIndex = 50;
			// 
			// lblAddress1
			// 
			this.lblAddress1.AutoSize = true;
			this.lblAddress1.Location = new System.Drawing.Point(18, 57);
			this.lblAddress1.Name = "lblAddress1";
			this.lblAddress1.Size = new System.Drawing.Size(77, 13);
			this.lblAddress1.TabIndex = 60;
			this.lblAddress1.Text = "Address Line 1";
			// 
			// lblExtraInfos
			// 
			this.lblExtraInfos.AutoSize = true;
			this.lblExtraInfos.Location = new System.Drawing.Point(324, 384);
			this.lblExtraInfos.Name = "lblExtraInfos";
			this.lblExtraInfos.Size = new System.Drawing.Size(61, 13);
			this.lblExtraInfos.TabIndex = 59;
			this.lblExtraInfos.Text = "Extra Infos";
			// 
			// tbExtraInfos
			// 
			this.tbExtraInfos.DbController = this.dbController;
			this.tbExtraInfos.DbFieldName = "EXTRA_INFOS";
			this.tbExtraInfos.Label = this.lblExtraInfos;
			this.tbExtraInfos.Location = new System.Drawing.Point(324, 400);
			this.tbExtraInfos.MaxLineLength = null;
			this.tbExtraInfos.Name = "tbExtraInfos";
			this.tbExtraInfos.Size = new System.Drawing.Size(250, 105);
			this.tbExtraInfos.TabIndex = 58;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 13);
			this.label1.TabIndex = 57;
			this.label1.Text = "Shop openings";
			// 
			// tbLongitude
			// 
			this.tbLongitude.DbController = this.dbController;
			this.tbLongitude.DbFieldName = "LONGITUDE";
			this.tbLongitude.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
			this.tbLongitude.Location = new System.Drawing.Point(153, 222);
			this.tbLongitude.Name = "tbLongitude";
			this.tbLongitude.Properties.Appearance.Options.UseTextOptions = true;
			this.tbLongitude.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.tbLongitude.Properties.DisplayFormat.FormatString = "0.00";
			this.tbLongitude.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbLongitude.Properties.EditFormat.FormatString = "0.00";
			this.tbLongitude.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbLongitude.Properties.MaxLength = 10;
			this.tbLongitude.Size = new System.Drawing.Size(250, 20);
			this.tbLongitude.TabIndex = 56;
			// 
			// tbLatitude
			// 
			this.tbLatitude.DbController = this.dbController;
			this.tbLatitude.DbFieldName = "LATITUDE";
			this.tbLatitude.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
			this.tbLatitude.Location = new System.Drawing.Point(153, 196);
			this.tbLatitude.Name = "tbLatitude";
			this.tbLatitude.Properties.Appearance.Options.UseTextOptions = true;
			this.tbLatitude.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.tbLatitude.Properties.DisplayFormat.FormatString = "0.00";
			this.tbLatitude.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbLatitude.Properties.EditFormat.FormatString = "0.00";
			this.tbLatitude.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbLatitude.Properties.MaxLength = 10;
			this.tbLatitude.Size = new System.Drawing.Size(250, 20);
			this.tbLatitude.TabIndex = 55;
			// 
			// lblPhone
			// 
			this.lblPhone.AutoSize = true;
			this.lblPhone.Location = new System.Drawing.Point(18, 142);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(76, 13);
			this.lblPhone.TabIndex = 54;
			this.lblPhone.Text = "Phone number";
			// 
			// tbPhone
			// 
			this.tbPhone.DbController = this.dbController;
			this.tbPhone.DbFieldName = "PHONE";
			this.tbPhone.Label = this.lblPhone;
			this.tbPhone.Location = new System.Drawing.Point(153, 139);
			this.tbPhone.Name = "tbPhone";
			this.tbPhone.Size = new System.Drawing.Size(250, 20);
			this.tbPhone.TabIndex = 53;
			// 
			// ShopsFormPage2
			// 
			this.ShopsFormPage2.Controls.Add(this.dbSearchCB_Till_AutoProc);
			this.ShopsFormPage2.Controls.Add(this.label12);
			this.ShopsFormPage2.Controls.Add(this.groupBox2);
			this.ShopsFormPage2.Controls.Add(this.gbTakeAway);
			this.ShopsFormPage2.Controls.Add(this.cbTakeAwayEnabled);
			this.ShopsFormPage2.Name = "ShopsFormPage2";
			this.ShopsFormPage2.Size = new System.Drawing.Size(701, 619);
			this.ShopsFormPage2.Text = "Take-Away service";
			// 
			// dbSearchCB_Till_AutoProc
			// 
			this.dbSearchCB_Till_AutoProc.ComboFillSql = new string[] {
			"select id, code, description",
			"from tills ",
			"where shop_id = 0",
			"order by code"};
			this.dbSearchCB_Till_AutoProc.DbController = this.dbController;
			this.dbSearchCB_Till_AutoProc.DbFieldName = "AUTO_PROCESS_ORDERS_TILL_ID";
			this.dbSearchCB_Till_AutoProc.EditWidth = 80;
			this.dbSearchCB_Till_AutoProc.Label = this.label12;
			this.dbSearchCB_Till_AutoProc.Location = new System.Drawing.Point(236, 25);
			this.dbSearchCB_Till_AutoProc.Name = "dbSearchCB_Till_AutoProc";
			this.dbSearchCB_Till_AutoProc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dbSearchCB_Till_AutoProc.SearchColumnNames = new string[] {
			"Code",
			"Description"};
			this.dbSearchCB_Till_AutoProc.Size = new System.Drawing.Size(344, 20);
			this.dbSearchCB_Till_AutoProc.TabIndex = 19;
			this.dbSearchCB_Till_AutoProc.ToOpenFormName = null;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(240, 6);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(164, 13);
			this.label12.TabIndex = 18;
			this.label12.Text = "Till used for Auto process Orders";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.tbPaypalSignature);
			this.groupBox2.Controls.Add(this.tbPaypalPassword);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbPaypalUserID);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Location = new System.Drawing.Point(28, 528);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(353, 117);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "PayPal API credentials";
			this.groupBox2.Visible = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Signature";
			// 
			// tbPaypalSignature
			// 
			this.tbPaypalSignature.DbController = this.dbController;
			this.tbPaypalSignature.DbFieldName = "PAYPAL_API_SIGNATURE";
			this.tbPaypalSignature.Label = this.label6;
			this.tbPaypalSignature.Location = new System.Drawing.Point(73, 75);
			this.tbPaypalSignature.Name = "tbPaypalSignature";
			this.tbPaypalSignature.Properties.Appearance.Options.UseTextOptions = true;
			this.tbPaypalSignature.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.tbPaypalSignature.Size = new System.Drawing.Size(266, 20);
			this.tbPaypalSignature.TabIndex = 7;
			// 
			// tbPaypalPassword
			// 
			this.tbPaypalPassword.DbController = this.dbController;
			this.tbPaypalPassword.DbFieldName = "PAYPAL_API_PASSWORD";
			this.tbPaypalPassword.Label = this.label5;
			this.tbPaypalPassword.Location = new System.Drawing.Point(73, 49);
			this.tbPaypalPassword.Name = "tbPaypalPassword";
			this.tbPaypalPassword.Properties.Appearance.Options.UseTextOptions = true;
			this.tbPaypalPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.tbPaypalPassword.Size = new System.Drawing.Size(266, 20);
			this.tbPaypalPassword.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 52);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(53, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Password";
			// 
			// tbPaypalUserID
			// 
			this.tbPaypalUserID.DbController = this.dbController;
			this.tbPaypalUserID.DbFieldName = "PAYPAL_API_USERID";
			this.tbPaypalUserID.Label = this.label4;
			this.tbPaypalUserID.Location = new System.Drawing.Point(73, 23);
			this.tbPaypalUserID.Name = "tbPaypalUserID";
			this.tbPaypalUserID.Properties.Appearance.Options.UseTextOptions = true;
			this.tbPaypalUserID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.tbPaypalUserID.Size = new System.Drawing.Size(266, 20);
			this.tbPaypalUserID.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 29);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "UserID";
			// 
			// gbTakeAway
			// 
			this.gbTakeAway.Controls.Add(this.grpOrderTemplates);
			this.gbTakeAway.Controls.Add(this.cbTAProdCenter);
			this.gbTakeAway.Controls.Add(this.label8);
			this.gbTakeAway.Controls.Add(this.cbAutoProcessOrders);
			this.gbTakeAway.Controls.Add(this.gdTAOpenings);
			this.gbTakeAway.Controls.Add(this.tbTAToProdCenters);
			this.gbTakeAway.Controls.Add(this.label3);
			this.gbTakeAway.Controls.Add(this.tbTAMaxModification);
			this.gbTakeAway.Controls.Add(this.label2);
			this.gbTakeAway.Controls.Add(this.cbTaOverrideHours);
			this.gbTakeAway.Enabled = false;
			this.gbTakeAway.Location = new System.Drawing.Point(21, 46);
			this.gbTakeAway.Name = "gbTakeAway";
			this.gbTakeAway.Size = new System.Drawing.Size(565, 476);
			this.gbTakeAway.TabIndex = 5;
			this.gbTakeAway.TabStop = false;
			this.gbTakeAway.Text = "Take-away service configuration";
			// 
			// grpOrderTemplates
			// 
			this.grpOrderTemplates.Appearance.BackColor = System.Drawing.Color.White;
			this.grpOrderTemplates.Appearance.Options.UseBackColor = true;
			this.grpOrderTemplates.Controls.Add(this.lbOrdInvoiceTemplate);
			this.grpOrderTemplates.Controls.Add(this.cbOrdInvoiceTemplate);
			this.grpOrderTemplates.Controls.Add(this.lbOrderTemplate);
			this.grpOrderTemplates.Controls.Add(this.cbOrderTemplate);
			this.grpOrderTemplates.Location = new System.Drawing.Point(9, 153);
			this.grpOrderTemplates.Name = "grpOrderTemplates";
			this.grpOrderTemplates.Size = new System.Drawing.Size(549, 69);
			this.grpOrderTemplates.TabIndex = 83;
			this.grpOrderTemplates.Text = "Order Templates";
			// 
			// lbOrdInvoiceTemplate
			// 
			this.lbOrdInvoiceTemplate.Appearance.Options.UseTextOptions = true;
			this.lbOrdInvoiceTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lbOrdInvoiceTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lbOrdInvoiceTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lbOrdInvoiceTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lbOrdInvoiceTemplate.Location = new System.Drawing.Point(7, 46);
			this.lbOrdInvoiceTemplate.Name = "lbOrdInvoiceTemplate";
			this.lbOrdInvoiceTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lbOrdInvoiceTemplate.Size = new System.Drawing.Size(74, 18);
			this.lbOrdInvoiceTemplate.TabIndex = 86;
			this.lbOrdInvoiceTemplate.Text = "Invoice";
			this.lbOrdInvoiceTemplate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbOrdInvoiceTemplate
			// 
			this.cbOrdInvoiceTemplate.ComboFillSql = new string[] {
			"SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
			"FROM printout_templates",
			"ORDER BY code"};
			this.cbOrdInvoiceTemplate.DbController = this.dbController;
			this.cbOrdInvoiceTemplate.DbFieldName = "PRINT_ORDER_INV_TEMPLATE_ID";
			this.cbOrdInvoiceTemplate.Location = new System.Drawing.Point(87, 44);
			this.cbOrdInvoiceTemplate.Name = "cbOrdInvoiceTemplate";
			this.cbOrdInvoiceTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbOrdInvoiceTemplate.Properties.PopupSizeable = true;
			this.cbOrdInvoiceTemplate.Size = new System.Drawing.Size(457, 20);
			this.cbOrdInvoiceTemplate.TabIndex = 85;
			// 
			// lbOrderTemplate
			// 
			this.lbOrderTemplate.Appearance.Options.UseTextOptions = true;
			this.lbOrderTemplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lbOrderTemplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lbOrderTemplate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lbOrderTemplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lbOrderTemplate.Location = new System.Drawing.Point(7, 22);
			this.lbOrderTemplate.Name = "lbOrderTemplate";
			this.lbOrderTemplate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lbOrderTemplate.Size = new System.Drawing.Size(74, 18);
			this.lbOrderTemplate.TabIndex = 84;
			this.lbOrderTemplate.Text = "Order";
			this.lbOrderTemplate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbOrderTemplate
			// 
			this.cbOrderTemplate.ComboFillSql = new string[] {
			"SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
			"FROM printout_templates",
			"ORDER BY code"};
			this.cbOrderTemplate.DbController = this.dbController;
			this.cbOrderTemplate.DbFieldName = "PRINT_ORDER_TEMPLATE_ID";
			this.cbOrderTemplate.Location = new System.Drawing.Point(87, 20);
			this.cbOrderTemplate.Name = "cbOrderTemplate";
			this.cbOrderTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbOrderTemplate.Properties.PopupSizeable = true;
			this.cbOrderTemplate.Size = new System.Drawing.Size(457, 20);
			this.cbOrderTemplate.TabIndex = 83;
			// 
			// cbTAProdCenter
			// 
			this.cbTAProdCenter.ComboFillSql = new string[] {
			"select id, code, description",
			"from production_centers",
			"order by code"};
			this.cbTAProdCenter.DbController = this.dbController;
			this.cbTAProdCenter.DbFieldName = "APP_TA_PRODCENTER_ID";
			this.cbTAProdCenter.EditWidth = 80;
			this.cbTAProdCenter.Label = this.label8;
			this.cbTAProdCenter.Location = new System.Drawing.Point(214, 442);
			this.cbTAProdCenter.Name = "cbTAProdCenter";
			this.cbTAProdCenter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTAProdCenter.SearchColumnNames = new string[] {
			"Code",
			"Description"};
			this.cbTAProdCenter.Size = new System.Drawing.Size(344, 20);
			this.cbTAProdCenter.TabIndex = 17;
			this.cbTAProdCenter.ToOpenFormName = null;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(13, 445);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(197, 13);
			this.label8.TabIndex = 16;
			this.label8.Text = "Production center for take-away orders";
			// 
			// cbAutoProcessOrders
			// 
			this.cbAutoProcessOrders.DbController = this.dbController;
			this.cbAutoProcessOrders.DbFieldName = "AUTO_PROCESS_ORDERS";
			this.cbAutoProcessOrders.Location = new System.Drawing.Point(7, 127);
			this.cbAutoProcessOrders.Name = "cbAutoProcessOrders";
			this.cbAutoProcessOrders.Properties.Caption = "Automatically process orders";
			this.cbAutoProcessOrders.Size = new System.Drawing.Size(192, 20);
			this.cbAutoProcessOrders.TabIndex = 14;
			// 
			// gdTAOpenings
			// 
			this.gdTAOpenings.CanMerge = true;
			this.gdTAOpenings.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.gdTAOpenings.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
			new QUAVORIX.Admin.Components.ComboItem(10, "Everyday"),
			new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
			new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
			new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
			new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
			new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
			new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
			new QUAVORIX.Admin.Components.ComboItem(7, "Sunday"),
			new QUAVORIX.Admin.Components.ComboItem(8, "Monday/Friday"),
			new QUAVORIX.Admin.Components.ComboItem(9, "Weekend"),
			new QUAVORIX.Admin.Components.ComboItem(11, "Monday/Thursday")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "From time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "To time", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.gdTAOpenings.DbController = this.dbController;
			this.gdTAOpenings.DbTableName = "TAKEAWAY_OPENINGS";
			this.gdTAOpenings.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.gdTAOpenings.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.gdTAOpenings.Enabled = false;
			this.gdTAOpenings.ForeignKeyField = "SHOP_ID";
			this.gdTAOpenings.Location = new System.Drawing.Point(9, 252);
			this.gdTAOpenings.MainView = this.gvTAOpenings;
			this.gdTAOpenings.Name = "gdTAOpenings";
			this.gdTAOpenings.OrderBy = "day_of_week,start_time";
			this.gdTAOpenings.Size = new System.Drawing.Size(552, 178);
			this.gdTAOpenings.TabIndex = 13;
			this.gdTAOpenings.UseEmbeddedNavigator = true;
			this.gdTAOpenings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvTAOpenings});
			// 
			// gvTAOpenings
			// 
			this.gvTAOpenings.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.gvTAOpenings.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.gvTAOpenings.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.gvTAOpenings.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.gvTAOpenings.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvTAOpenings.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.DetailTip.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.DetailTip.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvTAOpenings.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.Empty.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.Empty.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.gvTAOpenings.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.gvTAOpenings.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvTAOpenings.Appearance.EvenRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.EvenRow.Options.UseFont = true;
			this.gvTAOpenings.Appearance.EvenRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvTAOpenings.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.gvTAOpenings.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvTAOpenings.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gvTAOpenings.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.gvTAOpenings.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvTAOpenings.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.FilterPanel.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FilterPanel.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.gvTAOpenings.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.FixedLine.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FixedLine.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.gvTAOpenings.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FocusedCell.Options.UseFont = true;
			this.gvTAOpenings.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.gvTAOpenings.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.gvTAOpenings.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FocusedRow.Options.UseFont = true;
			this.gvTAOpenings.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.FooterPanel.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.FooterPanel.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.GroupButton.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.GroupButton.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.GroupButton.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvTAOpenings.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.gvTAOpenings.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.GroupFooter.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.GroupFooter.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.gvTAOpenings.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.GroupPanel.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.GroupRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.gvTAOpenings.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.gvTAOpenings.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.HideSelectionRow.Options.UseFont = true;
			this.gvTAOpenings.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.HorzLine.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.HorzLine.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.gvTAOpenings.Appearance.OddRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.OddRow.Options.UseFont = true;
			this.gvTAOpenings.Appearance.OddRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.gvTAOpenings.Appearance.Preview.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.Preview.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gvTAOpenings.Appearance.Row.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.Row.Options.UseFont = true;
			this.gvTAOpenings.Appearance.Row.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.gvTAOpenings.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.RowSeparator.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.RowSeparator.Options.UseFont = true;
			this.gvTAOpenings.Appearance.RowSeparator.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.gvTAOpenings.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.gvTAOpenings.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.gvTAOpenings.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.SelectedRow.Options.UseFont = true;
			this.gvTAOpenings.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gvTAOpenings.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.gvTAOpenings.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.gvTAOpenings.Appearance.VertLine.Options.UseBackColor = true;
			this.gvTAOpenings.Appearance.VertLine.Options.UseForeColor = true;
			this.gvTAOpenings.GridControl = this.gdTAOpenings;
			this.gvTAOpenings.Name = "gvTAOpenings";
			this.gvTAOpenings.OptionsCustomization.AllowFilter = false;
			this.gvTAOpenings.OptionsCustomization.AllowGroup = false;
			this.gvTAOpenings.OptionsMenu.EnableColumnMenu = false;
			this.gvTAOpenings.OptionsMenu.EnableFooterMenu = false;
			this.gvTAOpenings.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvTAOpenings.OptionsView.EnableAppearanceEvenRow = true;
			this.gvTAOpenings.OptionsView.EnableAppearanceOddRow = true;
			this.gvTAOpenings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gvTAOpenings.OptionsView.ShowGroupPanel = false;
			// 
			// tbTAToProdCenters
			// 
			this.tbTAToProdCenters.DbController = this.dbController;
			this.tbTAToProdCenters.DbFieldName = "TA_TIME_TO_PROD_CENTERS";
			this.tbTAToProdCenters.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.tbTAToProdCenters.Location = new System.Drawing.Point(9, 101);
			this.tbTAToProdCenters.Name = "tbTAToProdCenters";
			this.tbTAToProdCenters.Properties.Appearance.Options.UseTextOptions = true;
			this.tbTAToProdCenters.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.tbTAToProdCenters.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbTAToProdCenters.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbTAToProdCenters.Size = new System.Drawing.Size(100, 20);
			this.tbTAToProdCenters.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 85);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(331, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Minutes before order delivery to send articles to production centers";
			// 
			// tbTAMaxModification
			// 
			this.tbTAMaxModification.DbController = this.dbController;
			this.tbTAMaxModification.DbFieldName = "TA_MAX_MODIFICATION_TIME";
			this.tbTAMaxModification.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
			this.tbTAMaxModification.Location = new System.Drawing.Point(9, 48);
			this.tbTAMaxModification.Name = "tbTAMaxModification";
			this.tbTAMaxModification.Properties.Appearance.Options.UseTextOptions = true;
			this.tbTAMaxModification.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.tbTAMaxModification.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbTAMaxModification.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tbTAMaxModification.Size = new System.Drawing.Size(100, 20);
			this.tbTAMaxModification.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(444, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Minutes before order delivery in wich order delivery date time cannot be modified" +
    " any more";
			// 
			// cbTaOverrideHours
			// 
			this.cbTaOverrideHours.DbController = this.dbController;
			this.cbTaOverrideHours.DbFieldName = "TAKEAWAY_OVERRIDE_HOURS";
			this.cbTaOverrideHours.Location = new System.Drawing.Point(7, 227);
			this.cbTaOverrideHours.Name = "cbTaOverrideHours";
			this.cbTaOverrideHours.Properties.Caption = "Take-away service has different opening hours";
			this.cbTaOverrideHours.Size = new System.Drawing.Size(284, 20);
			this.cbTaOverrideHours.TabIndex = 1;
			this.cbTaOverrideHours.CheckedChanged += new System.EventHandler(this.cbTaOverrideHours_CheckedChanged);
			// 
			// cbTakeAwayEnabled
			// 
			this.cbTakeAwayEnabled.DbController = this.dbController;
			this.cbTakeAwayEnabled.DbFieldName = "TAKEWAY_ENABLED";
			this.cbTakeAwayEnabled.Location = new System.Drawing.Point(21, 22);
			this.cbTakeAwayEnabled.Name = "cbTakeAwayEnabled";
			this.cbTakeAwayEnabled.Properties.Caption = "Take-away service is enabled";
			this.cbTakeAwayEnabled.Size = new System.Drawing.Size(230, 20);
			this.cbTakeAwayEnabled.TabIndex = 4;
			this.cbTakeAwayEnabled.CheckedChanged += new System.EventHandler(this.cbTakeAwayEnabled_CheckedChanged);
			// 
			// ShopsFormPage3
			// 
			this.ShopsFormPage3.Controls.Add(this.btnAddImage);
			this.ShopsFormPage3.Controls.Add(this.pnlMenus);
			this.ShopsFormPage3.Controls.Add(this.grdShopMenus);
			this.ShopsFormPage3.Name = "ShopsFormPage3";
			this.ShopsFormPage3.Size = new System.Drawing.Size(701, 619);
			this.ShopsFormPage3.Text = "Menus for apps";
			// 
			// btnAddImage
			// 
			this.btnAddImage.Location = new System.Drawing.Point(3, 468);
			this.btnAddImage.Name = "btnAddImage";
			this.btnAddImage.Size = new System.Drawing.Size(87, 23);
			this.btnAddImage.TabIndex = 24;
			this.btnAddImage.Text = "Add Image";
			this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
			// 
			// pnlMenus
			// 
			this.pnlMenus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMenus.AutoScroll = true;
			this.pnlMenus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMenus.Location = new System.Drawing.Point(3, 19);
			this.pnlMenus.Name = "pnlMenus";
			this.pnlMenus.Size = new System.Drawing.Size(0, 1967);
			this.pnlMenus.TabIndex = 23;
			// 
			// grdShopMenus
			// 
			this.grdShopMenus.CanMerge = false;
			this.grdShopMenus.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdShopMenus.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("IMAGE_DATA", "BitmapFile", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("CODE", "Code", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdShopMenus.DbController = this.dbController;
			this.grdShopMenus.DbTableName = "APP_SHOP_MENUS";
			this.grdShopMenus.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdShopMenus.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
			new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdShopMenus.ForeignKeyField = "SHOP_ID";
			this.grdShopMenus.Location = new System.Drawing.Point(575, 445);
			this.grdShopMenus.MainView = this.vwShopMenus;
			this.grdShopMenus.Name = "grdShopMenus";
			this.grdShopMenus.OrderBy = "CODE";
			this.grdShopMenus.Size = new System.Drawing.Size(129, 68);
			this.grdShopMenus.TabIndex = 22;
			this.grdShopMenus.UseEmbeddedNavigator = true;
			this.grdShopMenus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.vwShopMenus});
			this.grdShopMenus.Visible = false;
			// 
			// vwShopMenus
			// 
			this.vwShopMenus.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.vwShopMenus.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.ColumnFilterButton.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.ColumnFilterButton.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
			this.vwShopMenus.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
			this.vwShopMenus.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
			this.vwShopMenus.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.vwShopMenus.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.DetailTip.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.DetailTip.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.vwShopMenus.Appearance.Empty.ForeColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.Empty.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.Empty.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.vwShopMenus.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.vwShopMenus.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.vwShopMenus.Appearance.EvenRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.EvenRow.Options.UseFont = true;
			this.vwShopMenus.Appearance.EvenRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwShopMenus.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
			this.vwShopMenus.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwShopMenus.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.vwShopMenus.Appearance.FilterCloseButton.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FilterCloseButton.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.FilterCloseButton.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
			this.vwShopMenus.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwShopMenus.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.FilterPanel.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FilterPanel.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.vwShopMenus.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.FixedLine.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FixedLine.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
			this.vwShopMenus.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.FocusedCell.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FocusedCell.Options.UseFont = true;
			this.vwShopMenus.Appearance.FocusedCell.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.vwShopMenus.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
			this.vwShopMenus.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.FocusedRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FocusedRow.Options.UseFont = true;
			this.vwShopMenus.Appearance.FocusedRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.FooterPanel.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.FooterPanel.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.GroupButton.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.GroupButton.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.GroupButton.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.vwShopMenus.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
			this.vwShopMenus.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.GroupFooter.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.GroupFooter.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
			this.vwShopMenus.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.GroupPanel.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.GroupPanel.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.GroupRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.GroupRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.vwShopMenus.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.vwShopMenus.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.HideSelectionRow.Options.UseFont = true;
			this.vwShopMenus.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.HorzLine.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.HorzLine.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.vwShopMenus.Appearance.OddRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.OddRow.Options.UseFont = true;
			this.vwShopMenus.Appearance.OddRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.vwShopMenus.Appearance.Preview.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.Preview.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.vwShopMenus.Appearance.Row.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.Row.Options.UseFont = true;
			this.vwShopMenus.Appearance.Row.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			this.vwShopMenus.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.RowSeparator.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.RowSeparator.Options.UseFont = true;
			this.vwShopMenus.Appearance.RowSeparator.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
			this.vwShopMenus.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
			this.vwShopMenus.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.vwShopMenus.Appearance.SelectedRow.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.SelectedRow.Options.UseFont = true;
			this.vwShopMenus.Appearance.SelectedRow.Options.UseForeColor = true;
			this.vwShopMenus.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.vwShopMenus.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
			this.vwShopMenus.Appearance.VertLine.Options.UseBackColor = true;
			this.vwShopMenus.Appearance.VertLine.Options.UseForeColor = true;
			this.vwShopMenus.GridControl = this.grdShopMenus;
			this.vwShopMenus.Name = "vwShopMenus";
			this.vwShopMenus.OptionsCustomization.AllowFilter = false;
			this.vwShopMenus.OptionsCustomization.AllowGroup = false;
			this.vwShopMenus.OptionsMenu.EnableColumnMenu = false;
			this.vwShopMenus.OptionsMenu.EnableFooterMenu = false;
			this.vwShopMenus.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwShopMenus.OptionsView.ShowGroupPanel = false;
			// 
			// tabVoiceOrderApp
			// 
			this.tabVoiceOrderApp.Controls.Add(this.chkVoiceOrderEnableApp);
			this.tabVoiceOrderApp.Controls.Add(this.SelfDeliveryHallComboApp);
			this.tabVoiceOrderApp.Controls.Add(this.SelfDeliveryHallLabelApp);
			this.tabVoiceOrderApp.Controls.Add(this.RiderDeliveryHallsComboApp);
			this.tabVoiceOrderApp.Controls.Add(this.lblRiderDeliveryHallApp);
			this.tabVoiceOrderApp.Name = "tabVoiceOrderApp";
			this.tabVoiceOrderApp.Size = new System.Drawing.Size(701, 619);
			this.tabVoiceOrderApp.Text = "Voice Order";
			// 
			// chkVoiceOrderEnableApp
			// 
			this.chkVoiceOrderEnableApp.DbController = this.dbController;
			this.chkVoiceOrderEnableApp.DbFieldName = "IS_VOICE_ORDER_ACTIVE";
			this.chkVoiceOrderEnableApp.Location = new System.Drawing.Point(139, 61);
			this.chkVoiceOrderEnableApp.Name = "chkVoiceOrderEnableApp";
			this.chkVoiceOrderEnableApp.Properties.Caption = "Enable Voice Order";
			this.chkVoiceOrderEnableApp.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.chkVoiceOrderEnableApp.Size = new System.Drawing.Size(152, 20);
			this.chkVoiceOrderEnableApp.TabIndex = 4;
			// 
			// SelfDeliveryHallComboApp
			// 
			this.SelfDeliveryHallComboApp.ComboFillSql = new string[] {
			"SELECT id, code, description",
			"FROM restaurant_halls",
			"WHERE id = 0",
			"ORDER BY description"};
			this.SelfDeliveryHallComboApp.DbController = this.dbController;
			this.SelfDeliveryHallComboApp.DbFieldName = "SELF_DELIVERY_HALL_ID";
			this.SelfDeliveryHallComboApp.EditWidth = 80;
			this.SelfDeliveryHallComboApp.LabelControl = this.SelfDeliveryHallLabelApp;
			this.SelfDeliveryHallComboApp.Location = new System.Drawing.Point(140, 35);
			this.SelfDeliveryHallComboApp.Name = "SelfDeliveryHallComboApp";
			this.SelfDeliveryHallComboApp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.SelfDeliveryHallComboApp.SearchColumnNames = new string[] {
			"Code",
			"Description"};
			this.SelfDeliveryHallComboApp.Size = new System.Drawing.Size(558, 20);
			this.SelfDeliveryHallComboApp.TabIndex = 3;
			this.SelfDeliveryHallComboApp.ToOpenFormName = null;
			// 
			// SelfDeliveryHallLabelApp
			// 
			this.SelfDeliveryHallLabelApp.Appearance.Options.UseTextOptions = true;
			this.SelfDeliveryHallLabelApp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.SelfDeliveryHallLabelApp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.SelfDeliveryHallLabelApp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.SelfDeliveryHallLabelApp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.SelfDeliveryHallLabelApp.Location = new System.Drawing.Point(4, 34);
			this.SelfDeliveryHallLabelApp.Name = "SelfDeliveryHallLabelApp";
			this.SelfDeliveryHallLabelApp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.SelfDeliveryHallLabelApp.Size = new System.Drawing.Size(130, 20);
			this.SelfDeliveryHallLabelApp.TabIndex = 2;
			this.SelfDeliveryHallLabelApp.Text = "Hall for Self Delivery";
			this.SelfDeliveryHallLabelApp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.SelfDeliveryHallLabelApp.ToolTip = "If the hall is not set the process will take the first hall of the shop. This bec" +
    "ause at least one between customer, hall or table must be assigned to an order.";
			this.SelfDeliveryHallLabelApp.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Question;
			this.SelfDeliveryHallLabelApp.ToolTipTitle = "Default behaviour";
			// 
			// RiderDeliveryHallsComboApp
			// 
			this.RiderDeliveryHallsComboApp.ComboFillSql = new string[] {
			"SELECT id, code, description",
			"FROM restaurant_halls",
			"WHERE id = 0",
			"ORDER BY description"};
			this.RiderDeliveryHallsComboApp.DbController = this.dbController;
			this.RiderDeliveryHallsComboApp.DbFieldName = "RIDER_DELIVERY_HALL_ID";
			this.RiderDeliveryHallsComboApp.EditWidth = 80;
			this.RiderDeliveryHallsComboApp.LabelControl = this.lblRiderDeliveryHallApp;
			this.RiderDeliveryHallsComboApp.Location = new System.Drawing.Point(139, 9);
			this.RiderDeliveryHallsComboApp.Name = "RiderDeliveryHallsComboApp";
			this.RiderDeliveryHallsComboApp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.RiderDeliveryHallsComboApp.SearchColumnNames = new string[] {
			"Code",
			"Description"};
			this.RiderDeliveryHallsComboApp.Size = new System.Drawing.Size(558, 20);
			this.RiderDeliveryHallsComboApp.TabIndex = 1;
			this.RiderDeliveryHallsComboApp.ToOpenFormName = null;
			// 
			// lblRiderDeliveryHallApp
			// 
			this.lblRiderDeliveryHallApp.Appearance.Options.UseTextOptions = true;
			this.lblRiderDeliveryHallApp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblRiderDeliveryHallApp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRiderDeliveryHallApp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRiderDeliveryHallApp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRiderDeliveryHallApp.Location = new System.Drawing.Point(3, 8);
			this.lblRiderDeliveryHallApp.Name = "lblRiderDeliveryHallApp";
			this.lblRiderDeliveryHallApp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRiderDeliveryHallApp.Size = new System.Drawing.Size(130, 20);
			this.lblRiderDeliveryHallApp.TabIndex = 0;
			this.lblRiderDeliveryHallApp.Text = "Hall for Rider Delivery";
			this.lblRiderDeliveryHallApp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblRiderDeliveryHallApp.ToolTip = "If the hall is not set the process will take the first hall of the shop. This bec" +
    "ause at least one between customer, hall or table must be assigned to an order.";
			this.lblRiderDeliveryHallApp.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Question;
			this.lblRiderDeliveryHallApp.ToolTipTitle = "Default behaviour";
			// 
			// mnuMenuImages
			// 
			this.mnuMenuImages.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Elimina";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// CustomizationsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(909, 648);
			this.Name = "CustomizationsForm";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sourceTabControl)).EndInit();
			this.sourceTabControl.ResumeLayout(false);
			this.ArticlesFormPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gdCustomLabels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvCustomLabels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gdShopVisibility)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvShopVisibility)).EndInit();
			this.GroupsFormPage.ResumeLayout(false);
			this.grpGroupImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdGroupImages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwGroupImages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbGroupImage)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbGroupAppOrder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibleToApp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibleToAppTA.Properties)).EndInit();
			this.ShopsFormPage1.ResumeLayout(false);
			this.ShopsFormPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dbCheckEditEnableExport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAppCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAppDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextShopOpenings.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdOpenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbEmail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAddress1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbExtraInfos.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbLongitude.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbLatitude.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPhone.Properties)).EndInit();
			this.ShopsFormPage2.ResumeLayout(false);
			this.ShopsFormPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dbSearchCB_Till_AutoProc.Properties)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalSignature.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbPaypalUserID.Properties)).EndInit();
			this.gbTakeAway.ResumeLayout(false);
			this.gbTakeAway.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpOrderTemplates)).EndInit();
			this.grpOrderTemplates.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbOrdInvoiceTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbOrderTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTAProdCenter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbAutoProcessOrders.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gdTAOpenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTAOpenings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTAToProdCenters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbTAMaxModification.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTaOverrideHours.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTakeAwayEnabled.Properties)).EndInit();
			this.ShopsFormPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdShopMenus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwShopMenus)).EndInit();
			this.tabVoiceOrderApp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkVoiceOrderEnableApp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SelfDeliveryHallComboApp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RiderDeliveryHallsComboApp.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
