/*
 * Admin form for order filter rows: code, description, sort number, sort order and day count.
 */
namespace Plugin.OrderAndDelivery.Admin
{
    public partial class OrderFiltersForm : QUAVORIX.Admin.Components.FormBase
    {
        public OrderFiltersForm()
        {
            InitializeComponent();
        }
    }
}
