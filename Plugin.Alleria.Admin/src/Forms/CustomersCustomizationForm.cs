/*
 * Form with an Alleria tab holding a checkbox bound to IS_LOYALTY.
 */
using QUAVORIX.Admin.Components;

namespace Plugin.Alleria.Admin.Forms
{
    public partial class CustomersCustomizationForm : FormBase
    {
        public CustomersCustomizationForm()
        {
            InitializeComponent();
        }
    }
}
