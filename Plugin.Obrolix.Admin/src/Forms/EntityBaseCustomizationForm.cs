namespace Plugin.Obrolix.Admin.Forms
{
    using QUAVORIX.Admin.Components;

    public partial class EntityBaseCustomizationForm : FormBase
    {
        /// <summary>
        /// Gets or sets the name of the field used to filter the edited entity.
        /// </summary>
        public string FilterFieldName
        {
            get
            {
                // The hidden label's text is the storage for this value, so the designer default
                // "shop_id" applies until a caller sets it.
                return quavorixLabelControlFilterFieldName.Text;
            }
            set
            {
                quavorixLabelControlFilterFieldName.Text = value;
            }
        }

        public EntityBaseCustomizationForm()
        {
            InitializeComponent();
        }
    }
}
