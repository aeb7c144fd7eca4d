/*
 * Nested types turn price modification rows into sortable objects and lookup keys.
 * ArticlePriceModification reads one DataRow and fetches its price level and unit records through
 * static caches that all instances share and that are not cleared here. Instances sort by start
 * date, end date, price level, then unit. PriceKey pairs a price level id with a unit id, so a
 * price row and a modification can be matched by equality.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraEditors;

using QUAVORIX.SharedData.DbData;

using QUAVORIX.Admin.Components;

using QUAVORIX.Utilities;


using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlConnection = System.Data.SqlClient.SqlConnection;

namespace QUAVORIX.Admin
{
    public partial class PriceModificationsForm : Components.FormBase
    {
        #region inner classes

        public class ArticlePriceModification : IComparable
        {
            /// <summary>
            /// Cache keyed by price level id. A null result from SelectRecord is stored as well, so
            /// a missing level is queried only once.
            /// </summary>
            static Dictionary<int, DbDataRecord> priceLevelsById = new Dictionary<int, DbDataRecord>();
            /// <summary>
            /// Same caching for unit records. The ContainsKey check before Add keeps Add from
            /// throwing on a repeated id.
            /// </summary>
            static Dictionary<int, DbDataRecord> UOMsById = new Dictionary<int, DbDataRecord>();

            public readonly int ArticleId;
            public readonly int PricelevelId;
            public readonly string PricelevelCode;
            public readonly bool PlIsGlobal;
            public readonly int? UOMId;
            public readonly bool? UOMIsDef;
            public readonly decimal? UOMFactor;
            public readonly DateTime DtFrom;
            public readonly DateTime DtTo;

            public readonly decimal? Price;
            public readonly string Formula;

            /// <summary>
            /// A null row leaves every field at its default: ids 0, dates DateTime.MinValue,
            /// nullable fields null.
            /// </summary>
            public ArticlePriceModification(DataRow dr)
            {
                if (dr != null)
                {
                    ArticleId = SafeConvert.ToInt32(dr["ARTICLE_ID"]);

                    PricelevelId = SafeConvert.ToInt32(dr["PRICELEVEL_ID"]);
                    if (!priceLevelsById.ContainsKey(PricelevelId))
                        priceLevelsById[PricelevelId] = Components.Globals.SelectRecord("pricelevels", PricelevelId);

                    var priceLevel = priceLevelsById[PricelevelId];
                    // When the level record is not found, PricelevelCode stays null and PlIsGlobal
                    // stays false.
                    if (priceLevel != null)
                    {
                        PricelevelCode = SafeConvert.ToString(priceLevel["code"]);

                        PlIsGlobal = SafeConvert.ToBoolean(priceLevel["global_pricelevel"]);
                    }


                    // A DBNull unit leaves UOMId, UOMIsDef and UOMFactor all null, which CompareTo
                    // and PriceKey rely on.
                    if (dr["UOM_UNIT_ID"] != DBNull.Value)
                    {
                        UOMId = SafeConvert.ToInt32(dr["UOM_UNIT_ID"]);

                        if (!UOMsById.ContainsKey(UOMId.Value))
                        {
                            UOMsById.Add(UOMId.Value, Components.Globals.SelectRecord("uom_units", UOMId.Value));
                        }

                        var UOM = UOMsById[UOMId.Value];
                        if (UOM != null)
                        {
                            UOMIsDef = SafeConvert.ToBoolean(UOM["is_default"]);
                            UOMFactor = SafeConvert.ToDecimal(UOM["factor"]);
                        }                        
                    }

                    // DateTime.MinValue is passed as the fallback date.
                    DtFrom = SafeConvert.ToDate(dr["MODIFICATION_DATE"], DateTime.MinValue);
                    DtTo = SafeConvert.ToDate(dr["MODIFICATION_DATE_TO"], DateTime.MinValue);

                    if (dr["NEW_PRICE"] != DBNull.Value)
                        Price = SafeConvert.ToDecimal(dr["NEW_PRICE"]);

                    // An empty formula is left null, so Formula is either null or non-empty.
                    if (!string.IsNullOrEmpty(SafeConvert.ToString(dr["NEW_FORMULA"])))
                        Formula = SafeConvert.ToString(dr["NEW_FORMULA"]);
                }
            }

            /// <summary>
            /// Example: two records with equal dates and price levels 3 and 5 compare by level, so
            /// the one with level 3 returns -1 and sorts first.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj is ArticlePriceModification tt)
                {
                    if (DtFrom != tt.DtFrom)
                        return DtFrom.CompareTo(tt.DtFrom);

                    if (DtTo != tt.DtTo)
                        return DtTo.CompareTo(tt.DtTo);

                    if (PricelevelId != tt.PricelevelId)
                        return PricelevelId.CompareTo(tt.PricelevelId);

                    // A record without a unit sorts before one with a unit, and records that tie on
                    // all fields compare equal.
                    return Nullable.Compare(UOMId, tt.UOMId);
                }

                // Any other object, null included, makes this instance sort first.
                return -1;
            }
        }

        /// <summary>
        /// Two keys are equal only when both the price level id and the unit id match.
        /// </summary>
        private struct PriceKey : IEquatable<PriceKey>
        {
            public int PLId;
            public int UOMId;

            public PriceKey(DataRow dr)
            {
                PLId = SafeConvert.ToInt32(dr["pricelevel_id"]);
                UOMId = SafeConvert.ToInt32(dr["uom_unit_id"]);
            }

            public PriceKey(ArticlePriceModification prcMod)
            {
                PLId = prcMod.PricelevelId;
                // A missing unit goes through SafeConvert, so its id is whatever SafeConvert
                // returns for null. The DataRow constructor converts its unit column the same way.
                UOMId = SafeConvert.ToInt32(prcMod.UOMId);
            }

            public bool Equals(PriceKey other)
            {
                return PLId == other.PLId && UOMId == other.UOMId;
            }
        }

        #endregion
    }
}
