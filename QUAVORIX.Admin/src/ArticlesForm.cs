/*
 * Edits article records in a data-bound form. The constructor fills the flag-checkbox list and
 * hooks the controller's refresh, before-insert and before-update events. Outside design mode, and
 * only when a server connection exists, it also creates the price-level helper and sets up the
 * prepay checkboxes for the configured country. On load, FormLoad fills the reference shop, price
 * grids, behavior list, auto-numbering rule, VAT override combos, group combos, dietary grid,
 * custom attributes and media view. Saving is refused while the behavior combo holds
 * ArticleBehaviors.All, and leaving a row also counts dietary or behavior edits as changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Components.Extensions;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class ArticlesForm : FormBase
    {
        /// <summary>
        /// Stays null when system_parameters has no articles_auto_number value. Otherwise FormLoad
        /// sets it to an AutoNumberArticles built from that value.
        /// </summary>
        protected AutoNumberArticles autoNumbering;
        /// <summary>
        /// The five state combos are built in FormLoad for the VAT overrides grid. Each one holds
        /// translated state descriptions keyed by state ID from one of the Admin state lists, and
        /// the empty one shows "None" for a null value.
        /// </summary>
        private GridComboBox comboStateUS;
        private GridComboBox comboStateBR;
        private GridComboBox comboStateFR;
        private GridComboBox comboStateCA;
        private GridComboBox comboStateEmpty;
        private string _uomComboOriginalSql;
        /// <summary>
        /// Filled in the constructor after InitializeComponent, because the designer controls it
        /// lists are null before that call.
        /// </summary>
        private List<DbCheckEdit> _switchableControls; // Shared controls collection for control availability and behavior

        // Price levels
        protected DbData.DbDataTable pricelevels
        {
            get => pricelevelHelper.AvailablePricelevels;
            set => pricelevelHelper.AvailablePricelevels = value;
        }

        /// <summary>
        /// Delegates to the price helper, which builds the price-level IDs allowed for the given
        /// visibility criteria value.
        /// </summary>
        protected int[] GetAllowedPricelevelsFilter(object visibilityId)
        {
            return pricelevelHelper.GetAllowedPricelevelsFilter(visibilityId);
        }

        /// <summary>
        /// Forwards to the helper with the last two arguments in the helper's own order (allowed
        /// levels before uomId). Subclasses can override this to change how price levels are laid
        /// out in a view.
        /// </summary>
        protected virtual void SetPricelevels(GridView view, object uomId, int[] allowedPricelevels)
        {
            pricelevelHelper.SetPricelevels(view, allowedPricelevels, uomId);
        }

        /// <summary>
        /// Searches the price grid's PriceGridAnyView through the helper, returning the row handles
        /// that make up the fallback chain for this shop and price level.
        /// </summary>
        protected List<int> GetFallbackRowHandlesChain(int shopId, int pricelevelId)
        {
            return pricelevelHelper.GetFallbackRowHandlesChain(shopId, pricelevelId, PriceGridAnyView);
        }
        /// <summary>
        /// Exposes the helper's static criteria list so other code can reach it through this form's
        /// type without holding a helper instance.
        /// </summary>
        public static StringCollection AdminShopCompatibleVisibilityCriteria => ArticlesAndMenusPriceHelper.AdminShopCompatibleVisibilityCriteria;

        // Variables, constants and helpers
        public const string ColNameApproved = "APPROVED";
        public const string ColNameApprovalTimestamp = "APPROVAL_TIMESTAMP";

        protected ArticlesAndMenusPriceHelper pricelevelHelper;
        
        /// <summary>
        /// Called for each loaded price record with the source record and its target grid row. The
        /// null-conditional call means a form with no subscribers loads only the standard price
        /// fields.
        /// </summary>
        public LoadExtraPriceFieldsDelegate OnLoadExtraPriceFields;

        /// <summary>
        /// Virtual so a derived form can add its own mapping of extra price fields, either in place
        /// of the delegate or on top of it.
        /// </summary>
        protected internal virtual void AssignExtraPriceFields(DbData.DbDataRecord sourceRecord, DataRow targetRow)
        {
            OnLoadExtraPriceFields?.Invoke(sourceRecord, targetRow);
        }

        /// <summary>
        /// Mirror of the load delegate, used when a grid row is written back to a record. With no
        /// subscribers, nothing beyond the standard fields is saved.
        /// </summary>
        public SaveExtraPriceFieldsDelegate OnSaveExtraPriceFields;

        protected virtual void UpdateExtraPriceFields(DataRow sourceRow, DbData.DbDataRecord targetRecord)
        {
            OnSaveExtraPriceFields?.Invoke(sourceRow, targetRecord);
        }

        public GridView MainUOMView;

        private ImportExportArticlesLaunchForm _importExportForm;

        /// <summary>
        /// Pairs each article behavior with a form action. It is filled by
        /// RegisterArticleBehaviourFormActions straight after InitializeComponent in the
        /// constructor.
        /// </summary>
        private List<KeyValuePair<ArticleBehaviors, Action>> _articleBehaviourFormActions = new List<KeyValuePair<ArticleBehaviors, Action>>();

        private string lastSearchQuery = "";

        #region Designer controls

        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        protected QUAVORIXLabelControl lblDescription;
        protected DbTextEdit edFastcode;
        protected DbCheckEdit chkIsValid;
        protected DbSearchComboBox cbGroupA;
        protected QUAVORIXLabelControl lblGroupA;
        protected QUAVORIXLabelControl lblGroupB;
        protected DbSearchComboBox cbGroupB;
        protected QUAVORIXLabelControl lblGroupC;
        protected DbSearchComboBox cbGroupC;
        protected QUAVORIXLabelControl lblGroupD;
        protected DbSearchComboBox cbGroupD;
        protected QUAVORIXLabelControl lblSubsidyGroup;
        protected DbSearchComboBox cbSubsidyGroup;
        protected XtraTabControl tabControl;
        protected XtraTabPage tabMainParameters;
        protected DbMultiLanguageEdit edNotes1;
        protected QUAVORIXLabelControl lblNotes;
        protected QUAVORIXLabelControl lblUomGroup;
        protected DbComboBox cbUOMGroup;
        protected DbMultiLanguageEdit edNotes2;
        protected DbMultiLanguageEdit edNotes3;
        protected QUAVORIXLabelControl lblArticleUnit;
        protected DbTextEdit edTare;
        protected QUAVORIXLabelControl lblTare;
        protected DbTextEdit edReferencePrice;
        protected QUAVORIXLabelControl lblReferencePrice;
        protected DbTextEdit edReferenceFormula;
        protected XtraTabPage tabPrices;
        protected XtraTabPage tabOtherParameters;
        protected DbMultiLanguageMemoEdit edPrintoutNotes;
        protected QUAVORIXLabelControl lblPrintoutNotes;
        protected QUAVORIXLabelControl lblArticleType;
        protected DbComboBox cbArticleType;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        protected DbGrid grdPrices;
        protected GridView vwPrices;
        protected XtraTabControl tabPriceGrids;
        protected DbCheckEdit chkBarcodeTare;
        protected DbCheckEdit chkExtendedSearch;
        protected DbMultiLanguageEdit medDescription;
        private IContainer components;
        protected QUAVORIXLabelControl lblBehavior;
        protected DbComboBox cbArticleBehavior;
        protected XtraTabPage tabContainers;
        protected DbGrid grdLinkedContainers;
        protected GridView vwLinkedContainers;
        protected OpenFileDialog openFileDialog;
        protected QUAVORIXLabelControl lblShortDescription;
        protected DbMultiLanguageEdit medShortDescription;
        protected XtraTabPage tabVatsAndFlags;
        protected GroupControl gbFlags;
        protected GroupControl gbVats;
        protected DbCheckEdit chkNoPriceChange;
        protected DbCheckEdit chkNoService;
        protected DbCheckEdit edPromptPrice;
        protected DbCheckEdit chkNotPrinted;
        protected DbCheckEdit chkPrintCoupon;
        protected DbCheckEdit chkNonFood;
        protected DbComboBox edVat4;
        protected QUAVORIXLabelControl lblVat3_4;
        protected DbComboBox edVat3;
        protected DbComboBox edVat2;
        protected QUAVORIXLabelControl lblVat1_2;
        protected DbComboBox edVat1;
        protected DbGrid grdVatOverrides;
        protected GridView vwVatOverrides;
        protected SimpleButton btnStockArticle;
        protected XtraTabPage tabProductionCenters;
        protected QUAVORIXLabelControl lblCourse;
        protected DbComboBox cbCourse;
        protected GroupControl gbProdcenterOverrides;
        protected DbGrid grdProdcenterOverrides;
        protected GridView vwProdcenterOverrides;
        protected GroupControl grpPopupLayers;
        protected DbGrid grdPopuplayers;
        protected GridView vwPopupLayers;
        protected DbCheckEdit chkNotReturnable;
        protected DbCheckEdit chkApprovePriceChange;
        protected SimpleButton btnFindUsages;
        protected DbSearchComboBox cbReferenceShop;
        protected QUAVORIXLabelControl lblReferenceShop;
        protected QUAVORIXLabelControl lblNoDiscSupp;
        protected DbComboBox cbNoDiscSupp;
        protected SimpleButton btnImportExport;
        protected DbCheckEdit chkPromoBehaviour;
        private DbFieldRepository dbfrPrepaymentModes;
        protected DbCheckEdit chkPostCollectedPrepay;
        protected DbCheckEdit chkPreCollectedPrepay;
        protected DbSearchComboBox cbAbcGroup;
        protected QUAVORIXLabelControl lblAbcGroup;
        protected GroupControl gbProductionCenters;
        protected DbGrid grdArticleProductionCenters;
        protected GridView vwArticlesProductionCenters;
        protected GroupControl grpCustomAttributes;
        protected CustomAttributes ucCustomAttributes;
        protected GroupControl grpAutomaticAdditions;
        protected DbGrid grdAutomaticAdditions;
        protected GridView vwAutomaticAdditions;
        protected QUAVORIXLabelControl lblMeasureUnit;
        protected DbComboBox cbMeasureUnit;
        protected DbCheckEdit dbLinkUOMToOwner;
        protected DbGrid grdPriceApprovals;
        protected GridView gvPriceApprovals;
        private SimpleButton btnPopUpLayerDelete;
        private SimpleButton btnPopUpLayerMoveUp;
        private SimpleButton btnPopUpLayerMoveDown;
        private SimpleButton btnPopUpLayerInsert;
        private QUAVORIXLayoutControl tclOtherParameters;
        protected DbDateEdit edValidTo;
        protected DbDateEdit edValidFrom;
        private QUAVORIXLabelControl lblValidTo;
        private QUAVORIXLabelControl lblValidFrom;
        protected DbTextEdit edLunchValue;
        protected QUAVORIXLabelControl lblLunchValue;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;
        private EmptySpaceItem emptySpaceItem9;
        private EmptySpaceItem emptySpaceItem10;
        protected XtraTabPage tabArticleSwaps;
        protected DbCheckEdit edCanSwap;
        protected GroupControl gbArticleSwaps;
        protected DbGrid grdArticleSwaps;
        protected GridView vwArticleSwaps;
        private XtraTabPage tabDietary;
        protected GroupControl gcDietary;
        private DietaryGridControl grdDietary;
        private QUAVORIXGridView vwDietary;
        protected QUAVORIXImagesGridControl grdImages;
        protected QUAVORIXGridView gvImages;
        private XtraTabPage tabBarcodes;
        private QUAVORIXLayoutControl quavorixLayoutControl1;
        private LayoutControlGroup Root;
        protected SimpleButton btnCreateNewBarcode;
        protected GroupControl grpBarcodes;
        protected DbGrid grdBarcodes;
        protected GridView vwBarcodes;
        private LayoutControlItem layoutControlItem13;
        private EmptySpaceItem emptySpaceItem11;
        private LayoutControlItem layoutControlItem14;
        private EmptySpaceItem emptySpaceItem12;
        protected XtraTabPage tabMediaDistribution;
        protected MediaDistrListMediaUserControlView mediaDistrListUserControlView;
        protected DbCheckEdit chkEnableBarcodePriceQuantity;
        private Panel pnlArticleImage;
        protected DbComboBox cbImagePosition;
        protected QUAVORIXLabelControl lblImagePosition;
        protected DbCheckEdit chkHideDescriptionInABC;
        protected DbCheckEdit chkShowImageInKeys;
        protected XtraTabPage tabImage;
        protected XtraTabPage tabPriceApprovals;
        protected XtraTabPage tabCustomAttributes;

        #endregion

        #region Constructor and SetupForm

        /// <summary>
        /// InitializeComponent must run first, because the behavior actions, the checkbox list and
        /// the event hooks below all use designer-created controls and the controller.
        /// </summary>
        public ArticlesForm()
        {
            InitializeComponent();
            RegisterArticleBehaviourFormActions();
            #region Shared controls collection

            // A master collection for basic control behavior is available
            _switchableControls = new List<DbCheckEdit>
            {
                chkNonFood,
                chkPrintCoupon,
                chkNotPrinted,
                edPromptPrice,
                chkNoPriceChange,
                chkNoService,
                chkNotReturnable,
                dbLinkUOMToOwner,
                chkApprovePriceChange,
                chkPreCollectedPrepay,
                chkPostCollectedPrepay
            };

            #endregion

            #region Events init
           
            // BeforeInsert and BeforeUpdate return a bool, and a false result stops the save; both
            // handlers check the behavior combo.
            dbController.OnRefreshControls += dbController_OnRefreshControls;
            dbController.BeforeInsert += DbController_BeforeInsert;
            dbController.BeforeUpdate += DbController_BeforeUpdate;

            #endregion

            #region Components setup
            // Server-dependent setup is skipped in the designer and when no server connection
            // exists. In those cases pricelevelHelper stays null and the prepay checkboxes keep
            // their designer state.
            if (!DesignMode && Globals.Server != null)
            {
                tabControl.SelectedTabPageIndex = 0;
                // Runs the measure-unit change handler once, directly and with null sender and
                // arguments, so its effects apply to the initial selection before any user change.
                cbMeasureUnit_SelectedIndexChanged(null, null);
                // The find-usages button is shown only when the beta key is active.
                btnFindUsages.Visible = Admin.BetaKeyActive;

                // The helper is given the form, the price grid and the code, description and
                // reference shop editors so it can manage price levels against them.
                pricelevelHelper = new ArticlesAndMenusPriceHelper(this, grdPrices, edCode, medDescription, cbReferenceShop);

                // Binds the prepay field repository to the PREPAY_MODE column that the prepay
                // checkboxes edit.
                dbfrPrepaymentModes.DbFieldName = "PREPAY_MODE";
                // Worked example: when the country is 380, every prepay control is visible with
                // its designer text. For any other country, only the control at index 0 is shown,
                // relabelled "Allow prepay", and every later control is hidden.
                for (int i = 0; i < PrepayModeControls.Length; i++)
                {
                    //single checkbox outside italy (country code 380)
                    if ((int)Admin.SystemParameters.Country != 380 && i == 0)
                    {
                        PrepayModeControls[i].Visible = true;
                        PrepayModeControls[i].Text = Trl.T("Allow prepay");
                    }
                    else
                    {
                        PrepayModeControls[i].Visible = (int)Admin.SystemParameters.Country == 380;
                    }
                }
            }
            #endregion

            // Cleared here; FormLoad sets the real value from system parameters.
            autoNumbering = null;
        }

        /// <summary>
        /// Rejects an update while the behavior combo holds ArticleBehaviors.All. The combo lists
        /// every enum value, All included, so the user can select it, but it is not accepted as a
        /// saved behavior. Returning false after the message cancels the save.
        /// </summary>
        private bool DbController_BeforeUpdate()
        {
            if ((ArticleBehaviors)cbArticleBehavior.EditValue == ArticleBehaviors.All)
            {
                QUAVORIXMessageBox.Show(Trl.T("The field '{0}' is mandatory!", this.cbArticleBehavior.LabelControl.Text), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same mandatory-behavior check as the update handler, so a new record cannot
        /// be inserted with ArticleBehaviors.All either.
        /// </summary>
        private bool DbController_BeforeInsert()
        {
            if ((ArticleBehaviors)cbArticleBehavior.EditValue == ArticleBehaviors.All)
            {
                QUAVORIXMessageBox.Show(Trl.T("The field '{0}' is mandatory!", this.cbArticleBehavior.LabelControl.Text), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the GROUP_CODE column gets custom ordering. Setting e.Handled makes the grid use
        /// e.Result from AlphanumComparer.Instance, while every other column returns early and
        /// keeps the grid's default sort.
        /// </summary>
        public void ArticlesForm_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName != "GROUP_CODE")
                return;
            e.Handled = true;
            e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2);
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose. The
        /// null-conditional call allows for a form whose designer created no components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Load handler that delegates to FormLoad, which is public so the same setup can also be
        /// run by other callers.
        /// </summary>
        private void ArticlesForm_Load(object sender, EventArgs e)
        {
            FormLoad();
        }

        /// <summary>
        /// Everything runs only outside design mode. Because it reads system parameters and regions
        /// from the database on each call, calling it again refreshes those combos.
        /// </summary>
        public void FormLoad()
        {
            if (!DesignMode)
            {
                tabControl.SelectedTabPageIndex = 0;

                // Avoid locked user controls
                IgnoreReadOnlyForUpdate = true;

                // Course editing is always shown on this form, whatever the designer setting.
                lblCourse.Visible = true;
                cbCourse.Visible = true;

                // The reference shop may be left empty. When the admin is bound to a shop, that
                // shop's ID is fixed and the combo is disabled so no other shop can be chosen.
                this.cbReferenceShop.Nullable = true;
                this.cbReferenceShop.FillComboBox();
                if (Admin.AdminShop != null)
                {
                    this.cbReferenceShop.DbValue = Admin.AdminShop.ID;
                    this.cbReferenceShop.Enabled = false;
                }
                // Populate Price Grids
                InitPriceGrids(false);
                // Populate Article Behavior Combobox
                this.RepopulateBehaviorCombobox();

                // Three cases leave autoNumbering null: no system_parameters row, a null field or
                // a DBNull field. Any other value is converted to a string for AutoNumberArticles.
                DbData.DbDataRecord systemParameters = Globals.SelectRecord("SELECT articles_auto_number FROM system_parameters");
                
                if (systemParameters != null && systemParameters["articles_auto_number"] != null && systemParameters["articles_auto_number"] != DBNull.Value)
                {
                    autoNumbering = new AutoNumberArticles(Convert.ToString(systemParameters["articles_auto_number"]));
                }
                else
                {
                    autoNumbering = null;
                }

                // Returns rows tagged 'C' carrying a country and rows tagged 'S' carrying a state.
                // COALESCE turns nulls into 0, so only positive values appear, and UNION removes
                // duplicate pairs.
                DbData.DbDataTable vatComboValues = Globals.SelectTable("SELECT DISTINCT 'C' record_type, country record_value from regions WHERE COALESCE(country,0) > 0 UNION SELECT DISTINCT 'S' record_type, state from regions record_value WHERE COALESCE(state,0) > 0");

                GridColumnData gridCountryColumnData = null;
                GridColumnData gridStateColumnData = null;
                // Populate VATs Grid
                dbLinkUOMToOwner.Visible = false;
                // Finds the COUNTRY and STATE columns of the VAT overrides grid and clears their
                // combo items, so a repeated FormLoad does not pile up entries.
                foreach (GridColumnData c in grdVatOverrides.DbColumns)
                {
                    if (c.DbFieldName == "COUNTRY")
                    {
                        c.ComboItems.Clear();
                        gridCountryColumnData = c;
                    }

                    if (c.DbFieldName == "STATE")
                    {
                        c.ComboItems.Clear();
                        gridStateColumnData = c;
                    }
                }

                // Combo setup needs both columns; if either is missing from the grid's column
                // definitions, the whole VAT override setup is skipped.
                if (gridStateColumnData != null && gridCountryColumnData != null)
                {
                    // Country items are added only in multi-country setups. Each 'C' row is
                    // matched against Admin.Countries by ID. For example, regions holding
                    // countries 5 and 7, with only 5 in Admin.Countries, produce a single item for
                    // 5 with its translated description.
                    if (Admin.MultiCountry)
                    {
                        foreach (DbData.DbDataRecord c in vatComboValues)
                        {
                            if (c["record_type"].ToString() == "C")
                            {
                                foreach (CodeDescription co in Admin.Countries)
                                {
                                    if (Convert.ToInt32(c["record_value"]) == co.ID)
                                    {
                                        gridCountryColumnData.ComboItems.Add(new ComboItem(co.ID, Trl.T(co.Description)));
                                    }
                                }
                            }
                        }
                    }

                    // Builds one combo per supported state list, each item pairing a translated
                    // description with the state ID, plus an empty combo whose null text is
                    // "None".
                    comboStateEmpty = new GridComboBox(grdVatOverrides);
                    comboStateEmpty.NullDescription = Trl.T("None");

                    comboStateUS = new GridComboBox(grdVatOverrides);
                    foreach (CodeDescription co in Admin.USAStates)
                    {
                        comboStateUS.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                    }

                    comboStateBR = new GridComboBox(grdVatOverrides);
                    foreach (CodeDescription co in Admin.BrazilStates)
                    {
                        comboStateBR.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                    }

                    comboStateFR = new GridComboBox(grdVatOverrides);
                    foreach (CodeDescription co in Admin.FRStates)
                    {
                        comboStateFR.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                    }

                    comboStateCA = new GridComboBox(grdVatOverrides);
                    foreach (CodeDescription co in Admin.CAStates)
                    {
                        comboStateCA.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                    }


                    // If any 'S' row exists, the five combos are built again from the same state
                    // lists. The break stops the loop at the first such row, so the rebuild
                    // happens at most once.
                    foreach (DbData.DbDataRecord c in vatComboValues)
                    {
                        if (c["record_type"].ToString() == "S")
                        {
                            comboStateEmpty = new GridComboBox(grdVatOverrides);
                            comboStateEmpty.NullDescription = Trl.T("None");

                            comboStateUS = new GridComboBox(grdVatOverrides);
                            foreach (CodeDescription co in Admin.USAStates)
                            {
                                comboStateUS.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                            }

                            comboStateBR = new GridComboBox(grdVatOverrides);
                            foreach (CodeDescription co in Admin.BrazilStates)
                            {
                                comboStateBR.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                            }

                            comboStateFR = new GridComboBox(grdVatOverrides);
                            foreach (CodeDescription co in Admin.FRStates)
                            {
                                comboStateFR.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                            }

                            comboStateCA = new GridComboBox(grdVatOverrides);
                            foreach (CodeDescription co in Admin.CAStates)
                            {
                                comboStateCA.Items.Add(new ImageComboBoxItem(Trl.T(co.Description), co.ID));
                            }

                            break;
                        }

                    }

                    // Hides the override grid when both columns have no combo items and shrinks
                    // the VAT group to 20 pixels below edVat4. In this method the state column's
                    // items are only cleared. For example, a single-country setup adds no country
                    // items, so the grid is hidden.
                    if(gridStateColumnData.ComboItems.Count <= 0 && gridCountryColumnData.ComboItems.Count <= 0)
                    {
                        grdVatOverrides.Visible = false;
                        gbVats.Height = edVat4.Bottom + 20;
                    }
                }

                // The stock article button needs both the stock control plugin registered in
                // Globals.PluginInfos and FullAccess to StockArticlesForm; any lower permission
                // hides it.
                if (Globals.PluginInfos.TryGetValue("Plugin.StockControl.Admin", out Globals.PluginInfo value))
                {
                    var permStockDataForm = Admin.GetPermission("admin_permissions", "StockArticlesForm");
                    btnStockArticle.Visible = permStockDataForm == Permissions.FullAccess;
                }
                else
                {
                    btnStockArticle.Visible = false;
                }

                // Gives all six group combos the group-combo setup, so they behave alike for group
                // selection.
                cbGroupA.SetAsComboForGroups();
                cbGroupB.SetAsComboForGroups();
                cbGroupC.SetAsComboForGroups();
                cbGroupD.SetAsComboForGroups();
                cbSubsidyGroup.SetAsComboForGroups();
                cbAbcGroup.SetAsComboForGroups();

                // Populate Dietary Grid
                grdDietary.Initialize(Admin.SystemParameters);

                ucCustomAttributes.LoadCustomAttributes();

                // Setup Multiple Images
                var dataFactory = new MediaDistrDataFactoryArticle();
                var ucFactory = new MediaDistrUserControlMediaFactory();
                // The media view shares this form's dbController, so it follows the same current
                // record. The two factories provide its article data and its media user controls.
                mediaDistrListUserControlView.Initialize(dbController, dataFactory, ucFactory);

            }
        }

        /// <summary>
        /// Clears the combo before adding, so repeated calls do not duplicate entries. Every
        /// ArticleBehaviors value is added in enum order, All included, which is why the save
        /// handlers check for it.
        /// </summary>
        private void RepopulateBehaviorCombobox()
        {
            cbArticleBehavior.Properties.Items.Clear();

            foreach (object enumValue in Enum.GetValues(typeof(ArticleBehaviors)))
            {
                cbArticleBehavior.Properties.Items.Add(this.CreateImageComboBoxItem((ArticleBehaviors)enumValue));
            }
        }

        // Encapsulates the creation of an ImageComboBoxItem for ArticleBehaviors
        private ImageComboBoxItem CreateImageComboBoxItem(ArticleBehaviors articleBehavior)
        {
            // An image index of -1 gives the item no image. The displayed text comes from the
            // behavior's GetDescription, and the stored edit value is the enum itself.
            return new ImageComboBoxItem(articleBehavior.GetDescription(), articleBehavior, -1);
        }

        /// <summary>
        /// The flag passed by reference is only ever raised from false to true, never reset.
        /// Dietary grid changes are checked first. The behavior check runs only if nothing is
        /// flagged yet and the controller has at least one selected record.
        /// </summary>
        private void ArticlesForm_BeforeLeaveRow(ref bool isDataModified)
        {
            if (isDataModified is false)
            {
                isDataModified = grdDietary.IsDataModified();
            }

            if (isDataModified is false && dbController.SelectedRecords.RecordCount > 0)
            {
                isDataModified = IsBehaviorModified();
            }
        }
    }
}
