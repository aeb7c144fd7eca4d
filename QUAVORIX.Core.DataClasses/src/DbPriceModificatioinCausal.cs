/*
 * Maps a row of price_modification_causals: a coded, described cause that carries a priority. The
 * nested Priority enum names five levels, but the column is read into a decimal, so a stored value
 * need not match any of them.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("price_modification_causals")]
    [SerializationMap("DbPriceModificatioinCausal-619bfb05-1c3a-43cb-a54a-92ea2e860e2f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPriceModificatioinCausal")]
    public class DbPriceModificatioinCausal : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        [DbField("description")]
        public string Description;
        /// <summary>
        /// A null priority column is held as 0, which is the Medium level of Priority.
        /// </summary>
        [DbField("priority", Nullable = true, NullValue = 0)]
        public decimal ModificationPriority;
        /// <summary>
        /// Levels are spaced 100 apart, from VeryLow at -200 to VeryHigh at 200, with Medium at 0.
        /// Each member carries a Trl_T display text.
        /// </summary>
        [SerializationMap("DbPriceModificatioinCausal+Priority-8b3d0fb5-b540-4530-b2d6-08f28d92777b")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPriceModificatioinCausal+Priority")]
        public enum Priority : int
        {
            [Trl_T("Very low priority")]
            VeryLow = -200,
            [Trl_T("Low priority")]
            Low = -100,
            [Trl_T("Medium priority")]
            Medium = 0,
            [Trl_T("High priority")]
            High = 100,
            [Trl_T("Very high priority")]
            VeryHigh = 200

        }
    }
}
