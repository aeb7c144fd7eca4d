/*
 * Handles pricelevel editing through the dbController wired up in the designer. Its BeforeInsert,
 * BeforeUpdate and BeforeDelete hooks adjust or veto saves, and CustomizeSearch adds visibility
 * and tax mode conditions to the search SQL. The tax model combo gets its items at construction,
 * and the group combo's SQL is rebuilt whenever the visibility criterion changes. The static
 * members resolve country and tax mode, and the country is cached across all instances.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;

namespace QUAVORIX.Admin
{
    public partial class PricelevelsForm : FormBase
    {
        public PricelevelsForm()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because cbTaxModel only exists then and the
            // designer leaves its item list empty.
            InitializeTaxingMethodsControls();
        }

        private void chkGlobalPricelevel_CheckedChanged(object sender, EventArgs e)
        {
            // A global pricelevel ignores visibility, so the criterion picker is locked while the
            // flag is checked.
            cbVisibilityCriteria.Enabled = !chkGlobalPricelevel.Checked;
        }

        private bool dbController_BeforeInsert()
        {
            // Inserts are never rejected; this only replaces a NoTaxing choice before saving.
            CheckTaxingMethod();
            return true;
        }

        private bool dbController_BeforeUpdate()
        {
            // Compares the checkbox with each selected record's OriginalValue, the stored flag
            // before editing. A switch from global to local is refused outright. A switch from
            // local to global needs two Yes answers for every record that is local; with two local
            // records that means up to four prompts.
            if (!chkGlobalPricelevel.Checked)
            {
                foreach (DbDataRecord record in dbController.SelectedRecords)
                {
                    if (Convert.ToBoolean(record.GetField("GLOBAL_PRICELEVEL").OriginalValue))
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Cannot change a global pricelevel to local. " +
                                                   "Delete the pricelevel instead"), Trl.T("Error"),
                                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Restores the checkbox so the form matches the record that is left
                        // unsaved.
                        chkGlobalPricelevel.Checked = true;
                        return false;
                    }
                }
            }
            else
            {
                foreach (DbDataRecord record in dbController.SelectedRecords)
                {           
                    if(!Convert.ToBoolean(record.GetField("GLOBAL_PRICELEVEL").OriginalValue))
                    {
                        if(QUAVORIXMessageBox.Show(Trl.T("Warning, after changing a local pricelevel to global, it is not possible to return to the " +
                            "previous state.\n Are you sure you want to change?"), Trl.T("Warning"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            // Any No unchecks the flag again and cancels the whole update,
                            // including records confirmed earlier in the loop.
                            chkGlobalPricelevel.Checked = false;
                            return false;
                        }
                        if (QUAVORIXMessageBox.Show(Trl.T("Warning, are you really sure? After changing a local pricelevel to global, it is not possible to return to the " +
                           "previous state.\n Are you sure you want to change?"), Trl.T("Warning"), MessageBoxButtons.YesNo,
                           MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            chkGlobalPricelevel.Checked = false;
                            return false;
                        }
                    }
                }
            }

            CheckTaxingMethod();
            return true;
        }

        private void chkExtendedSearch_CheckedChanged(object sender, EventArgs e)
        {
            // In extended mode the criterion is no longer matched with Like;
            // dbController_CustomizeSearch filters by compatible visibilities instead.
            cbVisibilityCriteria.SearchMode = chkExtendedSearch.Checked
                                                  ? DbSearchMode.None
                                                  : DbSearchMode.Like;
        }       

        private void dbController_CustomizeSearch(SqlParser sql)
        {
            // Both conditions are appended to AdditionalConditions: the visibility one only in
            // extended mode with a criterion chosen, then the tax mode one.
            if (chkExtendedSearch.Checked && cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                string visibilityCriterion = cbVisibilityCriteria.DbValue.ToString();
                sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(visibilityCriterion);                
            }
            CustomizeTaxingMethodSearch(sql);
        }

        private bool dbController_BeforeDelete()
        {
            // If any selected record has ID 1, the delete is cancelled for the whole selection, so
            // nothing is deleted.
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                if (dbController.SelectedRecords.GetRecord(i).ID == 1)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Cannot delete the system main pricelevel"),
                        Trl.T("Warning"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        private void PricelevelsForm_Load(object sender, EventArgs e)
        {
            Permissions permission = Admin.GetPermission("admin_permissions", "SetGlobalPricelevelFlag");
            // A permission of 0 disables the checkbox; any other value enables it.
            chkGlobalPricelevel.Enabled = permission != 0;
        }

        /// <summary>
        /// Static, so it is shared by every form and computed on the first read of Country only.
        /// </summary>
        private static DbSystemParameters.CountryCodes? valueOfCountry = null;

        public static DbSystemParameters.CountryCodes Country
        {
            get
            {
                if (!valueOfCountry.HasValue)
                {
                    if (Admin.AdminShop != null)
                    {                        
                        valueOfCountry = GetCountryByShopID(Admin.AdminShop.ID);
                    }
                    else
                    {
                        // -1 marks a missing AdminShop. It is cached like a real value, so later
                        // reads return it without asking again.
                        valueOfCountry = (DbSystemParameters.CountryCodes)(-1);
                    }
                }

                return valueOfCountry.Value;
            }
        }

        public static DbSystemParameters.CountryCodes GetCountryByShopID(int shopID)
        {
            // Each call creates a new RemoteDataAccess and performs a fresh remote lookup, with no
            // caching.
            return new RemoteDataAccess(Globals.ConnectionParameter).GetCountryByShopID(shopID);
        }

        public static DbPricelevel.TaxingMode GetPricelevelTaxingMode(int pricelevelId)
        {
            DbDataRecord record = Globals.Server.SelectRecord(Globals.DbAlias,
                "SELECT tax_mode FROM pricelevels WHERE id = " + pricelevelId);

            DbPricelevel.TaxingMode taxingMode;
            // The tax_mode text is parsed without regard to case. A missing row passes "" and
            // fails the parse, which sends it to the fallback.
            if (!Enum.TryParse<DbPricelevel.TaxingMode>(record != null ? SafeConvert.ToString(record["tax_mode"]) : "", true,
                out taxingMode))
            {
                // In case getting taxing mode fails, we fall back to ByPricelevel
                taxingMode = DbPricelevel.TaxingMode.ByPricelevel;
                Trace.Log("Could not get taxing mode for pricelevel id = " + pricelevelId +
                    ": assuming " + taxingMode);
            }

            return taxingMode;
        }

        private void InitializeTaxingMethodsControls()
        {
            lblTaxModel.ForeColor = DbController.SearchLabelColor;

            // Sorting by underlying value fixes the item order. Each item stores the int value, so
            // DbValue comparisons elsewhere work with ints.
            Array values = Enum.GetValues(typeof(DbPricelevel.TaxingMode));
            Array.Sort(values);

            foreach (DbPricelevel.TaxingMode taxingMode in values)
            {
                cbTaxModel.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(taxingMode), (int)taxingMode, -1));
            }
        }

        private void CustomizeTaxingMethodSearch(SqlParser sqlParser)
        {
            // Values of 0 or below add no condition. For example, 2 appends " AND tax_mode = 2".
            int taxModel = SafeConvert.ToInt32(cbTaxModel.DbValue);

            if (taxModel > 0)
            {
                sqlParser.AdditionalConditions += " AND tax_mode = " + taxModel;
            }
        }

        private void CheckTaxingMethod()
        {
            if (SafeConvert.ToInt32(cbTaxModel.DbValue) == (int)DbPricelevel.TaxingMode.NoTaxing)
            {
                // NoTaxing is never stored; it is turned into ByPricelevel before insert or
                // update.
                cbTaxModel.DbValue = DbPricelevel.TaxingMode.ByPricelevel;
            }
        }

        private void PricelevelsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            GridView gv = GetSearchGridView();
            // Leaves the default sorting in place when the grid or its CODE column is absent.
            if (gv == null) return;
            if (gv.Columns["CODE"] == null) return;

            gv.Columns["CODE"].SortMode = ColumnSortMode.Custom;
            gv.Columns["CODE"].SortOrder = ColumnSortOrder.Ascending;
            // The handler is attached each time this event fires.
            gv.CustomColumnSort += new CustomColumnSortEventHandler(this.PricelevelsForm_CustomColumnSort);
        }

        public void PricelevelsForm_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName != "CODE") return;

            e.Handled = true;
            // Alphanumeric comparison orders codes such as P2 before P10, where plain string order
            // would put P10 first.
            e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2);
        }

        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            RefreshGroups();
        }

        private void RefreshGroups()
        {
            // A fresh parser is built each time, so assigning AdditionalConditions replaces
            // conditions rather than adding to old ones.
            SqlParser sql = new SqlParser(new string[] { GroupsHelper.SqlGetAssociatedGroups(
                "PRICELEVELS", "GROUP_ID") });

            // With no criterion chosen, the group list is not restricted by visibility.
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                sql.AdditionalConditions = VisibilityAnalyser.GetCompatibleVisibilities(SafeConvert.ToString(cbVisibilityCriteria.DbValue));
            }

            cbGroup.ComboFillSql = new string[] { sql.ToString() };
            // The new SQL takes effect only once the combo is refilled here.
            cbGroup.FillComboBox();
        }
    }
}
