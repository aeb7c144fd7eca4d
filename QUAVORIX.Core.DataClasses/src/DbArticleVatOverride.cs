/*
 * Holds one article's four VAT IDs for a region, country and state, mapped to the
 * article_vat_overrides table. DbArticle takes these IDs through its VatOverrides setter, and
 * GetVAT here picks one by position exactly as DbArticle.GetVAT does.
 */
using System;

using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbArticleVatOverride-2f24c990-691c-4c8c-90ea-0f24e420066c")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleVatOverride")]
    [DbTable("article_vat_overrides")]
    public class DbArticleVatOverride : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleID = 0;

        /// <summary>
        /// Forms a unique key together with ArticleID, and is declared non-nullable with NullValue
        /// -1.
        /// </summary>
        [DbField("region_id", Nullable = false, NullValue = -1, IsUniqueKeyMember = true)]
        public int RegionID = 0;

        [DbField("country", Nullable = true, NullValue = -1)]
        public int CountryID = 0;

        [DbField("state", Nullable = true, NullValue = -1)]
        public int State = 0;

        [DbField("vat1_id", Nullable = true, NullValue = 0)]
        public int Vat1ID = 0;

        [DbField("vat2_id", Nullable = true, NullValue = 0)]
        public int Vat2ID = 0;

        [DbField("vat3_id", Nullable = true, NullValue = 0)]
        public int Vat3ID = 0;

        [DbField("vat4_id", Nullable = true, NullValue = 0)]
        public int Vat4ID = 0;

        public int GetVAT(int vatIndex)
        {
            switch (vatIndex)
            {
                case 2: return Vat2ID;
                case 3: return Vat3ID;
                case 4: return Vat4ID;
                default: return Vat1ID;
            }
        }

        [Obsolete("DO NOT USE; see TransArticle.GetPositionalVATOverride(int vatIndex)")]
        public void ApplyTo(DbArticle myArticle)
        {
            if (myArticle != null)
            {
                if (Vat1ID != 0) myArticle.Vat1ID = Vat1ID;
                if (Vat2ID != 0) myArticle.Vat2ID = Vat2ID;
                if (Vat3ID != 0) myArticle.Vat3ID = Vat3ID;
                if (Vat4ID != 0) myArticle.Vat4ID = Vat4ID;
            }
        }
    }
}
