/*
 * Declares price level changes on a transaction item as a check, CanChangePricelevel, and an
 * action, ChangePriceLevel, which also takes a confirmation-message flag.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PricelevelManager
{
    public interface IPricelevelManager
    {
        IResult<bool> CanChangePricelevel(BLogic bl, Transaction transaction, TransItem item, DbPricelevel pricelevel, bool skipConversion);
        IResult<bool> ChangePriceLevel(BLogic bl, Transaction transaction, TransItem item, DbPricelevel pricelevel, bool skipConversion, bool showConfirmationMessage);
    }
}
