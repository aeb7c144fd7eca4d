using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// 
    /// This event is called when a keyplaceholder article has been assigned
    /// 
    /// </summary>
    public delegate void AfterAssignKeyplaceholderArticleEvent(DbKeyBase key);
}
