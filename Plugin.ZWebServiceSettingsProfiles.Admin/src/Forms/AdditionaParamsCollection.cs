/*
 * Keeps key/value parameters in a list that can be data-bound and looks up a value by its key.
 */
using System.ComponentModel;
using System.Linq;

namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
    class AdditionaParamsCollection : BindingList<AdditionalParams>
    {
        public string GetValue(string key)
        {
            // When keys repeat, the first match wins; returns null when no key matches.
            return this.FirstOrDefault(x => x.Key == key)?.Value;
        }
    }
}
