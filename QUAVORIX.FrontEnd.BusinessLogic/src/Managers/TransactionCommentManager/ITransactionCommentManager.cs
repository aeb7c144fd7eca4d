using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.TransactionCommentManager
{
    //NOTE: doesn't include loading existing comment when changing transaction comment
    public interface ITransactionCommentManager
    {
        /// <summary>
        /// Asks for a comment through the input manager and stores it on the transaction.
        /// </summary>
        IResult<bool> SetComment(IInputManager inputManager, Transaction transaction);
    }
}
