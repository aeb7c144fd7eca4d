/*
 * One price level with its delivery partner and type ids, serialized under explicit JSON keys;
 * note that DeliveryTypes maps to the key delivery_channels. The two CodeDescription lists have
 * private setters and start null, so with default serializer settings an untouched list is written
 * as null; AddPartner and AddType create each list on first use and then append to it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMPricelevels
    {
        [JsonProperty("pk")]
        public int PriceLevelId { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("delivery_partners")]
        public List<CodeDescription> DeliveryPartners { get; private set; }

        [JsonProperty("delivery_partner_id")]
        public int DeliveryPartnerId { get; set; }

        [JsonProperty("delivery_channels")]
        public List<CodeDescription> DeliveryTypes { get; private set; }

        [JsonProperty("delivery_type_id")]
        public int DeliveryTypeId { get; set; }

        /// <summary>
        /// Appends in call order; duplicate codes are kept, since nothing checks for them.
        /// </summary>
        public void AddPartner(string code, string description)
        {
            if (DeliveryPartners == null)
            {
                DeliveryPartners = new List<CodeDescription>();
            }
            DeliveryPartners.Add(new CodeDescription(code, description));
        }

        public void AddType(string code, string description)
        {
            if (DeliveryTypes == null)
            {
                DeliveryTypes = new List<CodeDescription>();
            }
            DeliveryTypes.Add(new CodeDescription(code, description));
        }
    }
}
