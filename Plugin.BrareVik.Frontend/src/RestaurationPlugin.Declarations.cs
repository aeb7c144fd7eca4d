/*
 * Declares the restaurant plug-in's shared state, events, nested data classes and constants, plus
 * one routine that summarises the current bill on screen. GroupItemsOnScreen reads the current
 * transaction from _bl, merges its live articles and menus into text lines and hands them to
 * StringListBox for display. ArticleFeatures collects the add and remove features attached to an
 * article's comment items through the feature custom-field constants, and turns their prices into
 * one amount according to an accounting mode. The other nested classes hold per-key table
 * durations and course-call data, and the Db classes map table rows by their DbField names.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using System.Windows.Forms;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : QUAVORIX.FrontEnd.BusinessLogic.Plugins.IPlugin
    {
        /// <summary>
        /// A handler receives the split transactions keyed by an int and can change the ref proceed
        /// flag, which the raiser reads back once the handler returns.
        /// </summary>
        public delegate void SaveSplittedTransactionEvent(Dictionary<int, Transaction> transactions, ref bool proceed);
        public delegate void ValidateDrawerCountDelegate(DbDrawerCount drawerCount, int validatorOperatorID, DateTime validationDate);
        public delegate void AfterUpsideConversionEvent(Transaction transaction);

        /// <summary>
        /// Shows a read-only dialog listing the current bill's non-deleted articles and menus, merged
        /// by code and description with summed quantities, headed by hall, table and fiscal bill number.
        /// </summary>
        private void GroupItemsOnScreen()
        {
            // The header is built from up to three parts, and each part is dropped when its object
            // or code is null; with hall H1, table 12 and fiscal bill 345 it reads "Hall H1 /
            // Table 12 / Bill 345", using the translated words.
            Transaction transaction = this._bl.CurrentTransaction;
            string tableString = ((transaction.Table != null) && (transaction.Table.Hall != null) && (transaction.Table.Hall.Code != null)) ? 
                string.Format("{0} {1} / ", Trl.T("Hall"), this._bl.CurrentTransaction.Table?.Hall?.Code) :
                "";
            string hallString = ((transaction.Table != null) && (transaction.Table.Table.Code != null)) ?
                 Trl.T("Table") + " " + this._bl.CurrentTransaction.Table?.Table.Code + " / " :
                 "";
            string billString = Trl.T("Bill") + " " + transaction.FiscalBillNum.ToString();
            string tableBillString = tableString + hallString + billString;
            // This translated text is passed as the dialog's footer. Because ShowFooter is
            // switched off below, it does not appear on screen, but PrintFooter keeps its default
            // of true, so a printout made from the dialog carries it.
            string paid = Trl.T("Not valid for payment");

            // Deleted lines are skipped and the rest are grouped by the pair of code and
            // description, so two lines with the same code but different descriptions stay
            // separate. Quantities come from GetQuantity with _bl and are summed, so Cola lines of
            // 1 and 2 give "3 x Cola".
            var groupedArticles = transaction.GetItems<TransArticle>().ToArray()
            .Cast<TransArticle>().Where(ta => !ta.Deleted).GroupBy(ta => new { ta.Data.Code, ta.Data.Description })
            .Select(gta => String.Format("{0} x {1}", gta.Select(a => a.GetQuantity(_bl)).Sum(), gta.Key.Description));

            // Menus are grouped the same way and added to the list shown below.
            var groupedMenus = transaction.GetItems<TransMenu>().ToArray()
            .Cast<TransMenu>().Where(tm => !tm.Deleted).GroupBy(tm => new { tm.Data.Code, tm.Data.Description })
            .Select(gtm => String.Format("{0} x {1}", gtm.Select(a => a.GetQuantity(_bl)).Sum(), gtm.Key.Description));

            // Article groups come first and menu groups after them; within each block, groups
            // appear in the order of each key's first item, as LINQ GroupBy keeps it.
            List<string> groupedList = new List<string>();
            groupedList.AddRange(groupedArticles);
            groupedList.AddRange(groupedMenus);
            StringListBox form = new StringListBox(this._bl, groupedList, Trl.T("Group items"), tableBillString, paid);
            form.ShowFooter = false;

            // The selection the dialog returns is ignored, because the dialog here only displays
            // the list and can print it.
            form.ShowDialog();
        }

        internal static string BasketItemTypeCustomField = "basket-item-type";
        internal static string BasketMenuIdCustomField = "basket-menu-id";

        /// <summary>
        /// A menu price row extended with a validity range. The field defaults run from
        /// DateTime.MinValue to DateTime.MaxValue, so an instance whose range is never set covers
        /// every date.
        /// </summary>
        internal class DbMibelioMenuPrice : DbMenuPrice
        {
            [DbField("valid_from")]
            public DateTime ValidFrom = DateTime.MinValue;
            [DbField("valid_to")]
            public DateTime ValidTo = DateTime.MaxValue;
        }
        #region declaration
        public SortedList<int, RFSharedPrinter> SharedPrinters = new SortedList<int, RFSharedPrinter>();
        public SortedList<int, RFProductionCenter> ProductionCenters = new SortedList<int, RFProductionCenter>();

        private bool _logTableStatistics = true;
        private List<DbSharedPrinter> _originalExtraPrinters = new List<DbSharedPrinter>();
        private List<DbSharedPrinter> _originalExtraFiscalPrinters = new List<DbSharedPrinter>();

        private List<TablePanel> multiJoinOtherTables = new List<TablePanel>();
        /// <summary>
        /// A set, so adding the same article ID twice keeps a single entry.
        /// </summary>
        private HashSet<int> animationsArticlesIds = new HashSet<int>();

        /// <summary>
        /// Promotion enabling starts out scoped to the current transaction.
        /// </summary>
        private EnablePromotionsMode _enablePromotionsMode = EnablePromotionsMode.currentTransaction;

        // Custom fields the plug-in keeps on transaction items.
        private const string fldNameFeatureId = "RESTAURATION_FEATURE_ID";
        private const string fldNameFeatureOperation = "RESTAURATION_FEATURE_OPERATION";
        private const string fldNameFeatureAmount = "RESTAURATION_FEATURE_AMOUNT";
        private const string fldNameFeatureAdjustementArticle = "RESTAURATION_FEATURE_ADJUSTEMENT_ARTICLE";
        private const string fldNameQuantityNotChangeableOriginalValue = "RESTAURATION_QUANTITY_NOT_CHANGEABLE_ORIGINAL_VALUE";
        private const string fldNameDeletedAfterProductionCenterNotification = "RESTAURATION_DELETED_AFTER_PRODUCTION_CENTER_NOTIFICATION";

        // Files under the local database folder that keep the shared printers' and production centres' states.
        private const string _sharedPrintersStatusFileName = "SharedPrintersStatus.RestaurationPlugin";
        private const string _productionCentersStatusFileName = "ProductionCentersStatus.RestaurationPlugin";

        // Function codes of the activity-log entries written for a table's opening, change and
        // closing and for a course call. No number is recorded for them: free values that no key
        // or function of the till carries.
        private const int CoursesLogOpenTable = 3729;
        private const int CoursesLogModifyTable = 3730;
        private const int CoursesLogCloseTable = 3731;
        private const int CoursesLogCallCourse = 3732;

        // Messages between tills about the suspended tables of a shift.
        private const string msgQueryShiftSuspended = "query-shift-suspended";
        private const string msgAnswerShiftSuspended = "answer-shift-suspended";
        private const string elOpeningDate = "opening-date";
        private const string elBookkeepingDate = "bookkeeping-date";
        private const string elShopId = "shop-id";
        private const string elTillId = "till-id";
        private const string elOperatorId = "operator-id";
        private const string elNumSuspensions = "num-suspensions";
        private const string elAmtSuspensions = "amt-suspensions";

        /// <summary>
        /// These events stay null until a handler subscribes, so any code that raises them must
        /// check for null first.
        /// </summary>
        public event SaveSplittedTransactionEvent OnBeforeSaveSplittedTransaction;
        public event ValidateDrawerCountDelegate OnValidateDrawerCount;
        public event AfterUpsideConversionEvent OnAfterUpsideConversion;

        /// <summary>
        /// The business-logic object that GroupItemsOnScreen reads the current transaction from and
        /// passes on to StringListBox.
        /// </summary>
        private BLogic _bl;
        internal DbRestaurationFRParameters Parameters;
        private DbArticleComment ArticleFeatureComment;
        private ArticleStatusManager _articlesMgr;
        private PermissionManager _permissionManager;
        private ShiftReports _shiftReport;
        private MenuManager _mm;
        private InfoTableForm _infoForm;
        private BasketCompositionForm form;
        private DbSharedPrinter _defaultTillPrinter;
        private DbPromotionBarcode[] _promotionBarcodes;
        private DbTillLayerScheduling[] _storedLayerScheduling;
        private DbOperator originalOperator;
        private int originalPricelevelID;
        private int _originalDefaultLayerID;
        private int partialSplitNoteTemplateID;
        private int _lastFunctionCode;
        private bool _mandatoryTransactionComment;
        private bool _promotionsForciblyEnabled;
        private bool _transSuspended;
        private BLogic.ResetPermissionTypes _resetPermissionType;
        /// <summary>
        /// A Windows Forms timer, so its Tick handler runs on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer _tmrCheckRefreshTables;
        private bool tcpMessageHandlerEventAssigned;
        private bool _P2PSyncHandlerAssigned;
        private bool _P2PAsyncHandlerAssigned;
        private bool barCodeSuspendInitialized;
        private bool barcodeProcessing;
        private bool sharedPrintersStatusGot;
        private bool sharedPrintersConfigRequested;
        public bool MibelioPluginPresent;
        private QUAVORIX.FrontEnd.BusinessLogic.Plugins.IPlugin advancedFELogPlugin;
        private MethodInfo advancedFELogCreateLogMethod;
        private DbArticle articleBeingAdded;
        private QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeInfo barcodeBeingAdded;

        // The tables form and its buttons while the plug-in shows them.
        private QUAVORIX.FrontEnd.UserInterface.TableSelectionWpfForm tablesForm;
        private QUAVORIX.FrontEnd.UserInterface.WPF.Controls.PosButton btnInfo;
        private QUAVORIX.FrontEnd.UserInterface.WPF.Controls.PosButton btnMultiJoin;
        private QUAVORIX.FrontEnd.UserInterface.WPF.Controls.PosButton btnTransferBillOwnership;
        private System.Windows.Media.Color buttonBackColor;
        private bool showInfo;
        private TablePanel lastTableSelected;
        private TablePanel multiJoinDestinationTable;
        /// <summary>
        /// Multi-join starts in the Unactive state of the MultiJoinModes enum below.
        /// </summary>
        private MultiJoinModes multiJoinMode = MultiJoinModes.Unactive;
        private DbSuspendedTable suspendedTable;
        #endregion

        /// <summary>
        /// Links through MenuPriceID to a menu price row and adds a day of the week with integer
        /// start and end times.
        /// </summary>
        public class DbShopPricelevelMenuValidity : LocalDBClassBase
        {
            [DbField("id")] public int ID;    
            [DbField("menu_price_id")]
            public int MenuPriceID; 
            [DbField("day_of_week")]
            public Days DayOfWeek; 
            [DbField("start_time")]
            public int StartTime;
            [DbField("end_time")]
            public int EndTime;   
        }
        
        /// <summary>
        /// Steps of the multi-join selection: inactive, choosing the first table, then choosing the
        /// other tables.
        /// </summary>
        private enum MultiJoinModes
        {
            Unactive,
            SelectFirstTable,
            SelectOtherTables
        };

        protected Dictionary<int, DbArticleComment> allComments = new Dictionary<int, DbArticleComment>();

        /// <summary>
        /// Collects the features added to or removed from one article, together with its
        /// description and accounting mode, and derives FeaturesAmount from the prices of those
        /// features.
        /// </summary>
        public class ArticleFeatures
        {
            public List<DbFeature> RemoveFeatures = new List<DbFeature>();
            public List<DbFeature> AddFeatures = new List<DbFeature>();
            public string ArticleDescription;
            public decimal FeaturesAmount;
            public AdjustementAccountingMode AccountingMode;

            /// <summary>
            /// Returns true when the delete operator ID is zero or below. When the comment has an
            /// Owner, the value is read through reflection from the instance field named
            /// deleteOperatorID instead of from the DeleteOperatorID property.
            /// </summary>
            public bool notVoid(TransArticleComment articleComment)
            {
                bool featureNotVoid = articleComment.DeleteOperatorID <= 0;
                if (articleComment.Owner != null)
                { 
                    featureNotVoid = (int)(articleComment.GetType().GetField("deleteOperatorID", BindingFlags.Instance| BindingFlags.Public | BindingFlags.NonPublic).GetValue(articleComment)) <= 0;
                }               
                
                return featureNotVoid;
            }
            
            /// <summary>
            /// A null article leaves the lists unchanged, and void comments are skipped. Each
            /// comment item counts once per unit of its Quantity, so a comment with quantity 3 adds
            /// its feature three times and one with quantity 0 adds nothing.
            /// </summary>
            public void retrieveFromArticle(TransArticle transArticle)
            {
                if (transArticle == null) return;

                foreach (var comment in transArticle.GetItems(TransItem.ItemTypes.TransArticleComment, true))
                {
                    for (int i = 0; i < ((TransArticleComment)comment).Quantity; i++)
                    {
                        TransArticleComment singleComment = comment as TransArticleComment;
                        if (notVoid(singleComment))
                            add(singleComment);
                            
                    }
                }
            }
            public void add(TransArticleComment transArticleComment)
            {
                // Only comments whose feature-ID custom field holds an int are taken. Their
                // operation field picks the list, and any operation other than Remove or Add
                // leaves both lists unchanged. The feature is looked up by ID in
                // ArticleFeaturesForm.FeaturesDictionary.
                if (transArticleComment.GetCustomField(fldNameFeatureId) is int)
                {
                    int id = (int)transArticleComment.GetCustomField(fldNameFeatureId);
                    FeaturesOperations featuresOperation = (FeaturesOperations)transArticleComment.GetCustomField(fldNameFeatureOperation);

                    if (featuresOperation == FeaturesOperations.Remove)
                        RemoveFeatures.Add(ArticleFeaturesForm.FeaturesDictionary[id]);
                    if (featuresOperation == FeaturesOperations.Add)
                        AddFeatures.Add(ArticleFeaturesForm.FeaturesDictionary[id]);
                }
            }
            
            /// <summary>
            /// Mirrors add. List.Remove takes out only the first equal entry, so one call undoes
            /// one earlier add of the same feature, and a feature that is not in the list is left
            /// alone.
            /// </summary>
            public void remove(TransArticleComment transArticleComment)
            {
                if (transArticleComment.GetCustomField(fldNameFeatureId) is int)
                {
                    int id = (int)transArticleComment.GetCustomField(fldNameFeatureId);
                    FeaturesOperations featuresOperation = (FeaturesOperations)transArticleComment.GetCustomField(fldNameFeatureOperation);

                    if (featuresOperation == FeaturesOperations.Remove)
                        RemoveFeatures.Remove(ArticleFeaturesForm.FeaturesDictionary[id]);
                    if (featuresOperation == FeaturesOperations.Add)
                        AddFeatures.Remove(ArticleFeaturesForm.FeaturesDictionary[id]);
                }
            }

            /// <summary>
            /// Sums the prices in each list and then applies AccountingMode. With adds of 2.00 and
            /// 1.50 and a remove of 1.00, AccountOnlyPositive gives 3.50, AdjustOnlyPositive gives
            /// 2.50 and All gives 2.50. With a remove of 5.00 instead, AdjustOnlyPositive floors
            /// -1.50 to 0 while All keeps -1.50.
            /// </summary>
            public void recalculateFeatureAmount()
            {
                decimal removeAmount; removeAmount = 0;
                decimal addAmount; addAmount = 0;

                foreach (var removeFeature in RemoveFeatures)
                    removeAmount += removeFeature.Price;

                foreach (var addFeature in AddFeatures)
                    addAmount += addFeature.Price;

                // The amount is reset first, so a mode the switch does not handle yields zero
                // rather than a stale amount.
                FeaturesAmount = 0;
                switch (AccountingMode)
                {
                    case AdjustementAccountingMode.AccountOnlyPositive:
                        FeaturesAmount = addAmount;
                        break;

                    case AdjustementAccountingMode.AdjustOnlyPositive:
                        FeaturesAmount = addAmount - removeAmount;
                        if (FeaturesAmount < 0)
                            FeaturesAmount = 0;
                        break;

                    case AdjustementAccountingMode.All:
                        FeaturesAmount = (addAmount - removeAmount);
                        break;
                }            
            }
        }

        private DateTime ScheduledPriceleveleFallbacksCurrentDate = DateTime.MinValue;
        
        #region CustomisedTableSpans, needed to keep track of durations since openings
        /// <summary>
        /// Holds one TableSpans per int key; UpdateSpans changes an existing entry in place, so it
        /// need not be replaced in the dictionary.
        /// </summary>
        private Dictionary<int, TableSpans> customisedTableSpans = new Dictionary<int, TableSpans>();
        private class TableSpans
        {
            public TimeSpan OpeningSpan;
            public TimeSpan WaitingSpan;
            
            public TableSpans(TimeSpan openingSpan, TimeSpan waitingSpan)
            {
                this.OpeningSpan = openingSpan;
                this.WaitingSpan = waitingSpan;
            }
            
            public void UpdateSpans(TimeSpan openingSpan, TimeSpan waitingSpan)
            {
                this.OpeningSpan = openingSpan;
                this.WaitingSpan = waitingSpan;
            }
        }
        #endregion
        
        #region CustomisedLastCourse
        private Dictionary<int, LastCourses> customisedLastCourse = new Dictionary<int, LastCourses>();
        
        /// <summary>
        /// Per-key course-call data: the CRC values last checked, the last course called and when
        /// it was called, whether an uncalled course is present, and the last display span.
        /// UpdateData overwrites every one of these at once.
        /// </summary>
        private class LastCourses
        {
            public List<long> LastCRCChecks;
            public DbCourse LastCourseCalled;
            public DateTime? LastCourseTimestamp;
            public bool CourseNotCalledPresent;
            public TimeSpan LastDisplaySpan;
            
            public LastCourses(List<long> lastCRCChecks, DbCourse lastCourseCalled, DateTime? lastCourseTimestamp,
                               bool courseNotCalledPresent, TimeSpan lastDisplaySpan)
            {
                this.LastCRCChecks = lastCRCChecks;
                this.LastCourseCalled = lastCourseCalled;
                this.LastCourseTimestamp = lastCourseTimestamp;
                this.CourseNotCalledPresent = courseNotCalledPresent;
                this.LastDisplaySpan = lastDisplaySpan;
            }
            
            public void UpdateData(List<long> lastCRCChecks, DbCourse lastCourseCalled, DateTime? lastCourseTimestamp,
                                   bool courseNotCalledPresent, TimeSpan lastDisplaySpan)
            {
                this.LastCRCChecks = lastCRCChecks;
                this.LastCourseCalled = lastCourseCalled;
                this.LastCourseTimestamp = lastCourseTimestamp;
                this.CourseNotCalledPresent = courseNotCalledPresent;
                this.LastDisplaySpan = lastDisplaySpan;
            }
        }
        #endregion
    }

    /// <summary>
    /// Maps rows of rest_pricelevels_layers, where each row ties a till and a price level to a
    /// layer number together with an integer action code.
    /// </summary>
    [DbTable("rest_pricelevels_layers")]
    public class DbPriceLevelsLayers : QUAVORIX.Core.DataClasses.LocalDBClassBase
    {
        [QUAVORIX.Core.DataClasses.DbFieldAttribute("ID")]
        public int ID;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("till_id")]
        public int DbTillId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("pricelevel_id")]
        public int DbPriceLevelId;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("till_layer")]
        public int DbLayerNum;

        [QUAVORIX.Core.DataClasses.DbFieldAttribute("plevel_action")]
        public int DbPriceLevelAction;    
    }
}
