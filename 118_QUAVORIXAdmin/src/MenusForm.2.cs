using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class MenusForm : FormBase
    {
        public MenusForm()
        {
            InitializeComponent();
        }
    }
}
