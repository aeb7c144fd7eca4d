using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    /// <summary>
    /// Defines the methods type for BOs Functions
    /// </summary>
    public interface IFunction : IDisposable
    {
        /// <summary>
        /// Runs the function on the transaction, which is passed by reference so the function can
        /// replace it; returns success.
        /// </summary>
        bool Execute(ref Transaction transactionDest);
    }
}
