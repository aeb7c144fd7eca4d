/*
 * Edits the SHOP_OWNERS invoice settings through editors bound to dbController.
 */
namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class InjectionShopOwnersForm : QUAVORIX.Admin.Components.FormBase
    {
        public InjectionShopOwnersForm()
        {
            // Binds each editor to its column and builds the tab.
            InitializeComponent();
        }
    }
}
