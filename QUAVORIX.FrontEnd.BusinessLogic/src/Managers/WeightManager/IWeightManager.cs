/*
 * Declares one weighing step that takes a DbArticle, scale WeightInfo, keypad result, tare, weight
 * factor and abort flags and returns a TransArticle wrapped in IResult.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager
{
    public interface IWeightManager
    {
        IResult<TransArticle> ManageWeight(BLogic bl, DbArticle article, bool interactive, bool isWeightSet, bool abortOperation,  WeightInfo info, TransArticle art, KeypadResult result, decimal tare, decimal weightFactor, Transaction transaction);
    }
}
