using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before automatically generating the menu
    /// </summary>
    public delegate void BeforeAutoGenerateMenuEvent(DbMenu menu, ref bool discardMenu, Transaction currentTransaction);
}
