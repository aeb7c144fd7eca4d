/*
 * Admin form that edits MENUS rows: its constructor builds the designer layout with a menu-order
 * field, a validity grid and two group pickers.
 */
using QUAVORIX.Admin.Components;

namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class InjectionMenusForm : FormBase
    {
        public InjectionMenusForm ()
        {
            InitializeComponent ();
        }
    }
}
