/*
 * Holds an INI reader over a file or stream plus a source label, and builds the provider that
 * reads it.
 */
using System.IO;
using QUAVORIX.Utilities;
using Microsoft.Extensions.Configuration;



namespace QUAVORIX.Core.Configuration.Ini
{
    
    public class CoreIniConfigurationSource : IConfigurationSource
    {
        public string Source { get; }
        public IniReader Reader { get; }

        public CoreIniConfigurationSource(string filePath)
        {
            // File.Exists also returns false for a null or invalid path, so those cases leave
            // Reader null as well.
            if (File.Exists(filePath))
            {
                Reader = new IniReader(filePath);
            }
            Source = filePath;            
        }

        public CoreIniConfigurationSource(Stream stream, string source)
        {
            if (stream != null)
            {
                Reader = new IniReader(new StreamReader(stream));
            }
            Source = source;
        }

        /// <summary>
        /// The builder is not used; every Build returns a new provider over the same Reader.
        /// </summary>
        public IConfigurationProvider Build(IConfigurationBuilder builder)
        {
            return new CoreIniConfigurationProvider(this);
        }
    }
}
