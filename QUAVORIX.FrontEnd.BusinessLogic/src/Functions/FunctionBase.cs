/*
 * Base for key-code functions. Execute checks the parameter, then the till permission, then runs
 * ExecuteFunction, turning any exception into a logged false result. An empty permission name
 * skips the permission check.
 */
using System;
using QUAVORIX.Core.Debug;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    public abstract class FunctionBase : IFunction, IDisposable
    {
        protected readonly BLogic _bl;
        protected int _functionKeyCode { get; }
        protected int _functionParameter { get; }

        protected FunctionBase(BLogic bl, int functionKeyCode, int functionParameter)
        {
            _bl = bl;
            _functionKeyCode = functionKeyCode;
            _functionParameter = functionParameter;
        }

        protected abstract string _functionTillPermission { get; }

        public bool Execute(ref Transaction transaction)
        {
            if (!IsFunctionParameterValid())
                return false;

            if (!string.IsNullOrEmpty(_functionTillPermission) && !_bl.CheckPermission(_functionTillPermission, false))
                return false;

            try
            {
                return ExecuteFunction(ref transaction);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return false;
            }
        }

        protected abstract bool ExecuteFunction(ref Transaction transaction);
        protected abstract bool IsFunctionParameterValid();

        /// <summary>
        /// Refreshes the item view only when the given transaction is the current one.
        /// </summary>
        protected void RefreshTransactionItems(Transaction transaction)
        {
            if (_bl.IsCurrentTransaction(transaction))
                _bl.RefreshTransactionItems(false);
        }

        /// <summary>
        /// Empty by default; subclasses that attach event handlers release them here.
        /// </summary>
        public virtual void Dispose()
        {

        }
    }
}
