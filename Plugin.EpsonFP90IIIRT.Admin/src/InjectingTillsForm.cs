using System.Windows.Forms;

using DevExpress.XtraEditors;

using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;

using QUAVORIX.SharedData;

using QUAVORIX.Utilities;

using DevExpress.XtraEditors.Controls;

namespace Plugin.EpsonFP90IIIRT.Admin
{
	/// <summary>
	/// Admin form for the RT settings of a till
	/// </summary>
	public partial class InjectingTillsForm : FormBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="InjectingTillsForm"/> class.
		/// </summary>
		public InjectingTillsForm()
		{
			// Builds the controls bound through the inherited dbController; combos store their
			// item values, 0 to 2 for receipt default and 0 or 1 for enabled.
			InitializeComponent();
		}
		#endregion
	}
}
