namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Marks a plug-in that fiscalises the till's documents. Such plug-ins are unloaded in
    /// countries that do not require fiscal certification.
    /// </summary>
    public interface IFiscalFrontEndPlugin : IPlugin
    {
    }
}
