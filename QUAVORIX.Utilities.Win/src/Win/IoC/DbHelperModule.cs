/*
 * Autofac module that registers ServiceSupport as IServiceSupport; under Autofac's default
 * lifetime, each resolve gets a new instance.
 */
using Autofac;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Utilities.Win.IoC
{
    public class DbHelperModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ServiceSupport>()
                .As<IServiceSupport>();
        }
    }
}
