/*
 * Property attribute holding one name string, passed in unchanged; AllowMultiple lets a single
 * property carry several of these names.
 */
using System;

namespace QUAVORIX.Core.Configuration.Ini.Internal
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)] 
    class IniParameterNameAttribute  : Attribute
    {
        public IniParameterNameAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}
