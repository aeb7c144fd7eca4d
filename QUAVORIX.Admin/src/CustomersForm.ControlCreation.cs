/*
 * Builds the customer form's tabbed editors, binding most of them to CUSTOMERS columns through
 * dbController and routing its search and save events to form handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Server;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;

namespace QUAVORIX.Admin
{
	public partial class CustomersForm : FormBase
	{
		/// <summary>
		/// Creates the controls and suspends their layout and initialization before setting
		/// properties, then continues with InitializeComponentPart2 to Part5 partway through
		/// pnlIdentification's setup.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			tabControl = new XtraTabControl();
			tabMainDefinitions = new XtraTabPage();
			edCode = new DbTextEdit();
			lblCode = new QUAVORIXLabelControl();
			edLastName = new DbTextEdit();
			lblLastname = new QUAVORIXLabelControl();
			cbCardType = new DbComboBox();
			lblCardType = new QUAVORIXLabelControl();
			edCreationDate = new DbTextEdit();
			lblLastTransDate = new QUAVORIXLabelControl();
			lblCreationDate = new QUAVORIXLabelControl();
			edLastTransactionDate = new DbTextEdit();
			edFirstTransDate = new DbTextEdit();
			lblFirstTransDate = new QUAVORIXLabelControl();
			btnAnonymizeData = new SimpleButton();
			edFirstName = new DbTextEdit();
			lblFirstName = new QUAVORIXLabelControl();
			btnChangePassword = new SimpleButton();
			chkExtendedSearch = new DbCheckEdit();
			cbVisibilityCriteria = new DbSearchComboBox();
			lblVisibilityCriteria = new QUAVORIXLabelControl();
			pnlIdentification = new GroupControl();
			lblIdentPricelevel = new QUAVORIXLabelControl();
			cbIdentPricelevel = new DbSearchComboBox();
			pnlCredit = new GroupControl();
			edCreditLimit = new DbTextEdit();
			lblCreditLimit = new QUAVORIXLabelControl();
			edCreditBalance = new DbTextEdit();
			lblCreditBalance = new QUAVORIXLabelControl();
			lblCreditPricelevel = new QUAVORIXLabelControl();
			cbCreditPricelevel = new DbSearchComboBox();
			lblCreditPayment = new QUAVORIXLabelControl();
			cbCreditPayment = new DbComboBox();
			pnlPrepayment = new GroupControl();
			lblVoucherPrepayBalanceVat = new QUAVORIXLabelControl();
			cbVoucherPrepayBalanceVat = new DbComboBox();
			chkBalanceOnCard = new DbCheckEdit();
			edWarningBalance = new DbTextEdit();
			lblWarningBalance = new QUAVORIXLabelControl();
			edPrepayLimitHigh = new DbTextEdit();
			lblPrepayLimitHigh = new QUAVORIXLabelControl();
			edPrepayLimitLow = new DbTextEdit();
			lblPrepayLimitLow = new QUAVORIXLabelControl();
			edPrepayBonusBalance = new DbTextEdit();
			lblPrepayBonusBalance = new QUAVORIXLabelControl();
			edPrepayVoucherBalance = new DbTextEdit();
			lblPrepayVoucherBalance = new QUAVORIXLabelControl();
			edPrepayCashBalance = new DbTextEdit();
			lblPrepayCashBalance = new QUAVORIXLabelControl();
			lblPrepayMode = new QUAVORIXLabelControl();
			lblPrepayPricelevel = new QUAVORIXLabelControl();
			cbPrepayMode = new DbComboBox();
			cbPrepayPricelevel = new DbSearchComboBox();
			lblPrepayPayment = new QUAVORIXLabelControl();
			cbPrepayPayment = new DbComboBox();
			chkNoManualInput = new DbCheckEdit();
			chkIsValid = new DbCheckEdit();
			lblValidTo = new QUAVORIXLabelControl();
			edValidTo = new DbDateEdit();
			lblValidFrom = new QUAVORIXLabelControl();
			edValidFrom = new DbDateEdit();
			lblCardNum = new QUAVORIXLabelControl();
			edCardNum = new DbTextEdit();
			tabAdditionalDefinition = new XtraTabPage();
			lcAdditionalInformation = new QUAVORIXLayoutControl();
			grdSubsidies = new DbGridWithPriority(components);
			scbAbcGroup = new DbSearchComboBox();
			lblAbc = new QUAVORIXLabelControl();
			gbAdditionalCards = new GroupControl();
			grdAdditionalCards = new DbGrid();
			vwAdditionalCards = new GridView();
			scbMacro = new DbSearchComboBox();
			lblMacro = new QUAVORIXLabelControl();
			scbCompany = new DbSearchComboBox();
			lblCompany = new QUAVORIXLabelControl();
			scbCostCenter = new DbSearchComboBox();
			lblCostCenter = new QUAVORIXLabelControl();
			lcgAdditionalInformation = new LayoutControlGroup();
			lcilblCostCenter = new LayoutControlItem();
			lciscbCostCenter = new LayoutControlItem();
			lciCostCompany = new LayoutControlItem();
			lciscbCompany = new LayoutControlItem();
			lciKeyboardMacro = new LayoutControlItem();
			lciscbMacro = new LayoutControlItem();
			lcigbAdditionalCards = new LayoutControlItem();
			emptySpaceItem2 = new EmptySpaceItem();
			emptySpaceItem3 = new EmptySpaceItem();
			emptySpaceItem5 = new EmptySpaceItem();
			emptySpaceItem6 = new EmptySpaceItem();
			lcilblAbc = new LayoutControlItem();
			emptySpaceItem12 = new EmptySpaceItem();
			lciscbAbcGroup = new LayoutControlItem();
			layoutControlItem3 = new LayoutControlItem();
			tabAddress = new XtraTabPage();
			lblCustNotes4 = new QUAVORIXLabelControl();
			lblCustNotes3 = new QUAVORIXLabelControl();
			lblCustNotes2 = new QUAVORIXLabelControl();
			lblAnniversary = new QUAVORIXLabelControl();
			deDateAnniversary = new DbDateEdit();
			lblVatNumber = new QUAVORIXLabelControl();
			edVatNumber = new DbTextEdit();
			cbLanguage = new DbComboBox();
			lblLanguage = new QUAVORIXLabelControl();
			edOtherInfo = new DbMemoEdit();
			lblOtherInfo = new QUAVORIXLabelControl();
			lblName = new QUAVORIXLabelControl();
			lblCity = new QUAVORIXLabelControl();
			lblNation = new QUAVORIXLabelControl();
			lblFax = new QUAVORIXLabelControl();
			lblUrl = new QUAVORIXLabelControl();
			lblCategory = new QUAVORIXLabelControl();
			edCategory = new DbTextEdit();
			lblFiscalCode = new QUAVORIXLabelControl();
			edFiscalCode = new DbTextEdit();
			edUrl = new DbTextEdit();
			lblEmail = new QUAVORIXLabelControl();
			edEmail = new DbTextEdit();
			edCustomerName = new DbTextEdit();
			edFax = new DbTextEdit();
			lblPhone = new QUAVORIXLabelControl();
			edPhone = new DbTextEdit();
			edNation = new DbTextEdit();
			lblCounty = new QUAVORIXLabelControl();
			edCounty = new DbTextEdit();
			edCity = new DbTextEdit();
			edZipCode = new DbTextEdit();
			lblZip = new QUAVORIXLabelControl();
			edStreet = new DbTextEdit();
			lblStreet = new QUAVORIXLabelControl();
			edCO = new DbTextEdit();
			lblCO = new QUAVORIXLabelControl();
			edTitle = new DbTextEdit();
			lblTitle_ = new QUAVORIXLabelControl();
			edNotes4 = new DbTextEdit();
			edNotes3 = new DbTextEdit();
			edNotes2 = new DbTextEdit();
			lblNotes = new QUAVORIXLabelControl();
			edNotes1 = new DbTextEdit();
			tabBillingInfos = new XtraTabPage();
			lcBillingInfo = new QUAVORIXLayoutControl();
			edBillingZipCode = new DbTextEdit();
			lblBillingZipCode = new QUAVORIXLabelControl();
			lblBillingCity = new QUAVORIXLabelControl();
			edBillingCity = new DbTextEdit();
			lblBillingAddress = new QUAVORIXLabelControl();
			edBillingAddress = new DbTextEdit();
			lblBillingDescription = new QUAVORIXLabelControl();
			edBillingDescription = new DbTextEdit();
			lcgBillingInfo = new LayoutControlGroup();
			lcilblBillingDescription = new LayoutControlItem();
			emptySpaceItem7 = new EmptySpaceItem();
			lciedBillingDescription = new LayoutControlItem();
			lcilblBillingAddress = new LayoutControlItem();
			lciedBillingAddress = new LayoutControlItem();
			lcilblBillingCity = new LayoutControlItem();
			lciedBillingCity = new LayoutControlItem();
			lcilblBillingZipCode = new LayoutControlItem();
			lciedBillingZipCode = new LayoutControlItem();
			emptySpaceItem8 = new EmptySpaceItem();
			emptySpaceItem9 = new EmptySpaceItem();
			emptySpaceItem10 = new EmptySpaceItem();
			emptySpaceItem11 = new EmptySpaceItem();
			tabDietary = new XtraTabPage();
			gcDietary = new GroupControl();
			grdDietary = new DietaryGridControl();
			vwDietary = new QUAVORIXGridView();
			tabHierarchy = new XtraTabPage();
			quavorixLayoutControl1 = new QUAVORIXLayoutControl();
			gcDescendants = new GroupControl();
			grdDescendants = new DbGrid();
			gridView1 = new GridView();
			gcHiearchy = new GroupControl();
			grdHierarchy = new DbGrid();
			gridView2 = new GridView();
			Root = new LayoutControlGroup();
			layoutControlItem1 = new LayoutControlItem();
			layoutControlItem2 = new LayoutControlItem();
			gvwDescendants = new GridView();
			vwHierarchy = new GridView();
			emptySpaceItem13 = new EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(pnlControls)).BeginInit();
			pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(tabControl)).BeginInit();
			tabControl.SuspendLayout();
			tabMainDefinitions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edLastName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbCardType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCreationDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edLastTransactionDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edFirstTransDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edFirstName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(chkExtendedSearch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pnlIdentification)).BeginInit();
			pnlIdentification.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cbIdentPricelevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pnlCredit)).BeginInit();
			pnlCredit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(edCreditLimit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCreditBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbCreditPricelevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbCreditPayment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pnlPrepayment)).BeginInit();
			pnlPrepayment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cbVoucherPrepayBalanceVat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(chkBalanceOnCard.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edWarningBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPrepayLimitHigh.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPrepayLimitLow.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPrepayBonusBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPrepayVoucherBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPrepayCashBalance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbPrepayMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbPrepayPricelevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbPrepayPayment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(chkNoManualInput.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(chkIsValid.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edValidTo.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edValidTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCardNum.Properties)).BeginInit();
			tabAdditionalDefinition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(lcAdditionalInformation)).BeginInit();
			lcAdditionalInformation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(scbAbcGroup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gbAdditionalCards)).BeginInit();
			gbAdditionalCards.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grdAdditionalCards)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(vwAdditionalCards)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scbMacro.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scbCompany.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scbCostCenter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcgAdditionalInformation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblCostCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciscbCostCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciCostCompany)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciscbCompany)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciKeyboardMacro)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciscbMacro)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcigbAdditionalCards)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblAbc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciscbAbcGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
			tabAddress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(deDateAnniversary.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(deDateAnniversary.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edVatNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cbLanguage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edOtherInfo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edFiscalCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edUrl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edEmail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCustomerName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edFax.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edPhone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edNation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCounty.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edZipCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edStreet.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edCO.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edTitle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edNotes4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edNotes3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edNotes2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edNotes1.Properties)).BeginInit();
			tabBillingInfos.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(lcBillingInfo)).BeginInit();
			lcBillingInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(edBillingZipCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edBillingCity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edBillingAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edBillingDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcgBillingInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblBillingDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciedBillingDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblBillingAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciedBillingAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblBillingCity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciedBillingCity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcilblBillingZipCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciedBillingZipCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).BeginInit();
			tabDietary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gcDietary)).BeginInit();
			gcDietary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grdDietary)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(vwDietary)).BeginInit();
			tabHierarchy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(quavorixLayoutControl1)).BeginInit();
			quavorixLayoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(gcDescendants)).BeginInit();
			gcDescendants.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grdDescendants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gcHiearchy)).BeginInit();
			gcHiearchy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grdHierarchy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gvwDescendants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(vwHierarchy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).BeginInit();
			SuspendLayout();
			// 
			// pnlControls
			// 
			pnlControls.Controls.Add(tabControl);
			pnlControls.Size = new Size(723, 555);
			// 
			// dbController
			// 
			dbController.DbTableName = "CUSTOMERS";
			dbController.MaxSearchRecords = 10000;
			dbController.SearchColumnNames = new string[] { "Code", "Card number", "Last name", "First name" };
			dbController.SearchStatement = new string[] {
				"SELECT ",
				"  id,",
				"  code,",
				"  card_num,",
				"  description,",
				"  first_name,",
				"  !!ReadOnlyVisibility",
				"FROM customers",
				"!!VisibilityChildFilter",
				"ORDER BY card_num" };
			dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_SaveExtraRecordData);
			dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(dbController_AssignUnboundedControls);
			dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(dbController_CheckUserInput);
			dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(dbController_BeforeInsert);
			dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_AfterInsert);
			dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(dbController_BeforeUpdate);
			dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_AfterUpdate);
			dbController.BeforeDelete += new QUAVORIX.Admin.Components.CheckUserInputEvent(dbController_BeforeDelete);
			dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(dbController_ClearExtraControls);
			dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(dbController_CustomizeSearch);
			// 
			// tabControl
			// 
			tabControl.Location = new Point(0, 0);
			tabControl.MultiLine = DefaultBoolean.True;
			tabControl.Name = "tabControl";
			tabControl.SelectedTabPage = tabMainDefinitions;
			tabControl.Size = new Size(726, 558);
			tabControl.TabIndex = 0;
			tabControl.TabPages.AddRange(new XtraTabPage[] {
				tabMainDefinitions,
				tabAdditionalDefinition,
				tabAddress,
				tabBillingInfos,
				tabDietary,
				tabHierarchy });
			// 
			// tabMainDefinitions
			// 
			tabMainDefinitions.Controls.Add(edCode);
			tabMainDefinitions.Controls.Add(edLastName);
			tabMainDefinitions.Controls.Add(cbCardType);
			tabMainDefinitions.Controls.Add(lblCode);
			tabMainDefinitions.Controls.Add(lblLastname);
			tabMainDefinitions.Controls.Add(lblCardType);
			tabMainDefinitions.Controls.Add(edCreationDate);
			tabMainDefinitions.Controls.Add(lblCreationDate);
			tabMainDefinitions.Controls.Add(edLastTransactionDate);
			tabMainDefinitions.Controls.Add(lblLastTransDate);
			tabMainDefinitions.Controls.Add(edFirstTransDate);
			tabMainDefinitions.Controls.Add(lblFirstTransDate);
			tabMainDefinitions.Controls.Add(btnAnonymizeData);
			tabMainDefinitions.Controls.Add(edFirstName);
			tabMainDefinitions.Controls.Add(lblFirstName);
			tabMainDefinitions.Controls.Add(btnChangePassword);
			tabMainDefinitions.Controls.Add(chkExtendedSearch);
			tabMainDefinitions.Controls.Add(cbVisibilityCriteria);
			tabMainDefinitions.Controls.Add(lblVisibilityCriteria);
			tabMainDefinitions.Controls.Add(pnlIdentification);
			tabMainDefinitions.Controls.Add(pnlCredit);
			tabMainDefinitions.Controls.Add(pnlPrepayment);
			tabMainDefinitions.Controls.Add(chkNoManualInput);
			tabMainDefinitions.Controls.Add(chkIsValid);
			tabMainDefinitions.Controls.Add(lblValidTo);
			tabMainDefinitions.Controls.Add(edValidTo);
			tabMainDefinitions.Controls.Add(lblValidFrom);
			tabMainDefinitions.Controls.Add(edValidFrom);
			tabMainDefinitions.Controls.Add(lblCardNum);
			tabMainDefinitions.Controls.Add(edCardNum);
			tabMainDefinitions.Name = "tabMainDefinitions";
			tabMainDefinitions.Size = new Size(724, 533);
			tabMainDefinitions.Text = "Main definitions";
			// 
			// edCode
			// 
			edCode.DbController = dbController;
			edCode.DbFieldName = "CODE";
			edCode.EditValue = "";
			edCode.LabelControl = lblCode;
			edCode.Location = new Point(130, 5);
			edCode.Name = "edCode";
			edCode.SearchMode = DbSearchMode.Like;
			edCode.Size = new Size(152, 20);
			edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			lblCode.Appearance.BackColor = Color.Transparent;
			lblCode.Appearance.Options.UseBackColor = true;
			lblCode.Appearance.Options.UseTextOptions = true;
			lblCode.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblCode.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblCode.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblCode.AutoSizeMode = LabelAutoSizeMode.None;
			lblCode.Location = new Point(10, 2);
			lblCode.Name = "lblCode";
			lblCode.Padding = new Padding(3, 0, 3, 0);
			lblCode.Size = new Size(112, 26);
			lblCode.TabIndex = 0;
			lblCode.Text = "Code";
			lblCode.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// edLastName
			// 
			edLastName.DbController = dbController;
			edLastName.DbFieldName = "DESCRIPTION";
			edLastName.EditValue = "";
			edLastName.LabelControl = lblLastname;
			edLastName.Location = new Point(130, 59);
			edLastName.Name = "edLastName";
			edLastName.SearchMode = DbSearchMode.Like;
			edLastName.Size = new Size(152, 20);
			edLastName.TabIndex = 7;
			edLastName.EditValueChanged += new EventHandler(edLastname_EditValueChanged);
			// 
			// lblLastname
			// 
			lblLastname.Appearance.BackColor = Color.Transparent;
			lblLastname.Appearance.Options.UseBackColor = true;
			lblLastname.Appearance.Options.UseTextOptions = true;
			lblLastname.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblLastname.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblLastname.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblLastname.AutoSizeMode = LabelAutoSizeMode.None;
			lblLastname.Location = new Point(10, 56);
			lblLastname.Name = "lblLastname";
			lblLastname.Padding = new Padding(3, 0, 3, 0);
			lblLastname.Size = new Size(112, 26);
			lblLastname.TabIndex = 6;
			lblLastname.Text = "Last name";
			lblLastname.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cbCardType
			// 
			cbCardType.ComboFillSql = null;
			cbCardType.DbController = dbController;
			cbCardType.DbFieldName = "CARD_TYPE";
			cbCardType.EditValue = "";
			cbCardType.LabelControl = lblCardType;
			cbCardType.Location = new Point(130, 114);
			cbCardType.Name = "cbCardType";
			cbCardType.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo) });
			cbCardType.Properties.Items.AddRange(new ImageComboBoxItem[] {
				new ImageComboBoxItem("Credit", 1, -1),
				new ImageComboBoxItem("Prepayment", 2, -1),
				new ImageComboBoxItem("Prepayment and credit", 3, -1),
				new ImageComboBoxItem("Credit and prepayment", 5, -1),
				new ImageComboBoxItem("Identification only", 4, -1) });
			cbCardType.Properties.PopupSizeable = true;
			cbCardType.SearchMode = DbSearchMode.Equal;
			cbCardType.Size = new Size(150, 20);
			cbCardType.TabIndex = 15;
			cbCardType.SelectedIndexChanged += new EventHandler(cbCardType_SelectedIndexChanged);
			// 
			// lblCardType
			// 
			lblCardType.Appearance.BackColor = Color.Transparent;
			lblCardType.Appearance.Options.UseBackColor = true;
			lblCardType.Appearance.Options.UseTextOptions = true;
			lblCardType.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblCardType.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblCardType.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblCardType.AutoSizeMode = LabelAutoSizeMode.None;
			lblCardType.Location = new Point(10, 111);
			lblCardType.Name = "lblCardType";
			lblCardType.Padding = new Padding(3, 0, 3, 0);
			lblCardType.Size = new Size(112, 26);
			lblCardType.TabIndex = 14;
			lblCardType.Text = "Card type";
			lblCardType.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// edCreationDate
			// 
			edCreationDate.DbController = null;
			edCreationDate.DbFieldName = "CREATION_DATE";
			edCreationDate.EditValue = "";
			edCreationDate.LabelControl = lblCreationDate;
			edCreationDate.Location = new Point(416, 167);
			edCreationDate.Name = "edCreationDate";
			edCreationDate.Properties.ReadOnly = true;
			edCreationDate.Size = new Size(100, 20);
			edCreationDate.TabIndex = 26;
			// 
			// lblLastTransDate
			// 
			lblLastTransDate.Appearance.BackColor = Color.Transparent;
			lblLastTransDate.Appearance.Options.UseBackColor = true;
			lblLastTransDate.Appearance.Options.UseTextOptions = true;
			lblLastTransDate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblLastTransDate.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblLastTransDate.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblLastTransDate.AutoSizeMode = LabelAutoSizeMode.None;
			lblLastTransDate.Location = new Point(288, 138);
			lblLastTransDate.Name = "lblLastTransDate";
			lblLastTransDate.Padding = new Padding(3, 0, 3, 0);
			lblLastTransDate.Size = new Size(122, 26);
			lblLastTransDate.TabIndex = 21;
			lblLastTransDate.Text = "Last transaction date";
			lblLastTransDate.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblCreationDate
			// 
			lblCreationDate.Appearance.BackColor = Color.Transparent;
			lblCreationDate.Appearance.Options.UseBackColor = true;
			lblCreationDate.Appearance.Options.UseTextOptions = true;
			lblCreationDate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblCreationDate.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblCreationDate.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblCreationDate.AutoSizeMode = LabelAutoSizeMode.None;
			lblCreationDate.Location = new Point(288, 164);
			lblCreationDate.Name = "lblCreationDate";
			lblCreationDate.Padding = new Padding(3, 0, 3, 0);
			lblCreationDate.Size = new Size(122, 26);
			lblCreationDate.TabIndex = 25;
			lblCreationDate.Text = "Creation date";
			lblCreationDate.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// edLastTransactionDate
			// 
			edLastTransactionDate.DbController = null;
			edLastTransactionDate.DbFieldName = "LAST_TRANSACTION_DATE";
			edLastTransactionDate.EditValue = "";
			edLastTransactionDate.LabelControl = lblLastTransDate;
			edLastTransactionDate.Location = new Point(416, 142);
			edLastTransactionDate.Name = "edLastTransactionDate";
			edLastTransactionDate.Properties.ReadOnly = true;
			edLastTransactionDate.Size = new Size(100, 20);
			edLastTransactionDate.TabIndex = 22;
			// 
			// edFirstTransDate
			// 
			edFirstTransDate.DbController = null;
			edFirstTransDate.DbFieldName = "FIRST_TRANSACTION_DATE";
			edFirstTransDate.EditValue = "";
			edFirstTransDate.LabelControl = lblFirstTransDate;
			edFirstTransDate.Location = new Point(416, 115);
			edFirstTransDate.Name = "edFirstTransDate";
			edFirstTransDate.Properties.ReadOnly = true;
			edFirstTransDate.Size = new Size(100, 20);
			edFirstTransDate.TabIndex = 17;
			// 
			// lblFirstTransDate
			// 
			lblFirstTransDate.Appearance.BackColor = Color.Transparent;
			lblFirstTransDate.Appearance.Options.UseBackColor = true;
			lblFirstTransDate.Appearance.Options.UseTextOptions = true;
			lblFirstTransDate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblFirstTransDate.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblFirstTransDate.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblFirstTransDate.AutoSizeMode = LabelAutoSizeMode.None;
			lblFirstTransDate.Location = new Point(288, 111);
			lblFirstTransDate.Name = "lblFirstTransDate";
			lblFirstTransDate.Padding = new Padding(3, 0, 3, 0);
			lblFirstTransDate.Size = new Size(122, 26);
			lblFirstTransDate.TabIndex = 16;
			lblFirstTransDate.Text = "First transaction date";
			lblFirstTransDate.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnAnonymizeData
			// 
			btnAnonymizeData.Appearance.Options.UseTextOptions = true;
			btnAnonymizeData.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			btnAnonymizeData.Location = new Point(527, 117);
			btnAnonymizeData.Name = "btnAnonymizeData";
			btnAnonymizeData.Size = new Size(116, 25);
			btnAnonymizeData.TabIndex = 18;
			btnAnonymizeData.Text = "Anonymize data";
			btnAnonymizeData.Click += new EventHandler(btnAnonymizeData_Click);
			// 
			// edFirstName
			// 
			edFirstName.DbController = dbController;
			edFirstName.DbFieldName = "FIRST_NAME";
			edFirstName.EditValue = "";
			edFirstName.LabelControl = lblFirstName;
			edFirstName.Location = new Point(364, 59);
			edFirstName.Name = "edFirstName";
			edFirstName.SearchMode = DbSearchMode.Like;
			edFirstName.Size = new Size(152, 20);
			edFirstName.TabIndex = 9;
			// 
			// lblFirstName
			// 
			lblFirstName.Appearance.BackColor = Color.Transparent;
			lblFirstName.Appearance.Options.UseBackColor = true;
			lblFirstName.Appearance.Options.UseTextOptions = true;
			lblFirstName.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblFirstName.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblFirstName.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblFirstName.AutoSizeMode = LabelAutoSizeMode.None;
			lblFirstName.Location = new Point(288, 56);
			lblFirstName.Name = "lblFirstName";
			lblFirstName.Padding = new Padding(3, 0, 3, 0);
			lblFirstName.Size = new Size(70, 26);
			lblFirstName.TabIndex = 8;
			lblFirstName.Text = "First name";
			lblFirstName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnChangePassword
			// 
			btnChangePassword.Appearance.Options.UseTextOptions = true;
			btnChangePassword.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			btnChangePassword.Location = new Point(527, 84);
			btnChangePassword.Name = "btnChangePassword";
			btnChangePassword.Size = new Size(116, 25);
			btnChangePassword.TabIndex = 13;
			btnChangePassword.Text = "Change password";
			btnChangePassword.Click += new EventHandler(btnChangePassword_Click);
			// 
			// chkExtendedSearch
			// 
			chkExtendedSearch.DbController = null;
			chkExtendedSearch.DbFieldName = null;
			chkExtendedSearch.Location = new Point(527, 60);
			chkExtendedSearch.Name = "chkExtendedSearch";
			chkExtendedSearch.Properties.Caption = "Extended search";
			chkExtendedSearch.Size = new Size(112, 20);
			chkExtendedSearch.TabIndex = 10;
			chkExtendedSearch.CheckedChanged += new EventHandler(chkExtendedSearch_CheckedChanged);
			// 
			// cbVisibilityCriteria
			// 
			cbVisibilityCriteria.AlphanumericSort = true;
			cbVisibilityCriteria.ComboFillSql = new string[] {
				"SELECT ",
				"visibility_criteria.id,",
				"visibility_criteria.code,",
				"visibility_criteria.description,",
				"  !!ReadOnlyVisibilityTable",
				"FROM visibility_criteria",
				"LEFT OUTER JOIN visibility_categories vc ON ",
				"  visibility_criteria.visibility_category_id = vc.id",
				"WHERE",
				"  COALESCE (vc.apply_customers, 1) = 1",
				"!!VisibilityTableFilter",
				"" };
			cbVisibilityCriteria.DbController = dbController;
			cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			cbVisibilityCriteria.EditValue = "";
			cbVisibilityCriteria.EditWidth = 80;
			cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
			cbVisibilityCriteria.Location = new Point(130, 86);
			cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			cbVisibilityCriteria.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo) });
			cbVisibilityCriteria.SearchColumnNames = new string[] { "Code", "Description" };
			cbVisibilityCriteria.SearchMode = DbSearchMode.Equal;
			cbVisibilityCriteria.Size = new Size(386, 20);
			cbVisibilityCriteria.TabIndex = 12;
			cbVisibilityCriteria.ToOpenFormName = null;
			cbVisibilityCriteria.EditValueChanged += new EventHandler(cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			lblVisibilityCriteria.Appearance.BackColor = Color.Transparent;
			lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			lblVisibilityCriteria.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			lblVisibilityCriteria.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblVisibilityCriteria.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			lblVisibilityCriteria.AutoSizeMode = LabelAutoSizeMode.None;
			lblVisibilityCriteria.Location = new Point(10, 83);
			lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			lblVisibilityCriteria.Padding = new Padding(3, 0, 3, 0);
			lblVisibilityCriteria.Size = new Size(114, 26);
			lblVisibilityCriteria.TabIndex = 11;
			lblVisibilityCriteria.Text = "Visibility criteria";
			lblVisibilityCriteria.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// pnlIdentification
			// 
			pnlIdentification.Appearance.BackColor = Color.Transparent;
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
			InitializeComponentPart5();
		}
	}
}
