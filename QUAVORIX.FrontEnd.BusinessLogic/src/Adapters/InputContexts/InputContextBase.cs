/*
 * Base for an input context that carries a list of plugin contexts, looks one up by type, and
 * disposes each of them when the context itself is disposed.
 */
using System;
using System.Linq;


namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts
{
    public abstract class InputContextBase : IDisposable
    {
        #region IDisposable implementation

        public void Dispose()
        {
            // Plugin contexts are disposed in list order.
            foreach (IPluginInputContext context in PluginContexts)
                context.Dispose();
        }

        #endregion

        #region Contextes

        internal System.Collections.Generic.List<IPluginInputContext> PluginContexts { get; } = new System.Collections.Generic.List<IPluginInputContext>();

        /// <summary>
        /// Returns the first plugin context of type T, or null when none matches or the list is
        /// empty.
        /// </summary>
        public T GetPluginContext<T>() where T : class, IPluginInputContext
            => PluginContexts.Select(c => c as T).Where(c => c is not null).FirstOrDefault();

        #endregion

    }
}
