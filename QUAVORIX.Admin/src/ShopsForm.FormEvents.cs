/*
 * Handles this shop form's control events and the helpers behind them. On selection change the
 * shop's country is looked up from its location, going from location to region to country. That
 * country decides whether the form goes read-only and whether the SIRET and NAF fields are
 * editable. The fiscalReadOnly flag records whether read-only mode came from the fiscal plugin
 * check, so a later selection can undo only that case. Cached combo contents can be reset, and
 * SqlParser macros are removed when the form closes.
 */
#region

using System;
using System.ComponentModel;
using System.Data.OleDb;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Components;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;

#endregion

namespace QUAVORIX.Admin
{
    public partial class ShopsForm : FormBase
    {

        internal void CheckPnlTolerancesEnabling()
        {
            // The tolerances panel is enabled only while the maximum cash difference is null or
            // empty text. Any entered value, "0" included, disables it.
            if (edMaxCashDifference.EditValue == null ||
                String.IsNullOrEmpty(edMaxCashDifference.EditValue.ToString()))
            {
                (pnlTolerances).Enabled = true;
            }
            else
            {
                (pnlTolerances).Enabled = false;
            }
        }

        private void ShopsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            // Each time the search grid is filled, it is sorted on the CODE column in default
            // mode.
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        private void chkEncryptLocalDB_CheckedChanged(object sender, EventArgs e)
        {
            // The key editor follows the checkbox state. Unchecking disables it but leaves any
            // typed key in place.
            edDBEncryptionKey.Enabled = chkEncryptLocalDB.Checked;
        }

        /// <summary>
        /// Reset preloaded visibility dependent combos
        /// </summary>
        private void ResetVisibilityCombos()
        {
            // The search combo is reset to DBNull, cleared and refilled, so it lists the criteria
            // of the current visibility rather than the old selection.
            cbVisibilityCriteriaSearch.DbValue = DBNull.Value;
            cbVisibilityCriteriaSearch.Clear();

            cbVisibilityCriteriaSearch.FillComboBox();

            // Reload the pricelevel comboxes
            cbMainPricelevel.Clear();
            // Each price level combo is cleared before its setup runs again, so it is rebuilt
            // instead of keeping its earlier items.
            cbMainPricelevel.SetupComboBox();

            cbAlternativePricelevel.Clear();
            cbAlternativePricelevel.SetupComboBox();

            // Each of the four conversion grids clears the combo cache of every column in its
            // DbColumns. A grid with no columns clears nothing.
            for (var i = 0; i < grdPricelevelConversions.DbColumns.Count; i++)
            {
                grdPricelevelConversions.ClearComboCache(i);
            }

            for (var i = 0; i < grdSubsidyConversions.DbColumns.Count; i++)
            {
                grdSubsidyConversions.ClearComboCache(i);
            }

            for (var i = 0; i < grdAbcConversions.DbColumns.Count; i++)
            {
                grdAbcConversions.ClearComboCache(i);
            }

            for (var i = 0; i < grdShopPricelevelConversions.DbColumns.Count; i++)
            {
                grdShopPricelevelConversions.ClearComboCache(i);
            }
        }


        private void ResetSqlParserMacros()
        {
            // Each macro is removed only when Macros contains its key, so a macro that was never
            // registered is skipped.
            if (SqlParser.Macros.ContainsKey("ShopPricelevelFilter"))
            {
                SqlParser.RemoveMacro("ShopPricelevelFilter");
            }
            
            if (SqlParser.Macros.ContainsKey("ShopArticlesFilter"))
            {
                SqlParser.RemoveMacro("ShopArticlesFilter");
            }
            
            if (SqlParser.Macros.ContainsKey("ShopSubsidyFilter"))
            {
                SqlParser.RemoveMacro("ShopSubsidyFilter");
            }
        }


        private void ShopsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // These shop filter macros are removed when the form closes, so they do not stay
            // registered in SqlParser afterwards.
            ResetSqlParserMacros();
        }

        private DbSystemParameters.CountryCodes GetCountryByLocation()
        {
            var locationId = QUAVORIX.Utilities.SafeConvert.ToInt32(cbLocation.DbValue);
            // The location id is written into the SQL text. For example, location 7 gives "SELECT
            // region_id FROM locations WHERE id = 7". The resulting region id is then mapped to a
            // country.
            var regionId = QUAVORIX.Utilities.SafeConvert.ToInt32(myDataMgr.ExecuteScalar($"SELECT region_id FROM locations WHERE id = {locationId}"));
            var country = myDataAccess.GetCountryByRegionId(regionId);

            return country;
        }

        /// <summary>
        /// Displays a warning message to the user
        /// if the country of the shop needs a plugin implementing fiscal certification, and no such
        /// plugin is loaded.
        /// </summary>
        private void ShopsForm_SelectionChanged()
        {
            var country = GetCountryByLocation();

            #region Turn form into read only mode if required plugins not loaded

            // Only Portugal is checked for a fiscal plugin. The read only mode turned on for a shop
            // without it is turned off again for a shop that does not need it; a read only mode the
            // form had already (no permission to write) stays.
            if (country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.PT && !Admin.PM.IsFiscalPluginVerified(country))
            {
                // Inform the user about the missing plugin
                QUAVORIXMessageBox.Show(
                    Trl.T(
                        "The country of the shop '{0}' require a plugin implementing fiscal certification\n and no plugin implementing fiscal certification is loaded!",
                        country), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                // Turn form into read only mode
                fiscalReadOnly |= !ReadOnly;
                // Trace on a writable form: a PT shop without a verified plugin sets
                // fiscalReadOnly and ReadOnly to true, and selecting a non-PT shop next clears
                // both. On a form already read-only, fiscalReadOnly stays false, so ReadOnly is
                // never cleared here.
                ReadOnly = true;
            }
            else if (fiscalReadOnly)
            {
                ReadOnly = fiscalReadOnly = false;
            }

            #endregion

            // The prepayment section is updated only for exactly one selected record. With zero or
            // several records selected it is not called.
            if (dbController.SelectedRecords.RecordCount == 1)
            {
                SetCustomerPrepaymentSection(dbController.SelectedRecords.GetRecord(0));
            }


            #region Enable Siret and Naf textbox only for france

            bool enableSiretNaf = false;

            // With the system country FR, the fields are enabled for shops whose country is FR or
            // None. Otherwise they are enabled only for FR shops, so a None shop gets them
            // disabled.
            if (Admin.SystemParameters.Country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.FR)
            {
                if (country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.None || country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.FR)
                {
                    enableSiretNaf = true;
                }
                else
                {
                    enableSiretNaf = false;
                }
            }
            else if(country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.FR)
            {
                enableSiretNaf = true;
            }
            else
            {
                enableSiretNaf = false;
            }

            edSiretNumber.Enabled = enableSiretNaf;
            edNAFNumber.Enabled = enableSiretNaf;

            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose and only when they
            // exist. The base class runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
