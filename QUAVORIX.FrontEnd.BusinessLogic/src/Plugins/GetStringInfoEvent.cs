/*
 * The handler may set or replace the ref customText string.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void GetStringInfoEvent(ref string customText);
}
