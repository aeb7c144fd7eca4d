namespace Plugin.Obrolix.Admin.Forms
{
    using QUAVORIX.Admin.Components;

    /// <summary>
    /// Obrolix tab of the profit centres form: the Obrolix channel of the profit centre (profit_centers.obrolix_channel).
    /// </summary>
    public partial class ObrolixProfitCentersForm : FormBase
    {
        public ObrolixProfitCentersForm()
        {
            InitializeComponent();
        }
    }
}
