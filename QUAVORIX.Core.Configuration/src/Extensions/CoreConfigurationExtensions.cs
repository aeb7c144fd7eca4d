/*
 * Registers the core INI and JSON configuration sources on an IConfigurationBuilder and hands
 * command-line arguments unchanged to the standard command-line provider; each method returns the
 * builder so calls can be chained.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.CommandLine;
using System.IO;
using QUAVORIX.Core.Configuration.Ini;
using QUAVORIX.Core.Configuration.Json;

namespace QUAVORIX.Core.Configuration.Extensions
{
    public static class CoreConfigurationExtensions
    {
        /// <summary>
        /// A missing file leaves the source without a reader, so it contributes no keys instead of
        /// throwing.
        /// </summary>
        public static IConfigurationBuilder AddCoreIni(this IConfigurationBuilder builder, string filePath)
        {
            return builder.Add(new CoreIniConfigurationSource(filePath));
        }

        public static IConfigurationBuilder AddCoreIni(this IConfigurationBuilder builder, Stream stream, string source)
        {
            return builder.Add(new CoreIniConfigurationSource(stream, source));
        }

        public static IConfigurationBuilder AddCoreCommandLine(this IConfigurationBuilder builder, string[] args)
        {
            // Das urspr√ºngliche CommandLine aufrufen
            return builder.AddCommandLine(args);
        }

        public static IConfigurationBuilder AddCoreJson(this IConfigurationBuilder builder, string source)
        {
            var cfgSource = new CoreJsonConfigurationSource(source);
            // A rooted path is turned into a physical file provider for its directory plus a bare
            // file name before the source is added.
            cfgSource.ResolveFileProvider();
            return builder.Add(cfgSource);
        }



    }



}
