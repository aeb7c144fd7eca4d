using QUAVORIX.Admin.Components;

namespace Plugin.SecondDisplayEnhanced.Admin
{
  public partial class SecondDisplayForm : FormBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SecondDisplayForm"/> class.
    /// </summary>
    public SecondDisplayForm()
    {
      // Creates the controls and hooks up the handlers that add missing item-font rows.
      InitializeComponent();
    }
  }
}
