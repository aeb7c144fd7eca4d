using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
  /// <summary>
  /// Interface to be used for a CustomerSearch ToAndFromPlugIn form.
  /// </summary>
  public interface ICustomerExtendedSearchForm
  {
    /// <summary>
    /// Initializes the form
    /// </summary>
    /// <param name="BL">Instance of the BusinessLogic</param>
    void Setup(BLogic BL);
    /// <summary>
    /// Shows the form as modal
    /// </summary>
    /// <returns>One of the DialogResult messages:
    /// DialogResult.OK: if an customer is selected or a not existing customer have been committed for a new customer,
    /// DialogResult.None: if escape or waiter timeout, 
    /// DialogResult.Abort: if an error has occurred</returns>
    DialogResult ShowDialog();
    /// <summary>
    /// Collection of the search fields in the extended customer form
    /// </summary>
    List<CustExtSearchField> CustExtSearchFieldList
    {
      // One entry per search field name ID, each possibly covering several database fields.
      get;
    }
    /// <summary>
    /// True if the customer form was left pressing OK.
    /// </summary>
    bool CustomerSelected { get; }
    /// <summary>
    /// Gets or sets the BusinessLogic Customer object.
    /// The setter is meant to be used as initial selection of the DataGrid or to show a
    /// created new customer record. 
    /// If the new database object was created by with InputFields then this change in the BL Customer
    /// object is demanded to the plugin.
    /// </summary>

    DbCustomer Customer
    {
      get;
      set;
    }
    /// <summary>
    /// Returns information about any scanned, recognized card.
    /// Normally returns zero if the user closed the dialog using OK and
    /// other integer value if the user closed the dialog using Escape
    /// The plugin must call ToAndFromPluginState.CommitResponse.
    /// </summary>
    CardInfo CardInfo { get; }
    /// <summary>
    /// Specifies whether the matching mode should be "Like" or "BeginsWith".
    /// Default value is Like.
    /// </summary>
    StringMatchingMode StringSearchMode { get; set; }
    /// <summary>
    /// Specifies if an ArtReservation search is required, because this is an ArtResAndDel context.
    /// Defines the zip lenght to 8 for mandatory zip in this mode and new customer creation.
    /// </summary>
    [Obsolete("Remove this reference on artresanddel")]
    bool ArtReservationSearchMode { get; set; }
    /// <summary>
    /// Closes the plugin
    /// </summary>
    void Close();
    
    /// <summary>
    /// Title of the search form, used for customers of artreservation/delivery (Pickup/Delivery/Customer)
    /// </summary>
    string Title { get; set; }
    
    ///User selection of an object that the plugin cannot offer any option compatible with ToAndFromPlugIn protocol.
    bool AcceptObject(object o);
    /// <summary>
    /// Holds the object passed to AcceptObject when the selection is not a customer.
    /// </summary>
    object ObjectResult { get; }

    /// <summary>
    /// The value to be returned by ShowDialog, as listed in its documented results.
    /// </summary>
    DialogResult DialogResult { get; set; }
  }
}
