/*
 * Form for editing records of the PRICELEVEL_CHANNELS table; its table binding, search query and
 * fields are all set up in InitializeComponent.
 */
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.App.Plugin.Admin
{
  public partial class PricelevelChannelsForm : FormBase
  {
    public PricelevelChannelsForm()
    {
      InitializeComponent();
    }
  }
}
