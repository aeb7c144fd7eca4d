/*
 * Converts an option to an IniValue for a callback and copies the callback's outcome back into the
 * option.
 */
using System;
using System.Linq;
using QUAVORIX.Core.Configuration.Options.Base;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.Configuration.Extensions
{
    public static class CoreOptionExtensions
    {
        public static bool AsIniValue<T>(this T option, Func<IniValue, bool> iniValueFunc)
                where T: CoreOptionsBase
        {
            // A non-numeric identifier, such as a JSON key path, fails to parse and leaves 0.
            int.TryParse(option.OptionIdentifier, out int optionIdentifier);
            var iniValue = new IniValue(option.OptionDescription, optionIdentifier);
            return iniValueFunc.Invoke(iniValue);
        }

        public static void MergeProcessedOptions(this CoreOptionsBase option, IniValue param)
        {
            // Only unprocessed options that the IniValue still lists as parameters stay
            // unprocessed; all others are marked processed.
            foreach (var item in option.UnprocessedOptions.Where(i => !param.Parameters.Contains(i.Key)))
            {
                option.MarkAsProcessed(item.Key);
            }
            option.ErrorDescription = param.ErrorDescription;
        }
    }
}
