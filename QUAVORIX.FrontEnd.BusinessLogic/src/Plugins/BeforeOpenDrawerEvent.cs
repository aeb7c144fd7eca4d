/*
 * The handler may set ref abort; no other input is passed.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeOpenDrawerEvent(ref bool abort);
}
