/*
 * Admin form that edits GROUPS rows: its constructor builds the designer layout, binding one
 * integer order field through dbController.
 */
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class InjectionGroupsForm : FormBase
    {
        public InjectionGroupsForm ()
        {
            InitializeComponent ();
        }
    }
}
