/*
 * Flattens INI entries into keys of the form Core:<section>:<option>, matching each entry name
 * against the properties of CoreConfiguration. Collection properties and unmatched names get a
 * numeric index, and every entry also records its line number and raw line; AddOrUpdateKey lets
 * later values win and traces repeats.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.Configuration.Options;
using QUAVORIX.Core.Configuration.Options.Base;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;



namespace QUAVORIX.Core.Configuration.Ini.Internal
{
    internal static class IniReaderExtensions
    {
        /// <summary>
        /// Non-public instance properties of CoreConfiguration also count as INI sections.
        /// </summary>
        private static BindingFlags _propertyBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static Dictionary<string, string> ToDictionary(this IniReader reader, string sourceFile)
        {
            IniValue param;

            // The source label is stored first, so Core:Source exists even when the reader yields
            // no entries.
            var result = new Dictionary<string, string> { { "Core:Source", sourceFile } };

            var properties = GetProperties(typeof(CoreConfiguration));                        

            while ((param = reader.ReadParam()) != null)
            {
                #region Parse INI as CoreConfiguration
                var sectionName = param.Name;

                
                // Matches by property name or IniParameterName, ignoring case; the first matching
                // property wins.
                var propertyInfo = properties.FirstOrDefault(i => i.IsIniOption(sectionName));

                if (propertyInfo != null)
                {
                    // A non-collection section uses the bare property name, so a repeated entry
                    // writes over the same keys.
                    sectionName = propertyInfo.Name;
                    if (propertyInfo.IsCollection())
                    {
                        // The index counts keys already under this prefix, not entries. Example:
                        // the first entry gets :0 and writes OptionIdentifier, OptionDescription
                        // and one Value, so the second gets :3; indices grow with each entry but
                        // are not consecutive.
                        sectionName += ":" + result.Keys.Count(k => k.StartsWith("Core:" + sectionName)).ToString();
                    }
                }
                else
                {
                    // option or custom-option
                    sectionName = "CustomOptions";
                    // Names that match no property become indexed CustomOptions entries, counted
                    // the same way.
                    sectionName += ":" + result.Keys.Count(k => k.StartsWith("Core:" + sectionName)).ToString();
                }
                

                // The identifier of an INI entry is its line number, and its description the raw
                // line.
                AddOrUpdateKey(result, "Core", sectionName, nameof(CoreOptionsBase.OptionIdentifier), $"{param.NumLine}");
                AddOrUpdateKey(result, "Core", sectionName, nameof(CoreOptionsBase.OptionDescription), param.Line);


                // Parameters and Values are read as parallel lists of Count items.
                for (int idx = 0; idx < param.Count; idx++)
                {
                    var option = param.Parameters[idx];
                    var value = param.Values[idx];

                    // Valueless parameters are stored under the key "Value"
                    if (string.IsNullOrEmpty(value))
                    {
                        // The parameter text becomes the value, e.g. a bare Verbose gives
                        // Value=Verbose; several bare parameters in one entry overwrite each
                        // other.
                        value = option;
                        option = "Value";
                    }

                    AddOrUpdateKey(result, "Core", sectionName, option, value);
                }
                #endregion
            }

            return result;
        }


        /// <summary>
        /// Builds source:section:option and lets the last value win. A trace is written when an
        /// ordinary option changes value or when OptionIdentifier repeats, meaning the section came
        /// again; repeated descriptions and unchanged values stay silent.
        /// </summary>
        static void AddOrUpdateKey(this Dictionary<string, string> dict, string source, string sectionName, string option, string newValue)
        {
            string iniKey = source + ":" + sectionName + ":" + option;
            if (dict.ContainsKey(iniKey))
            {
                if (!option.Equals(nameof(CoreOptionsBase.OptionIdentifier))
                && !option.Equals(nameof(CoreOptionsBase.OptionDescription))
                && !dict[iniKey].Equals(newValue))
                {
                    Trace.Trc($"Inifile parameter '{sectionName + " " + option}' found multiple times. Value '{dict[iniKey]}' replaced with '{newValue}'.");
                }
                else if (option.Equals(nameof(CoreOptionsBase.OptionIdentifier)))
                {
                    Trace.Trc($"Inifile parameter '{sectionName}' found multiple times.");
                }
                dict[iniKey] = newValue;
            }
            else
            {
                dict.Add(iniKey, newValue);
            }
        }





        private static List<PropertyInfo> GetProperties(Type type)
        {
            return type.GetProperties(_propertyBindingFlags).ToList();
        }

        private static bool IsIniOption(this PropertyInfo property, string name)
        {


            if (property.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            if (property.GetCustomAttributes<IniParameterNameAttribute>().Any(i => i.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only generic types whose definition implements IEnumerable&lt;&gt; count;
        /// ValueOptions&lt;&gt; is excluded so it stays one section, and arrays or strings, being
        /// non-generic, return false.
        /// </summary>
        private static bool IsCollection(this PropertyInfo pi)
        {
            if(!pi.PropertyType.IsGenericType)
            {
                return false;
            }
            if(pi.PropertyType.GetGenericTypeDefinition() == typeof(ValueOptions<>))
            {
                return false;
            }

            var genericCollectionType = typeof(IEnumerable<>).GetGenericTypeDefinition();

            return (pi.PropertyType.GetGenericTypeDefinition()
                                   .GetInterfaces()
                                   .Where(i => i.IsGenericType)
                                   .Any(i => i.GetGenericTypeDefinition() == genericCollectionType));

        }

    }
}
