namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after the menu is automatically generated
    /// </summary>
    public delegate void AfterAutoGenerateMenuEvent(TransMenu transMenu, ref bool removeMenu);
}
