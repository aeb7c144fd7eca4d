using DevExpress.Utils;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
namespace QUAVORIX.App.Plugin.Admin
{
	///<summary>
	///Handle the customizations
	///</summary>
	public partial class CustomizationsForm : FormBase
	{
	}
}
