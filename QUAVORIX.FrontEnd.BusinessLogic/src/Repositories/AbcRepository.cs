/*
 * Holds the loaded Abc records and conversion rules, and prepares one Abc for display on request.
 * GetAbcByID first redirects the requested ID through a conversion that matches the current shop
 * and time period. It then changes the stored Abc object in place: it recomputes each enhanced
 * key's Disabled flag, may move disabled keys into a hidden list, sorts the keys and raises the
 * plugin event. Because the stored object keeps these changes, every call starts by putting back
 * the keys hidden by the previous call.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;

namespace QUAVORIX.FrontEnd.BusinessLogic.Repositories
{
    public class AbcRepository : IAbcRepository
    {
        private readonly IConfigurationRepository _configurationRepository;
        private readonly IDisableElementsManager _disableElementsManager;
        private readonly ISystemTimeManager _systemTimeManager;
        private readonly IPluginEventManager _pluginEventManager;

        public IList<DbAbcConversion> AbcConversionsApplied { get; } = new List<DbAbcConversion>();

        public AbcRepository(IConfigurationRepository configurationRepository, IDisableElementsManager disableElementsManager, ISystemTimeManager systemTimeManager, IPluginEventManager pluginEventManager)
        {
            _configurationRepository = configurationRepository;
            _disableElementsManager = disableElementsManager;
            _systemTimeManager = systemTimeManager;
            _pluginEventManager = pluginEventManager;
        }

        public IEnumerable<DbAbcConversion> AbcConversions { get; set; }

        public IEnumerable<DbAbc> Abc { get; set; }

        public DbAbc GetAbcByID(int abcID)
        {
            // Returns null both when no data has been loaded and when the list is empty.
            if (Abc == null || !Abc.Any())
            {
                return null;
            }

            if (AbcConversions != null)
            {
                // The first conversion that matches the shop, the source ID and the current day
                // and time wins, and only one redirection is applied. A chain such as 1 to 2 and 2
                // to 3 therefore turns a request for 1 into 2, not 3.
                foreach (var conversion in AbcConversions)
                {
                    if (_configurationRepository.Shop.ID == conversion.ShopID && abcID == conversion.FromAbcID && _systemTimeManager.IsNowInPeriod(conversion.DayOfWeek, conversion.StartTime, conversion.EndTime))
                    {
                        abcID = conversion.ToAbcID;
                        break;
                    }
                }
            }

            var abc = Abc.FirstOrDefault(i => i.ID == abcID);

            if (abc != null)
            {
                // Restores keys hidden by an earlier call, so the disabled state below is computed
                // over the full key set.
                if (abc.DisabledAbcEnhancedKeys != null && abc.DisabledAbcEnhancedKeys.Count > 0)
                {
                    abc.AbcEnhancedKeys.AddRange(abc.DisabledAbcEnhancedKeys);
                    abc.DisabledAbcEnhancedKeys.Clear();
                }
                
                if (abc.AbcEnhancedKeys != null)
                {
                    foreach (var enhancedKey in abc.AbcEnhancedKeys)
                    {
                        enhancedKey.Disabled = _disableElementsManager.IsDisabledElement(enhancedKey.FunctionNum, enhancedKey.DataID);
                    }

                    // Disabled keys are hidden only when the behaviour is disabled and the
                    // disable-elements manager reports IsEnabled as false; otherwise they stay in
                    // the list with their flag set.
                    if (abc.DisabledItemsBehavior == DbAbc.ItemsBehavior.disabled && !_disableElementsManager.IsEnabled)
                    {
                        // ToList copies the matches, so the keys can be removed from
                        // AbcEnhancedKeys without changing the sequence being iterated.
                        abc.DisabledAbcEnhancedKeys = abc.AbcEnhancedKeys.Where(i => i.Disabled).ToList();

                        foreach (var disabledEnhancedKey in abc.DisabledAbcEnhancedKeys)
                        {
                            abc.AbcEnhancedKeys.Remove(disabledEnhancedKey);
                        }
                    }

                    
                    // Sorts by ItemOrder, breaking ties by KeyText for position or by ItemCode for
                    // alphabetical; any other OrderBy or behaviour value leaves the order
                    // untouched.
                    if (abc.DisabledItemsBehavior == DbAbc.ItemsBehavior.shown || abc.DisabledItemsBehavior == DbAbc.ItemsBehavior.disabled)
                    {
                        switch (abc.OrderBy)
                        {
                            case DbAbc.ItemsOrder.position:
                                {
                                    abc.AbcEnhancedKeys = abc.AbcEnhancedKeys.OrderBy(i => i.ItemOrder).ThenBy(i => i.KeyText).ToList();
                                    break;
                                }
                            case DbAbc.ItemsOrder.alphabetical:
                                {
                                    abc.AbcEnhancedKeys = abc.AbcEnhancedKeys.OrderBy(i => i.ItemOrder).ThenBy(i => i.ItemCode).ToList();
                                    break;
                                }
                        }
                    }
                    else if (abc.DisabledItemsBehavior == DbAbc.ItemsBehavior.shownAtBottom)
                    {
                        switch (abc.OrderBy)
                        {
                            case DbAbc.ItemsOrder.position:
                                {
                                    // Sorting on Disabled first puts enabled keys (false) ahead of
                                    // disabled ones (true), and each group is then ordered as
                                    // above.
                                    abc.AbcEnhancedKeys = abc.AbcEnhancedKeys.OrderBy(i => i.Disabled).ThenBy(i => i.ItemOrder).ThenBy(i => i.KeyText).ToList();
                                    break;
                                }
                            case DbAbc.ItemsOrder.alphabetical:
                                {
                                    abc.AbcEnhancedKeys = abc.AbcEnhancedKeys.OrderBy(i => i.Disabled).ThenBy(i => i.ItemOrder).ThenBy(i => i.ItemCode).ToList();
                                    break;
                                }
                        }
                    }

                    // Plugins see the Abc after filtering and sorting; the event is not raised
                    // when the Abc has no key list.
                    _pluginEventManager.BeforeLoadAbc(abc);
                }
            }

            // Returns the stored instance itself, so callers share the changes made here. Returns
            // null when no Abc has the ID, which may have been redirected.
            return abc;
        }
    }
}
