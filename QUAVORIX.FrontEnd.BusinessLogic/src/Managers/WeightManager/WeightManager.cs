/*
 * Applies a manually keyed weight to a transaction article. The tare is subtracted, the net is
 * divided by the weight factor, the sign follows the transaction's negative-quantity mode, and the
 * quantity is zeroed if the line fails the maximum-amount check.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager
{
    public class WeightManager : QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager.IWeightManager
    {
        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<TransArticle> ManageWeight(BLogic bl, QUAVORIX.Core.DataClasses.DbArticle article, bool interactive, bool isWeightSet, bool abortOperation, QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo info, TransArticle art, QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadResult keypadResult, decimal tare, decimal weightFactor, Transaction transaction)
        {
            QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<TransArticle> result = null;
            // Input below the tare is raised to the tare, so the quantity becomes 0, and a Warning
            // error result that still holds the article is returned. Example: input 0.2 with tare
            // 0.5 gives 0.
            if (keypadResult.DecimalValue < tare)
            {
                string txt = QUAVORIX.Translation.Trl.T("The inserted {0} is less than the article tare.\nPlease insert a valid {0}.", new object[] { QUAVORIX.Translation.Trl.TrlEnum(art.GetMeasureUnit(bl).Type).ToLower() });
                result = new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<TransArticle>(art, txt, QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Warning, interactive);
                keypadResult.DecimalValue = tare;
            }
            // Example: input 1.5, tare 0.5 and factor 2 give 0.5; weightFactor must not be zero.
            art.SetNotCountedQty(bl, (keypadResult.DecimalValue - tare) / weightFactor);
            art.WeightInput = TransArticle.WeightInputMode.Manual;
            if (transaction.NegativeQuantity && !art.Data.IsAutomaticAddition)
            {
                art.SetNotCountedQty(bl, -art.GetNotCountedQty(bl));
            }
            if (bl.CheckMaxLineAmount(art) == false)
            {
                art.SetNotCountedQty(bl, decimal.Zero);
            }
            if (result == null)
            {
                result = new QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<TransArticle>(art);
            }
            return result;
        }
    }
}
