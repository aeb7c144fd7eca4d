/*
 * Prompts for a transaction comment of up to 512 characters, prefilled from the transaction's
 * InputContext when it has one, and stores the entry on the transaction. An abort returns a bare
 * error. An empty entry returns an error holding a MissingInput for the "Comment" field and leaves
 * the transaction untouched.
 */
using Castle.Core.Internal;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.TransactionCommentManager
{
    public class TransactionCommentManager : ITransactionCommentManager
    {
        public IResult<bool> SetComment(IInputManager inputManager, Transaction transaction)
        {
            // Starts as an error, so both early exits return a failure.
            IResult<bool> boolResult = new ErrorResult<bool>(MessageTypes.Error);
            InputParametersBase<string> inputStringParameters = new InputParametersBase<string>()
            {
                Message = Trl.T("Transaction comment"),
                DefaultValue = "",
                MaxLength = 512,
                Value = (transaction.InputContext != null) ? transaction.InputContext.Comment : ""
            };
            var inputStringResult = inputManager.ReadAlphanumericString(inputStringParameters);

            if (inputStringResult.Aborted)
            {
                return boolResult;
            }

            // Null and empty entries are both treated as missing, and an existing comment is not
            // cleared.
            if (string.IsNullOrEmpty(inputStringResult.ResultValue))
            {
                boolResult.AddResult(new MissingInput<bool>()
                {
                    ResultMessage = inputStringParameters.Message,
                    InputField = "Comment",
                    InputType = MissingInputTypes.AlphanumericString
                });

                return boolResult;
            }

            // The comment is written only here, after a non-empty entry.
            transaction.Comment = inputStringResult.ResultValue;
            boolResult = new SuccessResult<bool>(true);
            return boolResult;
        }
    }
}
