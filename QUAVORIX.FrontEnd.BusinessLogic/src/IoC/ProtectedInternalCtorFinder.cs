/*
 * Gives Autofac the constructors it may use for a type, choosing only instance constructors
 * declared protected internal and throwing when a type has none.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Concurrent;
using Autofac.Core.Activators.Reflection;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.IoC
{
    public class ProtectedInternalCtorFinder : IConstructorFinder
    {
        /// <summary>
        /// The cache is static, so it is shared across instances and threads. Each type's
        /// constructor array is kept after it is first computed.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ConstructorInfo[]> Cache = new ConcurrentDictionary<Type, ConstructorInfo[]>();

        public ConstructorInfo[] FindConstructors(Type targetType)
        {
            var result = Cache.GetOrAdd(targetType, t =>
                t.GetTypeInfo().DeclaredConstructors
                    .Where(c => !c.IsStatic && c.IsFamilyOrAssembly)
                    .ToArray());

            // An empty array is cached too, so a type with no protected internal constructor
            // throws on every lookup.
            if (result.Length == 0)
            {
                throw new NoConstructorsFoundException(targetType);
            }

            return result;
        }
    }
}
