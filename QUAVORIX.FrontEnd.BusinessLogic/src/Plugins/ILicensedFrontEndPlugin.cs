namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Interface for plugins that the system has to activate only if it is present the corresponding  LicenseTable entry.
    /// the License table index will be composed with the ModuleID and the ShopID parameter as is used in other LicenseTable functions
    /// </summary>
    public interface ILicensedFrontEndPlugin
    {
        /// <summary>
        /// The ID option of the fiscal module
        /// </summary>
        string ModuleID { get; }

        /// <summary>
        /// Description of the licensed module.
        /// </summary>
        string ModuleDescription { get; }
    }
}
