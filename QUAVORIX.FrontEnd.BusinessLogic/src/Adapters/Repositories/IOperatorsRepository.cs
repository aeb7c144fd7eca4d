/*
 * Looks up an operator by ID, by code, by code and password together, or by card number.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IOperatorsRepository
    {
        DbOperator GetOperatorByID(int id);

        DbOperator GetOperatorByCode(string code);

        DbOperator GetOperatorByCodePassword(string code, string password);
        DbOperator GetOperatorByCardNum(string cardNum);
    }
}
