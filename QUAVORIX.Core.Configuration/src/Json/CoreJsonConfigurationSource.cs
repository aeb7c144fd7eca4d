/*
 * Points the JSON source at a path; Build applies the builder's defaults, such as its file
 * provider, before creating the core provider.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;



namespace QUAVORIX.Core.Configuration.Json
{
    public class CoreJsonConfigurationSource : JsonConfigurationSource
    {
        public CoreJsonConfigurationSource(string path) { Path = path; }
        public override IConfigurationProvider Build(IConfigurationBuilder builder)
        {
            EnsureDefaults(builder);
            return new CoreJsonConfigurationProvider(this);
        }
    }
}
