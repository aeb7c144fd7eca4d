/*
 * Assembly-level attribute that tags an assembly with a country code, and can be applied more than
 * once; the code is set by the constructor or by a subclass.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class CountrySpecificAttribute : Attribute
    {
        public DbSystemParameters.CountryCodes CountryCode { get; protected set; }
       
        public CountrySpecificAttribute(DbSystemParameters.CountryCodes countryCode)
        {
            this.CountryCode = countryCode;
        }
    }
}
