/*
 * A partial WinForms form, built on FormBase, for editing a customer record with DevExpress
 * editors spread over several tab pages. The constructor finishes the designer setup and runs the
 * card-type handler once, so the panels already match the initial card type before any user
 * change. The selected card type decides which of the identification, prepayment and credit panels
 * are shown and editable. The prepay-mode combo takes part only when the system country equals
 * ItalyCountryCode. The last-name and customer-name editors mirror each other's text, and the
 * hierarchy and descendants grids are handed to a separate helper object.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin {
    public partial class CustomersForm : FormBase {
        #region Fields
        private PrepayMode originalPrepayMode;
        /// <summary>
        /// Assigned in the constructor to SetPrepayAndCreditDefaultValues, so invoking the delegate
        /// runs that method and returns its bool result.
        /// </summary>
        private Func<bool> _setPrepayAndCreditValuesStrategy;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCardType;
        /// <summary>
        /// Its DbValue drives cbCardType_SelectedIndexChanged: DBNull means no card, otherwise the
        /// value is converted to an int and compared with CardType.TypeID members.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbComboBox cbCardType;
        /// <summary>
        /// Shown and enabled by the card-type handler for no card, CASH and both combined types;
        /// hidden and disabled otherwise.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl pnlPrepayment;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayPayment;
        protected QUAVORIX.Admin.Components.DbComboBox cbPrepayPayment;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayPricelevel;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbPrepayPricelevel;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayCashBalance;
        protected QUAVORIX.Admin.Components.DbTextEdit edPrepayCashBalance;
        protected QUAVORIX.Admin.Components.DbTextEdit edPrepayVoucherBalance;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayVoucherBalance;
        protected QUAVORIX.Admin.Components.DbTextEdit edPrepayBonusBalance;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayBonusBalance;
        protected QUAVORIX.Admin.Components.DbTextEdit edPrepayLimitHigh;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayLimitHigh;
        protected QUAVORIX.Admin.Components.DbTextEdit edPrepayLimitLow;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayLimitLow;
        /// <summary>
        /// Shown and enabled by the card-type handler for no card, DEBIT and both combined types;
        /// hidden and disabled otherwise.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl pnlCredit;
        protected QUAVORIX.Admin.Components.DbTextEdit edCreditLimit;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCreditLimit;
        protected QUAVORIX.Admin.Components.DbTextEdit edCreditBalance;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCreditBalance;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCreditPricelevel;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbCreditPricelevel;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCreditPayment;
        protected QUAVORIX.Admin.Components.DbComboBox cbCreditPayment;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblValidFrom;
        protected QUAVORIX.Admin.Components.DbDateEdit edValidFrom;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        /// <summary>
        /// Kept equal to edCustomerName by the two EditValueChanged handlers below, so editing
        /// either one updates the other.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbTextEdit edLastName;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLastname;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCardNum;
        protected QUAVORIX.Admin.Components.DbTextEdit edCardNum;
        protected QUAVORIX.Admin.Components.DbTextEdit edNotes2;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNotes;
        protected QUAVORIX.Admin.Components.DbTextEdit edNotes1;
        protected QUAVORIX.Admin.Components.DbTextEdit edNotes3;
        protected QUAVORIX.Admin.Components.DbTextEdit edNotes4;
        protected QUAVORIX.Admin.Components.DbTextEdit edStreet;
        protected QUAVORIX.Admin.Components.DbTextEdit edZipCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edNation;
        protected QUAVORIX.Admin.Components.DbTextEdit edCounty;
        protected QUAVORIX.Admin.Components.DbTextEdit edCustomerName;
        protected QUAVORIX.Admin.Components.DbTextEdit edFax;
        protected QUAVORIX.Admin.Components.DbTextEdit edPhone;
        protected QUAVORIX.Admin.Components.DbTextEdit edCity;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblStreet;
        protected QUAVORIX.Admin.Components.DbTextEdit edCO;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCO;
        protected QUAVORIX.Admin.Components.DbTextEdit edTitle;
        protected QUAVORIX.Admin.Components.DbTextEdit edUrl;
        protected QUAVORIX.Admin.Components.DbTextEdit edEmail;
        protected QUAVORIX.Admin.Components.DbTextEdit edFiscalCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFiscalCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblEmail;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPhone;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCounty;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblZip;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTitle_;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOtherInfo;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCategory;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUrl;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFax;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNation;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCity;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblName;
        protected QUAVORIX.Admin.Components.DbMemoEdit edOtherInfo;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        protected DevExpress.XtraTab.XtraTabPage tabAddress;
        /// <summary>
        /// Shown only for the IDENT card type; the handler then moves it to the vertical position
        /// of pnlPrepayment, which is hidden in that case.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl pnlIdentification;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblIdentPricelevel;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbIdentPricelevel;
        protected QUAVORIX.Admin.Components.DbComboBox cbLanguage;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLanguage;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblValidTo;
        protected QUAVORIX.Admin.Components.DbDateEdit edValidTo;
        protected QUAVORIX.Admin.Components.DbTextEdit edWarningBalance;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWarningBalance;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkIsValid;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkNoManualInput;
        protected QUAVORIX.Admin.Components.DbTextEdit edCategory;
        /// <summary>
        /// Container for designer-created components; Dispose releases it when the form is disposed
        /// with disposing set to true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraTab.XtraTabPage tabAdditionalDefinition;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkExtendedSearch;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVatNumber;
        protected QUAVORIX.Admin.Components.DbTextEdit edVatNumber;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMacro;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCompany;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCostCenter;
        private QUAVORIX.Admin.Components.QUAVORIXLayoutControl lcAdditionalInformation;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAdditionalInformation;
        private DevExpress.XtraLayout.LayoutControlItem lcilblCostCenter;
        private DevExpress.XtraLayout.LayoutControlItem lciscbCostCenter;
        private DevExpress.XtraLayout.LayoutControlItem lciCostCompany;
        private DevExpress.XtraLayout.LayoutControlItem lciscbCompany;
        private DevExpress.XtraLayout.LayoutControlItem lciKeyboardMacro;
        private DevExpress.XtraLayout.LayoutControlItem lciscbMacro;
        private DevExpress.XtraLayout.LayoutControlItem lcigbAdditionalCards;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        /// <summary>
        /// Like scbCostCenter and scbCompany, this search combo gets its ComboFillSql text copied
        /// into Tag by the constructor.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbSearchComboBox scbMacro;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkBalanceOnCard;
        protected DevExpress.XtraEditors.GroupControl gbAdditionalCards;
        protected QUAVORIX.Admin.Components.DbGrid grdAdditionalCards;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAdditionalCards;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblAnniversary;
        protected QUAVORIX.Admin.Components.DbDateEdit deDateAnniversary;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustNotes4;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustNotes3;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustNotes2;
        protected QUAVORIX.Admin.Components.DbSearchComboBox scbCostCenter;
        protected QUAVORIX.Admin.Components.DbSearchComboBox scbCompany;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPrepayMode;
        /// <summary>
        /// Its items are rebuilt in the constructor and it is visible only when UsePrepayMode is
        /// true.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbComboBox cbPrepayMode;
        /// <summary>
        /// Enabled in the constructor only when this form's permission is FullAccess; any lower
        /// permission leaves it disabled.
        /// </summary>
        protected DevExpress.XtraEditors.SimpleButton btnChangePassword;
        protected QUAVORIX.Admin.Components.DbTextEdit edFirstName;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFirstName;
        protected DevExpress.XtraEditors.SimpleButton btnAnonymizeData;
        private DevExpress.XtraTab.XtraTabPage tabBillingInfos;
        protected Components.QUAVORIXLabelControl lblBillingZipCode;
        protected Components.QUAVORIXLabelControl lblBillingCity;
        protected Components.QUAVORIXLabelControl lblBillingAddress;
        protected Components.DbTextEdit edBillingZipCode;
        protected Components.DbTextEdit edBillingCity;
        protected Components.DbTextEdit edBillingAddress;
        protected Components.QUAVORIXLabelControl lblBillingDescription;
        protected Components.DbTextEdit edBillingDescription;
        private Components.QUAVORIXLayoutControl lcBillingInfo;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBillingInfo;
        private DevExpress.XtraLayout.LayoutControlItem lcilblBillingDescription;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem lciedBillingDescription;
        private DevExpress.XtraLayout.LayoutControlItem lcilblBillingAddress;
        private DevExpress.XtraLayout.LayoutControlItem lciedBillingAddress;
        private DevExpress.XtraLayout.LayoutControlItem lcilblBillingCity;
        private DevExpress.XtraLayout.LayoutControlItem lciedBillingCity;
        private DevExpress.XtraLayout.LayoutControlItem lcilblBillingZipCode;
        private DevExpress.XtraLayout.LayoutControlItem lciedBillingZipCode;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        protected Components.DbTextEdit edLastTransactionDate;
        protected Components.QUAVORIXLabelControl lblLastTransDate;
        protected Components.DbTextEdit edFirstTransDate;
        protected Components.QUAVORIXLabelControl lblFirstTransDate;
        protected Components.DbTextEdit edCreationDate;
        protected Components.QUAVORIXLabelControl lblCreationDate;
        private DevExpress.XtraTab.XtraTabPage tabDietary;
        protected DevExpress.XtraEditors.GroupControl gcDietary;
        private Components.DietaryGridControl grdDietary;
        private Components.QUAVORIXGridView vwDietary;
        private DevExpress.XtraTab.XtraTabPage tabHierarchy;
        protected DevExpress.XtraEditors.GroupControl gcHiearchy;
        /// <summary>
        /// Passed, with its view and the descendants grid and view, to
        /// AncestorDescendantsGridsLogic in the constructor.
        /// </summary>
        protected Components.DbGrid grdHierarchy;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwHierarchy;
        protected DevExpress.XtraEditors.GroupControl gcDescendants;
        protected Components.DbGrid grdDescendants;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvwDescendants;
        private Components.QUAVORIXLayoutControl quavorixLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        private bool readOnly;
        private IDataAccess _remoteDbAccess;

        #region AncestorDescendantsLogic
        /// <summary>
        /// Created at the end of the constructor from dbController and the hierarchy and
        /// descendants grids and views, so it only gets instances that InitializeComponent has
        /// already built.
        /// </summary>
        private AncestorDescendantsGridsLogic _ancestorDescendantsLogic;
        #endregion
        protected QUAVORIXLabelControl lblAbc;
        private DevExpress.XtraLayout.LayoutControlItem lcilblAbc;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        protected DbSearchComboBox scbAbcGroup;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem lciscbAbcGroup;
        private QUAVORIXLabelControl lblVoucherPrepayBalanceVat;
        private DbComboBox cbVoucherPrepayBalanceVat;
        protected DbGridWithPriority grdSubsidies;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        #endregion

        #region Constructor
        public CustomersForm() {
            // Must run first, because every following line reads controls that the designer code
            // creates.
            InitializeComponent();
            // Any items defined in the designer are dropped, so the combo ends with exactly three
            // entries: a blank one, CASH and VOUCHER.
            cbPrepayMode.Properties.Items.Clear();
            // A blank first entry with a null value lets the combo show and hold "no prepay mode";
            // -1 as the image index means no image is drawn.
            cbPrepayMode.Properties.Items.Add(new ImageComboBoxItem("", null, -1));
            // The visible text comes from Trl.TrlEnum, while the stored value is the enum cast to
            // int, so the value saved does not depend on the translated label.
            cbPrepayMode.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(PrepayMode.CASH), (int)PrepayMode.CASH, -1));
            cbPrepayMode.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(PrepayMode.VOUCHER), (int)PrepayMode.VOUCHER, -1));

            // The runtime setup in this block is skipped when DesignMode is true or Globals.Server
            // is null.
            if (!DesignMode && Globals.Server != null) {
                tabControl.SelectedTabPage = tabMainDefinitions;

                // Runs the card-type handler once with null arguments, which it never reads, so
                // the panel visibility matches the current card type right away.
                cbCardType_SelectedIndexChanged(null, null);
                // Copies the current fill query text of each search combo into its Tag.
                scbCompany.Tag = scbCompany.ComboFillSql;
                scbMacro.Tag = scbMacro.ComboFillSql;
                scbCostCenter.Tag = scbCostCenter.ComboFillSql;
                // Label and combo are shown together, and only when the system country equals
                // ItalyCountryCode.
                lblPrepayMode.Visible = cbPrepayMode.Visible = UsePrepayMode;
                // The combo gets the form's dbController only when prepay mode is in use;
                // otherwise its DbController is set to null.
                cbPrepayMode.DbController = UsePrepayMode ? dbController : null;
            }

            //BUTTON
            var permission = Admin.GetPermission("admin_permissions", Name);
            btnChangePassword.Enabled = permission == Permissions.FullAccess;
            // Binds the strategy delegate to SetPrepayAndCreditDefaultValues so that code calling
            // through the field runs that method.
            this._setPrepayAndCreditValuesStrategy = new Func<bool>(SetPrepayAndCreditDefaultValues);
            this._ancestorDescendantsLogic = new AncestorDescendantsGridsLogic(this.dbController, this.grdHierarchy, this.vwHierarchy, this.grdDescendants, this.gvwDescendants);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Compared with Admin.SystemParameters.Country cast to int inside UsePrepayMode.
        /// </summary>
        private const int ItalyCountryCode = 380;

        /// <summary>
        /// Static and evaluated again on each read, so it always reflects the current system
        /// parameter rather than a cached value; true only for an exact match with
        /// ItalyCountryCode.
        /// </summary>
        public static bool UsePrepayMode { get { return (int)Admin.SystemParameters.Country == ItalyCountryCode; } }
        #endregion

        #region Methods

        /// <summary>
        /// Follows the usual designer dispose pattern: the components container is released only on
        /// an explicit dispose when it exists, and base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The inequality check ends the mirror loop: typing "AB" here sets edCustomerName to "AB",
        /// whose handler then finds both texts equal and writes nothing back.
        /// </summary>
        private void edLastname_EditValueChanged(object sender, EventArgs e) {
            if (this.edLastName.Text != this.edCustomerName.Text) this.edCustomerName.Text = this.edLastName.Text;
        }

        /// <summary>
        /// The counterpart of edLastname_EditValueChanged; the same equality check stops the two
        /// handlers from triggering each other without end.
        /// </summary>
        private void edCustomerName_EditValueChanged(object sender, EventArgs e) {
            if ((this.edLastName.Text != this.edCustomerName.Text)) this.edLastName.Text = this.edCustomerName.Text;
        }

        #region CardTypeSpecificBehaviors
        /// <summary>
        /// Also called directly from the constructor with null sender and args, which is fine
        /// because neither parameter is read.
        /// </summary>
        private void cbCardType_SelectedIndexChanged(object sender, EventArgs e) {

            // All three panels start hidden and disabled, so a card-type value matched by no case
            // below leaves every panel hidden and disabled.
            pnlIdentification.Visible = false;
            pnlPrepayment.Visible = false;
            pnlCredit.Visible = false;

            pnlIdentification.Enabled = false;
            pnlPrepayment.Enabled = false;
            pnlCredit.Enabled = false;

            //NO CARD
            if (this.cbCardType.DbValue == DBNull.Value) {
                this.pnlPrepayment.Visible = true;
                this.pnlPrepayment.Enabled = true;
                this.pnlCredit.Visible = true;
                this.pnlCredit.Enabled = true;
            }
            else {
                //CARD
                switch (Convert.ToInt32(this.cbCardType.DbValue)) {
                    // A CASH card shows only prepayment settings; credit stays hidden and
                    // disabled.
                    case (int)Core.DataClasses.CardType.TypeID.CASH:
                        this.pnlPrepayment.Visible = true;
                        this.pnlPrepayment.Enabled = true;
                        this.pnlCredit.Visible = false;
                        this.pnlCredit.Enabled = false;
                        break;
                    // A DEBIT card shows only the credit panel; prepayment stays hidden and
                    // disabled.
                    case (int)Core.DataClasses.CardType.TypeID.DEBIT:
                        this.pnlPrepayment.Visible = false;
                        this.pnlPrepayment.Enabled = false;
                        this.pnlCredit.Visible = true;
                        this.pnlCredit.Enabled = true;
                        break;
                    // Both combined types fall through to the same branch, which shows and enables
                    // prepayment and credit together.
                    case (int)Core.DataClasses.CardType.TypeID.COMB_CASH_DB:
                    case (int)Core.DataClasses.CardType.TypeID.COMB_CASH_CRE:
                        this.pnlPrepayment.Visible = true;
                        this.pnlPrepayment.Enabled = true;
                        this.pnlCredit.Visible = true;
                        this.pnlCredit.Enabled = true;
                        break;
                    // An IDENT card shows only the identification panel; prepayment and credit
                    // stay hidden and disabled.
                    case (int)Core.DataClasses.CardType.TypeID.IDENT:
                        this.pnlIdentification.Visible = true;
                        this.pnlIdentification.Enabled = true;
                        this.pnlCredit.Enabled = false;
                        this.pnlPrepayment.Enabled = false;
                        // Moves the identification panel to the top of the hidden prepayment
                        // panel, so it takes that slot instead of leaving a gap.
                        this.pnlIdentification.Top = pnlPrepayment.Top;
                        break;
                }
            }
        }
        #endregion

        #endregion
    }
}
