/*
 * Customer-type admin form whose constructor builds editors bound through dbController to
 * CUSTOMER_TYPES columns, plus a company combo filled from COMPANIES.
 */
#region usings
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
#endregion
namespace Plugin.MELDANIA.Admin
{
	public partial class CustomerTypesForm : FormBase
	{

		public CustomerTypesForm()
		{
			InitializeComponent();
			
		}
		private void CustomerTypesForm_Load(object sender, EventArgs e)
		{
			
		}

		private void pnlControls_Paint(object sender, PaintEventArgs e)
		{

		}

        private void dbDescrizione_EditValueChanged(object sender, EventArgs e)
        {

        }
    }
}
