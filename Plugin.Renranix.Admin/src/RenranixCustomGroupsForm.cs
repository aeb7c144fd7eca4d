using QUAVORIX.Admin;

namespace Plugin.Renranix.Admin
{
    public partial class RenranixCustomGroupsForm : GroupsForm
    {
        /// <summary>
        /// Groups form extended with the "To send to Renranix" checkbox.
        /// </summary>
        public RenranixCustomGroupsForm()
        {
            InitializeComponent();
        }
    }
}
