namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Price level and company given to a card whose track holds a price level code, for cards
    /// decoded by one badge decode definition.
    /// </summary>
    [DbTable("card_plevel_conversions")]
    public class DbCardPricelevelConversion : LocalDBClassBase
    {
        [DbField("badge_decode_id")]
        public int BadgeDecodeID;

        [DbField("card_pricelevel_code")]
        public string CardPricelevelCode;

        [DbField("company_id")]
        public int CompanyID;

        [DbField("pricelevel_id")]
        public int PricelevelID;
    }
}
