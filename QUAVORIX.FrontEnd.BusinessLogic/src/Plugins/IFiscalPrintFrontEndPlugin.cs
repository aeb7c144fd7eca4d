using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This interface addresses the standard printing pipeline behavior by front end business logic when
    /// a fiscal or printing pipeline specific plugin signals that a paper only receipt has to be printed.
    /// </summary>
    public interface IFiscalPrintFrontEndPlugin
    {
        /// <summary>
        /// This function is called before the standard printing pipeline of the front end business logic.
        /// If it returns true, the transaction must be printed with the send to paper printing template.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns>Whether or not to force print the receipt with the send to paper printing template</returns>
        bool ForcePaperPrintWhenPrevented(Transaction transaction, BLogic.PrintTypeEnum printType);
    }
}
