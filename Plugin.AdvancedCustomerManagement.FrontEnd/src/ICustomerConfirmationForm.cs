using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
  /// <summary>
  /// Interface to be used for a CustomerConfirmation ToAndFromPlugIn form.
  /// </summary>
  public interface ICustomerConfirmationForm
  {
    /// <summary>
    /// Initializes the form
    /// </summary>
    /// <param name="bl">Instance of the BusinessLogic</param>
    /// <param name="customer">Customer selected</param>
    /// <param name="p">Parameters of the ChoiceList Query</param>
    void SetupForm(BLogic bl, DbCustomer customer, ChoiceListParameters p);
    /// <summary>
    /// Shows the form as modal
    /// </summary>
    /// <returns>One of the messages as in DialogResult: 
    /// DialogResult.OK if customer is valid, 
    /// DialogResult.Cancel if customer is not valid, 
    /// DialogResult.Abort if with error, 
    /// DialogResult.None if escape or waiter timeout</returns>
    DialogResult ShowDialog();
  }
}
