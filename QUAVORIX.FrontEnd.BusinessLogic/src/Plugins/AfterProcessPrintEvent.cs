/*
 * The handler gets the transaction XML and may rewrite the ref printJob string.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterProcessPrintEvent(string xmlTransaction, ref string printJob);
}
