/*
 * Sets up one tab holding two read-only grids, built entirely by InitializeComponent.
 */
using QUAVORIX.Admin.Components;

namespace Plugin.PointsManagement.Admin
{
    public partial class ComponentInjectingForm : FormBase
    {
        public ComponentInjectingForm()
        {
            InitializeComponent();
        }
    }
}
