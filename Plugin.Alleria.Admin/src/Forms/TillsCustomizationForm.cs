using QUAVORIX.Admin.Components;

namespace Plugin.Alleria.Admin.Forms
{
    public partial class TillsCustomizationForm : FormBase
    {
        /// <summary>
        /// The tab page with the IS_LOYALTY check box is injected into the host tills form.
        /// </summary>
        public TillsCustomizationForm()
        {
            InitializeComponent();
        }
    }
}
