/*
 * Provides the administration form for editing shop records, with each control bound through the
 * inherited dbController. The constructor fills the fixed combo boxes, subscribes to the
 * controller's setup event and creates remote data access only when a server is configured. The
 * end-of-day time lives in two forms: the time editor edEndOfDay and a signed fraction of a day
 * held by frEndOfDay. Two handlers convert between them, and the editor side also rebuilds the
 * closing-time estimate text. The primary closing type decides which closing controls are visible,
 * and dbController_CheckUserInput validates and normalizes the record before it is saved, stopping
 * at the first failed check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using System.Data;
using QUAVORIX.Core.DataClasses;
using System.Collections.Concurrent;
using QUAVORIX.Utilities;
using System.Drawing;
using QUAVORIX.Translation;
using DbShop = QUAVORIX.Core.DataClasses.DbShop;

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : FormBase
    {
        /// <summary>
        /// Starts at -1, set in the constructor before any control is created.
        /// </summary>
        private int _maxShopID;
        
        private const string FakeDBPassword = @"●●●●●●●●";

        private readonly ConcurrentDictionary<string, string> shopVisibilityCache = new ConcurrentDictionary<string, string>();

        protected DataMgr myDataMgr;
        protected RemoteDataAccess myDataAccess;
        
        DataTable currencies;
        



        private const Int32 priorityStep = 111;
        private int numNewRows;

        /// <summary>
        /// True while the form is read only because the selected shop's country lacks its fiscal plugin.
        /// </summary>
        private bool fiscalReadOnly;

        /// <summary>
        /// Column names of the price-level fallback chain grid, used to set its sorting and
        /// grouping once the controller has set up the controls.
        /// </summary>
        const String FldNamePriority = "PRIORITY";
        const String FldNameId = "ID";
        const String FldNamePricelevelId = "PRICELEVEL_ID";
        const String TblNamePLFallbacks = "PRICELEVEL_FALLBACKS";

        #region // InitializeComponent
        /// <summary>
        /// Controls created by InitializeComponent. They are protected, so derived forms can reach
        /// and adjust them.
        /// </summary>
        protected QUAVORIXLabelControl lblDrawerCountTemplate;
        protected DbComboBox cbDrawerCountTemplate;
        protected DbCheckEdit chkDrawerFilterUnusedPayments;
        protected QUAVORIXLabelControl lblCashInputMode;
        protected DbCheckEdit chkApprovePriceChange;
        protected DevExpress.XtraTab.XtraTabPage xrtpPricelevelPriorities;
        protected DbGrid grdPLChain;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvwPLChain;
        protected DevExpress.XtraEditors.GroupControl pnlShopDrawerWarnings;
        protected DbGrid dbgShopCounters;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwShopCounters;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        protected DevExpress.XtraTab.XtraTabPage tabVisibility;
        protected DevExpress.XtraTab.XtraTabPage tabPermanentConversions;
        protected DevExpress.XtraTab.XtraTabPage tabScheduledConversions;
        protected DbTextEdit edCode;
        protected DbComboBox cbPrimaryClosing;
        protected DbComboBox cbSecondaryClosing;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edDescription;
        protected DbTextEdit edNotes;
        protected DbSearchComboBox cbLocation;
        protected QUAVORIXLabelControl lblNotes;
        protected QUAVORIXLabelControl lblPrimaryClosing;
        protected QUAVORIXLabelControl lblSecondaryClosing;
        protected QUAVORIXLabelControl lblEndOfDay;
        protected QUAVORIXLabelControl lblLocations;
        protected QUAVORIXLabelControl lblDescription;
        protected DbGrid grdShopOwners;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwShopOwners;
        protected DbGrid grdShopTypes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwShopTypes;
        protected DbTimeEdit edMinInterval;
        protected QUAVORIXLabelControl lblMinInterval;
        protected QUAVORIXLabelControl lblWarningTime;
        protected DbTimeEdit edWarningTime;
        protected DbFieldRepository frEndOfDay;
        protected DbGrid grdPricelevelConversions;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPricelevelConversions;
        protected DbGrid grdSubsidyConversions;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwSubsidyConversions;
        protected DbTimeEdit edEndOfDay;
        protected DbTextEdit edNotes2;
        protected DevExpress.XtraTab.XtraTabPage tabDrawercountAndService;
        protected DbCheckEdit dbDrawerCreditcardsDetails;
        protected DbCheckEdit chkDrawerChequesDetails;
        protected DevExpress.XtraEditors.GroupControl pnlDrawerCountParameters;
        protected DbCheckEdit dbFinalDrawerCountMandatory;
        protected DbCheckEdit dbInitalDrawerCountMandatory;
        protected DbTextEdit edDrawerCountRetries;
        protected QUAVORIXLabelControl lblDrawerCountRetries;
        protected QUAVORIXLabelControl lblForcedClosingTime;
        protected DbTimeEdit edForcedClosingTime;
        protected QUAVORIXLabelControl lblMaxCashDifference;
        protected DbTextEdit edMaxCashDifference;
        protected DbGrid grdShopPricelevelConversions;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwShopPricelevelConversions;
        protected QUAVORIXLabelControl lblReopenTime;
        protected DbTimeEdit edReopenTime;
        protected DbSearchComboBox cbVisibilityCriteriaSearch;
        protected QUAVORIXLabelControl lblVisibilityCriteriaSearch;
        protected DbSearchComboBox cbCoverArticle;
        protected QUAVORIXLabelControl lblCoverArticle;
        protected QUAVORIXLabelControl lblServiceType;
        protected DbComboBox cbServiceType;
        protected DevExpress.XtraEditors.GroupControl pnlTolerances;
        protected DbGrid grdTolerances;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwTolerances;
        protected DbComboBox cbDrawerCashMode;
        protected DevExpress.XtraEditors.MemoEdit meClosingEstimation;
        protected DevExpress.XtraTab.XtraTabPage tabParameters;
        protected DevExpress.XtraEditors.GroupControl grpOtherParameters;
        protected DbCheckEdit chkMultipleLogin;
        protected DevExpress.XtraLayout.LayoutControlGroup lcgShopTypes;
        protected DevExpress.XtraLayout.LayoutControlItem lciShopTypes;
        protected DevExpress.XtraLayout.LayoutControlItem lciShopOwners;
        protected DevExpress.XtraLayout.LayoutControl lcShopTypes;
        protected DevExpress.XtraLayout.LayoutControlItem lciPricelevelConversions;
        protected DevExpress.XtraLayout.LayoutControlItem lciSubsidyConversions;
        protected DevExpress.XtraLayout.LayoutControlItem lciLocation;
        protected DevExpress.XtraLayout.LayoutControlItem lciLocationLabel;
        protected DevExpress.XtraLayout.LayoutControl lcScheduledConversions;
        protected DevExpress.XtraLayout.LayoutControlGroup lcgScheduledConversions;
        protected DevExpress.XtraEditors.SimpleButton btnAddPricelevelFallback;
        protected DevExpress.XtraEditors.SimpleButton btnPricelevelFallbackUp;
        protected DevExpress.XtraEditors.SimpleButton btnPricelevelFallbackDown;
        protected DevExpress.XtraEditors.SimpleButton btnDeletePricelevel;
        protected DbSearchComboBox cbMainPricelevel;
        protected DbSearchComboBox cbAlternativePricelevel;
        protected DevExpress.XtraEditors.GroupControl gbNewPricelevelFallback;
        protected QUAVORIXLabelControl lblAlternativePricelevel;
        protected QUAVORIXLabelControl lblMainPricelevel;
        protected QUAVORIXLabelControl lblInfoPricelevel;
        protected DevExpress.XtraTab.XtraTabPage tabAbcItemsOverrides;
        protected DbGrid grdAbcItemsOverrides;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAbcItemsOverrides;
        protected QUAVORIXLabelControl lblAllowNoConnectivityCloing;
        protected DbComboBox cbAllowNoConnectivityClosing;
        protected QUAVORIXLabelControl lblOperatorClosingPeriod;
        protected DbComboBox cbOperatorClosingPeriod;
        protected DbCheckEdit chkMobileDevicesSendDB;
        protected DevExpress.XtraLayout.LayoutControlItem lciAbcConversions;
        protected DbGrid grdAbcConversions;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAbcConversions;
        protected DbTextEdit edPartialLocalDbCustomersDays;
        protected DbTextEdit edPartialLocalDbArticlesDays;
        protected QUAVORIXLabelControl lblPartialLocalDbCustomersDays;
        protected QUAVORIXLabelControl lblPartialLocalDbArticlesDays;
        protected DevExpress.XtraTab.XtraTabPage tabAdditionalDefinitions;
        protected QUAVORIXLabelControl lblNAFNumber;
        protected DbTextEdit edNAFNumber;
        protected QUAVORIXLabelControl lblTVANumber;
        protected QUAVORIXLabelControl lblSiretNumber;
        protected DbTextEdit edTVANumber;
        protected DbTextEdit edSiretNumber;
        protected QUAVORIXLabelControl lblCompany;
        protected DbTextEdit edCompany;
        protected QUAVORIXLabelControl lblZipCode;
        protected DbTextEdit edZipCode;
        protected QUAVORIXLabelControl lblCity;
        protected DbTextEdit edCity;
        protected QUAVORIXLabelControl lblAddress;
        protected DbTextEdit edAddress;
        protected QUAVORIXLabelControl lblCountry;
        protected DbTextEdit edCountry;
        protected QUAVORIXGroupControl grpCashFlows;
        protected DbTimeEdit edtCashFlowScheduledTime;
        protected QUAVORIXLabelControl lblCashFlowScheduledTime;
        protected QUAVORIXLabelControl lblCashFlowYearDay;
        protected QUAVORIXLabelControl lblCashFlowMonthDay;
        protected DbComboBox cbCashFlowMonthDay;
        protected QUAVORIXLabelControl lblCashFlowWeekDay;
        protected DbComboBox cbCashFlowWeekDay;
        protected DbDateEdit edtCashFlowEnabled;
        protected DbCheckEdit chkCashFlowsEnabled;
        protected DbDateEdit edtCashFlowYearDay;
        protected DbFieldRepository frCashFlowYearDay;
        protected DbTextEdit edTCPConnectionTimeout;
        protected QUAVORIXLabelControl lblTCPConnectionTimeout;
        protected QUAVORIXLabelControl lblDefaultVat;
        protected DbComboBox cbDefaultVat;
        protected QUAVORIXLabelControl lblDrawerCountJournalTemplate;
        protected DbComboBox cbDrawerCountJournalTemplate;
        protected DbCheckEdit chkEncryptLocalDB;
        protected DbTextEdit edDBEncryptionKey;
        protected QUAVORIXLabelControl lblDBEncryptionKey;
        protected DbFieldRepository frDBEncryptionKey;
        protected DbComboBox dbEnableImagesReminders;
        protected QUAVORIXLabelControl lblEnableImagesReminders;
        protected DevExpress.XtraTab.XtraTabPage tabCustomers;
        protected DevExpress.XtraEditors.GroupControl grpPrepayParameters;
        protected DbCheckEdit chkDenyModification;
        protected DbCheckEdit chkAdvancedGeneration;
        protected DbSearchComboBox cbPrepayPrecollectVATArticle;
        protected QUAVORIXLabelControl lblPrepayPrecollectVATArticle;
        protected DbComboBox cbVoucherInvoiceVat;
        protected QUAVORIXLabelControl lblVoucherInvoiceVAT;
        protected DbSearchComboBox cbPrepayArticleVAT;
        protected QUAVORIXLabelControl lblPrepayArticleVAT;
        protected DbSearchComboBox cbPrepayRechargeVAT;
        protected QUAVORIXLabelControl lblPrepayRechargeVAT;
        protected DbComboBox cbPrepayArticleMode;
        protected QUAVORIXLabelControl lblPrepayArticleMode;
        protected QUAVORIXLabelControl lblPrepaymentVat;
        protected DbComboBox cbPrepaymentVat;
        protected DbSearchComboBox cbVoucherPrepayRevaluation;
        protected QUAVORIXLabelControl lblVoucherPrepayRevaluation;
        protected DbSearchComboBox cbCreditCardPrepayRevaluantion;
        protected QUAVORIXLabelControl lblCreditCardPrepalRevaluation;
        protected DbSearchComboBox cbCashPrepayRevaluation;
        protected QUAVORIXLabelControl lblCashPrepayRevaluation;
        protected QUAVORIXGroupControl gcDietaryParameters;
        protected DbCheckEdit chkDisableButtons;
        protected DevExpress.XtraTab.XtraTabPage tabImage;
        protected QUAVORIXImagesGridControl grdImages;
        protected QUAVORIXGridView gvImages;
        protected QUAVORIXGroupControl gcLocalDBParameters;
        protected QUAVORIXGroupControl gcP2PParameters;
        protected DbComboBox dbP2PProtocolType;
        protected QUAVORIXLabelControl lblProtocolType;
        protected QUAVORIXLabelControl lVATExemptionPriority;
        protected DbComboBox cbVATExemptionPriority;
        protected DbCheckEdit chkPrintTransactionBarcode;
        protected DbComboBox cbVoucherPrepayBalanceVat;
        protected QUAVORIXLabelControl lblVoucherPrepayBalanceVat;
        protected DevExpress.XtraTab.XtraTabPage tabLicensedModules;
        protected LicensedModulesGrid lmgShop;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvLmgShop;
        protected QUAVORIXLabelControl lblModulesPerShop;
        protected LicensedModulesGrid lmgTills;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvLmgTills;
        protected QUAVORIXLabelControl lblModulesPerTills;
        protected QUAVORIXLabelControl lblVocherDiffRecharge;
        protected DbComboBox cbVocherDiffRecharge;
        #endregion


        /// <summary>
        /// Builds the form's controls and then adds combo items that InitializeComponent does not
        /// supply.
        /// </summary>
        public ShopsForm()
        {
            // This is assigned before InitializeComponent, so any handler that fires while the
            // controls are being built already sees -1.
            _maxShopID = -1;

            InitializeComponent();

            // Enum.GetValues returns the YesAskNo values sorted by their numeric value. Each item
            // stores the enum as an int, so the bound field holds the number, and an image index
            // of -1 means the item has no image.
            foreach (DbShop.YesAskNo permission in Enum.GetValues(typeof(DbShop.YesAskNo)))
                cbAllowNoConnectivityClosing.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(permission), (int)permission, -1));

            // This is an explicit list rather than Enum.GetValues, so only these four periods are
            // offered and their order is fixed, with NONE first as the inline comment requires.
            foreach (DbSubsidy.ScalingPeriod scalingPeriod in new[] {
                DbSubsidy.ScalingPeriod.NONE, // this must be the first value, because data bindings work with values at position 0 without adding an item above
                DbSubsidy.ScalingPeriod.DAY,
                DbSubsidy.ScalingPeriod.WEEK,
                DbSubsidy.ScalingPeriod.MONTH,
            })
                cbOperatorClosingPeriod.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(scalingPeriod==DbSubsidy.ScalingPeriod.NONE ? Trl.T("Not applicable") : Trl.TrlEnum(scalingPeriod), (int)scalingPeriod, -1));

            // The form always opens on the main definitions tab, whichever page the designer left
            // selected.
            tabControl.SelectedTabPage = this.tabMainDefinitions;

            // The grid views are reconfigured after each controller setup pass rather than here,
            // because the handler looks up view columns by name.
            this.dbController.AfterSetupControls += dbController_AfterSetupControls;

            // Without a server, myDataAccess and myDataMgr stay null, so any code that uses them
            // must expect null.
            if (Globals.Server != null)
            {
                myDataAccess = new RemoteDataAccess(Globals.ConnectionParameter);
                myDataMgr = new DataMgr(myDataAccess);
            }
        }

        /// <summary>
        /// These are designer-managed fields used by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Sets grouping and sorting on two grid views after the controller has set them up.
        /// </summary>
        void dbController_AfterSetupControls()
        {
            // Clearing first stops repeated setup passes from appending duplicate sort entries to
            // the collection.
            gvwPLChain.SortInfo.Clear();
            // PRICELEVEL_ID is ascending, then PRIORITY is descending, so within each price level
            // the highest priority row comes first.
            gvwPLChain.SortInfo.Add(gvwPLChain.Columns[FldNamePricelevelId], DevExpress.Data.ColumnSortOrder.Ascending);
            gvwPLChain.SortInfo.Add(gvwPLChain.Columns[FldNamePriority], DevExpress.Data.ColumnSortOrder.Descending);            

            // GroupCount 1 turns the first sort column (PRICELEVEL_ID) into the grouping, so each
            // price level becomes a group row and its fallbacks are listed beneath it.
            gvwPLChain.SortInfo.GroupCount = 1;
            gvwPLChain.OptionsView.ShowColumnHeaders = false;
            gvwPLChain.Appearance.GroupRow.BackColor = Color.SteelBlue;
            gvwPLChain.Appearance.GroupRow.ForeColor = Color.Gainsboro;
            gvwPLChain.Appearance.GroupRow.Options.UseForeColor = true;
            gvwPLChain.Appearance.GroupRow.Options.UseBackColor = true;
            // The grouped column is hidden from the data rows because its value already appears in
            // the group row.
            gvwPLChain.OptionsView.ShowGroupedColumns = false;

            // The ABC item overrides follow the same pattern: they are grouped by ABC_DESC, and
            // the items in each group are ordered by ITEM_ORDER. Column headers stay visible here.
            vwAbcItemsOverrides.SortInfo.Clear();
            vwAbcItemsOverrides.SortInfo.Add(vwAbcItemsOverrides.Columns["ABC_DESC"], DevExpress.Data.ColumnSortOrder.Ascending);
            vwAbcItemsOverrides.SortInfo.Add(vwAbcItemsOverrides.Columns["ITEM_ORDER"], DevExpress.Data.ColumnSortOrder.Ascending);
            vwAbcItemsOverrides.SortInfo.GroupCount = 1;
            vwAbcItemsOverrides.Appearance.GroupRow.BackColor = Color.SteelBlue;
            vwAbcItemsOverrides.Appearance.GroupRow.ForeColor = Color.Gainsboro;
            vwAbcItemsOverrides.Appearance.GroupRow.Options.UseForeColor = true;
            vwAbcItemsOverrides.Appearance.GroupRow.Options.UseBackColor = true;
        }

        /// <summary>
        /// Converts the edited end-of-day time into the signed day fraction stored through
        /// frEndOfDay, then refreshes the estimate text.
        /// </summary>
        private void edEndOfDay_EditValueChanged(object sender, EventArgs e)
        {
            // Any non-DateTime edit value, including null, is treated as DateTime.MinValue, which
            // is 00:00 and gives a fraction of 0.
            DateTime time1970 = edEndOfDay.EditValue is DateTime ? (DateTime)edEndOfDay.EditValue : DateTime.MinValue;
            //Calculate:    00:00 => 0.00 | 06:00 => 0.25 | 12:00 => 0.50 | 18:00 => 0.75
            double cashJournalTime = (((double)time1970.Hour * 60) + time1970.Minute) / 1440;
            // Times from noon onward become negative fractions. For example, 18:00 gives 1080 /
            // 1440 = 0.75, then minus 1 gives -0.25, while 06:00 stays at 0.25.
            if (time1970.Hour >= 12)
                cashJournalTime--;
            // frEndOfDay_OnFieldChanged performs the reverse conversion from this value back to a
            // time.
            frEndOfDay.DbValue = cashJournalTime;

            WriteClosingEstimation();
        }

        //Schliesszeitschoetzung befuellen
        private void WriteClosingEstimation()
        {
            // The estimate is built only when at most one record is selected. With several records
            // selected, the text is cleared, since their times may differ.
            if (this.dbController.SelectedRecords.RecordCount <= 1)
            {
                // An empty editor counts as DateTime.MinValue, whose time of day is 00:00. The
                // offsets below are 0 in that case, and the optional lines that test for zero
                // ticks are left out.
                DateTime endOfDay = DateTime.MinValue;
                if (edEndOfDay.EditValue != null)
                    endOfDay = (DateTime)edEndOfDay.EditValue;

                DateTime minInterval = DateTime.MinValue;
                if (edMinInterval.EditValue != null)
                    minInterval = (DateTime)edMinInterval.EditValue;

                DateTime warningTime = DateTime.MinValue;
                if (edWarningTime.EditValue != null)
                    warningTime = (DateTime)edWarningTime.EditValue;

                DateTime forcedClosingTime = DateTime.MinValue;
                if (edForcedClosingTime.EditValue != null)
                    forcedClosingTime = (DateTime)edForcedClosingTime.EditValue;

                DateTime reopenTime = DateTime.MinValue;
                if (edReopenTime.EditValue != null)
                    reopenTime = (DateTime)edReopenTime.EditValue;

                //Berechnung der primaeren Abschlusszeit
                DateTime primaryClosingTime = Convert.ToDateTime(endOfDay.AddTicks(minInterval.TimeOfDay.Ticks));

                //Berechnung des Startzeitpunkt für das Schliesszeitwarnsignal
                DateTime closingWarningStartTime = Convert.ToDateTime(endOfDay.AddTicks(-warningTime.TimeOfDay.Ticks));

                //Berechnung der zwingenden Abschlusszeit
                DateTime forcedClosingEstimationTime = Convert.ToDateTime(endOfDay.AddTicks(forcedClosingTime.TimeOfDay.Ticks));

                //Berechnung, bis wann das Buchhaltungsdatum wieder geöffnet werden kann
                DateTime reopenEstimationTime = Convert.ToDateTime(endOfDay.AddTicks(-reopenTime.TimeOfDay.Ticks));

                // The text is rebuilt from scratch on every call, starting with a blank line, and
                // each value is formatted as hh:mm.
                meClosingEstimation.Text = "\r\n";
                // TimeSpan.ToString for a time of day gives "hh:mm:ss", so Substring(0, 5) keeps
                // hours and minutes, for example "06:30".
                meClosingEstimation.Text += Trl.T("The primary closing will be possible after:\r\n{0}\r\n", primaryClosingTime.TimeOfDay.ToString().Substring(0, 5));

                //Berechnung des Startzeitpunkt für das Schliesszeitwarnsignal
                if (warningTime.TimeOfDay.Ticks != 0)
                {
                    meClosingEstimation.Text += Trl.T("The closing warning signal will start at:\r\n{0}\r\n", closingWarningStartTime.TimeOfDay.ToString().Substring(0, 5));
                }

                //Berechnung der zwingenden Abschlusszeit
                if (forcedClosingTime.TimeOfDay.Ticks != 0)
                {
                    meClosingEstimation.Text += Trl.T("The closing will forced at:\r\n{0}\r\n", forcedClosingEstimationTime.TimeOfDay.ToString().Substring(0, 5));
                }

                //Berechnung, bis wann das Buchhaltungsdatum wieder geöffnet werden kann
                if (reopenTime.TimeOfDay.Ticks != 0)
                {
                    meClosingEstimation.Text += Trl.T("The bookkeeping date can be reopened until:\r\n{0}\r\n", reopenEstimationTime.TimeOfDay.ToString().Substring(0, 5));
                }
                else
                {
                    meClosingEstimation.Text += Trl.T("The current bookkeeping date can not be reopened.");
                }
            }
            else
            {
                meClosingEstimation.Text = "";
            }


        }

        /// <summary>
        /// Turns the stored day fraction back into a time on the 2000-01-01 reference date and
        /// updates the editor only when the minute differs.
        /// </summary>
        private void frEndOfDay_OnFieldChanged(String fieldName, object fieldValue)
        {
            double time19700101Calculated;
            // A null field is treated as 0, which is midnight.
            if (fieldValue == null)
                time19700101Calculated = 0;
            else
                time19700101Calculated = Convert.ToDouble(fieldValue);

            // Negative fractions come from afternoon times, and adding 1 restores the position
            // within the day. For example, -0.25 becomes 0.75, which is 1080 minutes, which is
            // 18:00.
            if (time19700101Calculated < 0) //limit lower bound
                time19700101Calculated = time19700101Calculated + 1;
            // Convert.ToInt32 rounds to the nearest whole minute rather than truncating.
            int time19700101CalculatedAccordingMinMinuteOfDay = Convert.ToInt32(time19700101Calculated * 1440);
            int actualTime20000101 = (edEndOfDay.Time.Hour * 60) + edEndOfDay.Time.Minute;

            // The editor is written only when the minute differs. Writing it fires
            // edEndOfDay_EditValueChanged, which writes the fraction back, so an unchanged value
            // does not start another round trip.
            if (time19700101CalculatedAccordingMinMinuteOfDay != actualTime20000101)
                edEndOfDay.EditValue = new DateTime(2000, 1, 1, time19700101CalculatedAccordingMinMinuteOfDay / 60, time19700101CalculatedAccordingMinMinuteOfDay % 60, 0);
        }

        /// <summary>
        /// Adjusts the closing controls to the selected primary closing type.
        /// </summary>
        private void cbPrimaryClosing_SelectedValueChanged(object sender, EventArgs e)
        {

            // If the value is not an int, no visibility changes are made here, but the call at the
            // end of the method still runs.
            if (cbPrimaryClosing.DbValue is int)
            {
                int currentDbValue = (int)cbPrimaryClosing.DbValue;
                switch (currentDbValue)
                {
                    case (int)DbShift.ClosingType.None: // Kein Abschluss
                        // With no primary closing, the secondary closing is reset to 0 and locked,
                        // and the drawer warnings panel is hidden.
                        cbSecondaryClosing.DbValue = 0;
                        cbSecondaryClosing.Enabled = false;
                        pnlShopDrawerWarnings.Visible = false;
                        break;
                    default: // Normal Abschluss | Tageswechsel | Operatorenwaehrungsabschluss
                        cbSecondaryClosing.Enabled = true;
                        pnlShopDrawerWarnings.Visible = true;
                        break;
                }

                // The four offset time editors, their labels and the estimate memo are shown only
                // for the OC closing type, and hidden for every other type, including None.
                bool operatorCurrencyClosingSpecific = (currentDbValue == (int)DbShift.ClosingType.OC);

                edForcedClosingTime.Visible = operatorCurrencyClosingSpecific;
                edWarningTime.Visible = operatorCurrencyClosingSpecific;
                edMinInterval.Visible = operatorCurrencyClosingSpecific;
                edReopenTime.Visible = operatorCurrencyClosingSpecific;

                lblForcedClosingTime.Visible = operatorCurrencyClosingSpecific;
                lblWarningTime.Visible = operatorCurrencyClosingSpecific;
                lblMinInterval.Visible = operatorCurrencyClosingSpecific;
                lblReopenTime.Visible = operatorCurrencyClosingSpecific;

                meClosingEstimation.Visible = operatorCurrencyClosingSpecific;
            }

            // This runs for every change, whether or not the value was an int.
            EnableDisableOperatorClosingSpecificControls();
        }

        /// <summary>
        /// Fills defaults for a newly added price-level conversion row.
        /// </summary>
        private void vwPricelevelConversions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            DataRow dr = vwPricelevelConversions.GetDataRow(e.RowHandle);

            // New rows start with DAY_OF_WEEK set to 10 and cover the whole day from 00:00 to
            // 23:59. The times use the same 2000-01-01 reference date as the end-of-day editor.
            dr["DAY_OF_WEEK"] = 10;
            dr["START_TIME"] = new DateTime(2000, 1, 1, 0, 0, 0);
            dr["END_TIME"] = new DateTime(2000, 1, 1, 23, 59, 0);
        }

        /// <summary>
        /// Validates the record before saving and returns false at the first failed check, after
        /// showing the relevant tab, a message and focus. Later checks and normalizations then do
        /// not run.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            // The rule applies only while the grid is enabled, so a disabled grid with no rows
            // does not block the save.
            if (grdShopTypes.DataSource.RecordCount == 0 && grdShopTypes.Enabled)
            {
                tabControl.SelectedTabPage = tabVisibility;

                QUAVORIXMessageBox.Show(this, Trl.T("It is necessary to assign at least a shop type!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                grdShopTypes.Focus();
                return false;
            }

            if (grdShopOwners.DataSource.RecordCount == 0 && grdShopOwners.Enabled)
            {
                tabControl.SelectedTabPage = tabVisibility;

                QUAVORIXMessageBox.Show(this, Trl.T("It is necessary to assign at least a shop owner!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                grdShopOwners.Focus();
                return false;
            }

            // Only CalculateOnNet and CalculateOnGross pass without further checks. Any other
            // value, including a missing one, is rejected only when the shop's location resolves
            // to France.
            switch (SafeConvert.ToInt32(cbServiceType.DbValue))
            {
                case (int)DbShop.ServiceTypes.CalculateOnNet:
                case (int)DbShop.ServiceTypes.CalculateOnGross:
                    break;
                default:
                    bool countryCodeIsFrance = GetCountryByLocation() == DbSystemParameters.CountryCodes.FR;
                    if (countryCodeIsFrance)
                    {
                        QUAVORIXMessageBox.Show(this,
                            Trl.T("The only service type allowed for country France is 'Calculated on VAT gross (included in price)'."),
                            Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        cbServiceType.Focus();
                        return false;

                    }
                    break;
            }

            // The price-level chain is written into the master record only after the blocking
            // checks above have passed.
            UpdatePLChainInMasterRecord();

            // A retry count below 1 is not rejected. Instead it is cleared to DBNull, so the field
            // is stored as empty, while DBNull itself is left untouched.
            if (edDrawerCountRetries.DbValue is DBNull == false && Convert.ToInt32(edDrawerCountRetries.DbValue) < 1)
            {
                edDrawerCountRetries.DbValue = System.DBNull.Value;
            }

            // The overall result depends on the cash-flow configuration check as the final step.
            return ValidateCashFlowConfiguration(false);
        }
    }
}
