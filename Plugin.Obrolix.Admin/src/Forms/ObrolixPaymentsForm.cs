namespace Plugin.Obrolix.Admin.Forms
{
    using QUAVORIX.Admin.Components;

    /// <summary>
    /// Obrolix tab of the payments form: the code under which the till reports the payment to Obrolix (payments.obrolix_payment_code).
    /// </summary>
    public partial class ObrolixPaymentsForm : FormBase
    {
        public ObrolixPaymentsForm()
        {
            InitializeComponent();
        }
    }
}
