#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using System.Xml.Schema;
using System.Xml.Serialization;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Serialization;

#endregion

namespace QUAVORIX.Admin
{
	partial class PromotionalPicturesForm : FormBase
	{
		private System.ComponentModel.IContainer components;
		private QUAVORIX.Admin.Components.DbTextEdit edDescription;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
		private QUAVORIX.Admin.Components.DbTextEdit edCode;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
		protected DevExpress.XtraEditors.GroupControl grpImagePreview;
		protected QUAVORIX.Admin.Components.DbGrid grdPromotionImage;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwPromotionImages;
		protected DevExpress.XtraEditors.PictureEdit pbImagePreview;
		protected System.Windows.Forms.OpenFileDialog openFileDialog;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromotionalPicturesForm));
			this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grpImagePreview = new DevExpress.XtraEditors.GroupControl();
			this.pbImagePreview = new DevExpress.XtraEditors.PictureEdit();
			this.grdPromotionImage = new QUAVORIX.Admin.Components.DbGrid();
			this.vwPromotionImages = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpImagePreview)).BeginInit();
			this.grpImagePreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImagePreview.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdPromotionImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwPromotionImages)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.grdPromotionImage);
			this.pnlControls.Controls.Add(this.grpImagePreview);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.DbTableName = "PROMO_PICTURES";
			this.dbController.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.dbController.SearchStatement = new string[] {
				"SELECT id,code,description,",
				"FROM promo_pictures ",
				"ORDER BY code"};
			this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
			this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(141, 59);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(206, 20);
			this.edDescription.TabIndex = 3;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(26, 56);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(106, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(141, 29);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(206, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(26, 26);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(106, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpImagePreview
			// 
			this.grpImagePreview.Controls.Add(this.pbImagePreview);
			this.grpImagePreview.Location = new System.Drawing.Point(29, 98);
			this.grpImagePreview.Name = "grpImagePreview";
			this.grpImagePreview.Size = new System.Drawing.Size(195, 152);
			this.grpImagePreview.TabIndex = 4;
			this.grpImagePreview.Text = "Image preview";
			// 
			// pbImagePreview
			// 
			this.pbImagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbImagePreview.Location = new System.Drawing.Point(2, 21);
			this.pbImagePreview.Name = "pbImagePreview";
			this.pbImagePreview.Properties.ShowMenu = false;
			this.pbImagePreview.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.pbImagePreview.Size = new System.Drawing.Size(191, 129);
			this.pbImagePreview.TabIndex = 0;
			// 
			// grdPromotionImage
			// 
			this.grdPromotionImage.CanMerge = false;
			this.grdPromotionImage.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdPromotionImage.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
				new QUAVORIX.Admin.Components.GridColumnData("LANGUAGE", "Language", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
							new QUAVORIX.Admin.Components.ComboItem(0, "Temp")}, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
				new QUAVORIX.Admin.Components.GridColumnData("BITMAP_FILE", "Image", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
				new QUAVORIX.Admin.Components.GridColumnData("PROMO_PICTURE_HEADER", "Header", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
				new QUAVORIX.Admin.Components.GridColumnData("PROMO_PICTURE_FOOTER", "Footer", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false),
				new QUAVORIX.Admin.Components.GridColumnData("FILE_CRC", "Actions", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false)});
			this.grdPromotionImage.DbController = this.dbController;
			this.grdPromotionImage.DbTableName = "PROMO_PICTURE_DETAILS";
			this.grdPromotionImage.ForeignKeyField = "PROMO_PICTURE_ID";
			this.grdPromotionImage.Location = new System.Drawing.Point(29, 274);
			this.grdPromotionImage.MainView = this.vwPromotionImages;
			this.grdPromotionImage.Name = "grdPromotionImage";
			this.grdPromotionImage.Size = new System.Drawing.Size(736, 315);
			this.grdPromotionImage.TabIndex = 5;
			this.grdPromotionImage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.vwPromotionImages});
			// 
			// vwPromotionImages
			// 
			this.vwPromotionImages.GridControl = this.grdPromotionImage;
			this.vwPromotionImages.Name = "vwPromotionImages";
			this.vwPromotionImages.OptionsCustomization.AllowFilter = false;
			this.vwPromotionImages.OptionsCustomization.AllowGroup = false;
			this.vwPromotionImages.OptionsView.EnableAppearanceEvenRow = true;
			this.vwPromotionImages.OptionsView.EnableAppearanceOddRow = true;
			this.vwPromotionImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwPromotionImages.OptionsView.ShowGroupPanel = false;
			this.vwPromotionImages.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwPromotionImages_CustomRowCellEdit);
			this.vwPromotionImages.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwPromotionImages_FocusedRowChanged);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
			this.openFileDialog.Title = "Choose a bitmap file";
			// 
			// PromotionalPicturesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(974, 601);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Promotional pictures";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "PromotionalPicturesForm";
			this.RibbonPageGroupName = "Settlements";
			this.RibbonPageName = "Sale items";
			this.Text = "Promotional pictures";
			this.Load += new System.EventHandler(this.PromotionalPicturesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpImagePreview)).EndInit();
			this.grpImagePreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbImagePreview.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdPromotionImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwPromotionImages)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
