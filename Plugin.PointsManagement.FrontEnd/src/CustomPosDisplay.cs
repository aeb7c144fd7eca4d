/*
 * Replaces the base customer line on the POS display with one that also shows the customer's
 * campaign points. The card number and the balance go to the left and right halves of the second
 * line, depending on the card type and the system parameters; the operator display always shows
 * them. The points sum from PointsManagementPlugin.GetPointSum is then placed in front of the
 * right half.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

using System;

namespace Plugin.PointsManagement.FrontEnd
{
  class CustomPosDisplay : PosDisplay
  {
    public CustomPosDisplay(BLogic BL, bool operatorDisplay)
      : base(BL, operatorDisplay)
    {
      // nothing else to do
    }

    /// <summary>
    /// show customer together with the points sum
    /// </summary>
    /// <param name="customer"></param>
    public override void Customer(TransCustomer customer)
    {
      var info = "";

      var infoR = "";

      var customerDescription = "";

      switch (customer.CardType)
      {

        case DbCustomer.Types.Credit:

          if (isOperatorDisplay || BL.DB.SystemParameters.ShowCreditCardNum)
          {
            info = customer.Data.CardNum;
          }

          if (isOperatorDisplay || BL.DB.SystemParameters.ShowCreditBalance)
          {
            // Wildcard credit cards show no balance, so the right half holds only the points, if
            // there are any.
            if (!customer.Data.IsWildcard)
            {
              infoR = customer.Data.CreditBalance.ToString("N", Trl.LocalFormat);
            }
          }
          break;

        case DbCustomer.Types.Prepay:

          if (isOperatorDisplay || BL.DB.SystemParameters.ShowPrepayCardNum)
          {
            info = customer.Data.CardNum;
          }

          if (isOperatorDisplay || BL.DB.SystemParameters.ShowPrepayBalance)
          {
            infoR = customer.Data.PrepayBalance.ToString("N", Trl.LocalFormat);
          }


          break;

        default:
          info = customer.Data.CardNum;
          break;
      }

      var campPoints = PointsManagementPlugin.GetPointSum(customer.Data, customer.OwnerTransaction);

      if (campPoints != 0)
      {
        // Any nonzero sum is put in parentheses in front of the balance, and that includes a
        // negative sum. Trim drops the trailing space when there is no balance: 120 points with
        // balance 45.00 give "(120) 45.00", and with no balance they give "(120)".
        infoR = Trl.T("({0}) {1}", campPoints, infoR).Trim();
      }

      if (isOperatorDisplay || BL.DB.SystemParameters.ShowCustomerName)
      {
        customerDescription = customer.Data.Description;
      }

      Display(customerDescription, AlignLeftRight(info, infoR));
    }
  }
}
