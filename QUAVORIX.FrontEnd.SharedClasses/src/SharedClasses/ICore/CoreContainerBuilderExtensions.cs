/*
 * Reads the "Core" configuration section, resolves the ICore assemblies with the executable's
 * ICore directory as fallback, and has Autofac register every CoreModule subclass found in them.
 */
using Autofac;
using Microsoft.Extensions.Configuration;
using System.Linq;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Utilities.IoC;

namespace QUAVORIX.FrontEnd.SharedClasses.ICore
{
    public static class CoreContainerBuilderExtensions
    {
        public static ContainerBuilder RegisterICoreFromAssemblies(this ContainerBuilder builder, IConfiguration configuration, ExecutableInfo executableInfo)
        {
            // When the section is missing or empty the result is null, which CoreAssemblyData.From
            // treats as having no configured sources.
            CoreConfiguration coreConfiguration = configuration.GetSection("Core")?.Get<CoreConfiguration>();
            
            var assemblies = CoreAssemblyData.From(coreConfiguration, executableInfo.ICoreDirectory)
                .Where(ad => ad.Assembly != null)
                .Select(ad => ad.Assembly)
                .ToArray();
            
            // Autofac instantiates and registers each module type in these assemblies that derives
            // from CoreModule.
            builder.RegisterAssemblyModules<CoreModule>(assemblies);

            return builder;
        }
    }
}
