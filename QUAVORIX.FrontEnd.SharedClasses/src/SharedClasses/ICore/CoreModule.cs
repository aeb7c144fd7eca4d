/*
 * Empty Autofac module base type; plugin assemblies subclass it for registration.
 */
using Autofac;

namespace QUAVORIX.FrontEnd.SharedClasses.ICore
{
    public class CoreModule : Module
    {
    }
}
