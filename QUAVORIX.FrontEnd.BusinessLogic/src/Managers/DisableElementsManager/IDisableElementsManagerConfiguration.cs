using System.Collections.ObjectModel;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager
{
    /// <summary>
    /// Configuration of the button types handled by the disable elements manager.
    /// </summary>
    public interface IDisableElementsManagerConfiguration
    {
        /// <summary>
        /// Button types that are disabled when the manager is enabled.
        /// </summary>
        ReadOnlyCollection<int> ButtonTypesDisabledWhenManagerIsEnable { get; }

        /// <summary>
        /// Button types that can be managed when the manager is enabled.
        /// </summary>
        ReadOnlyCollection<int> ButtonTypesManageableWhenManagerIsEnable { get; }

        /// <summary>
        /// Button types that enable the manager.
        /// </summary>
        ReadOnlyCollection<int> ButtonTypesToEnableManager { get; }
    }
}
