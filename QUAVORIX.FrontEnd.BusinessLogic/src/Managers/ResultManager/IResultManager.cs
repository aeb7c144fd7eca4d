/*
 * Declares IResult handling: Manage takes and returns a result of the same type, and
 * AddAdditionalMessage takes a typed message.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager
{
    public interface IResultManager
    {
        IResult<T> Manage<T>(IResult<T> result);

        IResult<T> AddAdditionalMessage<T>(IResult<T> result, MessageTypes messageType, String message);
    }
}
