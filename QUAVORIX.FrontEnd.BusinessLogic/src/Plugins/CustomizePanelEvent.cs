/*
 * The handler receives only an object sender and returns nothing.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CustomizePanelEvent(object sender);
}
