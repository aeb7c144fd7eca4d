/*
 * Applies a location's region hierarchy on top of a DbSystemParameters object, writes
 * region-specific payment settings into the payments table, and builds promotions from
 * automatically generated menus. ApplyRegionSettings walks the region tree in order, so a value
 * set by a later region replaces one set by an earlier region, and a value equal to its "unset"
 * marker (-1, empty string, Undefined, NONE, Other, null) leaves the current value alone. It also
 * collects a currency ratio across the walk and then calls DoDbConfigurationOverriding for each
 * region and OverridePaymentsWithRegionalData once at the end. LoadMenuPromotionsData is
 * independent of the region logic: it turns menu rows and their items into DbPromotion objects and
 * hands them to BL.PM.LoadPromotions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using System.Collections;
using System.Linq.Expressions;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {


        /// <summary>
        /// Mutates newSystemParameters in place and returns nothing; on a country mismatch it
        /// returns before any field, including Regions, is touched.
        /// </summary>
        public void ApplyRegionSettings(int locationID, DbSystemParameters newSystemParameters)
        {
            // sum holds the denominator and numbers the numerator of the base currency ratio; both
            // start at 1, so a tree that sets neither gives a ratio of 1.
            decimal sum = decimal.One;
            decimal numbers = decimal.One;

            int locationRegionID = Convert.ToInt32(ExecuteScalar($"SELECT region_id FROM locations WHERE id={locationID}"));
            // The foreach below relies on this list being ordered from the top region down to the
            // location's own region.
            var regions = GetRegionTree(locationRegionID);

            // Countries marked Other are ignored. For example, with system country A and tree
            // countries [Other, A, B], country B makes the count 1, so a non multi-country system
            // stops here.
            if (!newSystemParameters.MultiCountry && regions.Select(r => r.Country).Where(c => c != DbSystemParameters.CountryCodes.Other && c != newSystemParameters.Country).Count() > 0)
            {
                Trace.Trc("**************************************************************************************");
                Trace.Trc("WARNING - System is NOT multi-country while regions are defined on multiple countries.");
                Trace.Trc("**************************************************************************************");
                return;
            }

            // A new list is stored so the loop and OverridePaymentsWithRegionalData both work on
            // the same ordered copy.
            newSystemParameters.Regions = new List<DbRegion>(regions);

            // Given the top -> bottom regions, the right-most parameter should be overridden on every new iteration
            foreach (DbRegion r in newSystemParameters.Regions)
            {
                // Unlike the other fields, State is taken from the first region in the tree that
                // has one. Once it is no longer Undefined, later regions cannot change it, and an
                // incoming defined State is never replaced.
                if (newSystemParameters.State == DbSystemParameters.States.Undefined)
                {
                    newSystemParameters.State = r.State;
                }

                if (TableExists("region_rounded_payments"))
                {
                    string RoundedPaymentsSQL = $"SELECT id, payment_id FROM region_rounded_payments WHERE region_id ={r.ID}";
                    DbSysParamRoundedPayments[] roundedPayments = this.SelectObjectArray<DbSysParamRoundedPayments>(RoundedPaymentsSQL);
                    // A region with at least one rounded-payment row replaces the whole list
                    // instead of adding to it, so the last such region in the tree wins. A region
                    // with no rows keeps the inherited list and its pay-difference and rounding
                    // settings.
                    if (roundedPayments != null && roundedPayments.Length > 0)
                    {
                        newSystemParameters.RoundedPayments.Clear();
                        newSystemParameters.RoundedPayments.AddRange(roundedPayments);
                        // The pay-difference IDs are copied together, and only when at least one
                        // is positive and the region also has rounded payments.
                        if (r.PayDifferenceArticleId > 0 || r.PayDifferenceDiscountId > 0)
                        {
                            newSystemParameters.PayDifferenceArticleId = r.PayDifferenceArticleId;
                            newSystemParameters.PayDifferenceDiscountId = r.PayDifferenceDiscountId;
                        }

                        // -1 marks the rounding factor as unset; any other value, including 0,
                        // brings the rounding method along with it.
                        if (r.PayRoundFactor != decimal.MinusOne)
                        {
                            newSystemParameters.PayRoundingMethod = r.PayRoundingMethod;
                            newSystemParameters.PayRoundFactor = r.PayRoundFactor;
                        }
                    }
                }

                if (TableExists("region_taxes"))
                {
                    string regionTaxesSQL = $"SELECT * FROM vats WHERE id IN (SELECT vat_id FROM region_taxes WHERE region_id={r.ID})";
                    DbVat[] stateTaxes = SelectObjectArray<DbVat>(regionTaxesSQL);
                    // Taxes are stored per region ID, so every region in the tree contributes its
                    // own entry rather than overwriting the previous one.
                    newSystemParameters.StateTaxes.Add(r.ID, stateTaxes);
                }

                if (TableExists("region_discounts"))
                {
                    string regionDiscountsSQL = $"SELECT * FROM discounts WHERE id IN (SELECT discount_id FROM region_discounts WHERE region_id={r.ID})";
                    DbDiscount[] differentialDiscounts = SelectObjectArray<DbDiscount>(regionDiscountsSQL);
                    // Discounts accumulate: every region's discounts are appended, and none are
                    // removed by lower regions.
                    newSystemParameters.DiscountsOnNet.AddRange(differentialDiscounts);
                }

                if (!String.IsNullOrEmpty(r.SystemCurrency))
                {
                    newSystemParameters.SystemCurrency = r.SystemCurrency;
                }

                if (!String.IsNullOrEmpty(r.CurrencySymbol))
                {
                    newSystemParameters.CurrencySymbol = r.CurrencySymbol;
                }

                if (r.DisplayCurrency != DisplayCurrencyMode.Undefined)
                {
                    newSystemParameters.DisplayCurrency = r.DisplayCurrency;
                }

                if (r.Country != DbSystemParameters.CountryCodes.Other)
                {
                    newSystemParameters.Country = r.Country;
                }

                // Values of -1 or below mean unset, so a region can still set a factor of 0.
                if (r.RoundFactor > decimal.MinusOne)
                {
                    newSystemParameters.RoundFactor = r.RoundFactor;
                }

                // -1 means unset, so 0 decimals is a valid override; the same rule applies to
                // OptionalDecimals below.
                if (r.NumDecimals > -1)
                {
                    newSystemParameters.NumDecimals = r.NumDecimals;
                }

                if (r.OptionalDecimals > -1)
                {
                    newSystemParameters.OptionalDecimals = r.OptionalDecimals;
                }

                if (!String.IsNullOrEmpty(r.DecimalSeparator))
                {
                    newSystemParameters.DecimalSeparator = r.DecimalSeparator;
                }

                if (!String.IsNullOrEmpty(r.ThousandSeparator))
                {
                    newSystemParameters.ThousandSeparator = r.ThousandSeparator;
                }

                if (r.DateFormat != DbSystemParameters.DateFormats.NONE)
                {
                    newSystemParameters.DateFormat = r.DateFormat;
                }

                if (!String.IsNullOrEmpty(r.DateSeparator))
                {
                    newSystemParameters.DateSeparator = r.DateSeparator;
                }

                if (r.TimeFormat != DbSystemParameters.TimeFormats.NONE)
                {
                    newSystemParameters.TimeFormat = r.TimeFormat;
                }

                if (!String.IsNullOrEmpty(r.TimeSeparator))
                {
                    newSystemParameters.TimeSeparator = r.TimeSeparator;
                }

                // NoVat leaves the flag as inherited. WithVat sets it to true, and any other mode
                // sets it to false.
                if (r.PayDifferenceArticleVATMode != DbRegion.PayDifferenceArticleVATFreeMode.NoVat)
                {
                    newSystemParameters.PayDifferenceArticleVATFree = r.PayDifferenceArticleVATMode == DbRegion.PayDifferenceArticleVATFreeMode.WithVat;
                }

                if (!String.IsNullOrEmpty(r.TimeZoneID))
                {
                    newSystemParameters.TimeZoneID = r.TimeZoneID;
                }

                // A region ratio part of exactly 1 is treated as unset, so a region cannot reset
                // an inherited non-1 value back to 1 through these fields.
                if (r.CurrencyRatioDenumerator != decimal.One)
                {
                    sum = r.CurrencyRatioDenumerator;
                }

                if (r.CurrencyRatioNumerator != decimal.One)
                {
                    numbers = r.CurrencyRatioNumerator;
                }

                if (TableExists("region_currency_rates"))
                {
                    // Rows are ordered by valid_from so that, in the loop below, the last row
                    // dated on or before BL.BookkeepingDate is the one that remains.
                    string currencyRatesSQL = $"SELECT * FROM region_currency_rates WHERE region_id = {r.ID} ORDER BY valid_from";
                    DbRegionCurrencyRate[] currencyRates = SelectObjectArray<DbRegionCurrencyRate>(currencyRatesSQL);
                    foreach (DbRegionCurrencyRate rate in currencyRates)
                    {
                        // Only the date part of ValidFrom is compared. For example, rows valid
                        // from the 1st (Change 2, LocalValue 3) and the 10th, with a bookkeeping
                        // date of the 5th, leave sum 2 and numbers 3. A dated rate also overrides
                        // the region's own ratio fields, and a lower region can override it again.
                        if (rate.ValidFrom.Date <= BL.BookkeepingDate)
                        {
                            sum = rate.Change;
                            numbers = rate.LocalValue;
                        }
                    }
                }

                if (r.KeyboardLayoutId > 0)
                {
                    newSystemParameters.KeyboardLayoutId = r.KeyboardLayoutId;
                }

                if (r.CashbackPaymentId > 0)
                {
                    newSystemParameters.CashbackPaymentID = r.CashbackPaymentId;
                }

                // Runs for every region, so for each nullable field handled there, the last region
                // in the tree with a value wins.
                DoDbConfigurationOverriding(newSystemParameters, r);
            }

            // The zero check avoids a DivideByZeroException on decimal division. Otherwise the
            // ratio is always written, for example 3 / 2 = 1.5, or 1 when no region or rate
            // changed either part, which replaces any incoming BaseCurrencyRatio.
            if (sum != 0)
            {
                newSystemParameters.BaseCurrencyRatio = numbers / sum;
            }

            // Runs once after the loop with the full ordered tree. It updates database rows rather
            // than newSystemParameters.
            OverridePaymentsWithRegionalData(newSystemParameters.Regions);
        }

        /// <summary>
        /// Copies each nullable region setting that has a value onto the parameters; null keeps
        /// what earlier regions or the defaults set.
        /// </summary>
        private void DoDbConfigurationOverriding(DbSystemParameters newSystemParameters, DbRegion region)
        {
            if (region.JournalDays.HasValue)
            {
                newSystemParameters.JournalDays = region.JournalDays.Value;
            }

            if (region.TransactionDays.HasValue)
            {
                newSystemParameters.TransactionDays = region.TransactionDays.Value;
            }

            if (region.TraceDays.HasValue)
            {
                newSystemParameters.TraceDays = region.TraceDays.Value;
            }

            if (region.PrintoutDataDays.HasValue)
            {
                newSystemParameters.PrintoutDataDays = region.PrintoutDataDays.Value;
            }

            if (region.PriceChangeByBookkeepingDate.HasValue)
            {
                newSystemParameters.PriceChangeByBookkeepingDate = region.PriceChangeByBookkeepingDate.Value;
            }

            if (region.DeleteAndResumeMultishop.HasValue)
            {
                newSystemParameters.DeleteAndResumeMultishop = region.DeleteAndResumeMultishop.Value;
            }

            if (region.SaveSerializedTrans.HasValue)
            {
                newSystemParameters.SaveSerializedTrans = region.SaveSerializedTrans.Value;
            }

            if (region.VoucherDifferenceArticleID.HasValue)
            {
                newSystemParameters.VoucherDifferenceArticleID = region.VoucherDifferenceArticleID.Value;
            }

            if (region.IncompleteMenuArticleID.HasValue)
            {
                newSystemParameters.IncompleteMenuArticleID = region.IncompleteMenuArticleID.Value;
            }
            if (region.ExpenseNoteArticleID.HasValue)
            {
                newSystemParameters.ExpenseNoteArticleID = region.ExpenseNoteArticleID.Value;
            }

            if (region.VoucherInvoiceVatID.HasValue)
            {
                newSystemParameters.VoucherInvoiceVatID = region.VoucherInvoiceVatID.Value;
            }
        }

        /// <summary>
        /// Reads every row of region_payment_parameters, including rows for regions outside the
        /// tree, and groups them by the payment type of their payment, choosing which rows to apply
        /// through the rules below.
        /// </summary>
        private void OverridePaymentsWithRegionalData(List<DbRegion> regions)
        {
            // Get all regional payment parameters, ordered by payment
            string regionPaymentParametersSQL = "SELECT * FROM region_payment_parameters order by payment_id";
            // Ordering by payment_id makes FirstOrDefault below pick the lowest payment ID when
            // one region has several rows of the same type.
            DbRegionPaymentParameters[] regionPaymentParameters = this.SelectObjectArray<DbRegionPaymentParameters>(regionPaymentParametersSQL);
            List<DbRegionPaymentParameters> paymentsToOverride = new List<DbRegionPaymentParameters>();
            // Check types
            foreach (DbPayment.PaymentType item in Enum.GetValues(typeof(DbPayment.PaymentType)))
            {
                // We need to retrieve only payments which are related to the current type
                var paymentsOfCurrentType = GetPayments(item);
                var paymentIDs = paymentsOfCurrentType.Select(p => p.ID);
                // Get all the regional payment parameters of the given type
                // * note that they may not all be overridden
                var paramsOfCurrentType = regionPaymentParameters.Where(o => paymentIDs.Contains(o.PaymentID)).ToList();
                // If there is only one and its region is in the tree, override it
                if (paramsOfCurrentType.Count == 1 && regions.Any(rg => rg.ID == paramsOfCurrentType[0].RegionID))
                {
                    // A single row of a type whose region is not in the tree is ignored.
                    paymentsToOverride.Add(paramsOfCurrentType[0]);
                }
                // If we have multiple, try to get the regional payment one by one according to region order
                else if (paramsOfCurrentType.Count > 1)
                {
                    // Override previous configurations
                    foreach (var rg in regions)
                    {
                        // Only the first row per region is taken, so within one type each region
                        // in the tree contributes at most one payment override.
                        var paymentOverride = paramsOfCurrentType.Where(r => r.RegionID == rg.ID).FirstOrDefault();
                        if (paymentOverride != null)
                        {
                            // Entries are added in tree order, and the UPDATEs below run in that
                            // order, so a lower region's values are written last when two rows
                            // target the same payment.
                            paymentsToOverride.Add(paymentOverride);
                        }
                    }
                }
            }

            foreach (var paymentParam in paymentsToOverride)
            {
                // Skip empty regional payment parameters
                if (paymentParam.IsAllNull) continue;

                // Each entry is one "column = value" assignment, joined with commas into the SET
                // clause; the leading newlines only format the SQL text.
                List<string> newConfigs = new List<string>();
                if (paymentParam.AmountInput.HasValue)
                {
                    // Enum values are stored as their integer values; the booleans below are
                    // stored as 1 or 0.
                    newConfigs.Add($"\n  amount_input = {(int)paymentParam.AmountInput.Value}");
                }

                // A negative amount means unset, so 0 is a valid minimum; the same applies to
                // max_amount below.
                if (paymentParam.MinAmount >= 0)
                {
                    newConfigs.Add($"\n  min_amount = {SqlHelper.TO_NUMBER(paymentParam.MinAmount)}");
                }

                if (paymentParam.MaxAmount >= 0)
                {
                    newConfigs.Add($"\n  max_amount = {SqlHelper.TO_NUMBER(paymentParam.MaxAmount)}");
                }

                if (paymentParam.UseMode.HasValue)
                {
                    newConfigs.Add($"\n  payment_use_mode = {(int)paymentParam.UseMode.Value}");
                }

                if (paymentParam.OpenDrawer.HasValue)
                {
                    newConfigs.Add($"\n  open_drawer = {(int)paymentParam.OpenDrawer.Value}");
                }

                if (paymentParam.AskSignature.HasValue)
                {
                    newConfigs.Add($"\n  ask_signature = {(paymentParam.AskSignature.Value ? 1 : 0)}");
                }

                if (paymentParam.OvertenderingAllowed.HasValue)
                {
                    newConfigs.Add($"\n  overtendering_allowed = {(paymentParam.OvertenderingAllowed.Value ? 1 : 0)}");
                }

                if (paymentParam.AuthorizationImmediate.HasValue)
                {
                    newConfigs.Add($"\n  authorization_immediate = {(paymentParam.AuthorizationImmediate.Value ? 1 : 0)}");
                }

                if (paymentParam.CausalRequired.HasValue)
                {
                    newConfigs.Add($"\n  causal_required = {(paymentParam.CausalRequired.Value ? 1 : 0)}");
                }

                if (paymentParam.CommentRequired.HasValue)
                {
                    newConfigs.Add($"\n  comment_required = {(paymentParam.CommentRequired.Value ? 1 : 0)}");
                }


                // Only the columns collected above are changed; all other columns of the payment
                // row keep their values.
                string sql = string.Format($"UPDATE payments SET {string.Join(",", newConfigs)} \nWHERE id = {paymentParam.PaymentID}");

                ExecuteNonQuery(sql);

                // Evicts this payment's cached DbPayment after the update, so the cache does not
                // keep the row as it was before the update.
                DbCache.ClearItem<DbPayment>(paymentParam.PaymentID);

            }


        }

        /// <summary>
        /// Returns null both when no menu matches and when every menu is skipped. In the second
        /// case BL.PM.LoadPromotions is still called, with an empty list.
        /// </summary>
        internal DbPromotion[] LoadMenuPromotionsData()
        {
            // Only menus of type 1 or 3, flagged for automatic generation, and having at least one
            // menu_prices row are loaded, ordered by code, which is also the order of the returned
            // promotions.
            DbMenu[] menus = SelectObjectArray<DbMenu>("SELECT * FROM menus WHERE menu_type IN (1,3) AND auto_menu_generation=1 AND EXISTS(SELECT * FROM menu_prices WHERE menu_id=menus.id) ORDER BY code");
            // An empty result returns before BL.PM.LoadPromotions is called.
            if (menus.Length == 0) return null;
            List<DbPromotion> menuPromotions = new List<DbPromotion>();
            for (int m = 0; m < menus.Length; m++)
            {
                bool isPromotionValid = false;
                DbMenu menu = menus[m];
                DbPromotion menuPromotion = new DbPromotion();
                // The promotion ID is the negated menu ID; for example, menu 12 gives promotion
                // -12. The action further down keeps the positive menu ID.
                menuPromotion.ID = -menu.ID;
                menuPromotion.Description = menu.Description;
                menuPromotion.IsValid = true;
                menuPromotion.ApplyToGenericCustomers = true;
                menuPromotion.ApplyToCheaperArticles = false;
                menuPromotion.DayTimeValidities = GetMenuValidities(menu.ID, true);
                menuPromotion.MaxPromotions = int.MaxValue;
                menuPromotion.ValidFrom = menu.ValidFrom;
                menuPromotion.ValidTo = menu.ValidTo;
                // The full int range on guests and MaxPromotions means neither guest count nor
                // repetitions limit this promotion.
                menuPromotion.FromGuests = int.MinValue;
                menuPromotion.ToGuests = int.MaxValue;
                // Activation order defaults to 1 and is replaced by MenuGenerationOrder when the
                // menu has one.
                menuPromotion.ActivationOrder = 1;
                menuPromotion.VisibilityCriteriaID = menu.VisibilityCriteriaID;
                if (menu.MenuGenerationOrder.HasValue)
                {
                    menuPromotion.ActivationOrder = menu.MenuGenerationOrder.Value;
                }

                DbMenuItem[] menuItems = GetMenuItems(menu.ID);
                List<PromotionItemGroup> validItemGroup = new List<PromotionItemGroup>();
                menuPromotion.ItemGroups = new PromotionItemGroup[menuItems.Length];
                for (int i = 0; i < menuItems.Length; i++)
                {
                    DbMenuItem menuItem = menuItems[i];
                    PromotionItemGroup newGroup = new PromotionItemGroup();
                    newGroup.ID = menuItem.ID;
                    newGroup.Code = menuItem.ID.ToString();
                    // A non-zero ArticleID marks a fixed article item, which becomes a group of
                    // exactly one unit. Otherwise the item is a popup choice, bounded by the
                    // popup's minimum and maximum quantities.
                    if (menuItem.ArticleID != 0)
                    {
                        newGroup.FromQuantity = 1;
                        newGroup.ToQuantity = 1;
                        // An article with no code in the local database sets isPromotionValid,
                        // which makes the check near the end skip this whole menu.
                        if (String.IsNullOrEmpty(GetArticleCodeByID(menuItem.ArticleID)))
                        {
                            Trace.Trc("The article with ID {0} is not present into local DB, then the Automatic menu with code {1} is not valid.\nCheck the items's visibility.", menuItem.ArticleID, menu.Code);
                            isPromotionValid = true;
                        }
                        else
                        {
                            PromotionItem item = new PromotionItem();
                            item.ArticleID = menuItem.ArticleID;
                            item.UomUnitID = menuItem.UomUnitID;
                            item.ItemFactor = 1;
                            newGroup.ValidItems.Add(item);
                            validItemGroup.Add(newGroup);
                        }
                    }
                    else
                    {
                        newGroup.FromQuantity = menuItem.PopupMinQuantity;
                        newGroup.ToQuantity = menuItem.PopupMaxQuantity;
                        DbEnhancedKey[] enhancedKeys = GetEnhancedPopupLayerKeys(menuItem.PopupID);

                        DbTillAbcArea[] areas = GetPopupAbcAreas(menuItem.PopupID);
                        // When the popup has ABC areas, their enhanced keys are appended after the
                        // popup's own keys; null Abc or key lists are skipped.
                        if (areas != null && areas.Length > 0)
                        {
                            // Merge the enhanced keys present on the popup with the ones present on the enhanced abc areas
                            List<DbEnhancedKey> enhancedKeysWithAreas = enhancedKeys.ToList();
                            foreach (var area in areas)
                            {
                                if (area.Abc != null && area.Abc.AbcEnhancedKeys != null)
                                {
                                    enhancedKeysWithAreas.AddRange(area.Abc.AbcEnhancedKeys);
                                }
                            }

                            enhancedKeys = enhancedKeysWithAreas.ToArray();
                        }

                        // MergePlaceHolders works on the final array, so keys that came from the
                        // areas are included.
                        MergePlaceHolders(enhancedKeys);
                        foreach (DbEnhancedKey enhancedKey in enhancedKeys)
                        {
                            // Only keys whose FunctionNum equals 2 are turned into items, using
                            // DataID as the article ID. Unlike fixed articles, no UomUnitID is set
                            // here.
                            if (enhancedKey.FunctionNum != 2) continue;
                            PromotionItem item = new PromotionItem();
                            item.ArticleID = enhancedKey.DataID;
                            item.ItemFactor = 1;
                            newGroup.ValidItems.Add(item);

                        }

                        // A popup with no usable items is dropped from the menu, but the menu
                        // itself is still built from its other groups.
                        if (newGroup.ValidItems.Count == 0)
                        {
                            Trace.Trc("The Popup with ID {0} not contains articles presents into local DB for menu {1}.\nThe menu will be created without the popup.\nCheck the items visibility or the placeholder configuration.", menuItem.PopupID, menu.Code);
                        }
                        else
                        {
                            validItemGroup.Add(newGroup);
                        }
                    }
                }

                // The menu is skipped if any fixed article was missing or if no group survived.
                // Skipped menus never reach the list, so the array allocated for ItemGroups above
                // stays only on the discarded object.
                if (isPromotionValid || validItemGroup.Count <= 0) continue;
                menuPromotion.ItemGroups = validItemGroup.ToArray();
                DbPromotionAction menuPromotionAction = new DbPromotionAction();
                menuPromotionAction.Action = DbPromotionAction.ActivationActions.MenuGeneration;
                // The generation action carries the positive menu ID in ArticleID.
                menuPromotionAction.ArticleID = menu.ID;
                menuPromotion.Actions = new DbPromotionAction[] { menuPromotionAction };
                menuPromotions.Add(menuPromotion);
            }

            // Every built promotion is passed with the second argument set to true, before the
            // method decides what to return.
            BL.PM.LoadPromotions(menuPromotions, true);
            if (menuPromotions.Count != 0) return menuPromotions.ToArray();
            return null;
        }
    }
}
