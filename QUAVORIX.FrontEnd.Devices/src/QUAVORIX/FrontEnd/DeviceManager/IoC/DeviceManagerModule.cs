using Autofac;
using QUAVORIX.FrontEnd.Devices;

namespace QUAVORIX.FrontEnd.DeviceManager.IoC
{
    /// <summary>
    /// This class contains all registrations for new POS system. All new registrations should be done here.
    /// </summary>
    public class DeviceManagerModule : Module
    {
        /// <summary>
        /// Registers all necessary instances into Autofac container.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
             // Each resolve produces a new DevManager because no lifetime is specified.
             builder.RegisterType<DevManager>();
        }
    } 
}
