/*
 * Builds transaction lines for articles and discounts. InternalCreateTransArticle turns a database
 * article and optional barcode data into a TransArticle. It derives quantity, price, sign, unit of
 * measure, tare, container and course from the barcode and from the transaction's input buffers
 * (quantity, price, tare, NegativeQuantity, NextArticleUOM), reading and resetting them as it
 * goes. The discount methods form a chain: AddDiscount and the public CreateTransDiscount
 * overloads resolve a code or ID to a DbDiscount, InternalCreateTransDiscount picks and validates
 * the target item, and InternalAddDiscount attaches the result and recalculates the total and the
 * promotions. Failures travel as ErrorResult objects, which the public creators hand to the result
 * manager before returning its ResultObject.
 */
using System.Linq;
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Promotion;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;

using QUAVORIX.FrontEnd.BusinessLogic.Managers;

using QUAVORIX.FrontEnd.UserInterface.Interfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Promotion.Interop;
using System.Xml.Serialization;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Specifies an open transaction with all the related properties.
    /// </summary>
    public partial class Transaction : TransItem, ITransaction
    {
        /// <summary>
        /// Creates the trans Article
        /// </summary>
        /// <param name="bl"> </param>
        /// <param name="owner">The owner.</param>
        /// <param name="article">The article.</param>
        /// <param name="prices">The prices.</param>
        /// <param name="manualPrice">The manual price.</param>
        /// <param name="barcodeInfo">The barcode information.</param>
        /// <param name="interactive">if set to <c>true</c> user will be addressed with messages else not</param>
        /// <param name="resultMessage"> </param>
        /// <returns></returns>
        /// <remarks>
        /// Directly Called only from recall
        /// </remarks>
        private IResult<TransArticle> InternalCreateTransArticle(BLogic bl, TransItem owner, DbArticle article, DbPrice[] prices, decimal manualPrice, BarcodeInfo barcodeInfo, bool interactive, out string resultMessage)
        {
            // Records whether a barcode has already set the quantity, so the quantity buffer is
            // not applied a second time further down for counted articles.
            var quantityChanged = false;
            // A new transaction item ID is drawn from the counters on every call, before any
            // check, so it is used up even when the method later returns an error.
            var ta = new TransArticle(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, bl, owner, article, prices);
            resultMessage = "";
            ta.Barcode = barcodeInfo;

            // Handling splits on whether the barcode carries its own price or weight; a plain
            // barcode falls back to the quantity and price stored with it in the database.
            if (barcodeInfo != null)
            {
                if (!barcodeInfo.IncludesPrice && !barcodeInfo.IncludesWeight)
                {
                    var barcodeData = bl.DB.GetBarcodeData(barcodeInfo.Barcode);

                    // Stored barcode data is used only for counted articles; for weighed articles
                    // it is ignored in this branch.
                    if (ta.GetIsCountedArticle(bl) && barcodeData != null)
                    {
                        if (barcodeData.Quantity != null && !barcodeInfo.IncludesWeight)
                        {
                            // The stored quantity is multiplied by the value GetQuantityBuffer
                            // returns; for example, stored quantity 6 with a buffer of 2 gives a
                            // line quantity of 12.
                            ta.SetQuantity(bl, barcodeData.Quantity.Value * GetQuantityBuffer(bl, true, ta.GetMeasureUnit(bl), true));
                            quantityChanged = true;
                        }
                        // The stored price applies only when manualPrice still holds
                        // decimal.MinValue and PriceBuffer still holds decimal.MaxValue, so an
                        // explicit manual or buffered price takes precedence over the database
                        // value.
                        if (barcodeData.Price != null && (manualPrice == decimal.MinValue && PriceBuffer == decimal.MaxValue) && !barcodeInfo.IncludesPrice)
                        {
                            // A price stored for several units is split into a rounded unit price.
                            // Rounding to cents, 10.00 for quantity 4 gives 2.50, and 2.50 × 4 =
                            // 10.00, so it is applied. 10.00 for quantity 3 gives 3.33, and 3.33 ×
                            // 3 = 9.99, so the price is only traced and not set.
                            if (barcodeData.Quantity != null && barcodeData.Quantity.Value > 1)
                            {
                                var unitPrice = bl.Round(barcodeData.Price.Value / barcodeData.Quantity.Value);
                                if (unitPrice * barcodeData.Quantity.Value != barcodeData.Price.Value)
                                {
                                    Trace.Trc("The price ({0}) specified for barcode {1} cannot be divided by the quantity {2} using current rounding factor", barcodeData.Price.Value, barcodeData.Barcode, barcodeData.Quantity.Value);
                                }
                                else
                                {
                                    // The unit price is set against the quantity already on the
                                    // line, which the block above may just have changed.
                                    ta.SetBarcodePrice(bl, unitPrice, ta.GetQuantity(bl));
                                }
                            }
                            else
                            {
                                // A stored quantity of one, or none at all, means the stored price
                                // is used directly as the unit price.
                                ta.SetBarcodePrice(bl, barcodeData.Price.Value, ta.GetQuantity(bl));
                            }
                        }
                    }
                }
                else // barcode includes weight or price
                {
                    // NegativeQuantity is saved and written back after the GetQuantityBuffer call,
                    // so the sign chosen before the scan is kept.
                    var tquantity = NegativeQuantity;
                    if (!barcodeInfo.IncludesPrice || !article.EnableBarcodePriceQuantity) // doesn't include price or option for price in barcode but quantity must always remain 1
                    {
                        GetQuantityBuffer(bl, true, null, true);
                        NegativeQuantity = tquantity;
                    }
                    // The buffered price is fetched into a discarded variable, so a price or
                    // weight barcode line never uses it.
                    decimal dummyPriceBuffer;
                    GetPriceBuffer(out dummyPriceBuffer);

                    // Wildcard barcodes without GS1 data must pass the EAN check. The reader is
                    // stopped while the error is built, and the finally block restarts it on this
                    // early return.
                    if (barcodeInfo.GS1 == null && !Util.CheckEANBarcode(barcodeInfo.Barcode))
                    {
                        try
                        {
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Stop);
                            resultMessage = Trl.T("The entered wildcard barcode is not a valid EAN13 barcode\n{0}", barcodeInfo.Barcode);
                            return new ErrorResult<TransArticle>(resultMessage, interactive);
                        }
                        finally
                        {
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Start);
                        }
                    }
                    // For weight units, the barcode weight becomes a not-counted quantity divided
                    // by 1000, so a GetWeight() of 1250 is stored as 1.25; other units take the
                    // barcode quantity as a counted quantity.
                    if (barcodeInfo.IncludesWeight)
                    {
                        if (ta.GetMeasureUnit(bl).Type == DbMeasureUnit.MeasureUnitTypes.Weight)
                        {
                            ta.WeightInput = TransArticle.WeightInputMode.BarcodeWeight;
                            ta.SetNotCountedQty(bl, barcodeInfo.GetWeight() / 1000);
                        }
                        else
                        {
                            ta.SetQuantity(bl, barcodeInfo.GetQuantity());
                            quantityChanged = true;
                        }
                        // For a negative line, the unit price must be initialised before the sign
                        // is flipped, and GetQuantityBuffer is called again afterwards; a failed
                        // price check aborts creation without a message.
                        if (NegativeQuantity)
                        {
                            if (!bl.CheckUnitPriceInitialization(ta, manualPrice, interactive, true).IsSuccessful)
                            {
                                return new ErrorResult<TransArticle>(MessageTypes.Error);
                            }
                            ta.ChangeSign(bl);
                            GetQuantityBuffer(bl, true, null, true);
                        }
                    }
                }
            }
            // AssignUOM receives the pending unit of measure and returns what it leaves; a
            // non-null leftover is rejected further down as not usable with this article.
            NextArticleUOM = ta.AssignUOM(bl, NextArticleUOM, !interactive);
            // With a price barcode, the line price comes from the barcode and the quantity or
            // weight is derived from it, so a zero result is rejected; otherwise the regular unit
            // price check runs.
            if (barcodeInfo != null && barcodeInfo.IncludesPrice)
            {
                try
                {
                    ta.SetBarcodePrice(bl, barcodeInfo.GetPrice());
                    if (ta.GetSafeQuantity(bl) == 0.0M)
                    {
                        resultMessage = Trl.T("The calculated quantity/weight for this article is zero.\nThe article cannot be added to the transaction");
                        return new ErrorResult<TransArticle>(resultMessage, interactive);
                    }
                    else if (NegativeQuantity && !ta.GetIsCountedArticle(bl))
                    {
                        // Only not-counted articles have their sign flipped here, once the price
                        // barcode has produced their quantity.
                        ta.ChangeSign(bl);
                        GetQuantityBuffer(bl, true, null, true);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while reading the barcode price is logged together with the
                    // price start character, then returned as an error result instead of
                    // propagating.
                    Trace.LogException(ex, $"Error while retrieving price from barcode {barcodeInfo.Barcode}. Start character: {barcodeInfo.PriceStartCharacter}", false);
                    resultMessage = Trl.T("Error while retrieving price from barcode\n{0}", barcodeInfo.Barcode);
                    return new ErrorResult<TransArticle>(resultMessage, interactive);
                }
            }
            else
            {
                // The check is told price changes are allowed unless the article is flagged
                // NoPriceChange.
                var result = bl.CheckUnitPriceInitialization(ta, manualPrice, interactive, !article.NoPriceChange);
                if (!result.IsSuccessful)
                {
                    if (article.NoPriceChange && ta.Prices.Length == 0) // article has no price  and  no price change enabled
                    {
                        resultMessage = Trl.T("The article has no price\nand is configured as non-modifiable price");
                        return new ErrorResult<TransArticle>(resultMessage, interactive);
                    }
                    else
                    {
                        // Other failures keep the message and interactivity that the price check
                        // decided.
                        return new ErrorResult<TransArticle>(result.ResultMessage, MessageTypes.Error, result.IsInteractive);
                    }
                }
            }
            // Negative lines record who granted the NegativeArticle permission.
            if (NegativeQuantity)
            {
                ta.SupervisorID = bl.PermissionGranterID("NegativeArticle");
            }
            // Containers always get quantity 1 or -1, whatever the buffer holds; the buffer is
            // still fetched afterwards and its value discarded.
            if (article.IsContainer)
            {
                if (NegativeQuantity)
                {
                    ta.SetQuantity(bl, -1);
                }
                else
                {
                    ta.SetQuantity(bl, 1);
                }
                GetQuantityBuffer(bl, true, null, true);
            }
            else if (ta.GetIsCountedArticle(bl) && !article.IsContainer && !quantityChanged && article.ID != bl.DB.Shop.CoverArticleID && article.IsAutomaticAddition != true)
            {
                // The buffered quantity applies only to counted articles whose quantity no barcode
                // has set, skipping the shop's cover article and automatic additions.
                var quantity = GetQuantityBuffer(bl, true, ta.GetMeasureUnit(bl), true);
                // In a running macro, for a menu item with a popup, the quantity is divided by
                // MacroQuantity; a buffer of 6 with MacroQuantity 3 gives 2 per article.
                if (ta.BelongsToMenu && bl.MacroRunning && ta.OwnerMenuItem.Data.PopupID != 0)
                {
                    ta.SetQuantity(bl, quantity / MacroQuantity);
                }
                else
                {
                    ta.SetQuantity(bl, quantity);
                }
            }
            // Negative counted lines also have their promotion and discount amounts negated to
            // match the line sign; promotion values with a null amount are left as they are.
            if (ta.GetIsCountedArticle(bl) && ta.GetQuantity(bl) < 0)
            {
                if (ta.PromotionValues != null)
                {
                    foreach (var pv in ta.PromotionValues)
                    {
                        if (pv.Amount != null)
                        {
                            pv.Amount = -(decimal)pv.Amount;
                        }
                    }
                }
                if (ta.DiscountValues != null)
                {
                    foreach (var dv in ta.DiscountValues)
                    {
                        dv.Amount = -dv.Amount;
                    }
                }
            }
            // A leftover unit of measure means AssignUOM could not use it. The display is cleared
            // and the pending unit is dropped so it does not carry over to the next article.
            if (NextArticleUOM != null)
            {
                resultMessage = Trl.T("The unit of measure {0} cannot be used with this article", NextArticleUOM.Description);
                bl.UserDisplay.Clear();
                NextArticleUOM = null;
                return new ErrorResult<TransArticle>(resultMessage, interactive);
            }
            // If the price level cannot be propagated, creation stops with an error result that
            // carries no message.
            if (!PropagatePricelevel(bl, ta))
            {
                return new ErrorResult<TransArticle>(MessageTypes.Error);
            }

            // Holds the container chosen for a weighed article, if any; it is added as its own
            // line further down.
            var container = default(DbArticle);
            if (ta.GetIsCountedArticle(bl))
            {
                if (!article.IsContainer)
                {
                    // A counted, non-container article discards any pending tare by resetting
                    // TareBuffer to its decimal.MaxValue marker.
                    TareBuffer = decimal.MaxValue;
                }
            }
            // Weighing applies only to not-counted, non-container articles whose weight did not
            // come from a barcode.
            if (!ta.GetIsCountedArticle(bl) && !article.IsContainer && ta.WeightInput != TransArticle.WeightInputMode.Barcode && ta.WeightInput != TransArticle.WeightInputMode.BarcodeWeight)
            {
                var tareBuffer = default(decimal);
                // A pending tare in TareBuffer is used once and then cleared; otherwise the
                // article's own tare applies.
                if (TareBuffer != decimal.MaxValue)
                {
                    tareBuffer = TareBuffer;
                    TareBuffer = decimal.MaxValue;
                }
                else
                {
                    tareBuffer = article.Tare;
                }

                // Container selection is offered only for interactive, non-addition articles that
                // have container articles at the current price level.
                if (article.IsAddition == false && interactive)
                {
                    var containerArticles = bl.GetArticleContainers(article.ID, Pricelevel?.ID);
                    if (containerArticles != null && containerArticles.Count > 0)
                    {
                        var error = false;
                        try
                        {
                            // Barcode and card readers are stopped while the container is chosen,
                            // and the finally block restarts them even if an exception occurs.
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Stop);
                            bl.CoordinEvent(BLogic.BLogicEvents.DisableCardReaders, null);
                            // Through its ref parameters, BeforeSelectContainerArticle may supply
                            // the container, change the tare or flag an error; SelectContainer
                            // runs only if it left no container and no error.
                            bl.PM.BeforeSelectContainerArticle(containerArticles, ref tareBuffer, ref error, ref container);
                            if (container == null && error == false)
                            {
                                container = SelectContainer(bl, article, containerArticles, ref tareBuffer, out error);
                            }
                        }
                        finally
                        {
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Start);
                            bl.CoordinEvent(BLogic.BLogicEvents.EnableCardReaders, null);
                        }

                        // An error from either selection step cancels article creation.
                        if (error)
                        {
                            return new ErrorResult<TransArticle>(MessageTypes.Error);
                        }
                    }
                }

                // scaleTareScan starts from the article's BarcodeTare flag and is cleared when the
                // user chooses to continue with zero tare.
                bool scaleTareScan = article.BarcodeTare;
                // The tare prompt is shown only when the scale event reports that no tare barcode
                // is set yet.
                if (article.BarcodeTare && !(bool)bl.CoordinEvent(BLogic.BLogicEvents.IsScaleTareBarcodeSet, null))
                {
                    var res = new MessageBoxParameters(
                                Trl.T("Scan tare barcode"),
                                MessageBoxParameters.Icons.Question);

                    // Button 0 continues with zero tare and the added button 1 cancels;
                    // AutoCloseButton is set to 1, the Cancel button.
                    res.ButtonsText[0] = Trl.T("Continue with 0 {0} tare", Trl.T(ta.GetMeasureUnit(bl).InputDescription));
                    res.ButtonsText.Add(Trl.T(true, "Cancel"));
                    res.AutoCloseButton = 1;
                    //wait for the number of seconds from DB or indefinitely if the value of ScaleTareScanTimeout = 0
                    res.AutoCloseTimeout = bl.DB.ScaleTareScanTimeout != 0 ? bl.DB.ScaleTareScanTimeout : int.MaxValue;
                    res.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

                    var mbRes = bl.MessageBox(res);
                    // Only int results 0 and 1 are acted on; any other result leaves tareBuffer
                    // and scaleTareScan unchanged.
                    switch (mbRes)
                    {
                        case int i:
                            if (i == 0)
                            {
                                tareBuffer = 0;
                                scaleTareScan = false;
                            }
                            else if (i == 1)
                            {
                                bl.MsgInfo(Trl.T("Article not added to the transaction"), int.MaxValue);
                                return new ErrorResult<TransArticle>(MessageTypes.Error);
                            }
                            break;
                    }
                }

                // ManageArticleWeight does the weighing and returns the article to keep, which
                // replaces ta and may be null.
                var result = bl.ManageArticleWeight(article, interactive, tareBuffer, ta, scaleTareScan, this);

                //store a flag in original status
                bool saveIsAdditionStatus = NegativeQuantity;
                if (!result.IsSuccessful)
                {
                    return result;
                }
                ta = result.ResultObject;

                // Without a container, the quantity buffer is fetched again; a buffer other than
                // empty or "1" is traced, since it is not applied to this weighed article.
                if (ta != null && container == null)
                {
                    if (KeyBuffer != String.Empty && KeyBuffer != "1")
                    {
                        Trace.Trc("The key-buffer has been reset to the default value due to the presence of not-counted article in the current article selection");
                    }
                    GetQuantityBuffer(bl, true, null, true);
                }

                // For additions, the NegativeQuantity value saved before that GetQuantityBuffer
                // call is written back, so the negative state survives it; other articles keep
                // whatever value the call left.
                if (ta != null)
                {
                    // reset the negative if the incoming article is an addition
                    NegativeQuantity = ta.Data.IsAddition ? saveIsAdditionStatus : NegativeQuantity;
                }
            }

            // The remaining steps run only if weighing did not drop the line.
            if (ta != null)
            {
                if (container != null)
                {
                    // Container prices use the transaction price level or the till default, and
                    // either the bookkeeping date or the transaction date, depending on
                    // PriceChangeByBookkeepingDate.
                    var cPrices = bl.DB.GetPricesByArticleID(container.ID,
                                                             Pricelevel != null ? Pricelevel.ID : bl.DB.Till.DefaultPricelevelID,
                                                             bl.DB.Till.ShopId,
                                                             bl.DB.SystemParameters.PriceChangeByBookkeepingDate ? BookkeepingDate : GetTransDate(bl).Date);
                    // The container is added as its own line, and the article's ID is added to
                    // that line's DependantItems.
                    var tc = AddArticle(bl, ta, container, cPrices, null, EnterMode.Manually);
                    if (tc != null)
                    {
                        tc.DependantItems.Add(ta.ID);
                    }
                }

                // With dynamic courses, the course is calculated once and cached in the
                // currentCourse field for later articles.
                if (DinamicCourseEnabled && currentCourse == null)
                {
                    currentCourse = bl.DB.GetCourseByID(bl.CalculateCourse(true, false, this));
                }

                // determine course via option:
                // - if explicitly set by CalculateCourse => from CourseID
                // - article belongs to a TransMenu => from menuitem
                // - fixed course defined for article => from article 
                // - article belongs to production-center for courses and has no course assigned => none (fallback)
                int courseId;
                if (owner is TransMenuItem && CurrentCourse == null)
                {
                    courseId = ((TransMenuItem)owner).Data.CourseID;
                }
                else if (CurrentCourse != null)
                {
                    courseId = CurrentCourse.ID;
                }
                else
                {
                    courseId = ta.Data.CourseID;
                }

                // A course ID of 0 means no course; an article with production centers then gets a
                // placeholder course with order 0 instead.
                if (courseId != 0)
                {
                    ta.Course = bl.DB.GetCourseByID(courseId);
                }
                else if(ta.Data.ProductionCenters.Count > 0)
                {
                    // none course (only ta.Data.ProductionCenters.Count > 0 since it has no sense to use it if PC for courses are not assigned)
                    // bug 50251: no course needed for article with courses
                    ta.Course = new DbCourse() { CourseOrder = 0, IndicatorText = Trl.TS("No course") };
                }

                // Every created line is stamped with the current seat number.
                ta.SeatNumber = currentSeatNumber;

                // Interactive creation also enforces the maximum line amount.
                if (interactive && !bl.CheckMaxLineAmount(ta))
                {
                    return new ErrorResult<TransArticle>(MessageTypes.Error);
                }
            }

            if (ta != null)
            {
                ta.OriginalQuantity = decimal.MinValue; // Linked to bt 45423. BLogic has to treat it as a new
            }

            // The success result can carry a null article when weighing returned none.
            return new SuccessResult<TransArticle>(ta);
        }

        /// <summary>
        /// Adds the given discount object to the transaction.
        /// </summary>
        internal IResult<TransDiscount> AddDiscount(BLogic bl, string discountCode, long? transItemId = null)
        {
            // The code is resolved to an ID through the discount repository; an ID of 0 means not
            // found and gives an interactive error.
            var discountId = ((IDiscountRepository)bl.DB).ResolveId(discountCode);
            if (discountId == 0)
                return new ErrorResult<TransDiscount>(Trl.T("Discount with code = {0} not found", discountCode), true);

            return AddDiscount(bl, discountId, transItemId);
        }

        /// <summary>
        /// Adds the specified discount to the transaction.
        /// </summary>
        /// <param name="bl">Instance of the business logic</param>
        /// <param name="discountId">Discount ID</param>
        /// <param name="transItemId"></param>
        /// <param name="manualDiscount">Manual discount</param>
        /// <returns>An IResult of TransDiscount instance</returns>
        internal IResult<TransDiscount> AddDiscount(BLogic bl, int discountId, long? transItemId = null, decimal? manualDiscount = null)
        {
            // A given item ID replaces the current selection. FirstOrDefault runs a predicate that
            // assigns Selected = true and yields true, so only the first item with that ID is
            // selected.
            if (transItemId != null)
            {
                // deselect all the potentially selected item
                ClearSelection(bl);
                // set last selected item
                GetTransactionItems<TransItem>()
                    .Where(t => t.ID == transItemId)
                    .ToList()
                    .FirstOrDefault(t => t.Selected = true);
            }

            //Quick option to give a discount: select the rows to discount, press the key, the discount is applied as standard discount
            return InternalAddDiscount(bl, discountId, null, false, manualDiscount, null);
        }

        /// <summary>
        /// Creates an instance of the TransDiscount class.
        /// </summary>
        /// <param name="bl">Instance of BLogic</param>
        /// <param name="discountID">Discount ID from database.</param>
        /// <returns>The TransDiscount created.</returns>
        /// <remarks>
        /// This metode assumes the discount is a standard one.
        /// If the discount shouldn't be a standard one, check the discount type and then call the proper metode.
        /// </remarks>
        public TransDiscount CreateTransDiscount(BLogic bl, int discountID)
        {
            // Null binds to the DiscountedItem[] overload, so the target is the selected article
            // or the whole transaction, depending on the discount's AppliedOn setting.
            return CreateTransDiscount(bl, discountID, null);
        }

        public TransDiscount CreateTransDiscount(BLogic bl, int discountID, decimal discountValue)
        {
            // The stored values of the discount are replaced by a single value row holding
            // discountValue.
            var discountValues = new DbDiscountValue[]{ new DbDiscountValue()
                                                            {
                                                                Discount = discountValue,
                                                                Threshold = 999999999
                                                        } };
            // This only creates the discount without adding it; fromPromotions false means usage
            // restrictions are still checked.
            var iResult = this.InternalCreateTransDiscount(bl, discountID, null, false, null, discountValues);
            // The result goes through the result manager, and its ResultObject is returned to the
            // caller.
            return bl.Services.ResultManager.Manage(iResult).ResultObject;
        }
        /// <summary>
        /// Creates an instance of the TransDiscount class.
        /// </summary>
        /// <param name="bl">Instance of BLogic</param>
        /// <param name="discountID">Discount ID from database.</param>
        /// <param name="articles">Articles to discount</param>
        /// <returns>The TransDiscount created.</returns>
        /// <remarks>
        /// This metode assumes the discount is a standard one.
        /// If the discount shouldn't be a standard one, check the discount type and then call the proper metode.
        /// </remarks>        
        public TransDiscount CreateTransDiscount(BLogic bl, int discountID, DiscountedItem[] articles)
        {
            // Creates the discount for the given articles; an empty array yields an error result
            // without a message.
            return bl.Services.ResultManager.Manage(InternalCreateTransDiscount(bl, discountID, articles, false, null)).ResultObject;
        }

        /// <summary>
        /// Creates an instance of the TransDiscount class.
        /// </summary>
        /// <param name="bl">Instance of BLogic</param>
        /// <param name="myDiscount">DbDiscount object</param>
        /// <returns>The TransDiscount created.</returns>
        /// <remarks>
        /// This metode assumes the discount is a standard one.
        /// If the discount shouldn't be a standard one, check the discount type and then call the proper metode.
        /// </remarks>        
        public TransDiscount CreateTransDiscount(BLogic bl, DbDiscount myDiscount, decimal discountValue)
        {
            // As in the ID overload, a single value row holding discountValue replaces the stored
            // values.
            var discountValues = new DbDiscountValue[]{                 new DbDiscountValue() {
                                                                Discount = discountValue,
                                                                Threshold = 999999999
                                                        } };
            var iResult = this.InternalCreateTransDiscount(bl, myDiscount, null, false, null, discountValues);
            return bl.Services.ResultManager.Manage(iResult).ResultObject;
        }
        /// <summary>
        /// Creates an instance of the TransDiscount class.
        /// </summary>
        /// <param name="bl">Instance of BLogic</param>
        /// <param name="data">DbDiscount object</param>
        /// <param name="articles">Articles to discount</param>
        /// <returns>The TransDiscount created.</returns>
        /// <remarks>
        /// This metode assumes the discount is a standard one.
        /// If the discount shouldn't be a standard one, check the discount type and then call the proper metode.
        /// </remarks>        
        public TransDiscount CreateTransDiscount(BLogic bl, DbDiscount data, DiscountedItem[] articles)
        {
            // Same as the ID overload with articles, but with the DbDiscount already loaded.
            return bl.Services.ResultManager.Manage(InternalCreateTransDiscount(bl, data, articles, false, null)).ResultObject;
        }

        /// <summary>
        /// Creates an instance of the TransDiscount class
        /// </summary>
        /// <param name="bl">Business Logic</param>
        /// <param name="data">Discount to create</param>
        /// <param name="articles">Array of articles to discount, null if the discount should apply to whole transaction.</param>
        /// <returns>Instance of TransDiscount created.</returns>
        public TransDiscount CreateTransDiscount(BLogic bl, DbDiscount data, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null)
        {
            // This is the only public creator that exposes fromPromotions, the manual amount and
            // overridden discount values.
            var iResult = InternalCreateTransDiscount(bl, data, articles, fromPromotions, manualDiscount, overriddenDiscountValues);
            return bl.Services.ResultManager.Manage(iResult).ResultObject;
        }

        #region Implementation

        /// <summary>
        /// Adds the specified discount to the transaction.
        /// </summary>
        /// <param name="bl">Business Logic</param>
        /// <param name="discountId">ID of the discount to add.</param>
        /// <param name="articles">DiscountedItems on which apply the discount.</param>
        /// <returns>Instance of IResult interface.</returns>
        private IResult<TransDiscount> InternalAddDiscount(BLogic bl, int discountId, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null)
        {
            // A failed lookup is passed on as a TransDiscount-typed copy of the same result.
            var discount = GetDiscount(bl, discountId);
            if (!discount.IsSuccessful)
                return discount.CopyAs<TransDiscount>();

            return InternalAddDiscount(bl, discount.ResultObject, articles, fromPromotions, manualDiscount, overriddenDiscountValues);
        }

        /// <summary>
        /// Adds the specified discount to the transaction.
        /// </summary>
        /// <param name="bl">Business Logic</param>
        /// <param name="data">Discount to add.</param>
        /// <param name="articles">DiscountedItems on which apply the discount.</param>
        /// <returns>Instance of IResult interface.</returns>
        private IResult<TransDiscount> InternalAddDiscount(BLogic bl, DbDiscount data, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null)
        {
            // Creation and all validation run first; nothing is attached if they fail.
            var discount = InternalCreateTransDiscount(bl, data, articles, fromPromotions, manualDiscount, overriddenDiscountValues);

            if (!discount.IsSuccessful)
                return discount;

            var trDiscount = discount.ResultObject;
            // The discount is attached to its Owner when it has one, otherwise directly to the
            // transaction.
            if (trDiscount.Owner != null)
                trDiscount.Owner.AddItem(bl, trDiscount);
            else
                AddItem(bl, trDiscount);
            CalculateTransTotal(bl);
            bl.PRM.CalculatePromotions(this);

            return new SuccessResult<TransDiscount>(trDiscount);
        }

        /// <summary>
        /// Creates an instance of the TransDiscount class.
        /// </summary>
        /// <param name="bl">Instance of BLogic</param>
        /// <param name="discountId">Discount ID from database.</param>
        /// <param name="articles">Articles to discount</param>
        /// <returns>The TransDiscount created.</returns>
        private IResult<TransDiscount> InternalCreateTransDiscount(BLogic bl, int discountId, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null)
        {
            // A failed lookup is returned as a TransDiscount-typed copy, as in
            // InternalAddDiscount.
            var discount = GetDiscount(bl, discountId);
            if (!discount.IsSuccessful)
                return discount.CopyAs<TransDiscount>();

            return InternalCreateTransDiscount(bl, discount.ResultObject, articles, fromPromotions, manualDiscount, overriddenDiscountValues);
        }

        /// <summary>
        /// Creates an instance of the TransDiscount class
        /// </summary>
        /// <param name="bl">Business Logic</param>
        /// <param name="data">Discount to create</param>
        /// <param name="articles">Array of articles to discount, null if the discount should apply to whole transaction.</param>
        /// <returns>Instance of TransDiscount created.</returns>
        private IResult<TransDiscount> InternalCreateTransDiscount(BLogic bl, DbDiscount data, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null)
        {
            var targetItem = default(TransItem);
            
            // Overridden values, when given, replace the values stored for the discount.
            var discountValues = overriddenDiscountValues ?? bl.DB.GetDiscountValuesByDiscountID(data.ID);

            // Without an explicit article list, the target depends on AppliedOn: selected-article
            // discounts need an article or menu, while all others apply to the transaction.
            if (articles == null)
            {
                if (data.AppliedOn == DbDiscount.ApplicationType.SelectedArticle)
                {
                    // When nothing is selected, the list is searched from the end for the last
                    // article that is not a cover article, or the last menu.
                    targetItem = GetSelected();

                    if(targetItem == null)
                    {
                        for(int i=SubItemsCount-1;i>=0;i--)
                        {
                            var ta = this[i] as TransArticle;
                            if((ta != null && !ta.IsCoverArticle) || this[i] is TransMenu)
                            {
                                targetItem = this[i];
                                break;
                            }
                        }
                    }

                    if (targetItem == null)
                        return new ErrorResult<TransDiscount>(Trl.T("There are discounts cannot be associated to an article or a menu"), true);

                    // A selected item of another type, a frozen item, or an item whose owner is a
                    // menu item is rejected with a message.
                    if (targetItem.ItemType != ItemTypes.TransArticle && targetItem.ItemType != ItemTypes.TransMenu)
                        return new ErrorResult<TransDiscount>(Trl.T("The selected item is not an article or a menu: cannot apply discount."), true);

                    if (targetItem.IsFrozen())
                        return new ErrorResult<TransDiscount>(Trl.T("The selected item is a frozen item: cannot apply discount."), true);

                    if (targetItem.Owner.ItemType == ItemTypes.TransMenuItem)
                    {
                        return new ErrorResult<TransDiscount>(Trl.T("A single menu article isn't discountable.\nSelect the entire menu."), true);
                    }

                    if (targetItem is TransArticle)
                    {
                        var article = (TransArticle)targetItem;

                        // An addition or container nested under an article sends the discount to
                        // the owning article, and that article is validated instead.
                        if (article.Data.IsAddition || article.Data.IsContainer)
                        {
                            if (article.Owner is TransArticle)
                            {
                                article = (TransArticle)article.Owner;
                                targetItem = article;
                            }
                        }

                        // Discounts and supplements each need their own allow flag. Manually
                        // entered lines get an interactive message; other lines get only a trace
                        // and an error result without a message.
                        if (((data.IsDiscount && !article.Data.DiscountsAllowed) || (data.IsSupplement && !article.Data.SupplementsAllowed)))
                        {
                            var msg = Trl.T("The article does not allow discounts/supplements.");
                            if (article.Entered == EnterMode.Manually)
                            {
                                return new ErrorResult<TransDiscount>(msg, true);
                            }
                            else
                            {
                                Trace.TrcFull(msg);
                                return new ErrorResult<TransDiscount>(MessageTypes.Error);
                            }
                        }

                        // Excluded lines are split into offered and discarded only to choose the
                        // message.
                        if (article.Excluded)
                        {
                            if (article.Offered)
                                return new ErrorResult<TransDiscount>(Trl.T("Cannot apply a discount to an offered article"), true);
                            else
                                return new ErrorResult<TransDiscount>(Trl.T("Cannot apply a discount to a discarded article"), true);
                        }

                        if (article.Deleted)
                        {
                            return new ErrorResult<TransDiscount>(Trl.T("Cannot apply a discount to a voided article"), true);
                        }

                        // DiscountSubsidized decides whether the discount fits the line's
                        // subsidized state, and the message names which case failed.
                        if (!data.DiscountSubsidized(article.Subsidized))
                        {
                            if (article.Subsidized)
                                return new ErrorResult<TransDiscount>(Trl.T("The discount cannot be applied to subsidized articles!"), true);
                            else
                                return new ErrorResult<TransDiscount>(Trl.T("The discount cannot be applied to non subsidized articles!"), true);
                        }
                    }
                    else
                    {
                        // After the ItemType check above, a menu is the only other case left.
                        var menu = (TransMenu)targetItem;

                        // Menus get the same allow-flag and subsidized checks as articles, but not
                        // the excluded and voided checks.
                        if (((data.IsDiscount && !menu.Data.DiscountsAllowed) || (data.IsSupplement && !menu.Data.SupplementsAllowed)))
                        {
                            var msg = Trl.T("The menu does not allow discounts/supplements.");
                            if (menu.Entered == EnterMode.Manually)
                            {
                                return new ErrorResult<TransDiscount>(msg, true);
                            }
                            else
                            {
                                Trace.TrcFull(msg);
                                return new ErrorResult<TransDiscount>(MessageTypes.Error);
                            }
                        }

                        if (!data.DiscountSubsidized(menu.Subsidized))
                        {
                            if (menu.Subsidized)
                                return new ErrorResult<TransDiscount>(Trl.T("The discount cannot be applied to subsidized menus!"), true);
                            else
                                return new ErrorResult<TransDiscount>(Trl.T("The discount cannot be applied to non subsidized menus!"), true);
                        }
                    }
                }
                else
                {
                    targetItem = this;
                }
            }
            else
            {
                // An explicit but empty article list is an error without a message; a non-empty
                // list targets the transaction.
                if (articles.Length == 0)
                    return new ErrorResult<TransDiscount>(MessageTypes.Error);

                targetItem = this;
            }

            // Existing discounts on the target are narrowed to the same kind, discount or
            // supplement, before usage restrictions are checked; the loop runs backwards so
            // RemoveAt does not skip entries.
            var existingDiscounts = targetItem.GetItems(ItemTypes.TransDiscount);
            for (int k = existingDiscounts.Count - 1; k >= 0; k--)
            {
                if (((TransDiscount)existingDiscounts[k]).Data.IsSupplement != data.IsSupplement)
                    existingDiscounts.RemoveAt(k);
            }

            // Discounts coming from promotions skip the usage restriction check.
            if (!fromPromotions && ! CheckUsageRestrictions(bl, data, existingDiscounts))
            {
                return new ErrorResult<TransDiscount>(MessageTypes.Error);
            }

            var discount = TransDiscount.CreateTransDiscount(bl, targetItem, data, discountValues, manualDiscount);

            if (!discount.IsSuccessful)
                return discount;

            var trDiscount = discount.ResultObject;
            // DiscountedItems stays null for a discount on a selected article or on the whole
            // transaction.
            trDiscount.DiscountedItems = articles;
            // A variable discount needs a manual amount; a ManualDiscount of 0 is rejected with a
            // non-interactive error.
            if (trDiscount.Data.IsVariable && trDiscount.ManualDiscount == 0)
            {
                return new ErrorResult<TransDiscount>(Trl.T("This discount is variable and requires an amount greater than 0"), false);
            }
            // The till's forced price level takes precedence; otherwise the transaction's price
            // level is stored when the till saves item price levels.
            if (bl.DB.Till.ForcePricelevelID != null)
            {
                trDiscount.ForcedPricelevelID = bl.DB.Till.ForcePricelevelID.Value;
            }
            else if (bl.DB.Till.SaveItemPricelevel && Pricelevel != null)
            {
                trDiscount.ForcedPricelevelID = Pricelevel.ID;
            }

            return new SuccessResult<TransDiscount>(trDiscount);
        }

        #endregion Implementation
    }
}
