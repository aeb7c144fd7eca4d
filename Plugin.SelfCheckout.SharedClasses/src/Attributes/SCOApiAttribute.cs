/*
 * Declares a method attribute that tags a method with a command string, a result type, an optional
 * error type, a legacy flag and a method string that defaults to "GET"; since AllowMultiple is
 * true, one method can carry several.
 */
using System;

namespace Plugin.SelfCheckout.SharedClasses.Attributes
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SCOApiAttribute : Attribute
    {
        public string Command { get; }
        public bool Legacy { get; }
        public String Method { get; set; } = "GET"; // default value is GET
        public Type ResultType { get; set; }
        public Type ErrorType { get; set; }

        public SCOApiAttribute(string command, Type resultType, bool legacy = false)
        {
            Command = command;
            ResultType = resultType;
            Legacy = legacy;
        }
    }
}
