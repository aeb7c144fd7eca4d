/*
 * Supplies three fixed lists of button-type numbers: the types that enable the manager, the types
 * that stay usable while it is enabled, and the types disabled while it is enabled. Each getter
 * builds a new read-only collection on every access, so callers cannot change the lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager;

public class DisableElementsManagerConfiguration : IDisableElementsManagerConfiguration
{
    #region Implementation of IDisableElementsManagerConfiguration

    public ReadOnlyCollection<int> ButtonTypesToEnableManager => new(new List<int> { 129 });

    public ReadOnlyCollection<int> ButtonTypesManageableWhenManagerIsEnable => new(new List<int> { 2, 29, 89, 5 });

    public ReadOnlyCollection<int> ButtonTypesDisabledWhenManagerIsEnable => new(new List<int>
    {
        30,
        28,
        31,
        32,
        21,
        126,
        47
    });

    #endregion
}
