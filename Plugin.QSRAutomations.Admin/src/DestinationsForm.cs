/*
 * Admin form for the destinations table; its constructor runs the designer setup that binds the
 * code and description boxes.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;

namespace Plugin.QSRAutomations.Admin
{
    public partial class DestinationsForm : FormBase
    {
        public DestinationsForm()
        {
            InitializeComponent();
        }
    }
}
