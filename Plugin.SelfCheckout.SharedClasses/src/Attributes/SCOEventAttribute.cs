/*
 * Declares a class attribute that holds one event-type string; a class may carry several, one for
 * each event type.
 */
using System;

namespace Plugin.SelfCheckout.SharedClasses.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SCOEventAttribute : Attribute
    {
        public string EventType { get; }

        public SCOEventAttribute(string eventType)
        {
            this.EventType = eventType;
        }
    }
}
