using Newtonsoft.Json;
using System.Collections.Generic;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    //Discounts that are not yet applied. They are shown for convenience of the front-end.
    //Promotions to choose a bonus product end up here.
    public class PromoInfo
    {
        [JsonProperty("campaignId")]
        public int CampaignId { get; set; }

        [JsonProperty("campaignCode")]
        public string CampaignCode { get; set; }

        [JsonProperty("promoId")]
        public int PromoId { get; set; }

        [JsonProperty("promoCode")]
        public string PromoCode { get; set; }

        [JsonProperty("promoExternalKey")]
        public string PromoExternalKey { get; set; }

        [JsonProperty("promoFrontendName")]
        public string PromoFrontendName { get; set; }

        //New items that should be able to be chosen, such as a gift a premium, etc.
        [JsonProperty("userMustChooseAnItem")]
        public bool? UserMustChooseAnItem { get; set; }

        /// <summary>
        /// Candidates to pick from when UserMustChooseAnItem is true; BonusItemChosen holds the
        /// pick sent back in a later request.
        /// </summary>
        [JsonProperty("itemListToChoose")]
        public List<CartItem> ItemListToChoose { get; set; }

        [JsonProperty("bonusItemChosen")]
        public CartItem BonusItemChosen { get; set; }
    }
}
