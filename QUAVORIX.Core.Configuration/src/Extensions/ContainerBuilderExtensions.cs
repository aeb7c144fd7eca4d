using Autofac;
using Microsoft.Extensions.Configuration;
using QUAVORIX.Core.Configuration;

namespace QUAVORIX.Core.Configuration.Extensions
{
    public static class ContainerBuilderExtensions
    {
        /// <summary>
        /// Extension-methods which accepts a IConfiguration and registers it as an Singelton with Autofac.
        /// </summary>
        /// <param name="builder">The Autofac builder</param>
        /// <param name="configuration">Configuration to register for injection</param>
        /// <returns></returns>
        public static ContainerBuilder RegisterCoreConfiguration(this ContainerBuilder builder, IConfiguration configuration)
        {
            // The container never disposes the configuration; the caller keeps ownership.
            builder.RegisterInstance(configuration).SingleInstance().ExternallyOwned();

            return builder;
        }
    }
}
