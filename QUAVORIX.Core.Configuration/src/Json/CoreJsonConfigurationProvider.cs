/*
 * Extends the standard JSON provider so that, after parsing, every option group under Core gets an
 * OptionIdentifier and Core:Source names the file.
 */
using System.IO;
using System.Linq;

using Microsoft.Extensions.Configuration.Json;



namespace QUAVORIX.Core.Configuration.Json
{

    /// <summary>
    /// https://github.com/aspnet/Configuration/blob/master/src/Config.Json/JsonConfigurationProvider.cs
    /// </summary>
    public class CoreJsonConfigurationProvider : JsonConfigurationProvider
    {
        private readonly string _sourceOption = "Core:Source";

        public CoreJsonConfigurationProvider(JsonConfigurationSource source) : base(source) { }

        /// <summary>
        /// Loads the Json data and adds the core options
        /// </summary>
        /// <param name="stream"> The <see cref="Stream"/>. </param>
        public override void Load(Stream stream)
        {
            base.Load(stream);
            AddCoreOptions();
        }

        private void AddCoreOptions()
        {
            // A Core:Source given in the JSON is kept; otherwise the source path is used.
            if (!Data.ContainsKey(_sourceOption))
            {
                Data.Add(_sourceOption, Source.Path);
            }

            // Each key starting with Core is cut to its parent path, e.g. Core:Logging:Level
            // becomes Core:Logging and Core:Source becomes Core.
            var coreData = Data.Keys.Where(k => k.StartsWith("Core"))
                                    .Select(k =>              
                                        {
                                            var v = k.Split(':');
                                            return string.Join(":", v.Take(v.Count() - 1));
                                        })
                                    .Distinct()
                                    .ToList();
            // Each parent gets <parent>:OptionIdentifier set to its own path unless the JSON set
            // one; only direct parents of leaf keys qualify, so Core:Items gets none for
            // Core:Items:0:Name.
            foreach (var key in coreData)
            {
                string newKey = key + ":OptionIdentifier";
                if (!Data.ContainsKey(newKey))
                {
                    Data.Add(newKey, key);
                }
            }
        }         
    }
}
