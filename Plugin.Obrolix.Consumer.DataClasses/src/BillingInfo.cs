/*
 * Holds the billing details serialized with Newtonsoft.Json under camel-case names such as
 * "address1" and "vatNumber". It is built either empty or from a DbCustomer record, whose billing
 * fields are copied onto the matching properties.
 */
using Newtonsoft.Json;
using QUAVORIX.Core.DataClasses;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class BillingInfo
    {
        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("cityName")]
        public string CityName { get; set; }

        [JsonProperty("zoneCode")]
        public string ZoneCode { get; set; }

        [JsonProperty("companyOrFullName")]
        public string CompanyOrFullName { get; set; }

        [JsonProperty("vatNumber")]
        public string VatNumber { get; set; }

        /// <summary>
        /// The parameterless constructor leaves every property null, for deserialization or manual
        /// filling.
        /// </summary>
        public BillingInfo()
        { }

        public BillingInfo(DbCustomer customerData)
        {
            // A null customer yields an object whose properties all stay null, so it serializes as
            // nulls instead of throwing.
            if (customerData == null)
                return;

            this.Address1 = customerData.BillingAddress;
            // Always the empty string rather than null, because no customer field is mapped to the
            // second address line.
            this.Address2 = "";
            this.CountryCode = customerData.Country;
            this.PostalCode = customerData.BillingZipCode;
            this.CityName = customerData.BillingCity;
            this.ZoneCode = customerData.Country;
            this.CompanyOrFullName = customerData.BillingDescription;
            this.VatNumber = customerData.VatNumber;
        }
    }
}
