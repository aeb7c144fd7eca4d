/*
 * Builds the cart document for the promotion service from a point-of-sale transaction and can take
 * over promotions from an earlier reply. Callers fill header, customer, coupon and order data
 * through separate Fill methods; FillCartCustomer reads Info.SellingMode, so FillCartInfo has to
 * run first. FillCartItems rebuilds the rows, numbering them from 1 with the shared _rowId
 * counter: each menu row followed by its components, then the stand-alone articles. Promotions
 * already applied on the point of sale are listed as external promotions per row or per order, and
 * running gross, discount and net sums become the totals.
 */
using Newtonsoft.Json;
using Plugin.Obrolix.Consumer.DataClasses.Extensions;
using Plugin.OrderAndDelivery.SharedClasses;
using Plugin.OrderAndDelivery.SharedClasses.Address;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Promotion.Interop;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class WsCart
    {
        [JsonProperty("externalOrderKey")]
        public string ExternalOrderKey { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("info")]
        public ShoppingCartInfo Info { get; set; }

        [JsonProperty("totalGross")]
        public decimal TotalGross { get; set; }

        [JsonProperty("totalAmountOff")]
        public decimal TotalAmountOff { get; set; }

        [JsonProperty("paymentRounding")]
        public decimal PaymentRounding { get; set; }

        //totalNet would make more sense.
        [JsonProperty("netTotal")]
        public decimal NetTotal { get; set; }

        [JsonProperty("items")]
        public List<CartItem> Items { get; set; }

        [JsonProperty("externalPromotionsApplied")]
        public List<ExternalPromotionsApplied> ExternalPromotionsApplied { get; set; }

        [JsonProperty("promos")]
        public List<PromoInfo> Promos { get; set; }

        [JsonProperty("promotionsApplied")]
        public List<PromotionsApplied> PromotionsApplied { get; set; }

        /// <summary>
        /// Next row number to hand out; each AddWs* method uses it for RowId and then advances it,
        /// so right after an add, _rowId - 1 is the row just created.
        /// </summary>
        private int _rowId;
        /// <summary>
        /// Running sums built during FillCartItems; offered articles add their discount but add
        /// nothing to gross or net.
        /// </summary>
        private decimal _discountAmount;
        private decimal _grossAmount;
        private decimal _netTotal;

        /// <summary>
        /// Starts with empty collections so the Fill methods and callers can add to them without
        /// null checks.
        /// </summary>
        public WsCart()
        {
            Info = new ShoppingCartInfo();
            Items = new List<CartItem>();
            ExternalPromotionsApplied = new List<ExternalPromotionsApplied>();
            Promos = new List<PromoInfo>();
            PromotionsApplied = new List<PromotionsApplied>();
        }

        public WsCart(string orderKey, string transactionGuid, string currency)
            : this()
        {
            ExternalOrderKey = orderKey;
            TransactionId = transactionGuid;
            Currency = currency;
        }

        public void FillCartInfo(string vendorExternalKey, string language, string channel, string channelGroup, string sellingMode, string comment)
        {
            // Local time with its UTC offset; the quoted separators stay literal whatever the
            // current culture defines as date or time separators.
            Info.DateTimeOffset = DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
            Info.VendorExternalKey = vendorExternalKey;
            Info.ChannelGroupExternalKey = channelGroup;
            Info.ChannelExternalKey = channel;
            Info.SellingMode = sellingMode;
            Info.LanguageKey = language;
            Info.Notes = comment;
        }

        /// <summary>
        /// A null customer, or one that IsObrolixCustomer rejects, leaves the cart anonymous.
        /// </summary>
        public void FillCartCustomer(TransCustomer transCustomer = null)
        {
            if (transCustomer == null) return;
            // Only customers recognised by IsObrolixCustomer get loyalty card, billing or
            // shipping data; anyone else leaves the cart anonymous.
            if (!transCustomer.IsObrolixCustomer()) return;

            FillCustomerInfo(transCustomer);
            FillShippingInfo(transCustomer);
        }

        private void FillShippingInfo(TransCustomer transCustomer)
        {
            if (transCustomer == null) return;
            // In-shop sales carry no shipping address; ToLower makes the check case-insensitive
            // but throws if SellingMode was never set.
            if (Info.SellingMode.ToLower() == "inshop") return;
            Info.ShippingAddress = new ShippingAddress(transCustomer.Data);
        }

        /// <summary>
        /// Only delivery orders get an address, and only the first one in the manager is used.
        /// </summary>
        private void FillShippingInfo(OrderAddressManager orderAddressManager, OrderTypes orderTypes)
        {
            if (orderAddressManager == null) return;
            if (orderAddressManager.Count == 0) return;
            if (orderTypes != OrderTypes.OrderAndDelivery) return;
            Info.ShippingAddress = new ShippingAddress(orderAddressManager.All[0]);
        }

        private void FillCustomerInfo(TransCustomer transCustomer)
        {
            Info.LoyaltyCardId = transCustomer.Data.CardNum;
            Info.BillingInfo = new BillingInfo(transCustomer.Data);
        }

        /// <summary>
        /// coupons must not be null because Any is called on it; an empty list leaves
        /// Info.CouponCodes unchanged.
        /// </summary>
        public void FillCoupons(List<string> coupons)
        {
            if (!coupons.Any()) return;
            Info.CouponCodes.AddRange(coupons);
        }

        /// <summary>
        /// Order matters: Initialize resets counters and lists, menus take the first rows, then
        /// stand-alone articles follow, and order-level bonus promotions come last since they add
        /// no rows. The totals are copied only after every row has been counted.
        /// </summary>
        public void FillCartItems(BLogic bLogic, Transaction transaction)
        {
            Initialize();
            AddWsMenus(bLogic, transaction);
            AddWsArticles(bLogic, transaction);
            CheckTransactionPromotions(bLogic, transaction);

            TotalGross = _grossAmount;
            TotalAmountOff = _discountAmount;
            NetTotal = _netTotal;
        }

        /// <summary>
        /// Promos and PromotionsApplied are not cleared, so lists taken over by ApplyOldPromos
        /// survive a rebuild of the items.
        /// </summary>
        private void Initialize()
        {
            _rowId = 1;
            Items.Clear();
            ExternalPromotionsApplied.Clear();
            _discountAmount = 0;
            _grossAmount = 0;
            _netTotal = 0;
        }

        private void AddWsArticles(BLogic bLogic, Transaction transaction)
        {
            // Menu components are left to AddWsMenus, and deleted or discarded articles are not
            // sent.
            var transArticles = transaction.GetTransactionItems<TransArticle>()
                .Where(x => !x.BelongsToMenu && !x.Deleted && !x.Discarded).ToList();
            if (!transArticles.Any()) return;
            for (var artIdx = 0; artIdx < transArticles.Count; artIdx++)
            {
                var transArticle = transArticles[artIdx];
                AddWsArticle(bLogic, transArticle);
                // Runs right after AddWsArticle so that _rowId - 1 is this article's row when
                // promotions are attached.
                CheckArticlePromotion(bLogic, transArticle, transaction);
            }
        }

        private void AddWsMenus(BLogic bLogic, Transaction transaction)
        {
            // Unlike articles, menus are filtered only on Deleted.
            var transMenus = transaction.GetTransactionItems<TransMenu>().Where(x => !x.Deleted).ToList();
            if (!transMenus.Any()) return;
            for (var menuIdx = 0; menuIdx < transMenus.Count; menuIdx++)
            {
                var transMenu = transMenus[menuIdx];
                AddWsTransMenu(bLogic, transMenu);

                // AddWsTransMenu does not advance _rowId, so the menu's row is kept here and then
                // skipped. Example: the first menu gets row 1 and its components rows 2, 3 and so
                // on, each with ParentRowId 1.
                var parentMenuIdx = _rowId;
                _rowId++;

                AddWsTransMenuArticles(bLogic, transMenu, parentMenuIdx);
            }
        }

        private void AddWsTransMenuArticles(BLogic bLogic, TransMenu transMenu, int parentMenuIdx)
        {
            var transMenuArticles = transMenu.GetTransactionItems<TransArticle>();
            if (!transMenuArticles.Any()) return;
            foreach (var transMenuArticle in transMenuArticles)
            {
                AddWsTransMenuArticle(bLogic, transMenuArticle, parentMenuIdx);
                // Promotions for a component are looked up in the article's OwnerTransaction, not
                // in the outer transaction.
                CheckArticlePromotion(bLogic, transMenuArticle, transMenuArticle.OwnerTransaction);
            }
        }

        /// <summary>
        /// Component amounts enter the running sums even though the row's Price is always 0; the
        /// menu row carries the price instead.
        /// </summary>
        private void AddWsTransMenuArticle(BLogic bLogic, TransArticle article, int parentMenuIdx)
        {
            _discountAmount += article.Discount;

            if (!article.Offered)
            {
                _grossAmount += article.GetTotalPrice(bLogic);
                _netTotal += article.GetTotalDiscountedPrice(bLogic);
            }

            Items.Add(new CartItem
            {
                RowId = _rowId,
                ParentRowId = GetArticleParentRowFromMenu(article, parentMenuIdx),
                HasPromoEngineModifiedThisRow = false,
                ReasonForPurchase = article.Offered ? 1 : 0,
                Type = article.Data.IsAddition ? CartItemType.OptionProduct : CartItemType.SimpleProduct,
                ProductExternalKey = article.Data.ID.ToString(),
                Name = article.GetDescription(bLogic),
                Quantity = article.InternalGetQuantity(bLogic),
                Price = 0
            });

            _rowId++;
        }

        /// <summary>
        /// An add-on in a menu hangs under the row of its owning article if a row of this menu has
        /// that product key, taking the first match when the product appears twice; otherwise, and
        /// for non-add-ons, it hangs under the menu row.
        /// </summary>
        private int GetArticleParentRowFromMenu(TransArticle transArticle, int parentMenuIdx)
        {
            if (!transArticle.Data.IsAddition) return parentMenuIdx;
            var parentTransItem = transArticle.Owner;
            if (!(parentTransItem is TransArticle parentArticle)) return parentMenuIdx;

            var cartItem = Items.FirstOrDefault(x => x.ParentRowId == parentMenuIdx && x.ProductExternalKey == parentArticle.Data.ID.ToString());

            if (cartItem != null) return cartItem.RowId;

            return parentMenuIdx;
        }

        /// <summary>
        /// The menu row's Price is its discounted total per unit, or 0 when offered; its amounts
        /// never enter the running sums, and the caller advances _rowId.
        /// </summary>
        private void AddWsTransMenu(BLogic bLogic, TransMenu menuToAdd)
        {
            Items.Add(new CartItem
            {
                RowId = _rowId,
                HasPromoEngineModifiedThisRow = false,
                ReasonForPurchase = menuToAdd.Offered ? 1 : 0,
                Type = CartItemType.BundleProduct,
                ProductExternalKey = menuToAdd.Data.ID.ToString(),
                Name = menuToAdd.GetDescription(bLogic).ToUpper(),
                Quantity = menuToAdd.InternalGetQuantity(bLogic),
                Price = menuToAdd.Offered ? 0 : GetUnitPrice(menuToAdd.GetTotalDiscountedPrice(bLogic), menuToAdd.InternalGetQuantity(bLogic))
            });
        }

        /// <summary>
        /// Example: 10.00 over quantity 3 gives 3.33; Decimal.Round uses banker's rounding here, so
        /// 0.125 becomes 0.12. A zero quantity returns 0 instead of dividing by zero.
        /// </summary>
        private decimal GetUnitPrice(decimal discountedAmount, decimal qt)
        {
            if (qt == 0) return 0;
            return Decimal.Round(discountedAmount / qt, 2);
        }

        private void AddWsArticle(BLogic bLogic, TransArticle article)
        {
            _discountAmount += article.Discount;

            if (!article.Offered)
            {
                _grossAmount += article.GetTotalPrice(bLogic);
                _netTotal += article.GetTotalDiscountedPrice(bLogic);
            }

            Items.Add(new CartItem
            {
                RowId = _rowId,
                ParentRowId = GetArticleParentRow(article),
                HasPromoEngineModifiedThisRow = false,
                ReasonForPurchase = article.Offered ? 1 : 0,
                Type = article.Data.IsAddition ? CartItemType.OptionProduct : CartItemType.SimpleProduct,
                ProductExternalKey = article.Data.ID.ToString(),
                Name = article.GetDescription(bLogic).ToUpper(),
                Quantity = article.InternalGetQuantity(bLogic),
                Price = article.Offered ? 0 : GetUnitPrice(article.GetTotalDiscountedPrice(bLogic), article.InternalGetQuantity(bLogic))
            });

            _rowId++;
        }

        /// <summary>
        /// Non-add-ons get no parent. An add-on points to the first row without a parent whose
        /// product key equals its owner's product id, or gets null when no such row exists yet or
        /// its owner is not an article.
        /// </summary>
        private int? GetArticleParentRow(TransArticle transArticle)
        {
            if (!transArticle.Data.IsAddition) return null;
            var parentTransItem = transArticle.Owner;
            if (!(parentTransItem is TransArticle parentArticle)) return null;

            var cartItem = Items.FirstOrDefault(x => !x.ParentRowId.HasValue && x.ProductExternalKey == parentArticle.Data.ID.ToString());
            return cartItem?.RowId;
        }

        /// <summary>
        /// Each promotion of the article that has no Bonus action is attached to the row just
        /// added. Bonus promotions are left to CheckTransactionPromotions, and promotion ids not
        /// found in the transaction are skipped.
        /// </summary>
        private void CheckArticlePromotion(BLogic bLogic, TransArticle article, Transaction transaction)
        {
            if (!article.PromotionValues.Any()) return;
            foreach (var promo in article.PromotionValues)
            {
                var transPromo = transaction.GetTransactionItems<TransPromotion>()
                    .FirstOrDefault(x => x.ID == promo.TransPromotionItemID);
                if (transPromo == null) continue;
                if (transPromo.Data.Actions.Any(x =>
                    x.Action == DbPromotionAction.ActivationActions.Bonus)) continue;
                AddExternalPromotion(transPromo.Data.Code, transPromo.GetDescription(bLogic), transPromo.Discount, PromoAppliedTo.Row, _rowId - 1);
            }
        }

        /// <summary>
        /// Only promotions with a Bonus action are listed here, at order level and with no row id.
        /// </summary>
        private void CheckTransactionPromotions(BLogic bLogic, Transaction transaction)
        {
            var transPromos = transaction.GetTransactionItems<TransPromotion>();
            foreach (var transPromo in transPromos)
            {
                if (!transPromo.Data.Actions.Any(x => x.Action == DbPromotionAction.ActivationActions.Bonus)) continue;
                AddExternalPromotion(transPromo.Data.Code, transPromo.GetDescription(bLogic), transPromo.Discount, PromoAppliedTo.Order, null);
            }
        }

        /// <summary>
        /// The first entry per promo code wins: when the same code comes from a second article it
        /// is not added again, so its amount and row id stay those of the first article.
        /// </summary>
        private void AddExternalPromotion(string promoCode, string promoDescription, decimal promoAmount, PromoAppliedTo appliedTo, int? rowNumber)
        {
            if (ExternalPromotionsApplied.Any(y => y.ExternalPromoCode == promoCode)) return;
            var externalPromotion = new ExternalPromotionsApplied
            {
                AppliedTo = appliedTo,
                ExternalPromoCode = promoCode,
                ExternalPromoDescription = promoDescription,
                AmountOff = promoAmount
            };

            if (appliedTo == PromoAppliedTo.Row && rowNumber != null)
            {
                // Order-level entries keep AppliedToRowId unset.
                externalPromotion.AppliedToRowId = (int)rowNumber;
            }
            ExternalPromotionsApplied.Add(externalPromotion);
        }

        private void FillDeliveryDate(DateTime deliveryDate, OrderTypes orderTypes)
        {
            // Take-away orders send no desired date; other order types use the same offset format
            // as FillCartInfo.
            if (orderTypes == OrderTypes.TakeAway) return;
            Info.DeliveryOrPickupDesiredDate = deliveryDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
        }

        public void FillTransOrderData(TransOrder transOrder, BLogic bLogic)
        {
            // A null order leaves the shipping address and desired date as they are.
            if (transOrder == null) return;
            FillShippingInfo(transOrder.GetAddresses(bLogic), transOrder.OrderType);
            FillDeliveryDate(transOrder.DeliveryDate, transOrder.OrderType);
        }

        public void ApplyOldPromos(WsCartResponse wsCartResponse)
        {
            // The reply's lists replace the cart's lists instead of being merged into them, so
            // afterwards both objects refer to the same list instances.
            if (wsCartResponse == null) return;
            Promos = wsCartResponse.Promos;
            PromotionsApplied = wsCartResponse.PromotionsApplied;
        }
    }
}
