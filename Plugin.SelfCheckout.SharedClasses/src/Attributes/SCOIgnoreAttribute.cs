/*
 * Declares a marker attribute with no data, allowed at most once on a method parameter.
 */
using System;

namespace Plugin.SelfCheckout.SharedClasses.Attributes
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class SCOIgnoreAttribute : Attribute
    {
        public SCOIgnoreAttribute()
        {

        }
    }
}
