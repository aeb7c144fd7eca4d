using QUAVORIX.Admin.Components;

namespace Plugin.EpsonFP90IIIRT.Admin
{
	/// <summary>
	/// RT pages (RT parameters, firmware, RT rounding) put into the system parameters form. Their
	/// editors are unbound: the plug-in loads and saves rt_setup through them itself.
	/// </summary>
	public partial class InjectingSystemParametersForm : FormBase
	{
		public InjectingSystemParametersForm()
		{
			InitializeComponent();
		}
	}
}
