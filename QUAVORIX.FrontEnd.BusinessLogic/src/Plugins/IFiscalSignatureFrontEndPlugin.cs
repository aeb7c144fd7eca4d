namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This interface addresses the standard pipeline behavior by front end business logic when the fiscal signature plugin fails.
    /// </summary>
    public interface IFiscalSignatureFrontEndPlugin: IFiscalFrontEndPlugin, QUAVORIX.SharedLogic.IFiscalPlugin
    {
        /// <summary>
        /// Gets the digital signature provided by the fiscal signature plugin.
        /// </summary>
        /// <param name="bl"></param>
        /// <returns>The digital signature</returns>
        BaseDigitalSignature GetDigitalSignature(BLogic bl);
    }
}
