using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Plugin.ProfitCenters.Shared;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.ProfitCenters.Admin
{
    public partial class InjectionForm : FormBase
    {
        public InjectionForm()
        {
            InitializeComponent();

            // Both DAY_OF_WEEK columns take their items from Days, so the two grids show the same
            // day names.
            grdProfitCentersScheduling.DbColumns["DAY_OF_WEEK"]?.FillListBox<QUAVORIX.Core.DataClasses.Days>();
            grdScheduling.DbColumns["DAY_OF_WEEK"]?.FillListBox<QUAVORIX.Core.DataClasses.Days>();
        }

        /// <summary>
        /// Customizes tills form by adding tab and handlers
        /// </summary>
        /// <param name="form"></param>
        public static void CustomizeTillsForm(TillsForm form)
        {
            // add extra tab and team up its events with standard ones
            InjectionForm customForm = null;
            // InjectControl fills customForm through ref; the handlers below are attached to that
            // instance, so the call must come first.
            InjectControl<InjectionForm>("xtpTills", form, "tabControl", ref customForm);
            form.dbController.LoadExtraRecordData += customForm.DbController_LoadExtraRecordData;
            // The same validation runs for inserts and updates, so a till with overlapping slots
            // can never be saved either way.
            form.dbController.BeforeInsert += customForm.PerformOverrideGridValidation;
            form.dbController.BeforeUpdate += customForm.PerformOverrideGridValidation;
        }

        /// <summary>
        /// When the tills form is loaded, force default focus on this new control
        /// </summary>
        /// <param name="record"></param>
        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Focus on this control raises its Enter handler, which loads the details grid for the
            // default profit center when the record opens.
            cbDefaultProfitCenter.Focus();
        }

        /// <summary>
        /// When focus is moved to grid row, load correct rows in details grid
        /// </summary>
        private void vwProfitCentersScheduling_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var view = sender as GridView;
            var id = SafeConvert.ToInt32(view?.GetDataRow(e.FocusedRowHandle)?["PROFIT_CENTER_ID"]);
            // The id is read even when the view is null, but the grid reloads only while the
            // master view has focus, so focus moves made in code don't replace the details.
            if (view != null && view.IsFocusedView)
            {
                LoadSchedulingGrid(id);
            }
        }

        /// <summary>
        /// When the profit center value changes, load correct rows in details grid
        /// </summary>
        private void vwProfitCentersScheduling_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var view = sender as GridView;
            // Only a change to the profit center column reloads details; edits to times or day
            // leave them as they are.
            if (e.Column == view?.Columns["PROFIT_CENTER_ID"])
            {
                LoadSchedulingGrid(SafeConvert.ToInt32(view.GetRowCellValue(e.RowHandle, e.Column)));
            }
        }

        /// <summary>
        /// When focus is moved to grid, load correct rows in details grid
        /// </summary>
        private void vwProfitCentersScheduling_GotFocus(object sender, EventArgs e)
        {
            var view = sender as GridView;
            if (view != null)
            {
                LoadSchedulingGrid(SafeConvert.ToInt32(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["PROFIT_CENTER_ID"])));
            }
        }

        /// <summary>
        /// Load correct rows in details grid upon changing default profit center value
        /// </summary>
        private void cbDefaultProfitCenter_EditValueChanged(object sender, EventArgs e)
        {
            var control = sender as DbSearchComboBox;

            Trace.TrcFull("cbDefaultProfitCenter_EditValueChanged1");

            // SafeConvert turns a missing value into an id the loader treats as "no profit
            // center".
            int value = SafeConvert.ToInt32((sender as DbSearchComboBox)?.DbValue);
            if (control != null)
            {
                LoadSchedulingGrid(value);
            }
        }

        /// <summary>
        /// Load correct rows in details grid when tabbing on default profit center control
        /// </summary>
        private void cbDefaultProfitCenter_Enter(object sender, EventArgs e)
        {
            var control = sender as DbSearchComboBox;

            Trace.TrcFull("cbDefaultProfitCenter_Enter1");

            int value = SafeConvert.ToInt32((sender as DbSearchComboBox)?.DbValue);
            if (control != null)
            {
                LoadSchedulingGrid(value);
            }
        }

        /// <summary>
        /// Open grid details when the master grid gets focus and/or changes focus
        /// </summary>
        /// <param name="profitCenterId"></param>
        private void LoadSchedulingGrid(int profitCenterId)
        {
            // Named after the details table so an empty result still has the grid's table name.
            var subDt = new DbDataTable("profit_actischeddetails");
            // Ids of zero or below load no query and bind an empty table, which clears the details
            // grid.
            if (profitCenterId > 0)
            {
                var tableSql = string.Format(@"SELECT 
	pcss.id,
	pcss.activityschedule_id,
    pcss.activity_id,
    CAST( a.code AS VARCHAR(50))||' '||CAST( COALESCE( loa.description, lsa.description, a.description ) AS VARCHAR(50))         AS ACTIVITY_ID_LOOKUP,
    pcss.time_from,
    pcss.time_to,
    pcss.pricelevel_id,
    CAST( PRICELEVELS.code AS VARCHAR(50))||' '||CAST( COALESCE( lol.description, lsl.description, PRICELEVELS.description ) AS VARCHAR(50)) AS PRICELEVEL_ID_LOOKUP,
    pcss.day_of_week 
FROM 
	profit_centers pc
	INNER JOIN profit_actischeds pcs ON pcs.id = pc.activityschedulation_id
	INNER JOIN profit_actischeddetails pcss ON pcss.activityschedule_id = pcs.id
	LEFT JOIN profit_activities a ON pcss.activity_id = a.id
  LEFT JOIN profit_lan_activities loa ON ( loa.field_name = 'DESCRIPTION' AND loa.language_id = !!CurrentLanguageID AND loa.parent_id = a.id )
  LEFT JOIN profit_lan_activities lsa ON ( lsa.field_name = 'DESCRIPTION' AND lsa.language_id = !!MainLanguageID AND lsa.parent_id = a.id )
  LEFT JOIN PRICELEVELS ON pcss.pricelevel_id = PRICELEVELS.id
  LEFT JOIN LAN_PRICELEVELS lol ON ( lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = PRICELEVELS.id )
  LEFT JOIN LAN_PRICELEVELS lsl ON ( lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = PRICELEVELS.id )
WHERE 
	pc.id = {0}
ORDER BY 
	pcss.time_from, pcss.time_to", profitCenterId);

                // get data from server
                subDt = Globals.Server.SelectTable(Globals.DbAlias, new QUAVORIX.DbHelper.SqlParser( tableSql ).ToString(), "profit_actischeddetails", false);
            }

            // fill grid with data
            grdScheduling.DataSource = subDt;
        }

        /// <summary>
        /// Set default start and end time on new rows
        /// </summary>
        private void tillsForm_vwProfitCentersScheduling_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            DataRow dr = vwProfitCentersScheduling.GetDataRow(e.RowHandle);
            // Only the time part is used; the fixed date gives every new row the same base. New
            // rows span the whole day, 00:00 to 23:59.
            dr["START_TIME"] = new DateTime(2000, 1, 1, 0, 0, 0);
            dr["END_TIME"] = new DateTime(2000, 1, 1, 23, 59, 0);
        }

        /// <summary>
        /// Custom over grid validation function, checks the two grids
        /// </summary>
        /// <returns> True if check is successful, false otherwise</returns>
        private bool PerformOverrideGridValidation()
        {
            // Overlap check over the till's schedule rows; the first row of the first overlapping
            // group is focused so the user lands on the conflict.
            var overlappedSlotsLists = grdProfitCentersScheduling.GetRecords<DbProfitCenterScheduling>().GetOverlappingSlots(true);

            // A null result and an empty result both mean no overlaps and let the save go ahead.
            bool ret = overlappedSlotsLists == null || overlappedSlotsLists.Count == 0;

            if (!ret)
            {
                // set focus on grid
                vwProfitCentersScheduling.FocusedRowHandle = vwProfitCentersScheduling.GetRowHandle(overlappedSlotsLists[0][0]);

                // set errors on grid's columns
                foreach (var col in new[] { vwProfitCentersScheduling.Columns["START_TIME"], vwProfitCentersScheduling.Columns["END_TIME"], vwProfitCentersScheduling.Columns["DAY_OF_WEEK"] })
                {
                    vwProfitCentersScheduling.SetColumnError(col, Trl.T("Overlapping intervals"));
                }

                QUAVORIXMessageBox.Show(Trl.T("Invalid schedule: please check for overlapped slots"));
            }

            // Returning false from BeforeInsert/BeforeUpdate is what blocks the save.
            return ret;
        }

        /// <summary>
        /// Customize shop form by extending it with a control that sets profit center
        /// </summary>
        /// <param name="form"></param>
        public static void CustomizeShopsForm(ShopsForm form)
        {
            InjectControl<InjectionForm>("xtpShops", form, "tabControl");
        }

        /// <summary>
        /// Customize Promotions form by extending it with a control that sets profit center
        /// </summary>
        /// <param name="form"></param>
        public static void CustomizePromotionsForm(PromotionsForm form)
        {
            InjectControl<InjectionForm>("xtpPromotions", form, "tabControl");
        }

        /// <summary>
        /// Enables the per-article option only when the profit center is mandatory, either set
        /// directly (1) or inherited (2) from a shop whose profit_center_mandatory is true; 0
        /// disables it.
        /// </summary>
        private void cbProfitCenterMandatory_EditValueChanged(object sender, EventArgs e)
        {
            var profitcenterMandatory = false;
            if (SafeConvert.ToInt32(this.cbProfitCenterMandatory.DbValue) == 2)
            {
                int shopsId = SafeConvert.ToInt32(this.dbController.SelectedRecords["shop_id"]);
                // The shop flag is read only for value 2, so the query runs only when the till
                // inherits from its shop.
                DbDataRecord dataRow = Globals.SelectRecord( $"SELECT {"profit_center_mandatory"} FROM shops WHERE id = {shopsId}" );
                profitcenterMandatory = SafeConvert.ToBoolean(dataRow["profit_center_mandatory"]);
            }
            // & binds tighter than ||, so this reads as "== 1 || (== 2 && shop mandatory)".
            // Example: value 2 with the shop flag false gives false.
            this.cbProfitCenterAskForEachArticle.Enabled = SafeConvert.ToInt32(this.cbProfitCenterMandatory.DbValue) == 1 || SafeConvert.ToInt32(this.cbProfitCenterMandatory.DbValue) == 2 & profitcenterMandatory;
        }
    }
}
