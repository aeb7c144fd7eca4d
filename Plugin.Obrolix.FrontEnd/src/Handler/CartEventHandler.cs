/*
 * Keeps a point-of-sale transaction in step with a remote promotion cart. Front-end event
 * callbacks decide when the cart must be rebuilt. InitializeOrUpdateCart then builds a WsCart from
 * the current transaction, sends it to ObrolixConsumerInstance.CartCheck and turns the promotions
 * in the answer into discounts and gift lines on the transaction. The last response and a counter
 * are stored on the transaction through CartResponse and CartCounter, so later events can compare
 * against them and skip carts that have not changed. Three instance flags shared by the callbacks
 * coordinate the work, and FinalizeCart sends the stored response at commit, while the delete,
 * modify and abort callbacks send a cancel built from the data saved on the transaction's status.
 */
namespace Plugin.Obrolix.FrontEnd.Handler
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Plugin.Calrafen.TransactionExtension.FrontEnd;
    using Plugin.Calrafen.TransactionExtension.FrontEnd.Extensions;
    using Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems;
    using Plugin.Obrolix.Consumer.DataClasses;
    using Plugin.Obrolix.FrontEnd.Forms;
    using Plugin.Obrolix.FrontEnd.Handlers;
    using Plugin.Obrolix.SharedClasses;
    using Plugin.OrderAndDelivery.SharedClasses;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.Promotion.Interop;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;
    using Valnotia.Diagnostic;
    using static QUAVORIX.FrontEnd.BusinessLogic.DataClasses.BusinessDataEvents;
    using Enums = Plugin.Obrolix.SharedClasses.Enums;

    /// <summary>
    /// One instance serves every event, so its flags carry state from one callback to the next.
    /// Item, key and customer events mostly decide whether an update is needed. The update runs
    /// either at once or later from OnAfterCalculateTransTotal, and commit, close and delete events
    /// deal with finalizing or cancelling the stored cart.
    /// </summary>
    class CartEventHandler : BaseEventHandler, IEventsHandler
    {
        /// <summary>
        /// True only while HandleInitializeOrUpdateCart is running. Applying discounts and gifts
        /// adds items and recalculates totals, which raises this handler's own events again.
        /// IsCartToUpdate and OnAfterCalculateTransTotal check this flag so those events do not
        /// start a nested update.
        /// </summary>
        private bool _cartBeingUpdated;
        /// <summary>
        /// Marks a pending cart update. IsCartToUpdate sets it for relevant items, and
        /// OnBeforeKeyPress sets it for payment and coupon keys. OnAfterCalculateTransTotal
        /// consumes it, and the finally block of HandleInitializeOrUpdateCart and ClearCartFlag
        /// reset it.
        /// </summary>
        private bool _requireUpdateCart;
        /// <summary>
        /// Set by OrderCanBeModify when a paid order sees InKEY_PAYMENT_NO_UNDO or
        /// InKEY_CUST_DLG_RELEASE. OnBeforeDeleteItem returns it as its Result, and ClearCartFlag
        /// resets it when a transaction starts or a close is aborted.
        /// </summary>
        private bool _deleteInProgress;
        /// <summary>
        /// GUID of a transaction closed while a divide-into split was running, or empty.
        /// OnAfterInitTransaction compares the new current transaction with it, so the init that
        /// follows that close does not rebuild the cart.
        /// </summary>
        private string _lastDivideIntoTransactionClosedGuid = string.Empty;

        public CartEventHandler(Library library)
            : base(library)
        {
        }

        /// <summary>
        /// Decides whether an item change needs a cart refresh. The guards run in this order: the
        /// total layer must be showing, the order must not be paid, no update may already be
        /// running, and the item must not be null. It then returns _requireUpdateCart, which can
        /// already be true from an earlier key press even when this item sets nothing.
        /// </summary>
        private bool IsCartToUpdate(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            if (!IsLayerTotalVisible)
            {
                return false;
            }

            if (item.OwnerTransaction.IsOrderPaid())
            {
                return false;
            }

            if (_cartBeingUpdated)
            {
                return false;
            }

            if (item == null)
            {
                return false;
            }

            // Articles and menus always mark the cart. Any other type only marks it when it is a
            // TransObrolixCoupon.
            switch (item.ItemType)
            {
                case global::QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransArticle:
                case global::QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransMenu:
                    _requireUpdateCart = true;
                    break;
                case global::QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.TransDiscount:
                    // A discount owned by a line rather than by the Transaction always counts. A
                    // transaction-level discount counts only when it carries no promotion code, so
                    // transaction-level discounts that do carry one leave the flag alone.
                    if (!(item.Owner is Transaction) || IsInternalDiscount((TransDiscount)item))
                    {
                        _requireUpdateCart = true;
                    }

                    break;
                default:
                    if (item is TransObrolixCoupon)
                    {
                        _requireUpdateCart = true;
                    }

                    break;
            }

            return _requireUpdateCart;
        }

        /// <summary>
        /// True when the discount has a null or empty ObrolixPromotionCode, which marks it as one
        /// not coming from a promotion.
        /// </summary>
        private bool IsInternalDiscount(TransDiscount transDiscount)
        {
            return string.IsNullOrEmpty(transDiscount.ObrolixPromotionCode());
        }

        /// <summary>
        /// False when BL is missing. Item, customer and quantity events only update the cart while
        /// BL reports the total state.
        /// </summary>
        private bool IsLayerTotalVisible => Library.BL != null && Library.BL.InTotalState;

        /// <summary>
        /// Initializes cart
        /// </summary>
        /// <returns><c>true</c> if cart has been updated.</returns>
        private bool InitializeOrUpdateCart()
        {
            var methodName = nameof(InitializeOrUpdateCart);

            WsCart wsCart = null;
            bool isZensaro = false;

            // The counter is read before anything else changes it. It is written back as
            // cartCounter + 1 only when a new response is stored, and a value of 0 is taken to
            // mean that no cart has been saved for this order yet.
            int cartCounter = Library.BL.CurrentTransaction.CartCounter();

            // For a paid Zensaro order no check is sent. The gift markings from the stored
            // response are put back on the lines, and the method reports that nothing was updated.
            if (Library.BL.CurrentTransaction.IsZensaroOrder())
            {
                if (Library.BL.CurrentTransaction.IsOrderPaid())
                {
                    var response = Library.BL.CurrentTransaction.CartResponse();
                    CheksOrderGifts(response);
                    Trace.Trc(methodName, "Zensaro order paid, exit update cart");
                    return false;
                }

                // The previous discounts and gifts are removed before the cart is built. This way
                // the lines sent reflect the transaction without the results of the last check,
                // and the comparison below sees pre-promotion totals.
                ClearPreviousObrolixDiscount();
                ClearPreviousObrolixGift();
                wsCart = HandleZensaroCart();

                if (!Library.BL.CurrentTransaction.IsOrderPaid())
                {
                    // True only for the first cart of an unpaid Zensaro order (counter 0). It
                    // forces a check even when CartIsEqual finds the new cart identical to the
                    // stored one.
                    isZensaro = cartCounter == 0;
                }
            }
            else
            {
                ClearPreviousObrolixDiscount();
                ClearPreviousObrolixGift();
                wsCart = HandleCart();
            }

            // Null comes back when the transaction has no sale items, when building the cart
            // threw, or when a Zensaro order is already paid.
            if (wsCart == null)
            {
                return false;
            }

            // For an unchanged cart the discounts removed above are applied again from the stored
            // response, and no new check is made. Without this step the lines would stay without
            // their promotions.
            if (CartIsEqual(Library.BL.CurrentTransaction.CartResponse(), wsCart) && !isZensaro)
            {
                CheckDiscounts(Library.BL.CurrentTransaction.CartResponse());

                return false;
            }

            wsCart.ApplyOldPromos(Library.BL.CurrentTransaction.CartResponse());

            var wsResponse = CheckCart(wsCart);

            // CheckCart has already warned the operator at this point. The response built locally
            // from the unchecked cart is stored below like a real one, so FinalizeCart still has a
            // cart to send at commit.
            if (wsResponse == null)
            {
                Trace.Trc(methodName, "Unable to retrieve response from check cart API. Current cart saved as cart to finalize.");
                wsResponse = new WsCartResponse(null, wsCart.TransactionId, wsCart);
            }

            // May show the gift dialog and check the cart a second time. If no promotion asks for
            // a choice, the same response comes back unchanged.
            wsResponse = CheckGift(wsResponse);

            // The totals are taken from the built cart, before any promotion. CartIsEqual compares
            // NetTotalNoObrolix with the NetTotal of the next built cart, so storing the
            // response's own total here would make every cart look changed.
            wsResponse.NetTotalNoObrolix = wsCart.NetTotal;
            wsResponse.GrossAmountNoObrolix = wsCart.TotalGross;

            CheckDiscounts(wsResponse);

            // Counter and response are saved together. FinalizeCart stops when
            // TransObrolixStatus() is null, and adding a send status here is how an updated cart
            // becomes eligible to be finalized.
            Library.BL.CurrentTransaction.CartCounter(cartCounter + 1);

            Library.BL.CurrentTransaction.CartResponse(wsResponse);

            Library.BL.CurrentTransaction.AddTransObrolixStatusToSend(Library.BL, Library.MaxNumAttempts);

            return true;
        }

        /// <summary>
        /// Handles the first promotion that asks the user to choose an item. Its flag is cleared, a
        /// dialog offers the choices, and the chosen item is recorded and added as a bonus gift
        /// line. The cart is then checked again, and the first response is kept if that check
        /// fails.
        /// </summary>
        private WsCartResponse CheckGift(WsCartResponse cartResponse)
        {
            var cart = GetWsCartFromResponse(cartResponse);

            // FirstOrDefault picks only one promotion that needs a choice. Any others keep their
            // flag for a later update.
            var promoWhitChoice = cartResponse.Promos.FirstOrDefault(p => p.UserMustChooseAnItem != null && p.UserMustChooseAnItem.Value);
            if (promoWhitChoice == null)
            {
                return cartResponse;
            }

            // The cart built above shares the same Promos list as the response, so this change
            // also reaches the cart that is checked again below.
            promoWhitChoice.UserMustChooseAnItem = false;

            if (SelectGiftForm.Show(promoWhitChoice.ItemListToChoose, out CartItem gift) == global::System.Windows.Forms.DialogResult.OK)
            {
                var promoApplied = cart.Promos.First(p => p.PromoId == promoWhitChoice.PromoId);
                promoApplied.BonusItemChosen = gift;
                // ProductExternalKey is parsed as an integer article ID. int.Parse throws on a
                // value that is not numeric, and that exception is not caught here.
                var dbArticle = Library.BL.DB.GetArticleByID(int.Parse(gift.ProductExternalKey));

                AddGiftArticleToTransaction(dbArticle.Code, true);
            }

            // The second check also runs when the dialog is cancelled. In that case the cart goes
            // back with the choice flag cleared and no chosen item.
            return CheckCart(cart) ?? cartResponse;
        }

        /// <summary>
        /// Copies the response's fields into a new WsCart so the cart can be sent again. Items,
        /// Promos and the applied-promotion lists are assigned by reference, not copied.
        /// </summary>
        private WsCart GetWsCartFromResponse(WsCartResponse cartResponse)
        {
            return new WsCart(cartResponse.ExternalOrderKey, cartResponse.TransactionId, cartResponse.Currency)
            {
                Info = cartResponse.Info,
                TotalGross = cartResponse.TotalGross,
                TotalAmountOff = cartResponse.TotalAmountOff,
                PaymentRounding = cartResponse.PaymentRounding,
                NetTotal = cartResponse.NetTotal,
                Items = cartResponse.Items,
                ExternalPromotionsApplied = cartResponse.ExternalPromotionsApplied,
                Promos = cartResponse.Promos,
                PromotionsApplied = cartResponse.PromotionsApplied
            };
        }

        /// <summary>
        /// Clears the previous Obrolix discount.
        /// </summary>
        private void ClearPreviousObrolixDiscount()
        {
            // The total is recalculated and the view refreshed at once, so the next cart is built
            // from the figures without the discount.
            Library.BL.CurrentTransaction.ClearObrolixTransDiscount();

            Library.BL.CurrentTransaction.CalculateTransTotal(Library.BL);
            Library.BL.RefreshTransactionItems(false);
        }

        /// <summary>
        /// Clears the previous Obrolix gift.
        /// </summary>
        private void ClearPreviousObrolixGift()
        {
            // Bonus items from a gift choice are removed first. Then the gift lines marked with
            // GiftArticleCausalId are removed.
            Library.BL.CurrentTransaction.RemoveObrolixBonusItem();
            Library.BL.CurrentTransaction.RemoveObrolixGift(Library.BL, Library.GiftArticleCausalId);
        }

        /// <summary>
        /// Reports whether the new cart would ask the same thing as the stored response. It checks
        /// the pre-promotion total, then the items, loyalty card, external promotions and coupon
        /// codes. Each of these is compared as JSON text without regard to case, and the first
        /// difference ends the check with false.
        /// </summary>
        private bool CartIsEqual(WsCartResponse previousCart, WsCart currentCart)
        {
            var methodName = nameof(CartIsEqual);

            if (previousCart == null)
            {
                Trace.Trc(methodName, "Previous cart is null");
                return false;
            }

            if (previousCart.NetTotalNoObrolix != currentCart.NetTotal)
            {
                Trace.Trc(methodName, "Total not equals");
                return false;
            }

            // Because the lists are compared as serialized text, the same items in a different
            // order count as a change. For example, lines A,B against B,A give different strings.
            if (string.Compare(Newtonsoft.Json.JsonConvert.SerializeObject(previousCart.Items), Newtonsoft.Json.JsonConvert.SerializeObject(currentCart.Items), ignoreCase: true) != 0)
            {
                Trace.Trc(methodName, "Cart items not equals");
                return false;
            }

            // Both Info objects are dereferenced here, so both carts must carry Info. Two null
            // card IDs serialize to the same text and count as equal.
            if (string.Compare(Newtonsoft.Json.JsonConvert.SerializeObject(previousCart.Info.LoyaltyCardId), Newtonsoft.Json.JsonConvert.SerializeObject(currentCart.Info.LoyaltyCardId), ignoreCase: true) != 0)
            {
                Trace.Trc(methodName, "Loyalty card id not equals");
                return false;
            }

            if (string.Compare(Newtonsoft.Json.JsonConvert.SerializeObject(previousCart.ExternalPromotionsApplied), Newtonsoft.Json.JsonConvert.SerializeObject(currentCart.ExternalPromotionsApplied), ignoreCase: true) != 0)
            {
                Trace.Trc(methodName, "external promo not equals");
                return false;
            }

            if (string.Compare(Newtonsoft.Json.JsonConvert.SerializeObject(previousCart.Info.CouponCodes), Newtonsoft.Json.JsonConvert.SerializeObject(currentCart.Info.CouponCodes), ignoreCase: true) != 0)
            {
                Trace.Trc(methodName, "Coupon list not equals");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an ordinary cart with no order key. The channel, group, selling mode and comment
        /// all come from the transaction.
        /// </summary>
        private WsCart HandleCart()
        {
            return CreateCart(Library.BL.CurrentTransaction, null);
        }

        /// <summary>
        /// Builds the cart for a Zensaro order, using the order's Guid as the external key. The
        /// channel group, selling mode and notes come from the stored response when there is one.
        /// When there is none, those arguments are null and CreateCart falls back to the
        /// transaction's own values.
        /// </summary>
        private WsCart HandleZensaroCart()
        {
            if (Library.BL.CurrentTransaction.IsZensaroOrder() && Library.BL.CurrentTransaction.IsOrderPaid())
            {
                return null;
            }

            var transOrder = Library.BL.CurrentTransaction.TransOrder();
            var cartResponse = Library.BL.CurrentTransaction.CartResponse();

            // Lines that the previous response marked with row promotions get the gift causal
            // again before the cart is built.
            CheksOrderGifts(cartResponse);
            
            // On the first cart of an online order, the CALRAFEN item-added flag is reset before the
            // cart is built.
            if (Library.BL.CurrentTransaction.CartCounter() == 0)
            {
                Library.BL.CurrentTransaction.CalrafenTransactionItemAdded(false);
            }

            // The arguments line up with CreateCart's parameters as channel null, channelGroup,
            // sellingMode and comment. The stored Notes therefore become the cart comment.
            return CreateCart(Library.BL.CurrentTransaction, transOrder.Guid, null, cartResponse?.Info.ChannelGroupExternalKey, cartResponse?.Info.SellingMode, cartResponse?.Info.Notes);
        }

        /// <summary>
        /// For each row-applied promotion, AppliedToRowId is used as a 1-based position in the
        /// transaction's article list. For example, row 3 marks the third article line. An
        /// exception here, such as a missing row ID or a row past the end, is traced and stops the
        /// remaining rows.
        /// </summary>
        private void CheksOrderGifts(WsCartResponse previousCart)
        {
            try
            {
                if (previousCart != null && previousCart.PromotionsApplied != null && previousCart.PromotionsApplied.Count > 0)
                    foreach (PromotionsApplied pa in previousCart.PromotionsApplied)
                    {
                        if (pa.AppliedTo == PromoAppliedTo.Row)
                        {
                            var article = (TransArticle)Library.BL.CurrentTransaction.GetItems<TransArticle>()[pa.AppliedToRowId.Value - 1];
                            SetGiftCausalToArticle(article);
                        }

                    }
            }
            catch (Exception ex)
            {
                Trace.TrcException(ex);
            }


        }

        /// <summary>
        /// Locks the line's quantity, marks it as a gift and gives it the gift causal. The first
        /// TransOrder's CanBeModified is switched on only around these steps and then set back to
        /// its earlier value. Without an order the steps run as they are.
        /// </summary>
        private void SetGiftCausalToArticle(TransArticle article)
        {
            article.QuantityNotChangeable = true;
            var transOrder = Library.BL.CurrentTransaction.GetTransactionItems<TransOrder>().FirstOrDefault();
            var TorderCanG = false;

            if (transOrder != null)
            {
                TorderCanG = transOrder.CanBeModified;



                transOrder.CanBeModified = true;
            }
            article.ObrolixGift(true);

            Library.BL.SetTransactionItemCausal(Library.BL.CurrentTransaction, article, Library.BL.DB.GetArticleCausalByID(Library.GiftArticleCausalId));


            if (transOrder != null)
            {
                transOrder.CanBeModified = TorderCanG;
            }
        }

        /// <summary>
        /// Code of the first currency in the database, or "EUR" when there is none. The list is
        /// fetched twice.
        /// </summary>
        private string Currency
        {
            get
            {
                return Library.BL.DB.GetCurrencies().Any() ? Library.BL.DB.GetCurrencies().First().Code : "EUR";
            }
        }

        /// <summary>
        /// Builds the request cart from a transaction. It returns null when there are no sale
        /// items, and also when any step of filling the cart throws, after tracing the exception.
        /// Each optional string replaces the value derived from the transaction only when it is not
        /// null or empty. The Currency lookup runs before the try, so an exception there reaches
        /// the caller.
        /// </summary>
        private WsCart CreateCart(Transaction transaction, string orderKey, string channel = null, string channelGroup = null, string sellingMode = null, string comment = null, List<PromotionsApplied> promotionsApplied = null)
        {
            var methodName = nameof(CreateCart);

            Trace.TrcStartMethod(methodName);

            var wsCart = new WsCart(orderKey, transaction.GUID, Currency);

            try
            {
                if (!transaction.GetHasSaleItemsDefined(Library.BL))
                {
                    Trace.Trc(methodName, "Cart is empty");
                    return null;
                }

                wsCart.FillCartInfo(Library.BL.DB.Shop.ID.ToString(), Library.BL.DB.DefaultLanguage,
                    string.IsNullOrEmpty(channel) ? transaction.GetChannel(Library.BL) : channel,
                    string.IsNullOrEmpty(channelGroup) ? Library.GetChannelGroup(transaction) : channelGroup,
                    string.IsNullOrEmpty(sellingMode) ? Library.GetBusinessChannel(transaction) : sellingMode,
                    string.IsNullOrEmpty(comment) ? transaction.Comment : comment);

                wsCart.FillCartCustomer(transaction.Customer);

                wsCart.FillTransOrderData(transaction.GetTransactionItems<TransOrder>().FirstOrDefault(), Library.BL);

                wsCart.FillCartItems(Library.BL, transaction);

                // Coupon codes are taken from the TransObrolixCoupon lines on the transaction.
                // Removing such a line therefore changes the coupon list that CartIsEqual
                // compares.
                wsCart.FillCoupons(transaction.GetTransactionItems<TransObrolixCoupon>().Select(x => x.Code).ToList());

                // PromotionsApplied is never left null on a built cart. An empty list is used when
                // none is given.
                wsCart.PromotionsApplied = promotionsApplied != null ? promotionsApplied : new List<PromotionsApplied>();
            }
            catch (Exception ex)
            {
                Trace.TrcException(ex);
                return null;
            }

            Trace.TrcEndMethod(methodName);
            return wsCart;
        }

        /// <summary>
        /// Sends the cart to the service's CartCheck. On failure it traces the error, shows the
        /// operator a warning and returns null, so callers must handle null.
        /// </summary>
        private WsCartResponse CheckCart(WsCart cartToCheck)
        {
            var methodName = nameof(CheckCart);

            Trace.TrcStartMethod(methodName);

            var response = ObrolixConsumerInstance.CartCheck(cartToCheck);

            if (!response.Success)
            {
                var errorMessage = Trl.T("Unable to check promo\n" + response.ErrorMessage + "\nError Code " + response.ErrorCode);
                Trace.Trc(methodName, errorMessage);
                Library.BL.MsgWarning(errorMessage);
                return null;
            }

            Trace.TrcEndMethod(methodName);

            return response;
        }

        /// <summary>
        /// Turns each applied promotion into a transaction change, using the promotion details with
        /// the same PromoId. Entries with no matching details or with NotDefined are skipped. Row
        /// entries go to ApplyRowDiscount and order entries become one transaction-level discount
        /// each.
        /// </summary>
        private void ApplyDiscounts(WsCartResponse cartResponse)
        {
            var methodName = nameof(ApplyDiscounts);

            Trace.TrcStartMethod(methodName);

            foreach (var promotionsApplied in cartResponse.PromotionsApplied)
            {
                var promo = cartResponse.Promos.FirstOrDefault(pr => pr.PromoId == promotionsApplied.PromoId);

                if (promo == null)
                {
                    Trace.Trc(methodName, $"Unable to retrieve details of promotion with id {promotionsApplied.PromoId}");
                    continue;
                }

                switch (promotionsApplied.AppliedTo)
                {
                    case PromoAppliedTo.NotDefined:
                        continue;

                    case PromoAppliedTo.Row:
                        ApplyRowDiscount(promo, cartResponse, promotionsApplied);
                        continue;

                    case PromoAppliedTo.Order:
                        ApplyOrderDiscount(promo, promotionsApplied.AmountOff);
                        break;
                }
            }

            Trace.TrcEndMethod(methodName);
        }

        /// <summary>
        /// The order discount carries the amount off but no discounted items. It is added to the
        /// transaction under the promotion's code.
        /// </summary>
        private void ApplyOrderDiscount(PromoInfo promoInfo, decimal amountOff)
        {
            var dbDiscount = CreateDiscount(promoInfo, DbDiscount.ApplicationType.Order);
            Library.BL.CurrentTransaction.AddObrolixDiscount(Library.BL, dbDiscount, null, amountOff, GetDiscountCode(promoInfo));
        }

        /// <summary>
        /// Applies one row promotion. It needs a row ID and a cart item with that RowId, and
        /// otherwise does nothing. Gift handling runs before the discount, and the quantity
        /// defaults to 1 when the response gives none. Item types other than simple and bundle
        /// products get no discount.
        /// </summary>
        private void ApplyRowDiscount(PromoInfo promoInfo, WsCartResponse cartResponse, PromotionsApplied promotionsApplied)
        {
            var methodName = nameof(ApplyRowDiscount);

            if (promotionsApplied.AppliedToRowId == null)
            {
                return;
            }

            var cartItem = cartResponse.Items.FirstOrDefault(x => x.RowId == promotionsApplied.AppliedToRowId.Value);

            if (cartItem == null)
            {
                Trace.Trc(methodName, $"Unable to retrieve cart item with rowID equal to {promotionsApplied.AppliedToRowId.Value}");
                return;
            }

            ApplyGiftOnArticle(cartResponse, promotionsApplied);
            
            // The view is refreshed after the gift changes so the lines searched below include any
            // gift line just added.
            Library.BL.RefreshTransactionItems(false);

            switch (cartItem.Type)
            {
                case CartItemType.SimpleProduct:
                    ApplyDiscountOnArticle(promoInfo, SafeConvert.ToInt32(cartItem.ProductExternalKey),
                        promotionsApplied.AppliedQuantity.HasValue ? promotionsApplied.AppliedQuantity.Value : 1,
                        promotionsApplied.AmountOff);
                    break;

                case CartItemType.BundleProduct:
                    ApplyDiscountOnMenu(promoInfo, SafeConvert.ToInt32(cartItem.ProductExternalKey),
                        promotionsApplied.AppliedQuantity.HasValue ? promotionsApplied.AppliedQuantity.Value : 1,
                        promotionsApplied.AmountOff);
                    break;
            }
        }

        /// <summary>
        /// Handles gift effects of a row promotion in one of two ways. When the response lists more
        /// items than the transaction has article lines and gives a quantity, the line before the
        /// gift row loses that quantity and a gift line of the same article is added. For example,
        /// row 3 with quantity 1 reduces the second line by 1. Otherwise, a promotion not marked as
        /// a new item that is a gift with a quantity marks the line at its row as a gift.
        /// </summary>
        private void ApplyGiftOnArticle(WsCartResponse cartResponse, PromotionsApplied promotionsApplied)
        {
            if (Library.BL.CurrentTransaction.GetItems<TransArticle>().Count < cartResponse.Items.Count && promotionsApplied.AppliedQuantity.HasValue)
            {
                var ta = ((TransArticle)Library.BL.CurrentTransaction.GetItems<TransArticle>()[promotionsApplied.AppliedToRowId.Value - 2]);
                ta.SetQuantity(Library.BL, ta.GetQuantity(Library.BL) - promotionsApplied.AppliedQuantity.Value);
                AddGiftArticleToTransaction(ta.Code);
            }
            else if (!promotionsApplied.IsNewItem.HasValue || !promotionsApplied.IsNewItem.Value)
            {
                if (promotionsApplied.IsGift)
                {
                    if (promotionsApplied.AppliedQuantity.HasValue)
                    {
                        var ta = ((TransArticle)Library.BL.CurrentTransaction.GetItems<TransArticle>()[promotionsApplied.AppliedToRowId.Value - 1]);


                        SetGiftCausalToArticle(ta);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a gift line for the article code at the current price level and shop. Prices are
        /// taken for the bookkeeping date when the system parameter asks for it, and for the system
        /// date otherwise. The line is marked as a gift, and as a bonus item when the dialog chose
        /// it, and ClearPreviousObrolixGift removes bonus items before the next check.
        /// </summary>
        private void AddGiftArticleToTransaction(string articleCode, bool isBonusItem = false)
        {
            var businessDate = (Library.BL.DB.SystemParameters.PriceChangeByBookkeepingDate) ? Library.BL.BookkeepingDate : Library.BL.SystemTime.Date;
            Library.BL.GetArticleAndPricesByCode(articleCode, Library.BL.CurrentTransaction.Pricelevel.ID, Library.BL.DB.Shop.ID, out var article, out var prices, businessDate, true);
            var giftAdded = Library.BL.CurrentTransaction.AddArticle(Library.BL, article, prices.ToArray(), null, default(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem.EnterMode));
            SetGiftCausalToArticle(giftAdded);

            if(isBonusItem)
            {
                giftAdded.ObrolixBonusItem(true);
            }
        }

        private void ApplyDiscountOnArticle(PromoInfo promoInfo, int articleId, decimal discountQt, decimal amountOff)
        {
            TransArticle transArticle = null;

            foreach (var foundArticle in Library.BL.CurrentTransaction.GetTransactionItems<TransArticle>().Where(ta => ta.Data.ID == articleId).ToList())
            {
                if (foundArticle.TransDiscountByCode(GetDiscountCode(promoInfo)) == null)
                {
                    transArticle = foundArticle;
                    break;
                }
            }

            if (transArticle == null)
            {
                return;
            }

            var dbDiscount = CreateDiscount(promoInfo, DbDiscount.ApplicationType.Article);
            var discountedItems = new DiscountedItem[] { new DiscountedItem(transArticle.ID, discountQt, amountOff) };

            transArticle.AddObrolixDiscount(Library.BL, dbDiscount, discountedItems, amountOff, GetDiscountCode(promoInfo));
        }

        /// <summary>
        /// Works like ApplyDiscountOnArticle but for menus. The discount still uses the Article
        /// application type.
        /// </summary>
        private void ApplyDiscountOnMenu(PromoInfo promoInfo, int menuId, decimal discountQt, decimal amountOff)
        {
            TransMenu transMenu = null;

            foreach (var foundMenu in Library.BL.CurrentTransaction.GetTransactionItems<TransMenu>().Where(tm => tm.Data.ID == menuId).ToList())
            {
                if (foundMenu.TransDiscountByCode(GetDiscountCode(promoInfo)) == null)
                {
                    transMenu = foundMenu;
                    break;
                }
            }

            if (transMenu == null)
            {
                return;
            }

            var dbDiscount = CreateDiscount(promoInfo, DbDiscount.ApplicationType.Article);
            var discountedItems = CreateDiscountedItem(transMenu.ID, discountQt, amountOff);

            transMenu.AddObrolixDiscount(Library.BL, dbDiscount, discountedItems, amountOff, GetDiscountCode(promoInfo));
        }

        /// <summary>
        /// Applies the discounts of a response and then recalculates and refreshes the transaction.
        /// A null response or an empty PromotionsApplied list leaves the transaction as it is,
        /// without a recalculation. PromotionsApplied itself must not be null.
        /// </summary>
        private void CheckDiscounts(WsCartResponse cartResponse)
        {
            var methodName = nameof(CheckDiscounts);

            Trace.TrcStartMethod(methodName);

            if (cartResponse == null)
            {
                return;
            }

            if (!cartResponse.PromotionsApplied.Any())
            {
                Trace.Trc(methodName, "No promotions received from Obrolix");
                return;
            }

            ApplyDiscounts(cartResponse);

            Library.BL.CurrentTransaction.CalculateTransTotal(Library.BL);
            Library.BL.RefreshTransactionItems();

            Trace.TrcEndMethod(methodName);
        }

        /// <summary>
        /// Wraps a single discounted item in a one-element array.
        /// </summary>
        private DiscountedItem[] CreateDiscountedItem(long itemID, decimal? discountedQuantity, decimal discountableAmount = 0)
        {
            return new List<DiscountedItem>() { new DiscountedItem(itemID, discountedQuantity, discountableAmount) }.ToArray();
        }

        /// <summary>
        /// Builds the discount record for a promotion as a variable percentage type applied after
        /// promotions, and the amount is passed separately when the discount is added. Every such
        /// discount gets the same ID, Library.ObrolixDiscountId, so lines tell them apart only by
        /// Code.
        /// </summary>
        private DbDiscount CreateDiscount(PromoInfo promoInfo, DbDiscount.ApplicationType applicationType)
        {
            var discount = new DbDiscount
            {
                Code = GetDiscountCode(promoInfo),
                Description = promoInfo.PromoFrontendName,
                IsValid = true,
                IsVariable = true,
                Type = DbDiscount.DiscountType.Percentage,
                AppliedOn = applicationType,
                ApplyAfterPromotions = true
            };

            discount.SetID(Library.ObrolixDiscountId);

            return discount;
        }

        private string GetDiscountCode(PromoInfo promoInfo)
        {
            // For example, promo "P1" in campaign "C2" gives "P1-OBROLIX-C2". ApplyDiscountOnArticle
            // and ApplyDiscountOnMenu use this code to avoid applying the same promotion twice to
            // one line.
            return $"{promoInfo.PromoCode}-OBROLIX-{promoInfo.CampaignCode}";
        }

        /// <summary>
        /// Sends the stored cart as final. It returns false without sending when the transaction
        /// has no status or no stored response. Payments, date, currency and totals are taken from
        /// the transaction as it stands at commit, not from the last check.
        /// </summary>
        private bool FinalizeCart(Transaction transaction)
        {
            var methodName = nameof(FinalizeCart);

            Trace.TrcStartMethod(methodName);

            var obrolixStatus = transaction.TransObrolixStatus();
            if (obrolixStatus == null)
            {
                return false;
            }

            // The channel key is refreshed first so the cart sent carries the current profit
            // center of a Zensaro order.
            UpdateChannel(transaction);

            var cart = transaction.CartResponse();
            if (cart == null)
            {
                return false;
            }

            cart.Info.PaymentModes = new List<PaymentMode>();
            foreach (var payment in transaction.GetTransactionItems<TransPayment>())
            {
                cart.Info.PaymentModes.Add(new PaymentMode { Mode = payment.ObrolixPaymentCode(), Amount = payment.Amount });
            }

            cart.Info.DateTimeOffset = transaction.GetTransDate(Library.BL).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sssszzz");

            if (string.IsNullOrEmpty(cart.Currency))
            {
                cart.Currency = Currency;
            }

            // For example, a Total of 90 with discounts of -10 gives a TotalGross of 100, a
            // TotalAmountOff of -10 and a NetTotal of 90. Math.Abs keeps the gross at 100 whatever
            // the sign of the discount total.
            var totalDiscount = transaction.CalculateTotalDiscounts();

            cart.TotalGross = transaction.Total + Math.Abs(totalDiscount);
            cart.TotalAmountOff = totalDiscount;
            cart.NetTotal = transaction.Total;

            if (transaction.IsZensaroOrder() && transaction.IsOrderPaid())
            {
                cart.ExternalOrderKey = transaction.TransOrder()?.Guid;
            }

            // The serialized cart is saved on the status before the call, so the status holds what
            // was sent whatever the outcome.
            obrolixStatus.EventData = Utils.GetDataFromObject(cart);

            var response = ObrolixConsumerInstance.CartFinalize(cart);

            if (!response.Success)
            {
                Trace.Trc(methodName, "Error code: " + response.ErrorCode + "\nMessage " + response.ErrorMessage);
            }

            // The response and counter are removed whether or not the call succeeded. The event
            // result reports only the success.
            obrolixStatus.SetStatus(response.Success);

            transaction.RemoveCartReponse();
            transaction.RemoveCartCounter();

            Trace.TrcEndMethod(methodName);
            return response.Success;
        }

        /// <summary>
        /// Check if order is a dine in order and if true adds a cart
        /// </summary>
        /// <param name="transaction"></param>
        private void CheckDineInOrder(Transaction transaction)
        {
            var methodName = nameof(CheckDineInOrder);

            Trace.TrcStartMethod(methodName);

            try
            {
                // Not a dine in order, exit
                if (!transaction.IsDineIn())
                {
                    Trace.Trc(methodName, "Order type is not dine-in");
                    return;
                }

                // Order not paid, exit
                if (!transaction.IsOrderPaid())
                {
                    Trace.Trc(methodName, "Order not paid");
                    return;
                }

                // There is already a cart, exit
                if(transaction.CartResponse() != null)
                {
                    Trace.Trc(methodName, "There is already a Obrolix cart associated with the transaction");
                    return;
                }

                // The cart is saved here without a call to CartCheck, so a paid dine-in order
                // still has a stored cart and a send status for FinalizeCart at commit.
                var cart = CreateCart(transaction, null);
                Trace.Trc(methodName, "Created a dine-in cart");
                var cartResponse = new WsCartResponse(null, cart.TransactionId, cart);
                cartResponse.NetTotalNoObrolix = cart.NetTotal;
                cartResponse.GrossAmountNoObrolix = cart.TotalGross;

                transaction.CartCounter(transaction.CartCounter() + 1);

                transaction.CartResponse(cartResponse);

                transaction.AddTransObrolixStatusToSend(Library.BL, Library.MaxNumAttempts);
                Trace.Trc(methodName, "Saved a dine-in cart");
            }

            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }

            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// For a Zensaro order with a stored response, sets the channel key to the ID of the profit
        /// center found for the transaction. The key becomes null when no profit center is found,
        /// and the response is stored again afterwards.
        /// </summary>
        private void UpdateChannel(Transaction transaction)
        {
            if (!transaction.IsZensaroOrder())
            {
                return;
            }

            // To set the correct channel external key
            var cartResponse = transaction.CartResponse();
            if (cartResponse == null)
            {
                return;
            }

            // Resets the CALRAFEN flag before reading the CALRAFEN transaction for the profit center, which
            // becomes the channel key.
            transaction.CalrafenTransactionItemAdded(false);

            var profitCenter = CalrafenTransactionExtensionPlugin.GetCalrafenTransaction(transaction, Library.BL);

            cartResponse.Info.ChannelExternalKey = profitCenter != null ? profitCenter.ProfitCenterId.ToString() : null;

            transaction.CartResponse(cartResponse);
        }

        /// <summary>
        /// Screens each key before the front end acts on it. Keys refused for a paid order show an
        /// error and are reported as handled. Confirm runs the cart update at once, delete-item
        /// removes the promotion discounts, and payment, customer-release and coupon keys only mark
        /// the cart so OnAfterCalculateTransTotal updates it later. Coupon removal is handled here
        /// in full.
        /// </summary>
        public EventsResult OnBeforeKeyPress(KeyData key)
        {
            var result = new EventsResult();

            if (!OrderCanBeModify(key))
            {
                Library.BL.MsgError(Trl.T("Order cannot be modified, key not allowed!"));

                result.Handled = true;
                result.Result = true;

                return result;
            }

            switch (key.FunctionCode)
            {
                case (int)InActionCodes.InKEY_DATAOK:
                    result.Handled = true;
                    HandleInitializeOrUpdateCart();

                    break;

                case (int)InActionCodes.InKEY_DELSALESITEM:
                    result.Handled = true;
                    ClearPreviousObrolixDiscount();

                    break;

                case (int)InActionCodes.InKEY_PAYMENT:
                case (int)InActionCodes.InKEY_PAYMENT_NO_UNDO:
                case (int)InActionCodes.InKEY_CUST_DLG_RELEASE:
                case (int)InActionCodes.InKEY_COUPON:
                case (int)InActionCodes.InKEY_CASHIER_COUPON:
                    _requireUpdateCart = true;
                    result.Handled = true;
                    break;

                case (int)InActionCodes.InKEY_REMOVE_COUPON:
                    ProcessRemoveCoupon();
                    result.Handled = true;
                    break;                    
            }

            return result;
        }

        /// <summary>
        /// Removes the selected line only when it is a TransObrolixCoupon. It warns the operator
        /// when nothing is selected or the selection has another type. Exceptions are traced, not
        /// passed on.
        /// </summary>
        private void ProcessRemoveCoupon()
        {
            var methodName = nameof(ProcessRemoveCoupon);
            Trace.TrcStartMethod(methodName);

            try
            {
                var transItem = Library.BL.CurrentTransaction.GetSelected();
                if (transItem == null)
                {
                    Library.BL.MsgWarning(Trl.T("Please, select a coupon to proceed"));
                    Trace.Trc(methodName, "item selected is null");
                    return;
                }

                var couponToDelete = transItem as TransObrolixCoupon;

                if (couponToDelete == null)
                {
                    Library.BL.MsgWarning(Trl.T("Not found any item of the correct type"));
                    Trace.Trc(methodName, "item selected is not Obrolix coupon");
                    return;
                }

                Library.BL.CurrentTransaction.RemoveItem(couponToDelete);
                Library.BL.RefreshTransactionItems();
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }



        /// <summary>
        /// Refuses keys only for a paid Zensaro order, and any key is allowed when there is no
        /// transaction or the order is not of that kind. The listed keys are refused.
        /// Payment-by-index is refused for parameter 0 and for the Coupon and SVA groups, and
        /// allowed for the others. Two keys are refused and also set _deleteInProgress.
        /// </summary>
        private bool OrderCanBeModify(KeyData key)
        {
            var result = true;

            if (Library.BL.CurrentTransaction == null)
            {
                return result;
            }

            if (!Library.BL.CurrentTransaction.IsZensaroOrder())
            {
                return result;
            }

            if (!Library.BL.CurrentTransaction.IsOrderPaid())
            {
                return result;
            }

            switch (key.FunctionCode)
            {
                case (int)InActionCodes.InKEY_QUIT:
                case (int)InActionCodes.InKEY_STATUS_CHANGE:
                case (int)InActionCodes.InKEY_CHANGEUSER:
                case (int)InActionCodes.InKEY_ITEMTYPESPECIFIC:
                case (int)InActionCodes.InKEY_BACKSPACE:
                case (int)InActionCodes.InKEY_CUST_SEARCH:
                case (int)InActionCodes.InKEY_CUST_ADD:
                case (int)InActionCodes.InKEY_CUST_EDIT:
                case (int)InActionCodes.InKEY_CUST_DELETE:
                case (int)InActionCodes.InKEY_DELSALESITEM:
                case (int)InActionCodes.InKEY_DUPLICATE:
                case (int)InActionCodes.InKEY_PLUDIRECTION:
                case (int)InActionCodes.InKEY_POSCOMMAND:
                case (int)InActionCodes.InKEY_PAYMENT:
                case (int)InActionCodes.InKEY_INTERNALDISCOUNT:
                case (int)InActionCodes.InKEY_EXTERNALDISCOUNT:
                case (int)InActionCodes.InKEY_ARTICLE_GROUP_MODIFIER:
                case (int)InActionCodes.InKEY_COUPON:
                case (int)InActionCodes.InKEY_BACKDATE:
                case (int)InActionCodes.InKEY_ORDER_POS:
                case (int)InActionCodes.InKEY_ORDER_FOLLOW:
                case (int)InActionCodes.InKEY_ORDER_CANCEL:
                case (int)InActionCodes.InKEY_ORDER_HEAD:
                case (int)InActionCodes.InKEY_CASHIER_COUPON:
                case (int)InActionCodes.InKEY_CASHIER_COUPON_COST:
                case (int)InActionCodes.InKEY_CASHIER_COUPON_TOPUP:
                case (int)InActionCodes.InKEY_SALES_OPTION:
                    result = false;
                    break;

                case (int)InActionCodes.InKEY_PAYMENTBYINDEX:
                    switch (key.FunctionParameter)
                    {
                        case 0:
                        case (int)PaymentGroup.Coupon:
                        case (int)PaymentGroup.SVA:
                            result = false;
                            break;
                    }

                    break;
                case (int)InActionCodes.InKEY_PAYMENT_NO_UNDO:
                case (int)InActionCodes.InKEY_CUST_DLG_RELEASE:
                    _deleteInProgress = true;
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Runs the cart update at once when a customer of this kind is added during the total
        /// state. Other customers, or other states, leave the result unhandled.
        /// </summary>
        public EventsResult OnAfterCustomerAdded(TransCustomer customer)
        {
            var result = new EventsResult();

            if (!customer.IsObrolixCustomer())
            {
                return result;
            }

            if (!IsLayerTotalVisible)
            {
                return result;
            }

            result.Handled = true;
            result.Result = HandleInitializeOrUpdateCart();

            return result;
        }

        /// <summary>
        /// The commit result is the outcome of FinalizeCart. It is false when there was no status
        /// or stored cart, or when the service refused the cart.
        /// </summary>
        public EventsResult OnBeforeCommitTransaction(Transaction transaction)
        {
            return new EventsResult() { Handled = true, Result = FinalizeCart(transaction) };
        }

        /// <summary>
        /// Updates the article discounts of the closed transaction. It records the transaction's
        /// GUID only while a divide-into split is running, so the following OnAfterInitTransaction
        /// can recognize it.
        /// </summary>
        public EventsResult OnAfterCloseTransaction(Transaction transaction)
        {
            var eventResult = new EventsResult { Handled = true };

            transaction.UpdateTransArticlesDiscounts(Library.BL);

            _lastDivideIntoTransactionClosedGuid = Library.BL.MSM != null && Library.BL.MSM.DivideIntoInProgress
                ? transaction.GUID
                : string.Empty;

            eventResult.Result = true;
            return eventResult;
        }

        /// <summary>
        /// Resets all three flags. This is called when a transaction starts and when a close is
        /// aborted.
        /// </summary>
        private void ClearCartFlag()
        {
            _cartBeingUpdated = false;
            _requireUpdateCart = false;
            _deleteInProgress = false;
        }

        /// <summary>
        /// The result only tells whether the cart needs a refresh. The refresh itself runs later
        /// from OnAfterCalculateTransTotal.
        /// </summary>
        public EventsResult OnAfterDeleteItem(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            return new EventsResult() { Handled = true, Result = IsCartToUpdate(item) };
        }

        /// <summary>
        /// Reads the cancel input saved on the status by OnBeforeDeleteModifyTransaction and sends
        /// it to CartCancel. Any error is copied into the result, and without a status the Result
        /// keeps its default value.
        /// </summary>
        public EventsResult OnAfterDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            var methodName = nameof(OnAfterDeleteModifyTransaction);
            Trace.TrcStartMethod(methodName);

            var result = new EventsResult();
            result.Handled = true;

            var obrolixStatus = transaction.TransObrolixStatus();
            if (obrolixStatus == null)
            {
                return result;
            }

            CartCancelResponse response = null;

            var cart = Utils.GetObjectFromData<CartCancelInput>(obrolixStatus.EventData);
            response = ObrolixConsumerInstance.CartCancel(cart);

            if (!response.Success)
            {
                Trace.Trc(methodName, "Error code: " + response.ErrorCode + "\nMessage " + response.ErrorMessage);
                result.ErrorCode = response.ErrorCode;
                result.ErrorMessage = response.ErrorMessage;
            }

            result.Result = response.Success;

            Trace.TrcEndMethod(methodName);
            return result;
        }

        /// <summary>
        /// Adds a do-not-send status and saves the cancel input for this transaction in its
        /// EventData. OnAfterDeleteModifyTransaction and OnAbortCloseTransaction later read that
        /// data back.
        /// </summary>
        public EventsResult OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            var methodName = nameof(OnBeforeDeleteModifyTransaction);
            Trace.TrcStartMethod(methodName);

            var result = new EventsResult();
            result.Handled = true;

            transaction.AddTransObrolixStatusDoNotSend(Library.BL, Library.MaxNumAttempts);
            var obrolixStatus = transaction.TransObrolixStatus();
            if (obrolixStatus == null)
            {
                return result;
            }

            var cart = new CartCancelInput(transaction.GUID, transaction.DeleteType.ToString());
            obrolixStatus.EventData = Utils.GetDataFromObject(cart);
            result.Result = true;

            Trace.TrcEndMethod(methodName);
            return result;
        }

        /// <summary>
        /// Works like OnAfterDeleteItem: the result only flags the need, and the update runs after
        /// the totals are recalculated.
        /// </summary>
        public EventsResult OnAfterAddItem(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            return new EventsResult() { Handled = true, Result = IsCartToUpdate(item) };
        }

        /// <summary>
        /// Handles for initialize or update cart.
        /// </summary>
        /// <returns>Whether success or not</returns>
        private bool HandleInitializeOrUpdateCart()
        {
            // The flags are reset even when no update was made, and also if
            // InitializeOrUpdateCart throws.
            _cartBeingUpdated = true;

            try
            {
                var result = InitializeOrUpdateCart();

                return result;
            }
            finally
            {
                _requireUpdateCart = false;
                _cartBeingUpdated = false;
            }
        }

        /// <summary>
        /// Acts on the status saved for the transaction. ToClose sends the saved cancel input,
        /// DoNotClose adds the do-not-send status again, and other statuses leave the result unset.
        /// Without a status the method returns before ClearCartFlag, so the flags keep their
        /// values.
        /// </summary>
        public EventsResult OnAbortCloseTransaction(Transaction transaction, BLogic.CloseTransactionStatus status)
        {
            var methodName = nameof(OnAbortCloseTransaction);
            Trace.TrcStartMethod(methodName);

            var result = new EventsResult();
            result.Handled = true;

            var obrolixStatus = transaction.TransObrolixStatus();
            if (obrolixStatus == null)
            {
                return result;
            }

            switch (obrolixStatus.Status)
            {
                case Enums.ObrolixSendStatus.ToClose:
                    CartCancelResponse response = null;

                    var cart = Utils.GetObjectFromData<CartCancelInput>(obrolixStatus.EventData);
                    response = ObrolixConsumerInstance.CartCancel(cart);

                    if (!response.Success)
                    {
                        result.ErrorCode = response.ErrorCode;
                        result.ErrorMessage = response.ErrorMessage;
                        Trace.Trc(methodName, "Error code: " + response.ErrorCode + "\nMessage " + response.ErrorMessage);
                    }

                    result.Result = response.Success;
                    break;
                case Enums.ObrolixSendStatus.DoNotClose:
                    transaction.AddTransObrolixStatusDoNotSend(Library.BL, Library.MaxNumAttempts);
                    result.Result = true;
                    break;
            }

            ClearCartFlag();
            Trace.TrcEndMethod(methodName);
            return result;
        }

        /// <summary>
        /// When promotions are blocked, the caller's list is emptied in place, so the caller goes
        /// on with no valid promotions.
        /// </summary>
        public EventsResult OnPromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
        {
            var result = new EventsResult();
            result.Handled = true;

            if (Library == null)
            {
                return result;
            }

            if (Library.IsPromotionBlocked)
            {
                validPromotions.Clear();
            }

            return result;
        }

        /// <summary>
        /// This is where updates marked earlier actually run. It skips when nothing is pending or
        /// an update is already running, since applying discounts recalculates totals and raises
        /// this event again. It also skips while the promotion engine is calculating.
        /// </summary>
        public EventsResult OnAfterCalculateTransTotal(Transaction transaction)
        {
            var result = new EventsResult();
            result.Handled = true;

            if (!_requireUpdateCart)
            {
                return result;
            }

            if (_cartBeingUpdated)
            {
                return result;
            }

            if (Library.BL.PRM.CalculatePromotionsInProgress)
            {
                return result;
            }

            result.Result = HandleInitializeOrUpdateCart();

            return result;
        }

        /// <summary>
        /// A manual change to quantity or price updates the cart at once, but only in the total
        /// state.
        /// </summary>
        public EventsResult OnAfterManualChangeItemQuantityOrPrice(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem transItem)
        {
            var result = new EventsResult();
            result.Handled = true;

            if (!IsLayerTotalVisible)
            {
                return result;
            }

            result.Result = HandleInitializeOrUpdateCart();

            return result;
        }

        /// <summary>
        /// Treats an unknown barcode as a possible coupon. When TransObrolixCouponByCode returns
        /// true for it, the cart is updated at once. The method does nothing when the barcode is
        /// empty, an update is already pending, or the total layer is not showing.
        /// </summary>
        public EventsResult OnBarcodeNotFound(BarcodeInfo barcodeInfo)
        {
            var eventResult = new EventsResult();

            if (string.IsNullOrEmpty(barcodeInfo.Barcode))
            {
                return eventResult;
            }

            if (_requireUpdateCart)
            {
                return eventResult;
            }

            if (!IsLayerTotalVisible)
            {
                return eventResult;
            }

            if (Library.BL.CurrentTransaction.TransObrolixCouponByCode(barcodeInfo.Barcode))
            {
                eventResult.Handled = true;
                eventResult.Result = HandleInitializeOrUpdateCart();

                _requireUpdateCart = false;
            }

            return eventResult;
        }

        /// <summary>
        /// No card handling: an unhandled default result.
        /// </summary>
        public EventsResult OnCardRead(CardInfo info)
        {
            return new EventsResult();
        }

        /// <summary>
        /// No campaign points: zero with a default result.
        /// </summary>
        public EventsResult OnGetPointCampaignEvent(out int points)
        {
            points = 0;
            return new EventsResult();
        }

        /// <summary>
        /// No point sum: zero with a default result.
        /// </summary>
        public EventsResult OnGetPointSumEvent(out int points)
        {
            points = 0;
            return new EventsResult();
        }

        /// <summary>
        /// Clears the flags for the new transaction. Outside a divide-into split nothing else
        /// happens, and without MSM the remembered GUID is cleared as well. During a split the cart
        /// is rebuilt for each new part, but not for the transaction whose close caused this init.
        /// For example, closing part 2 stores its GUID, an init for that same GUID is skipped, and
        /// an init for another GUID updates the cart and forgets the stored GUID.
        /// </summary>
        public void OnAfterInitTransaction()
        {
            var methodName = nameof(OnAfterInitTransaction);

            ClearCartFlag();

            if (Library.BL.MSM == null)
            {
                _lastDivideIntoTransactionClosedGuid = string.Empty;
                return;
            }

            if (!Library.BL.MSM.DivideIntoInProgress)
            {
                return;
            }

            Trace.Trc(methodName, "Divide Into In Progress: {0}/{1}", Library.BL.MSM.DivideIntoSplitNum, Library.BL.MSM.DivideIntoNumOfParts);

            if (Library.BL.CurrentTransaction.GUID.Equals(_lastDivideIntoTransactionClosedGuid))
            {
                Trace.Trc(methodName, "Called by CloseTransaction: no cart to update");
                return;
            }

            HandleInitializeOrUpdateCart();
            _lastDivideIntoTransactionClosedGuid = string.Empty;
        }

        /// <summary>
        /// The delete is answered with the value of _deleteInProgress, which only OrderCanBeModify
        /// sets.
        /// </summary>
        public EventsResult OnBeforeDeleteItem(global::QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            return new EventsResult() { Handled = true, Result = _deleteInProgress };
        }

        /// <summary>
        /// Makes sure a paid dine-in order has a stored cart before commit. Closing is always
        /// allowed.
        /// </summary>
        public EventsResult OnAllowCloseTransaction(Transaction transaction)
        {
            var result = new EventsResult { Handled = true };

            CheckDineInOrder(transaction);

            result.Result = true;
            return result;
        }
    }
}
