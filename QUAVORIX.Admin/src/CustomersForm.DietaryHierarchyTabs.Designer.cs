namespace QUAVORIX.Admin
{
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Columns;
    using QUAVORIX.Admin.Components;

    public partial class CustomersForm
    {
        /// <summary>
        /// This method is part of the InitializeComponent
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomersForm));
            this.emptySpaceItem8.Size = new System.Drawing.Size(105, 28);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(599, 28);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(105, 28);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(599, 56);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(105, 28);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(599, 84);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(105, 28);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabDietary
            // 
            this.tabDietary.Controls.Add(this.gcDietary);
            this.tabDietary.Name = "tabDietary";
            this.tabDietary.Size = new System.Drawing.Size(724, 533);
            this.tabDietary.Text = "Dietary";
            // 
            // gcDietary
            // 
            this.gcDietary.Controls.Add(this.grdDietary);
            this.gcDietary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDietary.Location = new System.Drawing.Point(0, 0);
            this.gcDietary.Name = "gcDietary";
            this.gcDietary.Size = new System.Drawing.Size(724, 533);
            this.gcDietary.TabIndex = 12;
            this.gcDietary.Text = "Custom attributes";
            // 
            // grdDietary
            // 
            this.grdDietary.DbController = this.dbController;
            this.grdDietary.DbLanguageTableName = "LAN_CUSTOM_ATTR_DATA";
            this.grdDietary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDietary.ForeignKeyField = "CUSTOMER_ID";
            this.grdDietary.Location = new System.Drawing.Point(2, 23);
            this.grdDietary.MainView = this.vwDietary;
            this.grdDietary.Name = "grdDietary";
            this.grdDietary.ShowAllergens = true;
            this.grdDietary.ShowNutrValues = false;
            this.grdDietary.ShowOtherInformation = false;
            this.grdDietary.ShowProperties = true;
            this.grdDietary.Size = new System.Drawing.Size(720, 508);
            this.grdDietary.TabIndex = 11;
            this.grdDietary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
                                                     {
                                                         this.vwDietary
                                                     });
            // 
            // vwDietary
            // 
            this.vwDietary.BestFitEnabled = true;
            this.vwDietary.GridControl = this.grdDietary;
            this.vwDietary.Name = "vwDietary";
            // 
            // tabHierarchy
            // 
            this.tabHierarchy.Controls.Add(this.quavorixLayoutControl1);
            this.tabHierarchy.Name = "tabHierarchy";
            this.tabHierarchy.PageVisible = false;
            this.tabHierarchy.Size = new System.Drawing.Size(724, 533);
            this.tabHierarchy.Text = "Hierarchy";
            // 
            // quavorixLayoutControl1
            // 
            this.quavorixLayoutControl1.Controls.Add(this.gcDescendants);
            this.quavorixLayoutControl1.Controls.Add(this.gcHiearchy);
            this.quavorixLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quavorixLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.quavorixLayoutControl1.Name = "quavorixLayoutControl1";
            this.quavorixLayoutControl1.Root = this.Root;
            this.quavorixLayoutControl1.Size = new System.Drawing.Size(724, 533);
            this.quavorixLayoutControl1.TabIndex = 14;
            this.quavorixLayoutControl1.Text = "quavorixLayoutControl1";
            // 
            // gcDescendants
            // 
            this.gcDescendants.Controls.Add(this.grdDescendants);
            this.gcDescendants.Location = new System.Drawing.Point(368, 12);
            this.gcDescendants.Name = "gcDescendants";
            this.gcDescendants.Size = new System.Drawing.Size(344, 509);
            this.gcDescendants.TabIndex = 15;
            this.gcDescendants.Text = "Descendants";
            // 
            // grdDescendants
            // 
            this.grdDescendants.CanMerge = false;
            this.grdDescendants.ChildGrids = new DbGrid[0];
            this.grdDescendants.DbController = null;
            this.grdDescendants.DbTableName = null;
            this.grdDescendants.EmbeddedNavigator.CustomButtons.AddRange(
                new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export") });
            this.grdDescendants.Location = new System.Drawing.Point(0, 0);
            this.grdDescendants.MainView = this.gridView1;
            this.grdDescendants.Name = "grdDescendants";
            this.grdDescendants.Size = new System.Drawing.Size(400, 200);
            this.grdDescendants.TabIndex = 0;
            this.grdDescendants.ViewCollection.AddRange(
                new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grdDescendants;
            this.gridView1.Name = "gridView1";
            // 
            // gcHiearchy
            // 
            this.gcHiearchy.Controls.Add(this.grdHierarchy);
            this.gcHiearchy.Location = new System.Drawing.Point(12, 12);
            this.gcHiearchy.Name = "gcHiearchy";
            this.gcHiearchy.Size = new System.Drawing.Size(352, 509);
            this.gcHiearchy.TabIndex = 13;
            this.gcHiearchy.Text = "Ancestors";
            // 
            // grdHierarchy
            // 
            this.grdHierarchy.CanMerge = false;
            this.grdHierarchy.ChildGrids = new DbGrid[0];
            this.grdHierarchy.DbController = null;
            this.grdHierarchy.DbTableName = null;
            this.grdHierarchy.EmbeddedNavigator.CustomButtons.AddRange(
                new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export") });
            this.grdHierarchy.Location = new System.Drawing.Point(0, 0);
            this.grdHierarchy.MainView = this.gridView2;
            this.grdHierarchy.Name = "grdHierarchy";
            this.grdHierarchy.Size = new System.Drawing.Size(400, 200);
            this.grdHierarchy.TabIndex = 0;
            this.grdHierarchy.ViewCollection.AddRange(
                new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView2 });
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grdHierarchy;
            this.gridView2.Name = "gridView2";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(
                new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2 });
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(724, 533);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gcHiearchy;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(356, 513);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gcDescendants;
            this.layoutControlItem2.Location = new System.Drawing.Point(356, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(348, 513);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // gvwDescendants
            // 
            this.gvwDescendants.Name = "gvwDescendants";
            // 
            // vwHierarchy
            // 
            this.vwHierarchy.Name = "vwHierarchy";
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(90, 0);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(925, 555);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Customers";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CustomersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Customers";
            this.RibbonPageName = "Environment";
            this.Text = "Customers definition";
            this.BeforeActionInsert +=
                new CheckUserInputEvent(this.CustomersForm_BeforeActionInsert);
            this.BeforeLeaveRow +=
                new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(
                    this.CustomerForm_BeforeLeaveRow);
            this.Load += new System.EventHandler(this.CustomersForm_Load);
            this.FillingSearchGrid +=
                new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.CustomersForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCardType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreationDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLastTransactionDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFirstTransDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFirstName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlIdentification)).EndInit();
            this.pnlIdentification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbIdentPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCredit)).EndInit();
            this.pnlCredit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCreditLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreditBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPrepayment)).EndInit();
            this.pnlPrepayment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVoucherPrepayBalanceVat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalanceOnCard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edWarningBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitHigh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayBonusBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayVoucherBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayCashBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepayMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepayPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepayPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoManualInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCardNum.Properties)).EndInit();
            this.tabAdditionalDefinition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcAdditionalInformation)).EndInit();
            this.lcAdditionalInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scbAbcGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAdditionalCards)).EndInit();
            this.gbAdditionalCards.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAdditionalCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAdditionalCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbMacro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbCostCenter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdditionalInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblCostCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciscbCostCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCostCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciscbCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciKeyboardMacro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciscbMacro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcigbAdditionalCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblAbc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciscbAbcGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.tabAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deDateAnniversary.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateAnniversary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVatNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOtherInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCustomerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPhone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCounty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edZipCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            this.tabBillingInfos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcBillingInfo)).EndInit();
            this.lcBillingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBillingZipCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBillingCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBillingAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBillingDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgBillingInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblBillingDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciedBillingDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblBillingAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciedBillingAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblBillingCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciedBillingCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblBillingZipCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciedBillingZipCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            this.tabDietary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDietary)).EndInit();
            this.gcDietary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDietary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDietary)).EndInit();
            this.tabHierarchy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quavorixLayoutControl1)).EndInit();
            this.quavorixLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDescendants)).EndInit();
            this.gcDescendants.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDescendants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcHiearchy)).EndInit();
            this.gcHiearchy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdHierarchy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwDescendants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwHierarchy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
