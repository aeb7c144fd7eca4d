/*
 * Registers DummyPersistence with Autofac as the fallback IPersistenceManager when no other
 * implementation is present.
 */
using System.Reflection;
using Autofac;
using Autofac.Core.Registration;
using Module = Autofac.Module;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Persist.Base.Mock;

namespace QUAVORIX.Persist.Base.IoC
{
    public class PersistenceModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // IfNotRegistered skips this if IPersistenceManager is already registered, so a real
            // implementation registered earlier wins; otherwise all resolutions share one
            // instance.
            builder.RegisterType<DummyPersistence>()
                .As<IPersistenceManager>().SingleInstance()
                .IfNotRegistered(typeof(IPersistenceManager));
          
        }
    }
}
