namespace QUAVORIX.Admin
{
    public partial class PromotionsForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart5()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromotionsForm));
            this.lblVariableBarcodeFixedPart.Appearance.Options.UseBackColor = true;
            this.lblVariableBarcodeFixedPart.Appearance.Options.UseTextOptions = true;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVariableBarcodeFixedPart.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVariableBarcodeFixedPart.Location = new System.Drawing.Point(3, 27);
            this.lblVariableBarcodeFixedPart.Name = "lblVariableBarcodeFixedPart";
            this.lblVariableBarcodeFixedPart.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVariableBarcodeFixedPart.Size = new System.Drawing.Size(199, 26);
            this.lblVariableBarcodeFixedPart.TabIndex = 2;
            this.lblVariableBarcodeFixedPart.Text = "Fixed part (8, 12, 13, 14 characters)";
            this.lblVariableBarcodeFixedPart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.pnlVariableBarcodeQRcode.Controls.Add(this.chkAcceptVariableOffline);
            this.pnlVariableBarcodeQRcode.Location = new System.Drawing.Point(2, 57);
            this.pnlVariableBarcodeQRcode.Name = "pnlVariableBarcodeQRcode";
            this.pnlVariableBarcodeQRcode.Size = new System.Drawing.Size(373, 80);
            this.pnlVariableBarcodeQRcode.TabIndex = 116;

            this.chkAcceptVariableOffline.DbController = this.dbController;
            this.chkAcceptVariableOffline.DbFieldName = "ACCEPT_VARIABLE_OFFLINE";
            this.chkAcceptVariableOffline.Location = new System.Drawing.Point(3, 3);
            this.chkAcceptVariableOffline.Name = "chkAcceptVariableOffline";
            this.chkAcceptVariableOffline.Properties.Caption = "Accept variable barcodes while offline";
            this.chkAcceptVariableOffline.Size = new System.Drawing.Size(362, 20);
            this.chkAcceptVariableOffline.TabIndex = 15;
            this.edVariableBarcodeFixedPart.DbController = this.dbController;
            this.edVariableBarcodeFixedPart.DbFieldName = "VARIABLE_BCD_FIXEDPART";
            this.edVariableBarcodeFixedPart.LabelControl = this.lblVariableBarcodeFixedPart;
            this.edVariableBarcodeFixedPart.Location = new System.Drawing.Point(208, 30);
            this.edVariableBarcodeFixedPart.Name = "edVariableBarcodeFixedPart";
            this.edVariableBarcodeFixedPart.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edVariableBarcodeFixedPart.Size = new System.Drawing.Size(146, 20);
            this.edVariableBarcodeFixedPart.TabIndex = 3;
            this.chkVariableBarcode.DbController = this.dbController;
            this.chkVariableBarcode.DbFieldName = "GENERATE_VARIABLE_BARCODE";
            this.chkVariableBarcode.Location = new System.Drawing.Point(7, 177);
            this.chkVariableBarcode.Name = "chkVariableBarcode";
            this.chkVariableBarcode.Properties.Caption = "Generate variable barcode";
            this.chkVariableBarcode.Size = new System.Drawing.Size(283, 20);
            this.chkVariableBarcode.TabIndex = 1;
            this.chkVariableBarcode.CheckedChanged += new System.EventHandler(this.chkVariableBarcode_CheckedChanged);
            this.grpBarcodes.Controls.Add(this.grdActivationBarcodes);
            this.grpBarcodes.Location = new System.Drawing.Point(5, 12);
            this.grpBarcodes.Name = "grpBarcodes";
            this.grpBarcodes.Size = new System.Drawing.Size(745, 149);
            this.grpBarcodes.TabIndex = 0;
            this.grpBarcodes.Text = "Promotion barcodes";
            this.grdActivationBarcodes.CanMerge = false;
            this.grdActivationBarcodes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdActivationBarcodes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] { new QUAVORIX.Admin.Components.GridColumnData("ACTIVATION_BARCODE", "Barcode", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default), new QUAVORIX.Admin.Components.GridColumnData("DESCRIPTION", "Label", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default) });
            this.grdActivationBarcodes.DbController = this.dbController;
            this.grdActivationBarcodes.DbTableName = "PROMOTION_BARCODES";
            this.grdActivationBarcodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdActivationBarcodes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(DevExpress.XtraEditors.NavigatorButtonType.Custom, 12, true, true, "Export grid data", "export") });
            this.grdActivationBarcodes.ForeignKeyField = "PROMOTION_ID";
            this.grdActivationBarcodes.Location = new System.Drawing.Point(2, 23);
            this.grdActivationBarcodes.MainView = this.vwActivationBarcodes;
            this.grdActivationBarcodes.Name = "grdActivationBarcodes";
            this.grdActivationBarcodes.OrderBy = "activation_barcode";
            this.grdActivationBarcodes.Size = new System.Drawing.Size(741, 124);
            this.grdActivationBarcodes.TabIndex = 0;
            this.grdActivationBarcodes.UseEmbeddedNavigator = true;
            this.grdActivationBarcodes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwActivationBarcodes });
            this.vwActivationBarcodes.GridControl = this.grdActivationBarcodes;
            this.vwActivationBarcodes.Name = "vwActivationBarcodes";
            this.vwActivationBarcodes.OptionsCustomization.AllowFilter = false;
            this.vwActivationBarcodes.OptionsCustomization.AllowGroup = false;
            this.vwActivationBarcodes.OptionsMenu.EnableColumnMenu = false;
            this.vwActivationBarcodes.OptionsMenu.EnableFooterMenu = false;
            this.vwActivationBarcodes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwActivationBarcodes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwActivationBarcodes.OptionsView.EnableAppearanceOddRow = true;
            this.vwActivationBarcodes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwActivationBarcodes.OptionsView.ShowGroupPanel = false;

            this.tabImage.Controls.Add(this.grdImages);
            this.tabImage.Controls.Add(this.lblDisplayMessage);
            this.tabImage.Controls.Add(this.edDisplayMessage);
            this.tabImage.Name = "tabImage";
            this.tabImage.Size = new System.Drawing.Size(771, 579);
            this.tabImage.Text = "Image";
            this.grdImages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdImages.DbController = this.dbController;
            this.grdImages.DbImagesTableName = "PROMOTION_IMAGES";
            this.grdImages.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(DevExpress.XtraEditors.NavigatorButtonType.Custom, 12, true, true, "Export grid data", "export") });
            this.grdImages.ForeignKeyImageField = "PROMOTION_ID";
            this.grdImages.Location = new System.Drawing.Point(14, 17);
            this.grdImages.MainView = this.gvImages;
            this.grdImages.Name = "grdImages";
            this.grdImages.NullDescription = "No image data";
            this.grdImages.Size = new System.Drawing.Size(614, 204);
            this.grdImages.TabIndex = 29;
            this.grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvImages });
            this.gvImages.BestFitEnabled = true;
            this.gvImages.GridControl = this.grdImages;
            this.gvImages.Name = "gvImages";
            this.gvImages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvImages.OptionsCustomization.AllowFilter = false;
            this.gvImages.OptionsCustomization.AllowGroup = false;
            this.gvImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvImages.OptionsView.ShowGroupPanel = false;
            this.gvImages.RowHeight = 184;
            this.lblDisplayMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayMessage.Appearance.Options.UseBackColor = true;
            this.lblDisplayMessage.Appearance.Options.UseTextOptions = true;
            this.lblDisplayMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDisplayMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblDisplayMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDisplayMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDisplayMessage.Location = new System.Drawing.Point(11, 285);
            this.lblDisplayMessage.Name = "lblDisplayMessage";
            this.lblDisplayMessage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDisplayMessage.Size = new System.Drawing.Size(106, 16);
            this.lblDisplayMessage.TabIndex = 30;
            this.lblDisplayMessage.Text = "Display message";
            this.lblDisplayMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.edDisplayMessage.DbController = this.dbController;
            this.edDisplayMessage.DbFieldName = "DISPLAY_MESSAGE";
            this.edDisplayMessage.EditValue = "";
            this.edDisplayMessage.Location = new System.Drawing.Point(14, 307);
            this.edDisplayMessage.MaxLineLength = null;
            this.edDisplayMessage.Name = "edDisplayMessage";
            this.edDisplayMessage.Size = new System.Drawing.Size(610, 98);
            this.edDisplayMessage.TabIndex = 31;
            this.dbCheckEdit1.DbController = this.dbController;
            this.dbCheckEdit1.DbFieldName = "IS_COMPOSITE";
            this.dbCheckEdit1.Location = new System.Drawing.Point(16, 164);
            this.dbCheckEdit1.Name = "dbCheckEdit1";
            this.dbCheckEdit1.Properties.Caption = "Is composite";
            this.dbCheckEdit1.Size = new System.Drawing.Size(274, 20);
            toolTipTitleItem1.Text = "Is composite:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "True if it is a composite promotion, where article and his additions are handled as a single object, otherwise False.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.dbCheckEdit1.SuperTip = superToolTip1;
            this.dbCheckEdit1.TabIndex = 15;

            //
            // PromotionsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Promotions";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "PromotionsForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Promotions definition";
            this.BeforeActionInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PromotionsForm_BeforeActionInsert);
            this.BeforeActionUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PromotionsForm_BeforeActionUpdate);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PromotionsForm_FillingSearchGrid);
            this.Load += new System.EventHandler(this.PromotionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabHowWhom.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.chkCompaniesExcluded.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionExclusions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionExclusions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PromotionConceptStoreList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubsidiesExcluded.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCostCentersExcluded.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edActivationOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSubsidies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSusidies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCostCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCostCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToGuests.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromGuests.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToSubsidizedCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToRegisteredCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToGenericCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivationMode.Properties)).EndInit();

            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintoutNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();

            this.tabWhereWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionShopValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionShopTimeVals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionShopTimeVals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionShopValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionDayValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionDayValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties)).EndInit();

            this.tabArticles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToMarkedArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseNetAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcPriceLevels)).EndInit();
            this.xtcPriceLevels.ResumeLayout(false);
            this.xtpPriceLevelSingle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionPricelevelList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionPricelevelList)).EndInit();
            this.xtpPriceLevelGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionGrpPriceLevelList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionGrpPricelevelList)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.edApplyToDiscountedArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinTransactionAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSimpleActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionSimpleActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionSimpleActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSuggestedSaleRemainingArt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinArticlesAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToPromotedArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToCheaperArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionItemGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionItemGroups)).EndInit();

            this.tabActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotionActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotionActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerMarker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerTransaction.Properties)).EndInit();
            this.tabPromotionBarcodes.ResumeLayout(false);
            this.pnlVariableBarcode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStarting.Properties)).EndInit();
            this.pnlThreshold.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeThreshold.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeRepetitionsCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeDiscountValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBarcodeDiscountType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBarcodeIncludeDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeExpiration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVariablePromoType.Properties)).EndInit();
            this.pnlVariableBarcodeSimple.ResumeLayout(false);
            this.pnlVariableBarcodeQRcode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAcceptVariableOffline.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVariableBarcodeFixedPart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariableBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBarcodes)).EndInit();
            this.grpBarcodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdActivationBarcodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwActivationBarcodes)).EndInit();

            this.tabImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDisplayMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
