/*
 * The handler gets the added menu and may set ref removeMenu.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterAddMenuEvent(TransMenu transMenu, ref bool removeMenu);
}
