using QUAVORIX.Admin.Components;

namespace Plugin.Alleria.Admin.Forms
{
    public partial class PromotionsCustomizationForm : FormBase
    {
        /// <summary>
        /// The tab page with the IS_LOYALTY check box is injected into the host promotions form.
        /// </summary>
        public PromotionsCustomizationForm()
        {
            InitializeComponent();
        }
    }
}
