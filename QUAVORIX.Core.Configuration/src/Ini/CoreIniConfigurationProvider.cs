/*
 * Loads the INI reader of its source into flat configuration keys, and on first use registers
 * CoreIniBooleanConverter for bool.
 */
using System.ComponentModel;
using Microsoft.Extensions.Configuration;
using QUAVORIX.Core.Configuration.Ini.Internal;



namespace QUAVORIX.Core.Configuration.Ini
{
    public class CoreIniConfigurationProvider : ConfigurationProvider
    {
        static CoreIniConfigurationProvider()
        {
            // TypeDescriptor registration is process-wide, so every later bool conversion through
            // TypeDescriptor.GetConverter uses this converter.
            TypeDescriptor.AddAttributes(typeof(bool), new TypeConverterAttribute(typeof(CoreIniBooleanConverter)));
        }

        private readonly CoreIniConfigurationSource _source;

        public CoreIniConfigurationProvider(CoreIniConfigurationSource source)
        {
            _source = source;
        }

        public override void Load()
        {
            // A null Reader gives an empty key set, not even Core:Source.
            if (_source.Reader != null)
                Data = _source.Reader.ToDictionary(_source.Source);
            else
                Data = new System.Collections.Generic.Dictionary<string, string>();
        }
    }
}
