namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Marks a self-ordering plug-in. Such plug-ins are unloaded on tills whose type is not
    /// SelfOrdering.
    /// </summary>
    public interface ISelfOrderingFrontEndPlugin : IPlugin
    {
    }
}
