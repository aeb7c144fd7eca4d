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
	/// Admin form for the RT payment type of a shop
	/// </summary>
	public partial class InjectingPaymentsForm : FormBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="InjectingPaymentsForm"/> class.
		/// </summary>
		public InjectingPaymentsForm()
		{
			// Builds the tab on the inherited panel; the payment combo has no DbController or
			// field name and stays disabled, so it only shows values 1 to 5.
			InitializeComponent();
		}
		#endregion
	}
}
