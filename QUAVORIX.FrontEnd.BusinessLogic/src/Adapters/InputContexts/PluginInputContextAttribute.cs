/*
 * Marks a class, at most once and inherited by subclasses, with a plugin input context identifier
 * that is read back through Identifier.
 */
using System;
using Newtonsoft.Json.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.InputContexts
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class PluginInputContextAttribute : Attribute
    {
        public string Identifier { get; }

        public PluginInputContextAttribute(string identifier)
        {
            this.Identifier = identifier;
        }
    }
}
