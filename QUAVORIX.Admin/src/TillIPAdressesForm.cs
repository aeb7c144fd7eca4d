/*
 * Shows one till's IP addresses and ports in a read-only grid; call SetupForm after construction
 * to load the rows and translate the form.
 */
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class TillIPAdressesForm : XtraForm
    {
        public TillIPAdressesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the grid's rows with those for tillId; an id with no rows leaves the grid
        /// empty.
        /// </summary>
        public void SetupForm(int tillId)
        {
            var dt = Globals.SelectDataTable($"SELECT ip_address, port FROM ad_till_ip_addresses WHERE till_id = {tillId}");
            grdTillIPAddresses.DataSource = dt;
            Globals.TranslateForm(this);
        }
    }
}
