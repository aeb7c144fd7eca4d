using System.ComponentModel;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Read-only list of the licensed modules that are assigned to the shop shown by the
    /// DbController (Mode Shop: ad_license_det_shops46) or to its tills (Mode Till:
    /// ad_license_det_tills46, with the number of tills per module).
    /// </summary>
    public class LicensedModulesGrid : GridControl
    {
        public enum AssociationMode
        {
            Shop,
            Till
        }

        private DbController dbController;
        private LicenseInfo licenseInfo;

        public LicensedModulesGrid()
        {
        }

        public LicensedModulesGrid(IContainer container) : this()
        {
            container?.Add(this);
        }

        public AssociationMode Mode { get; set; }

        public DbController DbController
        {
            get { return dbController; }
            set
            {
                if (dbController != null)
                {
                    dbController.LoadExtraRecordData -= LoadModules;
                    dbController.ClearExtraControls -= ClearModules;
                }
                dbController = value;
                if (dbController != null)
                {
                    dbController.LoadExtraRecordData += LoadModules;
                    dbController.ClearExtraControls += ClearModules;
                }
            }
        }

        /// <summary>
        /// Keeps the licence; without licence information no module is listed. The list follows
        /// the shop records loaded afterwards.
        /// </summary>
        public void Initialize(LicenseData licenseData, LicenseInfo licenseInfo)
        {
            this.licenseInfo = licenseInfo;
        }

        private void ClearModules()
        {
            DataSource = null;
        }

        private void LoadModules(DbDataRecord shop)
        {
            if (licenseInfo == null)
            {
                ClearModules();
                return;
            }
            var modules = new DataTable();
            modules.Columns.Add("MODULE", typeof(string));
            if (Mode == AssociationMode.Till)
                modules.Columns.Add("TILLS", typeof(int));
            string sql = Mode == AssociationMode.Shop
                ? "SELECT d.module_id, d.module_description, COUNT(*) cnt FROM ad_license_details46 d, ad_license_det_shops46 s " +
                  "WHERE s.license_detail_id = d.id AND s.shop_id = " + shop.ID + " GROUP BY d.module_id, d.module_description ORDER BY d.module_description"
                : "SELECT d.module_id, d.module_description, COUNT(*) cnt FROM ad_license_details46 d, ad_license_det_tills46 t, tills ti " +
                  "WHERE t.license_detail_id = d.id AND ti.id = t.till_id AND ti.shop_id = " + shop.ID + " GROUP BY d.module_id, d.module_description ORDER BY d.module_description";
            DbDataTable rows = shop.ID > 0 ? Globals.SelectTable(sql) : null;
            if (rows != null)
                foreach (DbDataRecord row in rows)
                {
                    string description = SafeConvert.ToString(row["module_description"]);
                    if (string.IsNullOrEmpty(description))
                        description = SafeConvert.ToString(row["module_id"]);
                    if (Mode == AssociationMode.Till)
                        modules.Rows.Add(Trl.T(description), SafeConvert.ToInt32(row["cnt"]));
                    else
                        modules.Rows.Add(Trl.T(description));
                }
            DataSource = modules;
            if (MainView is GridView view)
            {
                view.PopulateColumns();
                view.OptionsBehavior.Editable = false;
                view.Columns["MODULE"].Caption = Mode == AssociationMode.Shop ? Trl.T("Shop modules") : Trl.T("Till modules");
                if (Mode == AssociationMode.Till)
                    view.Columns["TILLS"].Caption = Trl.T("Tills");
            }
        }
    }
}
