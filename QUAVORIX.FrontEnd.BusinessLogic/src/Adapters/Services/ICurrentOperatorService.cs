/*
 * Tracks the current operator by ID; resolving the full operator record needs an operators
 * repository supplied by the caller.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    public interface ICurrentOperatorService
    {
        int CurrentOperatorId { get; set; }

        DbOperator GetCurrentOperator(IOperatorsRepository operatorsRepository);

        void SetCurrentOperator(DbOperator dbOperator);
    }
}
