using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{

    /// <summary>
    /// This event is called before taxes application is done
    /// </summary>
    /// <param name="transaction">Transaction for which taxes are being calculated</param>
    /// <param name="taxesList">Taxes details list as required for correct transactions printing</param>
    /// <param name="taxAmount">Calculated tax amount</param>
    ///  <param name="taxAmountSubsidies">Calculated tax amount on subsidies items</param>
    public delegate void BeforeTaxesApplicationEvent
    (
        Transaction transaction,
        ref List<TaxDetail> taxesList,
        ref decimal taxIndividuallyRoundedAmount,
        ref decimal taxIndividuallyRoundedAmountSubsidies,
        ref decimal taxAmount,
        ref decimal taxAmountSubsidies
    );
}
