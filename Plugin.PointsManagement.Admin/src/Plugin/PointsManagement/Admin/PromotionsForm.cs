/*
 * Extends the base promotions editor with loyalty-point actions and a points tab. The constructor
 * adds two point columns and five point action codes to the actions grid and hooks a tooltip
 * handler that explains the money-from-points action. InitializeComponent builds the points tab,
 * whose editors bind to record fields through dbController. CanEditActionCell limits editing of
 * article and group cells for the additional-points action. dbController_CheckUserInput checks
 * every action row and forbids mixing point-earning with other actions. When any point action is
 * present and the checks pass, it limits the promotion to registered customers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Admin;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Admin.Components;
using QUAVORIX.Update.Components;
using ComboItem = QUAVORIX.Admin.Components.ComboItem;
using QUAVORIX.Admin.StandardForms;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Derives from the base promotions form and reuses its grids, views, tooltip controller,
    /// dbController and customer checkboxes, adding only point-specific behaviour on top.
    /// </summary>
    public class PromotionsForm : QUAVORIX.Admin.PromotionsForm
    {
        /// <summary>
        /// The five action codes are the values stored in the ACTIVATION_ACTION column; the
        /// constructor, tooltip handler, edit rule and validation all compare rows against these
        /// same constants.
        /// </summary>
        const int actionAssignAmountPoints = 50;
        const int actionAssignArticlePoints = 51;
        const int actionGiveDiscount = 53;
        const int actionDeductPoints = 54;
        const int actionGiveMoneyFromPoints = 55;

        /// <summary>
        /// Released in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraTab.XtraTabPage tabPoints;
        protected QUAVORIX.Admin.Components.DbTextEdit edToPoints;
        protected System.Windows.Forms.Label lblToPoints;
        protected QUAVORIX.Admin.Components.DbTextEdit edFromPoints;
        protected System.Windows.Forms.Label lblFromPoints;
        protected QUAVORIX.Admin.Components.DbComboBox cbPointCampaign;
        protected System.Windows.Forms.Label lblPointCampaign;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkPtsUsePromotedTransaction;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkPointsIncludeTaxes;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkUsePointsInTransaction;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkPointsOnOffered;

        public PromotionsForm()
        {
            // Builds the points tab and attaches the AfterSetupControls handler before the grid
            // columns and combo items below are configured.
            InitializeComponent();

            // configure columns
            grdPromotionActions.DbColumns.Add(new QUAVORIX.Admin.Components.GridColumnData("ASSIGNED_POINTS", "Points", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Float, false));
            // ASSIGNED_POINTS, added just above, and POINTS_BASE_AMOUNT are the row fields the
            // validation reads; the first is typed Float and the second Currency.
            grdPromotionActions.DbColumns.Add(new QUAVORIX.Admin.Components.GridColumnData("POINTS_BASE_AMOUNT", "Unit amount", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Currency, false));
            // Only the first column bound to ACTIVATION_ACTION gets the five point actions
            // appended to its combo list; if no such column exists, nothing is added.
            foreach (QUAVORIX.Admin.Components.GridColumnData cd in grdPromotionActions.DbColumns)
            {
                if (cd.DbFieldName == "ACTIVATION_ACTION")
                {
                    cd.ComboItems.Add(new ComboItem(actionAssignAmountPoints, Trl.T("Assign points for articles amount")));
                    cd.ComboItems.Add(new ComboItem(actionAssignArticlePoints, Trl.T("Assign additional points")));
                    cd.ComboItems.Add(new ComboItem(actionGiveDiscount, Trl.T("Give a discount from points")));
                    cd.ComboItems.Add(new ComboItem(actionDeductPoints, Trl.T("Deduct points")));
                    cd.ComboItems.Add(new ComboItem(actionGiveMoneyFromPoints, Trl.T("Give an amount from specified points")));
                    break;
                }
            }

            // The tooltip controller belongs to the base form and may serve other controls, so the
            // handler filters on the control under the mouse.
            toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(PointsToolTipController_GetActiveObjectInfo);
            grdPromotionActions.ToolTipController = toolTipController;
            
        }

        /// <summary>
        /// Leaves e.Info null except over a data cell of the actions grid that has a point-specific
        /// message. Every early return still passes through the finally block, so e.Info is always
        /// assigned, either null or the built tooltip.
        /// </summary>
        private void PointsToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != this.grdPromotionActions)
            {
                return;
            }
            GridControl control = e.SelectedControl as GridControl;
            if (control == null)
            {
                return;
            }
            ToolTipControlInfo info = null;
            try
            {
                // The view under the mouse may be a nested view or absent; only a GridView can be
                // hit-tested below.
                GridView view = control.GetViewAt(e.ControlMousePosition) as GridView;
                if (view == null)
                {
                    return;
                }
                GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell)
                {
                    string toolTipMessage;
                    if (control == this.grdPromotionActions)
                    {
                        // Lowercased so the comparisons below match however the column field name
                        // is cased.
                        string fieldName = hitInfo.Column.FieldName.ToLower();
                        // GetDataRow returns null for handles without a data row, such as group
                        // rows, so no tooltip is shown there.
                        DataRow row = view.GetDataRow(hitInfo.RowHandle);
                        if (row == null)
                        {
                            return;
                        }
                        // The amount and points cells only explain themselves on money-from-points
                        // rows; on any other action they show no tooltip.
                        if ((fieldName == "promoted_amount") || (fieldName == "assigned_points"))
                        {
                            if (SafeConvert.ToInt32(row["activation_action"]) == actionGiveMoneyFromPoints)
                            {
                                toolTipMessage = Trl.T(
"To determine the amount given to the customer you need to do a proportion between the 'Forced amount' value and the 'Points' value.\n\n" +
"Example 1:\nThe field 'Forced amount' is 1.0; the 'Points' value is 10; the user enter 10 points to burn.\n1.0 * (10 /10) = 1.0, is the amount given to the customer.\n\n" +
"Example 2:\nThe field 'Forced amount' is 1.0; the 'Points' value is 10; the user enter 15 points to burn.\n1.0 * (15 /10) = 1.5, is the amount given to the customer.\n\n" +
"Example 3:\nThe field 'Forced amount' is 1.0; the 'Points' value is 10; the user enter 8 points to burn.\n1.0 * (8 /10) = 0.8, is the amount given to the customer\n"
                                    );
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if ((fieldName == "activation_action") && (SafeConvert.ToInt32(row["activation_action"]) == actionGiveMoneyFromPoints))
                        {
                            toolTipMessage = Trl.T("This action allow a promotion to give an amount to a customer as discount starting from a specifed number of points.\nThe number of points to transform is variable and is asked to the operator at the time of the promotion application.\nAfter the transformation the number of points is deducted from the points balance of the customer.\n");
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    // The CellToolTipInfo built from the row handle and column identifies which
                    // cell the tooltip belongs to, and the column caption becomes the title.
                    info = new ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), toolTipMessage, hitInfo.Column.Caption);
                    info.SuperTip = new SuperToolTip();
                    SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
                    args.Title.Text = hitInfo.Column.Caption;
                    args.Contents.Text = toolTipMessage;
                    info.SuperTip.Setup(args);
                    // Marking it as a SuperTip makes the controller render the SuperToolTip set up
                    // above, with the title and message as separate parts.
                    info.ToolTipType = ToolTipType.SuperTip;
                }
            }
            finally
            {
                e.Info = info;
            }
        }

        /// <summary>
        /// Subscribed to dbController.AfterSetupControls in InitializeComponent. Each column is
        /// checked for null because the view may not contain it when setup finishes.
        /// </summary>
        private void dbController_AfterSetupControls_1()
        {
            if (vwPromotionActions.Columns["ASSIGNED_POINTS"] != null)
                vwPromotionActions.Columns["ASSIGNED_POINTS"].MinWidth = 45;

            if (vwPromotionActions.Columns["POINTS_BASE_AMOUNT"] != null)
                vwPromotionActions.Columns["POINTS_BASE_AMOUNT"].MinWidth = 70;
        }

        /// <summary>
        /// The base rule is checked first and can always veto. ACTIVATION_ACTION stays editable so
        /// the action can be changed. For the additional-points action, ARTICLE_ID and
        /// PROMOTION_ITEM_GROUP_ID exclude each other: either one is editable only while the other
        /// is DBNull. For example, a code-51 row with an article set locks the group cell until the
        /// article is cleared. Every other column or action, and a missing row, falls through as
        /// editable.
        /// </summary>
        protected override bool CanEditActionCell(string columnName, int rowHandle)
        {
            if (!base.CanEditActionCell(columnName, rowHandle))
                return false;

            columnName = columnName.ToLower();

            if (columnName == "activation_action")
                return true;

            DataRow r = this.vwPromotionActions.GetDataRow(rowHandle);
            if (r == null)
                return true;

            if ((SafeConvert.ToInt32(r["ACTIVATION_ACTION"]) != actionAssignArticlePoints) 
                || ((columnName != "article_id") && (columnName != "promotion_item_group_id")))
                return true;

            bool enabled = true;
            if (columnName == "article_id")
                enabled &= (r["PROMOTION_ITEM_GROUP_ID"] is System.DBNull);
            else if (columnName == "promotion_item_group_id")
                enabled &= (r["ARTICLE_ID"] is System.DBNull);

            return enabled;
        }

        /// <summary>
        /// Runs the base checks first, then scans every action row. Most failures only record msg
        /// and mark the column error, so the loop keeps going and all bad cells are flagged. Only
        /// the last message is shown at the end. The money-from-points rounding check is the
        /// exception: it shows its own box and can return false at once.
        /// </summary>
        protected override bool dbController_CheckUserInput()
        {
            if (!base.dbController_CheckUserInput())
                return false;

            string msg = null;
            bool wasEarnPointsAction = false;
            bool wasUsePointsAction = false;

            for (int i = 0; i < vwPromotionActions.DataRowCount; i++)
            {
                DataRow r = vwPromotionActions.GetDataRow(i);
                // SafeConvert turns a missing or null action into a number that may match no case,
                // so such rows are skipped by the switch.
                int ActivationAction = SafeConvert.ToInt32(r["ACTIVATION_ACTION"]);

                switch (ActivationAction)
                {
                    case actionAssignAmountPoints:
                        wasEarnPointsAction = true;

                        if (r["ASSIGNED_POINTS"] is DBNull)
                        {
                            msg = Trl.T("You must specify the points assigned by the promotion");
                            r.SetColumnError("ASSIGNED_POINTS", msg);
                        }

                        if (r["POINTS_BASE_AMOUNT"] is DBNull)
                        {
                            msg = Trl.T("You must specify the amount that assigns the points");
                            r.SetColumnError("POINTS_BASE_AMOUNT", msg);
                        }

                        // For each amount-points row, every item group whose quantity range is not
                        // exactly 1 to 9999 is overwritten with that range, and a warning is shown
                        // once per changed group. The check does not block saving.
                        for (int j = 0; j < vwPromotionItemGroups.RowCount-1; j++)
                        {
                            DataRow g = vwPromotionItemGroups.GetDataRow(j);
                            int FromQuantity = SafeConvert.ToInt32(g["from_quantity"]);
                            int ToQuantity = SafeConvert.ToInt32(g["to_quantity"]);
                            if (FromQuantity != 1 || ToQuantity != 9999)
                            {
                                g["from_quantity"] = 1;
                                g["to_quantity"] = 9999;
                                QUAVORIXMessageBox.Show(this,
                                    Trl.T("The group quantities must be from 1 to 9999\nThe quantities have been forced."), 
                                    Trl.T("Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        break;
                    case actionAssignArticlePoints:
                        wasEarnPointsAction = true;

                        if (r["ASSIGNED_POINTS"] is DBNull)
                        {
                            msg = Trl.T("You must specify the points assigned by the promotion");
                            r.SetColumnError("ASSIGNED_POINTS", msg);
                        }

						break;
                    case actionGiveMoneyFromPoints:
                    case actionGiveDiscount:
                        {
                            wasUsePointsAction = true;

                            // Zero is rejected as well as null, because ASSIGNED_POINTS is the
                            // divisor in the money-from-points check below.
                            if ((r["ASSIGNED_POINTS"] is DBNull) || (SafeConvert.ToInt32(r["ASSIGNED_POINTS"]) == 0))
                            {
                                msg = Trl.T("You must specify the points used by the discount");
                                r.SetColumnError("ASSIGNED_POINTS", msg);
                            }

                            if (r["PROMOTED_AMOUNT"] is DBNull)
                            {
                                msg = Trl.T("You must define the discount given");
                                r.SetColumnError("PROMOTED_AMOUNT", msg);
                            }

                            // Money-from-points requires a manual activation mode. This failure
                            // sets only the message and marks no cell.
                            if ((SafeConvert.ToInt32(r["ACTIVATION_ACTION"]) == actionGiveMoneyFromPoints) && 
                                (SafeConvert.ToInt32(cbActivationMode.DbValue) != (int)DbPromotion.ActivationModes.Manual))
                            {
                                msg = Trl.T("You must set the activation mode as manual");
                            }

                            if ((SafeConvert.ToInt32(r["ACTIVATION_ACTION"]) == actionGiveMoneyFromPoints)
                                && (SafeConvert.ToDecimal(r["ASSIGNED_POINTS"]) != 0M))
                            {
                                // Money per point: PROMOTED_AMOUNT 1.00 with ASSIGNED_POINTS 3
                                // gives 0.3333…. If Util.Round with RoundFactor yields 0.33, the
                                // difference of about 0.0033 exceeds the 0.0001 tolerance and the
                                // amount is reported.
                                decimal calculatedAmount = SafeConvert.ToDecimal(r["PROMOTED_AMOUNT"]) / SafeConvert.ToDecimal(r["ASSIGNED_POINTS"]);
                                if (Math.Abs(Util.Round(calculatedAmount, QUAVORIX.Admin.Admin.SystemParameters.RoundFactor) - calculatedAmount) > 0.0001M)
                                {
                                    // When decimals are allowed, answering Yes continues the scan
                                    // of the remaining rows. Otherwise validation stops with an
                                    // error.
                                    if (QUAVORIX.Admin.Admin.SystemParameters.DecimalsAllowed)
                                    {
                                        if (QUAVORIXMessageBox.Show(Trl.T("Amount {0:N} is not valid.\nDo you want to continue anyway?", calculatedAmount), Trl.T("Promotions"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        QUAVORIXMessageBox.Show(Trl.T("Amount {0:N} is not valid!", calculatedAmount), Trl.T("Promotions"));
                                        return false;
                                    }
                                }
                            }
                        }
                        break;
                    case actionDeductPoints:
                        wasUsePointsAction = true;

                        if (r["ASSIGNED_POINTS"] is DBNull)
                        {
                            msg = Trl.T("You must specify the points deducted by the action");
                            r.SetColumnError("ASSIGNED_POINTS", msg);
                        }

                        break;
                }
            }

            // Runs only when both earning and using actions were seen. It flags the first row
            // whose action is neither earning code, which can also be a non-point action, and
            // stops there.
            if (wasEarnPointsAction && wasUsePointsAction)
            {
                for (int i = 0; i < vwPromotionActions.DataRowCount; i++)
                {
                    DataRow r = vwPromotionActions.GetDataRow(i);
                    int ActivationAction = SafeConvert.ToInt32(r["ACTIVATION_ACTION"]);
                    if ((ActivationAction != actionAssignAmountPoints) && (ActivationAction != actionAssignArticlePoints))
                    {
                        msg = Trl.T("Actions that assign points cannot be\nmixed with actions that use points.");
                        r.SetColumnError("ACTIVATION_ACTION", msg);
                        break;
                    }
                }
            }

            // Any recorded message fails validation and shows the last one set.
            if (msg != null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, msg, Trl.T("Point actions"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reached only when validation passed. Any point action forces the promotion off
            // generic customers and onto registered ones, overriding the user's checkbox choices.
            if (wasEarnPointsAction || wasUsePointsAction)
            {
                chkApplyToGenericCustomers.Checked = false;
                chkApplyToRegisteredCustomers.Checked = true;
            }

            return true;
        }

        private decimal CentFactor
        {
            get
            {
                // Smallest currency unit for the configured number of decimals: NumDecimals 2
                // gives 10^-2 = 0.01, and 0 gives 1.
                return (decimal)Math.Pow(10.0, -QUAVORIX.Admin.Admin.SystemParameters.NumDecimals);
            }
        }

        /// <summary>
        /// Pulisce le risorse in uso.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization; the base form then disposes its own parts.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Wraps every change between BeginInit/SuspendLayout and matching EndInit/ResumeLayout
		/// calls. It adds tabPoints to the base tab control and reorders the pages with
		/// SetChildIndex(…, 0), so each call moves that page to index 0 and the last one called
		/// ends first. It binds each points editor to its record field through dbController and
		/// fills the campaign combo by SQL from point_campaigns, shown as code plus description,
		/// with null displayed as "All". It also subscribes the AfterSetupControls handler.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromotionsForm));
            this.tabPoints = new DevExpress.XtraTab.XtraTabPage();
            this.edToPoints = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblToPoints = new System.Windows.Forms.Label();
            this.edFromPoints = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFromPoints = new System.Windows.Forms.Label();
            this.cbPointCampaign = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPointCampaign = new System.Windows.Forms.Label();
            this.chkPtsUsePromotedTransaction = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPointsIncludeTaxes = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkUsePointsInTransaction = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPointsOnOffered = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.tabArticles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerMarker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerTransaction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToCheaperArticles.Properties)).BeginInit();
            this.tabActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToPromotedArticles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinArticlesAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivationMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToSubsidizedCustomers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToRegisteredCustomers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToGenericCustomers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToGuests.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromGuests.Properties)).BeginInit();
            this.tabWhereWhen.SuspendLayout();
            this.tabHowWhom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintoutNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSuggestedSaleRemainingArt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSimpleActions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinTransactionAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edActivationOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edApplyToDiscountedArticles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCostCentersExcluded.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubsidiesExcluded.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompaniesExcluded.Properties)).BeginInit();
            this.tabPromotionBarcodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBarcodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariableBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVariableBarcodeFixedPart.Properties)).BeginInit();
            this.pnlVariableBarcodeQRcode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVariablePromoType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAcceptVariableOffline.Properties)).BeginInit();
            this.pnlVariableBarcode.SuspendLayout();
            this.pnlVariableBarcodeSimple.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeDiscountValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBarcodeDiscountType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBarcodeIncludeDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeExpiration.Properties)).BeginInit();
            this.pnlThreshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeThreshold.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeRepetitionsCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcPriceLevels)).BeginInit();
            this.xtcPriceLevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStarting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseNetAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToMarkedArticles.Properties)).BeginInit();
            this.tabImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDisplayMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.tabPoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edToPoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromPoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPointCampaign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPtsUsePromotedTransaction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPointsIncludeTaxes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePointsInTransaction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPointsOnOffered.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(772, 605);
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPoints});
            this.tabControl.Controls.SetChildIndex(this.tabImage, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPromotionBarcodes, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPoints, 0);
            this.tabControl.Controls.SetChildIndex(this.tabActions, 0);
            this.tabControl.Controls.SetChildIndex(this.tabArticles, 0);
            this.tabControl.Controls.SetChildIndex(this.tabHowWhom, 0);
            this.tabControl.Controls.SetChildIndex(this.tabWhereWhen, 0);
            this.tabControl.Controls.SetChildIndex(this.tabMainParameters, 0);
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.tabMainParameters.Appearance.PageClient.Options.UseBackColor = true;
            this.tabMainParameters.Size = new System.Drawing.Size(766, 577);
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNotes.Appearance.Options.UseBackColor = true;
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // tabArticles
            // 
            this.tabArticles.Appearance.PageClient.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabArticles.Appearance.PageClient.Options.UseBackColor = true;
            this.tabArticles.Size = new System.Drawing.Size(676, 587);
            // 
            // lblValidTo
            // 
            this.lblValidTo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblValidTo.Appearance.Options.UseBackColor = true;
            this.lblValidTo.Appearance.Options.UseTextOptions = true;
            this.lblValidTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblValidTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblValidTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.edValidTo.EditValue = new System.DateTime(((long)(0)));
            this.edValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edValidTo.Properties.Mask.BeepOnError = true;
            this.edValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            // 
            // lblValidFrom
            // 
            this.lblValidFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblValidFrom.Appearance.Options.UseBackColor = true;
            this.lblValidFrom.Appearance.Options.UseTextOptions = true;
            this.lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblValidFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.edValidFrom.EditValue = new System.DateTime(0);
            this.edValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edValidFrom.Properties.Mask.BeepOnError = true;
            this.edValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            // 
            // chkIsValid
            // 
            this.chkIsValid.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkIsValid.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkIsValid.Properties.Appearance.Options.UseBackColor = true;
            this.chkIsValid.Properties.Appearance.Options.UseFont = true;
            this.chkIsValid.Size = new System.Drawing.Size(220, 19);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblMaxAmount
            // 
            this.lblMaxAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxAmount.Appearance.Options.UseBackColor = true;
            this.lblMaxAmount.Appearance.Options.UseTextOptions = true;
            this.lblMaxAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblMaxPromosPerMarker
            // 
            this.lblMaxPromosPerMarker.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxPromosPerMarker.Appearance.Options.UseBackColor = true;
            this.lblMaxPromosPerMarker.Appearance.Options.UseTextOptions = true;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxPromosPerMarker.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblMaxPromosPerTransaction
            // 
            this.lblMaxPromosPerTransaction.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxPromosPerTransaction.Appearance.Options.UseBackColor = true;
            this.lblMaxPromosPerTransaction.Appearance.Options.UseTextOptions = true;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxPromosPerTransaction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // chkApplyToCheaperArticles
            // 
            this.chkApplyToCheaperArticles.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkApplyToCheaperArticles.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkApplyToCheaperArticles.Properties.Appearance.Options.UseBackColor = true;
            this.chkApplyToCheaperArticles.Properties.Appearance.Options.UseFont = true;
            // 
            // tabActions
            // 
            this.tabActions.Size = new System.Drawing.Size(766, 577);
            // 
            // chkApplyToPromotedArticles
            // 
            this.chkApplyToPromotedArticles.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkApplyToPromotedArticles.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkApplyToPromotedArticles.Properties.Appearance.Options.UseBackColor = true;
            this.chkApplyToPromotedArticles.Properties.Appearance.Options.UseFont = true;
            // 
            // lblMinArticlesAmount
            // 
            this.lblMinArticlesAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinArticlesAmount.Appearance.Options.UseBackColor = true;
            this.lblMinArticlesAmount.Appearance.Options.UseTextOptions = true;
            this.lblMinArticlesAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMinArticlesAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinArticlesAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblActivationMode
            // 
            this.lblActivationMode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblActivationMode.Appearance.Options.UseBackColor = true;
            this.lblActivationMode.Appearance.Options.UseTextOptions = true;
            this.lblActivationMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblActivationMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblActivationMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // chkApplyToSubsidizedCustomers
            // 
            this.chkApplyToSubsidizedCustomers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkApplyToSubsidizedCustomers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkApplyToSubsidizedCustomers.Properties.Appearance.Options.UseBackColor = true;
            this.chkApplyToSubsidizedCustomers.Properties.Appearance.Options.UseFont = true;
            this.chkApplyToSubsidizedCustomers.Size = new System.Drawing.Size(250, 19);
            this.chkApplyToSubsidizedCustomers.TabIndex = 18;
            // 
            // chkApplyToRegisteredCustomers
            // 
            this.chkApplyToRegisteredCustomers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkApplyToRegisteredCustomers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkApplyToRegisteredCustomers.Properties.Appearance.Options.UseBackColor = true;
            this.chkApplyToRegisteredCustomers.Properties.Appearance.Options.UseFont = true;
            this.chkApplyToRegisteredCustomers.Size = new System.Drawing.Size(250, 19);
            this.chkApplyToRegisteredCustomers.TabIndex = 17;
            // 
            // chkApplyToGenericCustomers
            // 
            this.chkApplyToGenericCustomers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkApplyToGenericCustomers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkApplyToGenericCustomers.Properties.Appearance.Options.UseBackColor = true;
            this.chkApplyToGenericCustomers.Properties.Appearance.Options.UseFont = true;
            this.chkApplyToGenericCustomers.Size = new System.Drawing.Size(250, 19);
            this.chkApplyToGenericCustomers.TabIndex = 16;
            // 
            // edToGuests
            // 
            this.edToGuests.TabIndex = 11;
            // 
            // lblToGuests
            // 
            this.lblToGuests.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblToGuests.Appearance.Options.UseBackColor = true;
            this.lblToGuests.Appearance.Options.UseTextOptions = true;
            this.lblToGuests.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblToGuests.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblToGuests.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblToGuests.TabIndex = 10;
            // 
            // edFromGuests
            // 
            this.edFromGuests.TabIndex = 9;
            // 
            // lblFromGuests
            // 
            this.lblFromGuests.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFromGuests.Appearance.Options.UseBackColor = true;
            this.lblFromGuests.Appearance.Options.UseTextOptions = true;
            this.lblFromGuests.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFromGuests.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFromGuests.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFromGuests.TabIndex = 8;
            // 
            // tabWhereWhen
            // 
            this.tabWhereWhen.Size = new System.Drawing.Size(766, 577);
            // 
            // tabHowWhom
            // 
            this.tabHowWhom.Size = new System.Drawing.Size(676, 587);
            // 
            // lblPrintoutNotes
            // 
            this.lblPrintoutNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrintoutNotes.Appearance.Options.UseBackColor = true;
            this.lblPrintoutNotes.Appearance.Options.UseTextOptions = true;
            this.lblPrintoutNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrintoutNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblPrintoutNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.edPrintoutNotes.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.edPrintoutNotes.Properties.Appearance.Options.UseFont = true;
            // 
            // lblSuggestedSaleRemainingArt
            // 
            this.lblSuggestedSaleRemainingArt.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSuggestedSaleRemainingArt.Appearance.Options.UseBackColor = true;
            this.lblSuggestedSaleRemainingArt.Appearance.Options.UseTextOptions = true;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSuggestedSaleRemainingArt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // chkUseSimpleActions
            // 
            this.chkUseSimpleActions.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkUseSimpleActions.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkUseSimpleActions.Properties.Appearance.Options.UseBackColor = true;
            this.chkUseSimpleActions.Properties.Appearance.Options.UseFont = true;
            this.chkUseSimpleActions.Size = new System.Drawing.Size(277, 19);
            // 
            // lblMinTransactionAmount
            // 
            this.lblMinTransactionAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMinTransactionAmount.Appearance.Options.UseBackColor = true;
            this.lblMinTransactionAmount.Appearance.Options.UseTextOptions = true;
            this.lblMinTransactionAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMinTransactionAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinTransactionAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblActivationOrder
            // 
            this.lblActivationOrder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblActivationOrder.Appearance.Options.UseBackColor = true;
            this.lblActivationOrder.Appearance.Options.UseTextOptions = true;
            this.lblActivationOrder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblActivationOrder.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblActivationOrder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // edApplyToDiscountedArticles
            // 
            this.edApplyToDiscountedArticles.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.edApplyToDiscountedArticles.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.edApplyToDiscountedArticles.Properties.Appearance.Options.UseBackColor = true;
            this.edApplyToDiscountedArticles.Properties.Appearance.Options.UseFont = true;
            // 
            // chkCostCentersExcluded
            // 
            this.chkCostCentersExcluded.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkCostCentersExcluded.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkCostCentersExcluded.Properties.Appearance.Options.UseBackColor = true;
            this.chkCostCentersExcluded.Properties.Appearance.Options.UseFont = true;
            this.chkCostCentersExcluded.Size = new System.Drawing.Size(250, 19);
            // 
            // chkSubsidiesExcluded
            // 
            this.chkSubsidiesExcluded.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkSubsidiesExcluded.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkSubsidiesExcluded.Properties.Appearance.Options.UseBackColor = true;
            this.chkSubsidiesExcluded.Properties.Appearance.Options.UseFont = true;
            this.chkSubsidiesExcluded.Size = new System.Drawing.Size(250, 19);
            // 
            // chkCompaniesExcluded
            // 
            this.chkCompaniesExcluded.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkCompaniesExcluded.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkCompaniesExcluded.Properties.Appearance.Options.UseBackColor = true;
            this.chkCompaniesExcluded.Properties.Appearance.Options.UseFont = true;
            this.chkCompaniesExcluded.Size = new System.Drawing.Size(250, 19);
            // 
            // tabPromotionBarcodes
            // 
            this.tabPromotionBarcodes.Size = new System.Drawing.Size(676, 587);
            // 
            // chkVariableBarcode
            // 
            this.chkVariableBarcode.Size = new System.Drawing.Size(362, 19);
            // 
            // lblVariableBarcodeFixedPart
            // 
            this.lblVariableBarcodeFixedPart.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVariableBarcodeFixedPart.Appearance.Options.UseBackColor = true;
            this.lblVariableBarcodeFixedPart.Appearance.Options.UseTextOptions = true;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVariableBarcodeFixedPart.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl1
            // 
            this.quavorixLabelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl1.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl1.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl6
            // 
            this.quavorixLabelControl6.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.quavorixLabelControl6.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl6.Appearance.Options.UseFont = true;
            this.quavorixLabelControl6.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl5
            // 
            this.quavorixLabelControl5.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.quavorixLabelControl5.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl5.Appearance.Options.UseFont = true;
            this.quavorixLabelControl5.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl4
            // 
            this.quavorixLabelControl4.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.quavorixLabelControl4.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl4.Appearance.Options.UseFont = true;
            this.quavorixLabelControl4.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl3
            // 
            this.quavorixLabelControl3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.quavorixLabelControl3.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl3.Appearance.Options.UseFont = true;
            this.quavorixLabelControl3.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl2
            // 
            this.quavorixLabelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.quavorixLabelControl2.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl2.Appearance.Options.UseFont = true;
            this.quavorixLabelControl2.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblBarcodeDiscountValue
            // 
            this.lblBarcodeDiscountValue.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeDiscountValue.Appearance.Options.UseBackColor = true;
            this.lblBarcodeDiscountValue.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeDiscountValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblBarcodeDiscountType
            // 
            this.lblBarcodeDiscountType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeDiscountType.Appearance.Options.UseBackColor = true;
            this.lblBarcodeDiscountType.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeDiscountType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeDiscountType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeDiscountType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblBarcodeExpirationDays
            // 
            this.lblBarcodeExpirationDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeExpirationDays.Appearance.Options.UseBackColor = true;
            this.lblBarcodeExpirationDays.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeExpirationDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblBarcodeExpirationDate
            // 
            this.lblBarcodeExpirationDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeExpirationDate.Appearance.Options.UseBackColor = true;
            this.lblBarcodeExpirationDate.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeExpirationDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.edBarcodeExpirationDate.EditValue = new System.DateTime(0);
            this.edBarcodeExpirationDate.Properties.Mask.BeepOnError = true;
            this.edBarcodeExpirationDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            // 
            // quavorixLabelControl7
            // 
            this.quavorixLabelControl7.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl7.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl7.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // quavorixLabelControl8
            // 
            this.quavorixLabelControl8.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.quavorixLabelControl8.Appearance.Options.UseBackColor = true;
            this.quavorixLabelControl8.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblGroup
            // 
            this.lblGroup.Appearance.Options.UseTextOptions = true;
            this.lblGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // xtpPriceLevelGroups
            // 
            this.xtpPriceLevelGroups.Size = new System.Drawing.Size(449, 133);
            // 
            // lblBarcodeStartingDays
            // 
            this.lblBarcodeStartingDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeStartingDays.Appearance.Options.UseBackColor = true;
            this.lblBarcodeStartingDays.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeStartingDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeStartingDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeStartingDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblBarcodeStartingDate
            // 
            this.lblBarcodeStartingDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcodeStartingDate.Appearance.Options.UseBackColor = true;
            this.lblBarcodeStartingDate.Appearance.Options.UseTextOptions = true;
            this.lblBarcodeStartingDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBarcodeStartingDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBarcodeStartingDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.edBarcodeStartingDate.EditValue = new System.DateTime(0);
            this.edBarcodeStartingDate.Properties.Mask.BeepOnError = true;
            this.edBarcodeStartingDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            // 
            // lblDisplayMessage
            // 
            this.lblDisplayMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayMessage.Appearance.Options.UseBackColor = true;
            this.lblDisplayMessage.Appearance.Options.UseTextOptions = true;
            this.lblDisplayMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDisplayMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblDisplayMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // dbController
            // 
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls_1);
            // 
            // tabPoints
            // 
            this.tabPoints.Controls.Add(this.chkPtsUsePromotedTransaction);
            this.tabPoints.Controls.Add(this.chkPointsIncludeTaxes);
            this.tabPoints.Controls.Add(this.chkUsePointsInTransaction);
            this.tabPoints.Controls.Add(this.chkPointsOnOffered);
            this.tabPoints.Controls.Add(this.edToPoints);
            this.tabPoints.Controls.Add(this.edFromPoints);
            this.tabPoints.Controls.Add(this.lblFromPoints);
            this.tabPoints.Controls.Add(this.lblToPoints);
            this.tabPoints.Controls.Add(this.cbPointCampaign);
            this.tabPoints.Controls.Add(this.lblPointCampaign);
            this.tabPoints.Name = "tabPoints";
            this.tabPoints.Size = new System.Drawing.Size(766, 577);
            this.tabPoints.Text = "Points management";
            // 
            // edToPoints
            // 
            this.edToPoints.DbController = this.dbController;
            this.edToPoints.DbFieldName = "TO_POINTS";
            this.edToPoints.Label = this.lblToPoints;
            this.edToPoints.Location = new System.Drawing.Point(140, 87);
            this.edToPoints.Name = "edToPoints";
            this.edToPoints.Size = new System.Drawing.Size(72, 20);
            this.edToPoints.TabIndex = 19;
            // 
            // lblToPoints
            // 
            this.lblToPoints.BackColor = System.Drawing.Color.Transparent;
            this.lblToPoints.Location = new System.Drawing.Point(11, 83);
            this.lblToPoints.Name = "lblToPoints";
            this.lblToPoints.Size = new System.Drawing.Size(125, 26);
            this.lblToPoints.TabIndex = 18;
            this.lblToPoints.Text = "To points";
            this.lblToPoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblToPoints.Visible = false;
            // 
            // edFromPoints
            // 
            this.edFromPoints.DbController = this.dbController;
            this.edFromPoints.DbFieldName = "FROM_POINTS";
            this.edFromPoints.Label = this.lblFromPoints;
            this.edFromPoints.Location = new System.Drawing.Point(140, 52);
            this.edFromPoints.Name = "edFromPoints";
            this.edFromPoints.Size = new System.Drawing.Size(72, 20);
            this.edFromPoints.TabIndex = 17;
            // 
            // lblFromPoints
            // 
            this.lblFromPoints.BackColor = System.Drawing.Color.Transparent;
            this.lblFromPoints.Location = new System.Drawing.Point(11, 48);
            this.lblFromPoints.Name = "lblFromPoints";
            this.lblFromPoints.Size = new System.Drawing.Size(125, 26);
            this.lblFromPoints.TabIndex = 16;
            this.lblFromPoints.Text = "From points";
            this.lblFromPoints.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFromPoints.Visible = false;
            // 
            // cbPointCampaign
            // 
            this.cbPointCampaign.ComboFillSql = new string[] {
        "SELECT id,code||\' \'||description",
        "FROM point_campaigns",
        "ORDER BY code"};
            this.cbPointCampaign.DbController = this.dbController;
            this.cbPointCampaign.DbFieldName = "POINT_CAMPAIGN_ID";
            this.cbPointCampaign.Label = this.lblPointCampaign;
            this.cbPointCampaign.Location = new System.Drawing.Point(140, 17);
            this.cbPointCampaign.Name = "cbPointCampaign";
            this.cbPointCampaign.NullDescription = "All";
            this.cbPointCampaign.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPointCampaign.Properties.PopupSizeable = true;
            this.cbPointCampaign.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPointCampaign.Size = new System.Drawing.Size(447, 20);
            this.cbPointCampaign.TabIndex = 9;
            // 
            // lblPointCampaign
            // 
            this.lblPointCampaign.BackColor = System.Drawing.Color.Transparent;
            this.lblPointCampaign.Location = new System.Drawing.Point(11, 13);
            this.lblPointCampaign.Name = "lblPointCampaign";
            this.lblPointCampaign.Size = new System.Drawing.Size(125, 26);
            this.lblPointCampaign.TabIndex = 8;
            this.lblPointCampaign.Text = "Point campaign";
            this.lblPointCampaign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPointCampaign.Visible = false;
            // 
            // chkPtsUsePromotedTransaction
            // 
            this.chkPtsUsePromotedTransaction.DbController = this.dbController;
            this.chkPtsUsePromotedTransaction.DbFieldName = "PTS_USE_PROMOTED_TRANSACTION";
            this.chkPtsUsePromotedTransaction.Location = new System.Drawing.Point(14, 207);
            this.chkPtsUsePromotedTransaction.Name = "chkPtsUsePromotedTransaction";
            this.chkPtsUsePromotedTransaction.Properties.Caption = "Points calculation uses promoted transaction";
            this.chkPtsUsePromotedTransaction.Size = new System.Drawing.Size(345, 19);
            this.chkPtsUsePromotedTransaction.TabIndex = 36;
            // 
            // chkPointsIncludeTaxes
            // 
            this.chkPointsIncludeTaxes.DbController = this.dbController;
            this.chkPointsIncludeTaxes.DbFieldName = "POINTS_INCLUDE_TAXES";
            this.chkPointsIncludeTaxes.Location = new System.Drawing.Point(14, 132);
            this.chkPointsIncludeTaxes.Name = "chkPointsIncludeTaxes";
            this.chkPointsIncludeTaxes.Properties.Caption = "Include Taxes (GST management)";
            this.chkPointsIncludeTaxes.Size = new System.Drawing.Size(345, 19);
            this.chkPointsIncludeTaxes.TabIndex = 34;
            // 
            // chkUsePointsInTransaction
            // 
            this.chkUsePointsInTransaction.DbController = this.dbController;
            this.chkUsePointsInTransaction.DbFieldName = "USEPOINTS_IN_TRANSACTION";
            this.chkUsePointsInTransaction.Location = new System.Drawing.Point(14, 182);
            this.chkUsePointsInTransaction.Name = "chkUsePointsInTransaction";
            this.chkUsePointsInTransaction.Properties.Caption = "Points usage actions include point in transaction";
            this.chkUsePointsInTransaction.Size = new System.Drawing.Size(345, 19);
            this.chkUsePointsInTransaction.TabIndex = 37;
            // 
            // chkPointsOnOffered
            // 
            this.chkPointsOnOffered.DbController = this.dbController;
            this.chkPointsOnOffered.DbFieldName = "POINTS_ON_OFFERED";
            this.chkPointsOnOffered.Location = new System.Drawing.Point(14, 157);
            this.chkPointsOnOffered.Name = "chkPointsOnOffered";
            this.chkPointsOnOffered.Properties.Caption = "Offered articles can assign points";
            this.chkPointsOnOffered.Size = new System.Drawing.Size(345, 19);
            this.chkPointsOnOffered.TabIndex = 35;
            // 
            // PromotionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "PromotionsForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.RelativeItemTypeName = "PromotionsForm";
            this.Text = "Promotions and Points definitions";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.tabArticles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerMarker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaxPromosPerTransaction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToCheaperArticles.Properties)).EndInit();
            this.tabActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToPromotedArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinArticlesAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivationMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToSubsidizedCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToRegisteredCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToGenericCustomers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edToGuests.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromGuests.Properties)).EndInit();
            this.tabWhereWhen.ResumeLayout(false);
            this.tabHowWhom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrintoutNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSuggestedSaleRemainingArt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSimpleActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMinTransactionAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edActivationOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edApplyToDiscountedArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCostCentersExcluded.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubsidiesExcluded.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompaniesExcluded.Properties)).EndInit();
            this.tabPromotionBarcodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBarcodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariableBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVariableBarcodeFixedPart.Properties)).EndInit();
            this.pnlVariableBarcodeQRcode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVariablePromoType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAcceptVariableOffline.Properties)).EndInit();
            this.pnlVariableBarcode.ResumeLayout(false);
            this.pnlVariableBarcodeSimple.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeDiscountValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBarcodeDiscountType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBarcodeIncludeDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeExpirationDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeExpiration.Properties)).EndInit();
            this.pnlThreshold.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeThreshold.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeRepetitionsCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcPriceLevels)).EndInit();
            this.xtcPriceLevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBarcodeStartingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStarting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseNetAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyToMarkedArticles.Properties)).EndInit();
            this.tabImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDisplayMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.tabPoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edToPoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromPoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPointCampaign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPtsUsePromotedTransaction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPointsIncludeTaxes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePointsInTransaction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPointsOnOffered.Properties)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
