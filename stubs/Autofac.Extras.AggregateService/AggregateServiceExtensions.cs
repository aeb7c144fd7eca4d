// Stands in for the Autofac.Extras.AggregateService package (not served by the registry here):
// RegisterAggregateService<T>, the only member the code calls.
using System;
using Autofac;
using Castle.DynamicProxy;

namespace Autofac.Extras.AggregateService
{
    /// <summary>
    /// Registers an interface whose members are answered by the container: a property or a
    /// parameterless method returns the component registered for its type, resolved on each call.
    /// </summary>
    public static class AggregateServiceExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static void RegisterAggregateService<TInterface>(this ContainerBuilder builder) where TInterface : class
        {
            if (!typeof(TInterface).IsInterface)
            {
                throw new ArgumentException(typeof(TInterface).FullName + " is not an interface");
            }
            builder.Register(c => (TInterface)Generator.CreateInterfaceProxyWithoutTarget(
                    typeof(TInterface), new ResolvingInterceptor(c.Resolve<ILifetimeScope>())))
                .As<TInterface>()
                .InstancePerDependency();
        }

        private sealed class ResolvingInterceptor : IInterceptor
        {
            private readonly ILifetimeScope _scope;

            public ResolvingInterceptor(ILifetimeScope scope)
            {
                _scope = scope;
            }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                if (method.ReturnType == typeof(void) || invocation.Arguments.Length > 0)
                {
                    throw new NotSupportedException(method.Name + ": an aggregate service member takes no arguments and returns a service");
                }
                invocation.ReturnValue = _scope.Resolve(method.ReturnType);
            }
        }
    }
}
