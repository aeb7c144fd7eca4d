/*
 * Declares price changes on transaction items as check and act pairs: CanChangePrice and
 * CanSetManualPrice test the matching ChangePrice or SetManualPrice, each answering through
 * IResult<bool>.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PriceManager
{
    public interface IPriceManager
    {
        IResult<bool> CanChangePrice(BLogic bl, Transaction transaction, TransItem item);
        IResult<bool> ChangePrice(BLogic bl, Transaction transaction, TransItem item);
        IResult<bool> CanSetManualPrice(ManualPriceContext manualPriceContext);
        IResult<bool> SetManualPrice(ManualPriceContext manualPriceContext);
    }
}
