/*
 * Reads prices, discounts, promotions, units, VAT, payments, denominations, currencies, tills and
 * shops for the front end. It mixes SQL against the local database with lists and caches already
 * held by the class. The price path starts from cached base prices, overlays the price
 * modifications in force on the bookkeeping date, then recalculates formula prices. Measure unit
 * types and discounts are read from a cache first, which is filled on a miss. Pricelevels, VATs,
 * taxes, currencies and promotions are scanned in memory. VATs are adjusted by region-bound
 * overrides and scheduled modifications unless the transaction is a storno.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using CurrencyData = QUAVORIX.Core.DataClasses.DbCurrency;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB
        :IDisposable,IArticleRepository, IDiscountRepository, IPaymentRepository,
        IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, 
        ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository,
        ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {
        /// <summary>
        /// Builds the effective price list of an article for a price level, shop and bookkeeping
        /// date. It starts from the cached prices and overlays the modifications in force on that
        /// date. Modified prices that had no base price are inserted, and formula prices are
        /// recalculated at the end. Matched base prices are changed in place.
        /// </summary>
        public DbPrice[] GetPricesByArticleID(int articleID, int pricelevelID, int shopID, DateTime bookkeepingDate)
        {
            System.Collections.Generic.List<DbPrice> prices = new System.Collections.Generic.List<DbPrice>();
            // Collects prices that come only from modifications, keyed by PriceKey, so a later
            // modification for the same key replaces an earlier one.
            System.Collections.Generic.Dictionary<PriceKey, DbPrice>
                priceModPriceToAdd = new System.Collections.Generic.Dictionary<PriceKey, DbPrice>();
            prices.AddRange(GetPricesByArticleIDByCache(articleID, pricelevelID, shopID));
            // A modification is in force when it starts on or before the bookkeeping date and ends
            // on or after it. A missing end date is taken as the next day, so open-ended
            // modifications always pass. When the priority column exists, rows sort by causal
            // priority ascending first, so higher values are processed last and overwrite earlier
            // ones. The {4} subquery limits rows to the price levels of the fallback chain.
            string sqlstat =
                string.Format(
                    "SELECT pm.*, pl.global_pricelevel PLIsGlobal, CAST(pl.code AS VARCHAR(20)) PLCode, uom.is_default UOMIsDef, uom.factor UOMFactor, plf.priority priority " +
                    "FROM price_modifications pm LEFT OUTER JOIN uom_units uom ON uom.id = pm.uom_unit_id " +
                    "LEFT OUTER JOIN pricelevels pl ON pl.id = pm.pricelevel_id " +
                    "LEFT OUTER JOIN price_modification_causals pmc ON pm.price_mod_causal_id = pmc.id " +
                    "INNER JOIN ({4}) plf ON plf.id = pl.id WHERE article_id={0} " +
                    "AND DATE(modification_date) <= DATE('{1}') AND DATE(COALESCE(modification_date_to, '{3}')) >=  DATE('{1}') " +
                    "ORDER BY {5}modification_date, COALESCE(modification_date_to, DATE('{2}')), pm.pricelevel_id, uom_unit_id", 
                    articleID,
                    bookkeepingDate.ToString("yyyy-MM-dd"),
                    new DateTime(2010, 1, 1).ToString("yyyy-MM-dd"), 
                    bookkeepingDate.AddDays(1).ToString("yyyy-MM-dd"),
                    GetSqlStatSelectFallbacks(pricelevelID, shopID),
                    FieldExists("price_modification_causals", "priority")? 
                    string.Format("COALESCE(pmc.priority, {0}), ", 0):"");

            DbPriceModification[] pricesModification;
            // A failed query is logged and treated as no modifications, so the cached prices are
            // still returned with recalculated formulas.
            try
            {
                pricesModification = SelectObjectArray<DbPriceModification>(sqlstat, int.MaxValue, false);
            }
            catch (Exception excp) 
            {
                Trace.LogException(excp);
                pricesModification = new DbPriceModification[0];
            }
            if (pricesModification.Length > 0)
            {
                for (int i = 0; i < pricesModification.Length; i++)
                {
                    DbPriceModification priceMod = pricesModification[i];
                    PriceKey priceModKey = new PriceKey(priceMod);
                    
                    bool matched = false;
                    // Only the first base price with an equal key is touched; both branches below
                    // end the scan with break.
                    for (int j = 0; j < prices.Count; j++)
                    {
                        DbPrice price = prices[j];
                        PriceKey priceKey = new PriceKey(price);

                        if (priceKey.Equals(priceModKey))
                        {
                            matched = true;
                            // A modification carrying a price or a formula replaces the base
                            // price; one carrying neither removes the matched base price from the
                            // list.
                            if (priceMod.NewPrice != null || !string.IsNullOrEmpty(priceMod.NewFomula))
                            {
                                // Only time-limited modifications keep the pre-change value in
                                // OriginalPrice and record their causal; open-ended ones simply
                                // become the new price.
                                if (priceMod.ModificationDateTo != null)
                                {
                                    price.OriginalPrice = price.Price;
                                    if (priceMod.PriceModificationCausalId != 0)
                                        price.PriceModificationCausalId = priceMod.PriceModificationCausalId;
                                }
                                // A formula-only modification sets Price to 0 here;
                                // RecalculatePricesFormulas computes the value later.
                                price.Price = priceMod.NewPrice == null ? 0 : priceMod.NewPrice.Value;
                                price.Formula = priceMod.NewFomula;
                                // Non-standard fields are merged by name: existing fields take the
                                // modification's value, new ones are appended, then the list is
                                // sorted.
                                foreach (NonStandardField modField in priceMod.OtherFields)
                                {
                                    bool fieldFound = false;
                                    foreach (NonStandardField priceField in price.OtherFields)
                                    {
                                        if (priceField.Name == modField.Name)
                                        {
                                            fieldFound = true;
                                            priceField.Value = modField.Value;
                                            break;
                                        }
                                    }
                                    if (!fieldFound)
                                        price.OtherFields.Add(modField);
                                }
                                price.OtherFields.Sort();
                                break;
                            }
                            else // un-apply prezzi scontati
                            {
                                prices.RemoveAt(j);
                            }
                            break;
                        }
                    }
                    // An unmatched modification becomes a new price only if it carries a price or
                    // formula; one with neither has nothing to remove and is ignored. Priority,
                    // global flag, level code, default-unit flag and unit factor are read from the
                    // query's column aliases.
                    if (!matched)
                    {
                        if (priceMod.NewPrice != null || !string.IsNullOrEmpty(priceMod.NewFomula))
                        {
                            priceModPriceToAdd[priceModKey] = new DbPrice(priceMod.ArticleID, priceMod.NewPrice == null ? 0 : priceMod.NewPrice.Value, priceMod.NewFomula, priceMod.PricelevelID, priceMod.UomUnitID, SafeConvert.ToDecimal(priceMod["Priority"]), SafeConvert.ToBoolean(priceMod["PLIsGlobal"]), SafeConvert.ToString(priceMod["PLCode"]), SafeConvert.ToBoolean(priceMod["UOMIsDef"]), SafeConvert.ToDecimal(priceMod["UOMFactor"]));
                            foreach (NonStandardField field in priceMod.OtherFields)
                            {
                                priceModPriceToAdd[priceModKey].OtherFields.Add(field);
                            }
                            priceModPriceToAdd[priceModKey].OtherFields.Sort();
                            // Same rule as for matched prices: the causal is kept only for
                            // time-limited modifications.
                            if (priceMod.PriceModificationCausalId != 0 && priceMod.ModificationDateTo != null)
                                priceModPriceToAdd[priceModKey].PriceModificationCausalId =
                                    priceMod.PriceModificationCausalId;
                        }
                    }
                }
                // Each added price goes before the first existing price that is not greater than
                // it under DbPrice's > operator, keeping the order that operator defines. Example:
                // with [A, B], where A > price and B is not, idx stops at 1, giving [A, price, B].
                foreach (DbPrice price in priceModPriceToAdd.Values)
                {
                    int idx = 0;
                    for (;
                        idx < prices.Count
                        && prices[idx] > price;
                        idx++)
                    {
                    }
                    prices.Insert(idx, price);
                }
            }
            // Formula prices are computed only after every modification has been applied, using
            // the system round factor.
            DbPrice.RecalculatePricesFormulas(prices, SystemParameters.RoundFactor);
            return prices.ToArray();
        }

        /// <summary>
        /// Loads base prices for an article, limited to the levels of the fallback chain. The CASE
        /// comparison keeps unit-specific prices only for articles with a unit group, and unit-less
        /// prices only for articles without one. Rows sort by fallback priority descending, with a
        /// missing priority mapped to int.MinValue so it sorts last. Ties go to global levels
        /// first, then level code, then the default unit, then larger unit factor.
        /// </summary>
        protected DbPrice[] GetPrices(int articleID, int pricelevelId, int shopId)
        {
            string sqlstat = string.Format("SELECT p.*, pl.global_pricelevel PLIsGlobal, CAST(pl.code AS VARCHAR(20)) PLCode, uu.is_default UOMIsDef, uu.factor UOMFactor, plf.priority priority FROM articles a INNER JOIN prices p ON (a.id = p.article_id) INNER JOIN pricelevels pl ON (pl.id = p.pricelevel_id) INNER JOIN ({1}) plf ON (plf.id = pl.id) LEFT JOIN uom_units uu ON (uu.id =p.uom_unit_id)" + " WHERE a.id = {0} AND (CASE WHEN a.uom_group_id IS NULL THEN 0 ELSE 1 END) = (CASE WHEN p.uom_unit_id IS NULL THEN 0 ELSE 1 END) ORDER BY COALESCE(plf.priority, {2}) DESC, pl.global_pricelevel DESC, pl.code, uu.is_default DESC, uu.factor DESC", articleID, GetSqlStatSelectFallbacks(pricelevelId, shopId), int.MinValue);
            DbPrice[] prices = SelectObjectArray<DbPrice>(sqlstat, int.MaxValue, false);
            return prices;
        }

        /// <summary>
        /// Returns null, not an empty array, when price change approval is off for the shop or the
        /// article. Otherwise it returns the approvals covering the bookkeeping date for this
        /// article and shop, newest start first.
        /// </summary>
        public DbNewPriceApproval[] GetNewPriceApprovals(DbArticle article, DateTime bookkeepingDate)
        {
            if (!BL.DB.Shop.ApprovePriceChange || !article.ApprovePriceChange)
                return null;

            string sqlstat =
                $"SELECT * FROM price_change_approvals WHERE valid_from<={QUAVORIX.DbHelper.SqlHelper.TO_DATE(bookkeepingDate, false)} AND valid_to>={QUAVORIX.DbHelper.SqlHelper.TO_DATE(bookkeepingDate, false)} AND article_id={article.ID} AND shop_id={Shop.ID} ORDER BY valid_from DESC";

            DbNewPriceApproval[] results =
                BL.DB.SelectObjectArray<DbNewPriceApproval>(sqlstat, int.MaxValue,
                    false);
            return results;
        }
        public DbUOMUnit[] GetUOMsByGroupID(int uomGroupID)
        {
            // Units sort by is_default ascending, so non-default units come before the default
            // one, then by larger factor first.
            string sqlstat = string.Format("SELECT * FROM uom_units WHERE uom_group_id={0} ORDER BY is_default, factor DESC", uomGroupID);
            return SelectObjectArray<DbUOMUnit>(sqlstat, int.MaxValue, false);
        }

        public DbUOMUnit GetUOMByID(int uomID)
        {
            string sqlstat = string.Format("SELECT * FROM uom_units WHERE id={0}", uomID);
            return SelectObject<DbUOMUnit>(sqlstat, false);
        }

        public DbMeasureUnit GetMeasureUnitByID(int measureUnitID)
        {
            string sqlstat = string.Format("SELECT * FROM measure_units WHERE id={0}", measureUnitID);
            DbMeasureUnit measureUnit = SelectObject<DbMeasureUnit>(sqlstat, false);
            // Translation uses the operator's language.
            CheckLanguage("lan_measure_units", measureUnit, Trl.OperatorLanguageID, -1);
            return measureUnit;
        }

        public DbMeasureUnit.MeasureUnitTypes GetMeasureUnitTypeByID(int measureUnitID)
        {
            DbMeasureUnit.MeasureUnitTypes measureUnitType;
            // Cached per measure unit ID. On a miss the type column is read, and a value
            // SafeConvert cannot turn into an int falls back to STANDARD. That fallback is cached
            // too. TryAdd leaves in place an entry added meanwhile.
            if (!DbCache.CacheMeasureUnitType.TryGetValue(measureUnitID, out measureUnitType))
            {
                string sqlstat = $"SELECT measure_unit_type FROM measure_units WHERE id ={measureUnitID}";
                measureUnitType =
                    (DbMeasureUnit.MeasureUnitTypes)
                    SafeConvert.ToInt32(BL.DB.ExecuteScalar(sqlstat), (int)DbMeasureUnit.MeasureUnitTypes.STANDARD);
                DbCache.CacheMeasureUnitType.TryAdd(measureUnitID, measureUnitType);
            }
            return measureUnitType;
        }

        public DbDiscount GetDiscountByID(int ID)
        {
            return GetDiscountByID(ID, false);
        }

        /// <summary>
        /// A cache hit returns a copy of the cached discount, after BL.PM.ModifyRecordData runs on
        /// it and its discount values, so the cached object itself is not handed out. On a miss the
        /// row and its values are loaded and a copy is cached. A missing discount is not cached and
        /// is queried again on every call.
        /// </summary>
        public DbDiscount GetDiscountByID(int ID, bool skipCheckLanguage)
        {
            DbDiscount discount;
            if (cachedDiscounts.TryGetValue(ID, out discount))
            {
                discount = (DbDiscount)discount.GetACopy();
                BL.PM.ModifyRecordData(discount);
                foreach (DbDiscountValue discountValue in discount.CachedDiscountValues)
                    BL.PM.ModifyRecordData(discountValue);
            }
            else
            {
                string sqlstat = string.Format("SELECT * FROM discounts WHERE id={0}", ID);
                discount = SelectObject<DbDiscount>(sqlstat, false);
                if (discount != null)
                {
                    discount.CachedDiscountValues = GetDiscountValuesByDiscountID(ID);
                    cachedDiscounts.Add(ID, (DbDiscount)discount.GetACopy());
                }
            }
            if (!skipCheckLanguage)
                CheckItemMultiLanguage(discount);
            return discount;
        }

        public DbDiscount GetDiscountByCode(string code)
        {
            string sqlstat = string.Format("SELECT * FROM discounts WHERE code={0}", SqlHelper.Quote(code));
            DbDiscount discount = SelectObject<DbDiscount>(sqlstat, false);
            CheckItemMultiLanguage(discount);
            return discount;
        }

        /// <summary>
        /// For a cached discount, the cached array itself is returned after ModifyRecordData runs
        /// on each element. Otherwise values are read ordered by price level and threshold and are
        /// not cached here.
        /// </summary>
        public DbDiscountValue[] GetDiscountValuesByDiscountID(int ID)
        {
            string sqlstat;
            if (cachedDiscounts.ContainsKey(ID))
            {
                foreach (DbDiscountValue dv in cachedDiscounts[ID].CachedDiscountValues)
                    BL.PM.ModifyRecordData(dv);
                return cachedDiscounts[ID].CachedDiscountValues;
            }
            sqlstat = string.Format("SELECT * FROM discount_values WHERE discount_id={0} ORDER BY pricelevel_id, threshold", ID);
            return SelectObjectArray<DbDiscountValue>(sqlstat, int.MaxValue, false);
        }

        /// <summary>
        /// Linear scan over the promotions loaded in BL.PRM. The first with the ID wins; null when
        /// none match or none are loaded.
        /// </summary>
        public DbPromotion GetPromotionByID(int ID)
        {
            if (BL.PRM.Promotions == null)
                return null;

            for (int i = 0; i < BL.PRM.Promotions.Length; i++)
            {
                if (BL.PRM.Promotions[i].ID == ID)
                    return BL.PRM.Promotions[i];
            }
            return null;
        }

        /// <summary>
        /// Applies translations in the given language to each loaded promotion, and also to its
        /// actions when the action translation table exists.
        /// </summary>
        public void SetPromotionsLanguage(int languageId)
        {
            if (BL.PRM.Promotions != null)
            {
                foreach (var promotion in BL.PRM.Promotions)
                {
                    CheckLanguage("lan_promotions", promotion, languageId, -1);
                    if (TableExists("lan_promotion_actions") && promotion.Actions != null)
                    {
                        for (int i = 0; i < promotion.Actions.Length; i++)
                            CheckLanguage("lan_promotion_actions", promotion.Actions[i], languageId, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a scanned barcode to a promotion. An activation record, exact or wildcard,
        /// wins. Otherwise the code is read either as a GS1 voucher, whose serial becomes the fixed
        /// part, or as a variable barcode. For a variable barcode, the length beyond 11 characters
        /// picks the type and the fixed-part length. promoBarcode stays null on that second path.
        /// </summary>
        public bool GetPromotionActivationRecordByBarcode(BarcodeInfo info, out DbPromotion promotionData, out DbPromotionBarcode promoBarcode)
        {
            bool isPromotionActive = false;
            promotionData = null;
            string barcode = info.Barcode;

            DbPromotion.VariableBarcodeType barcodeType = DbPromotion.VariableBarcodeType.STANDARD;

            promoBarcode = this.GetPromotionActivationRecordByBarcode(barcode);
            if (promoBarcode != null)
            {
                promotionData = this.GetPromotionByID(promoBarcode.PromotionID);
                isPromotionActive = (promotionData != null);
            }
            else
            {
                string barcodeFixedPart = null;

                // Voucher Promotion EAN128 code
                if (TransPromotion.VoucherPromotionData.IsValidVoucherPromotionData(info))
                {
                    barcodeFixedPart = info.GS1.GetString(21); //numero seriale del coupon
                    barcodeType = DbPromotion.VariableBarcodeType.VOUCHER;
                }
                else
                {
                    // Example: a 13-character code gives 2, so CASH with the first 2 characters as
                    // fixed part. 14 gives 3, PERCENTAGE. 16 gives 5, and 5 minus 1 is 4, so
                    // WHITELIST with a 4-character fixed part. A surplus matching no branch keeps
                    // STANDARD and uses the whole surplus as the fixed-part length.
                    var digitsForVariablePart = barcode.Length - 11;
                    // A code of 11 characters or fewer leaves barcodeFixedPart null, so no
                    // promotion lookup happens and the result is false.
                    if (digitsForVariablePart > 0)
                    {
                        if (digitsForVariablePart == 2)
                            barcodeType = DbPromotion.VariableBarcodeType.CASH;
                        else if (digitsForVariablePart == 3)
                            barcodeType = DbPromotion.VariableBarcodeType.PERCENTAGE;
                        else if (digitsForVariablePart - 1 >= 4 &&
                                 digitsForVariablePart - 1 <= 16)
                        {
                            barcodeType = DbPromotion.VariableBarcodeType.WHITELIST;
                            digitsForVariablePart -= 1;
                        }
                        else if (digitsForVariablePart - 3 >= 4 &&
                                 digitsForVariablePart - 3 <= 16 && barcode.StartsWith("*") && barcode.EndsWith("*"))
                        {
                            // A whitelist code wrapped in '*' on both ends loses the two
                            // asterisks, so the surplus drops by 2 to match the trimmed barcode,
                            // and by 1 more for the whitelist fixed part.
                            barcodeType = DbPromotion.VariableBarcodeType.WHITELIST;
                            barcode = barcode.Trim('*');
                            digitsForVariablePart -= 3;
                        }

                        barcodeFixedPart = barcode.Substring(0, digitsForVariablePart);
                    }
                }

                // Searches promotions generating variable barcodes with this fixed part and type.
                // Even when one is found, the result is true only for voucher promotions, or for
                // whitelist promotions while the database manager is online. promotionData is
                // returned either way.
                if (!string.IsNullOrEmpty(barcodeFixedPart))
                {
                    string sqlString =
                        $"SELECT id FROM promotions WHERE activation_mode = 3 AND generate_variable_barcode = 1 AND variable_bcd_fixedpart = {SqlHelper.Quote(barcodeFixedPart)} AND variable_bdc_promo_type = {(int)barcodeType}";
                    object result = ExecuteScalar(sqlString);
                    promotionData = GetPromotionByID(SafeConvert.ToInt32(result));
                    if (promotionData != null)
                        isPromotionActive = promotionData.VariableBarcodePromoType == DbPromotion.VariableBarcodeType.VOUCHER ||
                            (promotionData.IsVariableBarcodeWithWhitelist && _dbm.Online);
                }
            }
            return isPromotionActive;
        }

        /// <summary>
        /// Tries the exact activation barcode first. If there is none, the in-memory wildcard list
        /// is matched and a non-negative index selects the record.
        /// </summary>
        public DbPromotionBarcode GetPromotionActivationRecordByBarcode(string barcode)
        {
            string sqlstat = string.Format("SELECT * FROM promotion_barcodes WHERE activation_barcode={0}", SqlHelper.Quote(barcode));

            DbPromotionBarcode promoBarcode = SelectObject<DbPromotionBarcode>(sqlstat, false);

            if (promoBarcode == null && GetWildcardMatch(barcode, wildcardPromotionBarcodes) is int index && index > -1)
                return wildcardPromotionBarcodes[index];

            return promoBarcode;
        }

        /// <summary>
        /// Excludes barcodes containing '?' or '#'. With no ORDER BY, which matching row comes
        /// first is up to the database.
        /// </summary>
        public DbPromotionBarcode GetFirstPromotionActivationRecordNoWildcard(int promotionID)
        {
            string sqlstat = string.Format("SELECT * FROM promotion_barcodes WHERE promotion_id={0} AND activation_barcode NOT LIKE '%?%' AND activation_barcode NOT LIKE '%#%'", promotionID);
            DbPromotionBarcode[] result = SelectObjectArray<DbPromotionBarcode>(sqlstat, int.MaxValue, false);
            if (result != null && result.Length > 0)
                return result[0];
            else
                return null;
        }
        /// <summary>
        /// Comments are read by ID here, or by numeric code below, and translated before return; a
        /// missing row gives null.
        /// </summary>
        public DbArticleComment GetArticleCommentByID(int ID)
        {
            string sqlstat = string.Format("SELECT * FROM comments WHERE id={0}", ID);
            DbArticleComment comment = SelectObject<DbArticleComment>(sqlstat, false);
            CheckItemMultiLanguage(comment);
            return comment;
        }

        public DbArticleComment GetArticleCommentByCode(int code)
        {
            string sqlstat = string.Format("SELECT * FROM comments WHERE code={0}", code);
            DbArticleComment comment = SelectObject<DbArticleComment>(sqlstat, false);
            CheckItemMultiLanguage(comment);
            return comment;
        }

        public DbPricelevel GetPricelevelByID(int ID)
        {
            return GetPricelevelByID(ID, false);
        }

        /// <summary>
        /// Unless skipConversion is set, the ID is first mapped through the shop's price-level
        /// conversions. The level is then taken from the in-memory Pricelevels list and translated.
        /// Returns null when absent.
        /// </summary>
        public DbPricelevel GetPricelevelByID(int ID, bool skipConversion)
        {
            if (!skipConversion)
                ID = GetConvertedPricelevelID(ID);
            var pricelevel = Pricelevels.FirstOrDefault(a => a.ID == ID);
            if (pricelevel != null)
                CheckItemMultiLanguage(pricelevel);
            return pricelevel;
        }

        /// <summary>
        /// All conversions are scanned without stopping, and ID changes as matches are found, so a
        /// later entry can convert an already converted ID. Example: [A→B, B→C] for the current
        /// shop gives C, while [B→C, A→B] gives B. Conversions for other shops are ignored.
        /// </summary>
        public int GetConvertedPricelevelID(int ID)
        {
            if (ShopPricelevelConversions != null)
                foreach (DbShopPricelevelConversion conversion in ShopPricelevelConversions)
                    if (conversion.FromPricelevelID == ID && conversion.ShopID == Shop.ID)
                        ID = conversion.ToPricelevelID;
            return ID;
        }

        public DbVat GetVatByID(int ID, DateTime bookkeepingDate) => GetVatByID(ID, bookkeepingDate, null);

        /// <summary>
        /// The VAT comes from the in-memory Vats, and unknown IDs return null. For any transaction
        /// that is not a storno, region-bound overrides apply first and scheduled modifications
        /// second, both through VATModificationsLogic. Apply takes vat by ref, so each later
        /// modification sees the earlier results.
        /// </summary>
        public DbVat GetVatByID(int ID, DateTime bookkeepingDate, Transaction transaction)
        {
            DbVat vat = null;
            for (int i = 0; i < Vats.Length; i++)
                if (Vats[i].ID == ID)
                {
                    vat = Vats[i];
                    break;
                }
            if (vat != null)
            {
                if (transaction == null || !transaction.IsStornoTransaction)
                {
                    // An override is considered only when its region is among the system regions.
                    foreach (DbVatOverride modification in this.VatOverrides)
                    {
                        bool ok = false;
                        foreach (DbRegion region in SystemParameters.Regions)
                            if (region.ID == modification.RegionID)
                            {
                                ok = true;
                                break;
                            }
                        if (ok && VATModificationsLogic.Instance.ShouldApply(vat, modification, SystemParameters))
                            VATModificationsLogic.Instance.Apply(modification, SystemParameters.Country, this.LocalDBAccess, ref vat);
                    }

                    foreach (VATModificationBase.IScheduledVATModification modification in this.VatModifications)
                    {
                        // A scheduled modification without a region counts everywhere. One with a
                        // region needs that region among the system regions, and its applicability
                        // is checked against the bookkeeping date.
                        bool ok = !modification.RegionId.HasValue;
                        if (!ok)
                            foreach (DbRegion region in SystemParameters.Regions)
                                if (region.ID == modification.RegionId.Value)
                                {
                                    ok = true;
                                    break;
                                }
                        if (ok && VATModificationsLogic.Instance.ShouldApply(vat, modification, SystemParameters, bookkeepingDate: bookkeepingDate))
                            VATModificationsLogic.Instance.Apply(modification, SystemParameters.Country, this.LocalDBAccess, ref vat);
                    }
                }
            }
            return vat;
        }

        /// <summary>
        /// Scans every manual tax without stopping, so with duplicate IDs the last one wins; null
        /// when none match.
        /// </summary>
        public DbManualTax GetTaxByID(int ID)
        {
            DbManualTax tax = null;
            for (int i = 0; i < ManualTaxes.Length; i++)
                if (ManualTaxes[i].ID == ID)
                    tax = ManualTaxes[i];
            return tax;
        }

        /// <summary>
        /// The row is used only for its ID. The result goes through GetPricelevelByID, so shop
        /// conversion applies and the returned object comes from the in-memory list, possibly a
        /// different level from the one matching the code.
        /// </summary>
        public DbPricelevel GetPricelevelByCode(string code)
        {
            string sqlstat = $"SELECT * FROM pricelevels WHERE CAST(code AS VARCHAR(20)) = {SqlHelper.Quote(code)}";
            DbPricelevel result = SelectObject<DbPricelevel>(sqlstat, false);
            if (result == null)
                return null;
            return GetPricelevelByID(result.ID);
        }

        /// <summary>
        /// Both filters are switched off by sentinel values inside the SQL: an ID below 0 drops the
        /// ID filter, and a type converted to 0 drops the type filter. Example: the defaults give
        /// (-1&lt;0 OR id=-1) AND (0=0 OR payment_type=0), so all payments are returned ordered by
        /// code.
        /// </summary>
        private DbPayment[] GetPaymentsData(DbPayment.PaymentType? paymentType = null, int ID = -1)
        {
            int type = SafeConvert.ToInt32(paymentType);
            string sqlstat =
                string.Format(
                    "SELECT * FROM payments WHERE ({0}<0 OR id={1})" + // ID
                    " AND({2}=0 OR payment_type={3})" + // Type
                    " ORDER BY code",
                    ID, ID,
                    type, type);
            return SelectObjectArray<DbPayment>(sqlstat, int.MaxValue, false);
        }

        /// <summary>
        /// Passes -1 as the language ID.
        /// </summary>
        public DbPayment[] GetPayments() => GetPayments(-1);

        /// <summary>
        /// Translations apply only when multi-language is active; the type-filtered overload below
        /// returns untranslated payments.
        /// </summary>
        public DbPayment[] GetPayments(int languageID)
        {
            DbPayment[] payments = GetPaymentsData();
            if (MultiLanguageActive)
                foreach (DbPayment p in payments)
                    CheckLanguage("lan_payments", p, languageID, -1);
            return payments;
        }

        public DbPayment[] GetPayments(DbPayment.PaymentType paymentType)
        {
            return GetPaymentsData(paymentType);
        }

        /// <summary>
        /// The payment comes from DbCache. A till-specific row in till_pay_printer_overrides
        /// replaces its Printer setting; Enum.Parse matches by name case-insensitively or by
        /// numeric value. Translation runs afterwards.
        /// </summary>
        public DbPayment GetPaymentByID(int ID)
        {
            DbPayment payment = DbCache.GetItemById<DbPayment>(ID, null);
            if (payment != null)
            {
                string sql = $"SELECT printout_type FROM till_pay_printer_overrides WHERE till_id={Till.ID} AND payment_id={ID}";
                object printoutType = ExecuteScalar(sql);
                if (printoutType != null)
                    payment.Printer = (DbPayment.PrintoutType)Enum.Parse(typeof(DbPayment.PrintoutType), printoutType.ToString(), true);

                CheckItemMultiLanguage(payment);
            }
            return payment;
        }

        /// <summary>
        /// A missing shop becomes ID 0, which skips the region lookup and yields the amounts with
        /// no region.
        /// </summary>
        public DbNoteAmount[] GetNoteAmounts()
        {
            return GetNoteAmounts(Shop == null ? 0 : Shop.ID);
        }

        /// <summary>
        /// With multiple countries, the shop's location leads to a region. If that region has no
        /// amounts, the owner chain is climbed one level at a time, at most
        /// transactionTransmissionTimeout times, stopping at the first region with amounts or at
        /// region 0. Example: if region 5 has none and its owner 2 has some, region 2's amounts are
        /// returned. An empty outcome falls back to amounts with no region, largest amount first.
        /// </summary>
        public DbNoteAmount[] GetNoteAmounts(int ShopId)
        {

            DbNoteAmount[] result = new DbNoteAmount[0];
            int locationId;
            int regionId;
            int test = 0;
            // The int casts expect the scalar queries to return an int. A zero location or region
            // skips straight to the no-region fallback.
            if (SystemParameters.MultiCountry && ShopId > 0 && (locationId = (int)ExecuteScalar(
						string.Format("SELECT COALESCE(location_id, 0) id FROM shops WHERE id={0}", ShopId))) > 0)
                if ((regionId = (int)ExecuteScalar(
                        string.Format("SELECT COALESCE(region_id, 0) id FROM locations WHERE id={0}", locationId))) > 0)
                {
                    result = SelectObjectArray<DbNoteAmount>(
                        string.Format(
                            "SELECT * FROM note_amounts WHERE region_id={0} ORDER BY amount DESC, is_coin",
                            regionId),
                        int.MaxValue,
                        false);

                    while ((result == null || result.Length == 0) && regionId > 0 && test++ < transactionTransmissionTimeout)
                    {
                        regionId = (int)ExecuteScalar(
                            $"SELECT COALESCE(owner_region_id, 0) id FROM regions WHERE id={regionId}");
                        if (regionId > 0)
                            result = SelectObjectArray<DbNoteAmount>(
                                $"SELECT * FROM note_amounts WHERE region_id={regionId} ORDER BY amount DESC, is_coin",
                                int.MaxValue,
                                false);
                    }
                }

            if (result == null || result.Length == 0)
                result = SelectObjectArray<DbNoteAmount>(
                    "SELECT * FROM note_amounts WHERE region_id is null ORDER BY amount DESC, is_coin",
                    int.MaxValue,
                    false);

            return result;
        }

        public DbCurrencyDenominations[] GetCurrencyDenominations(int currencyId)
        {
            // Denominations of one currency, largest amount first.
            string sqlstat = string.Format(
                "select * from currency_denominations where currency_id={0} order by amount desc",
                currencyId);
            DbCurrencyDenominations[] result = SelectObjectArray<DbCurrencyDenominations>(
                sqlstat,
                int.MaxValue,
                false);

            return result;
        }
        /// <summary>
        /// Looks up the loaded currencies by exact, case-sensitive code; 0 means not found.
        /// </summary>
        public int GetCurrencyIdByCode(string code)
        {
            var currency = _availableCurrencies.Where(x => x.Code == code).FirstOrDefault();
            if (currency != null)
                return currency.ID;
            else
                return 0;
        }

        public DbCurrency GetCurrencyByID(int currencyID)
        {
            // Returns null when no loaded currency has the ID.
            return _availableCurrencies.Where(ac => ac.ID == currencyID).FirstOrDefault();
        }
        public CurrencyData[] GetCurrencies()
        {
            // Callers get a new array each time, but the currency objects are the loaded ones.
            return _availableCurrencies.ToArray();
        }

        public DbTill GetTillByID(int tillID)
        {
            string sqlstat = string.Format("SELECT * FROM tills WHERE id={0}", tillID);
            DbTill result = SelectObject<DbTill>(sqlstat, false);
            return result;
        }

        public DbShop GetShopByID(int shopID)
        {
            string sqlstat = string.Format("SELECT * FROM shops WHERE id={0}", shopID);
            DbShop result = SelectObject<DbShop>(sqlstat, false);
            return result;
        }

        public DbShop GetShopByCode(string shopCode)
        {
            // The code is quoted through SqlHelper.Quote; a missing shop gives null.
            string sqlstat = "SELECT * FROM shops WHERE code=" + QUAVORIX.DbHelper.SqlHelper.Quote(shopCode);
            DbShop result = SelectObject<DbShop>(sqlstat, false);
            return result;
        }
    }
}
