/*
 * Shows the database-version tab and, after the designer creates it, configures it with the global
 * database alias and servers.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraLayout;

namespace QUAVORIX.Admin
{
    public partial class DbUpdateForm : FormBase
    {
        public DbUpdateForm()
        {
            InitializeComponent();
            this.adDbVersionsTab.Setup(Globals.DbAlias, Admin.FrontEndServer, Globals.Server, true);
        }
    }
}
