/*
 * The handler may set the single ref confirmation flag.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void ConfirmationEvent(ref bool confirmation);
}
