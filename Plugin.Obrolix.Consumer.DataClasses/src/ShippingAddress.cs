/*
 * Holds a delivery address serialized with Newtonsoft.Json. It can be built empty, from a
 * DbCustomer record or from a TransOrderAddress. The two filling constructors map different source
 * fields. The customer constructor uses the main address fields rather than the billing ones and
 * sets a fixed empty Address2. The order constructor reads every value from the nested Address
 * object.
 */
using Newtonsoft.Json;
using Plugin.OrderAndDelivery.SharedClasses.Address;
using QUAVORIX.Core.DataClasses;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class ShippingAddress
    {
        [JsonProperty("route")]
        public string Route { get; set; }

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

        [JsonProperty("recipientFullName")]
        public string RecipientFullName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        public ShippingAddress()
        { }

        public ShippingAddress(DbCustomer customerData)
        {
            // A null customer leaves every property null.
            if (customerData == null)
                return;

            this.Route = customerData.Street;
            // For a customer this is always the empty string, while the order-address constructor
            // copies OtherInfo1.
            this.Address2 = "";
            this.CountryCode = customerData.Country;
            this.PostalCode = customerData.ZipCode;
            this.CityName = customerData.City;
            // The zone is filled with the state value, like the order-address constructor,
            // which uses the state.
            this.ZoneCode = customerData.State;
            // The customer's Description is used as the recipient name.
            this.RecipientFullName = customerData.Description;
            this.Phone = customerData.Phone;
        }

        public ShippingAddress(TransOrderAddress transOrderAddress)
        {
            // A null order address leaves every property null.
            if (transOrderAddress == null)
                return;

            // Null-conditional access means that when Address is null, each property stays null
            // instead of throwing a NullReferenceException.
            this.Route = transOrderAddress.Address?.Street;
            this.Address2 = transOrderAddress.Address?.OtherInfo1;
            this.CountryCode = transOrderAddress.Address?.Country;
            this.PostalCode = transOrderAddress.Address?.ZipCode;
            this.CityName = transOrderAddress.Address?.City;
            this.ZoneCode = transOrderAddress.Address?.State;
            this.RecipientFullName = transOrderAddress.Address?.CustomerName;
            this.Phone = transOrderAddress.Address?.Phone;
        }
    }
}
