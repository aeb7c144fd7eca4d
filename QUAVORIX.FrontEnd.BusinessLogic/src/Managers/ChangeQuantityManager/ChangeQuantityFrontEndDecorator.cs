/*
 * Wraps another IChangeQuantityManager and adds the front-end steps of a quantity change,
 * forwarding the two permission checks and the increment/decrement call unchanged. GetQuantity
 * works out the quantity currently shown for the item, which depends on its concrete type. It lets
 * the wrapped manager build the result and then overwrites CurrentQuantity and MaxLenght on it.
 * ChangeQuantity takes the new quantity from the transaction's key buffer or from a numeric
 * keypad, and then hands it to the wrapped manager, which applies it. CanChangeQuantityResult
 * wraps a single boolean that serves both as the result object and as the success flag of
 * ResultBase.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ChangeQuantityManager
{
    using System;
    using FrontEnd.Devices.SharedInterfaces;
    using Result;

    public class CanChangeQuantityResult : ResultBase<bool>
    {
        /// <summary>
        /// Passes a null message, and picks Ok or Error from the flag so that a refusal is reported
        /// as an error.
        /// </summary>
        public CanChangeQuantityResult(bool canChangeQuantity)
            : this(
                canChangeQuantity,
                                  null,
                canChangeQuantity ? MessageTypes.Ok : MessageTypes.Error)
        {
        }

        /// <summary>
        /// messageType defaults to Error even when canChangeQuantity is true, so callers that allow
        /// the change should pass the type explicitly.
        /// </summary>
        public CanChangeQuantityResult(
            bool canChangeQuantity,
            string message,
            MessageTypes messageType = MessageTypes.Error)
             : base(canChangeQuantity, messageType, canChangeQuantity, message)
        {
        }

        public bool CanChangeQuantity
        {
            get { return ResultObject; }
        }

        /// <summary>
        /// Neither constructor sets this, so it stays false until a caller assigns it.
        /// </summary>
        public bool IsWeightManaged { get; set; }
    }

    public class ChangeQuantityFrontEndDecorator : IChangeQuantityManager
    {
        /// <summary>
        /// Every public method ends in a call to this instance, and GetQuantity returns the object
        /// it creates.
        /// </summary>
        private readonly IChangeQuantityManager _baseManager;

        public ChangeQuantityFrontEndDecorator(IChangeQuantityManager baseManager)
        {
            _baseManager = baseManager;
        }

        /// <inheritdoc />
        public CanChangeQuantityResult CanChangeQuantity(BLogic bl, Transaction transaction, TransItem transItem)
        {
            return _baseManager.CanChangeQuantity(bl, transaction, transItem);
        }

        /// <inheritdoc />
        public QuantityResult GetQuantity(BLogic bl, Transaction transaction, TransItem transItem)
        {
            // Both stay at zero when no branch assigns them, for example for an unlisted item type
            // with no quantity buffer; maxLenght becomes 10 for non-counted articles and 4 for
            // subsidies.
            decimal quantityToSet = default(decimal);
            var maxLenght = 0;
            var transArticle = transItem as TransArticle;

            if (transArticle != null)
            {
                // InputFactor converts the stored quantity into the unit typed by the operator; a
                // stored 0.5 with factor 1000 becomes 500.
                var unit = transArticle.GetMeasureUnit(bl).InputFactor;
                if (!transArticle.GetIsCountedArticle(bl))
                {
                    decimal qtyNotCounted = default(decimal);
                    // A partial storno shows the original quantity, scaled without tare, and a
                    // zero original quantity leaves the value at zero.
                    if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                    {
                        if (transArticle.OriginalQuantity != decimal.Zero)
                        {
                            qtyNotCounted = transArticle.OriginalQuantity * unit;
                        }
                    }
                    else
                    {
                        // Tare is added after scaling: a not-counted quantity of 0.5, a factor of
                        // 1000 and a tare of 20 give 520.
                        qtyNotCounted = transArticle.GetNotCountedQty(bl) * unit + transArticle.Data.Tare;
                    }

                    quantityToSet = qtyNotCounted;
                    maxLenght = 10;
                }
                else
                {
                    quantityToSet = transArticle.GetQuantity(bl);
                }
            }
            else if (transItem is TransMenu menu)
            {
                if (transaction.ResumeType.IsPartialStorno())
                {
                    if (menu.OriginalQuantity != decimal.Zero)
                    {
                        // decimal.ToInt32 truncates toward zero, so an original quantity of 2.7 is
                        // shown as 2.
                        quantityToSet = decimal.ToInt32(menu.OriginalQuantity);
                    }
                    else
                    {
                        quantityToSet = default(decimal);
                    }
                }
                else
                {
                    quantityToSet = menu.GetQuantity(bl);
                }
            }
            else if (transItem is TransSubsidy || transItem is TransCustomer)
            {
                // For a customer item, the quantity is the pass count of the subsidy attached to
                // that customer.
                var subsidy = transItem as TransSubsidy ?? (transItem as TransCustomer).Subsidy;
                quantityToSet = subsidy.NumPassages;
                maxLenght = 4;
            }
            else if (transItem is TransPayment payment && payment.IsVoucher)
            {
                // Counts every voucher payment with the same code as this one; with three such
                // vouchers the shown quantity is 3.
                var payments = transaction.GetTransactionItems<TransPayment>(true, null);
                decimal count = default(decimal);
                foreach (var p in payments)
                {
                    if (p.IsVoucher && p.Data.Code == payment.Data.Code)
                    {
                        count++;
                    }
                }

                quantityToSet = count;
            }
            else if (transItem is TransServiceSupplement supplement)
            {
                quantityToSet = supplement.ServicePercent;
            }
            else if (transItem is TransArticleComment comment)
            {
                quantityToSet = comment.Quantity;
            }
            else if (transItem is TransManualTax manualTax)
            {
                quantityToSet = manualTax.Quantity;
            }
            else
            {
                var numpadQty = default(decimal);
                // The first call only tests whether a buffer quantity exists and ignores its out
                // value; the second overload reads the value that is used.
                if (transaction.GetQuantityBuffer(bl, out numpadQty, false, null, false) != Transaction.QuantityBufferStatus.NotSpecified)
                {
                    quantityToSet = transaction.GetQuantityBuffer(bl, false, null, false);
                }
            }

            // The wrapped manager runs after the local computation, and its CurrentQuantity and
            // MaxLenght are replaced whatever it set.
            var baseResult = _baseManager.GetQuantity(bl, transaction, transItem);
            baseResult.CurrentQuantity = quantityToSet;
            baseResult.MaxLenght = maxLenght;
            return baseResult;
        }

        /// <inheritdoc />
        public ChangeQuantityResult ChangeQuantity(
            BLogic bl,
            Transaction transaction,
            TransItem transItem,
            QuantityResult quantityResult)
        {
            // Only non-counted articles get extra keypad settings; all other items use this plain
            // "Quantity" prompt.
            var args = new KeypadParameters(Trl.T("Quantity"));
            if (transItem is TransArticle transArticle)
            {
                if (!transArticle.GetIsCountedArticle(bl))
                {
                    args.Message = Trl.T(
                        "Enter the {0}\nin {1}",
                        Trl.TrlEnum(transArticle.GetMeasureUnit(bl).Type).ToLower(),
                        Trl.T(transArticle.GetMeasureUnit(bl).InputDescription));
                    if (transArticle.GetMeasureUnit(bl).UseDecimalSeparator)
                    {
                        var localSeparator = bl.DB.SystemParameters.DecimalSeparator;
                        // Gives the keypad's double-zero key the system decimal separator, but
                        // only for measure units that accept decimals.
                        args.DoubleZeroString = localSeparator;
                    }

                    // Lets a WeightInfo object close the keypad; it is read back through
                    // result.ObjectValue below.
                    args.CloseEventObjectTypes.AddType(typeof(WeightInfo));
                }
            }
            else if (transItem is TransTable)
            {
                // Tables skip the key buffer and the keypad: the guest-number key is processed and
                // the wrapped manager is called at once.
                bl.ProcessGuestsNumKey();
                return _baseManager.ChangeQuantity(bl, transaction, transItem, quantityResult);
            }

            // The key buffer is used only when no plugin has set the quantity, the operation is
            // not aborted and the buffer is non-empty.
            if (!quantityResult.QuantitySetByPlugin && !quantityResult.AbortOperation
                                                    && transaction.KeyBuffer != "")
            {
                try
                {
                    if (transItem is TransArticle)
                    {
                        decimal qtyFromBuffer;
                        // For articles the buffer is parsed against the measure unit, and
                        // NewQuantity changes only when the status is Ok.
                        if ((transaction.GetQuantityBuffer(bl, out qtyFromBuffer, true, (transItem as TransArticle).GetMeasureUnit(bl), true)) == Transaction.QuantityBufferStatus.Ok)
                        {
                            quantityResult.NewQuantity = qtyFromBuffer;
                        }
                    }
                    else
                    {
                        // The second argument is decimal 0.01 (value 1, scale 2), which is the
                        // rounding precision for buffered quantities of items that are not
                        // articles.
                        quantityResult.NewQuantity = Util.Round(
                            SafeConvert.ToDecimal(transaction.KeyBuffer, Trl.LocalFormat),
                            new decimal(1, 0, 0, false, 2));
                    }
                }
                catch (FormatException)
                {
                    // Text that does not parse fails the change, and the finally block still
                    // empties the buffer.
                    return new ChangeQuantityResult(false);
                }
                finally
                {
                    // The buffer is emptied on every path so that stale digits are not read again
                    // by the next operation.
                    transaction.KeyBuffer = "";
                }
            }

            // The keypad is needed only while the quantity is still zero and the item is not
            // weight-managed; a zero quantity set by a plugin goes straight to the wrapped
            // manager.
            if (quantityResult.NewQuantity == decimal.Zero && !quantityResult.IsWeightManaged)
            {
                if (!quantityResult.AbortOperation)
                {
                    if (!quantityResult.QuantitySetByPlugin)
                    {
                        // Confirming the keypad supplies the quantity and an optional WeightInfo;
                        // cancelling it clears the displays and fails the change.
                        if (bl.NumericKeypad(args, out var result))
                        {
                            quantityResult.NewQuantity = result.DecimalValue;
                            quantityResult.WeightInfo = result.ObjectValue as WeightInfo;
                        }
                        else
                        {
                            bl.UpdateDisplays(display => display.Clear());
                            return new ChangeQuantityResult(false);
                        }
                    }
                }
                else
                {
                    bl.UpdateDisplays(display => display.Clear());
                    return new ChangeQuantityResult(false);
                }
            }

            // The wrapped manager performs the actual change with the quantity resolved above.
            return _baseManager.ChangeQuantity(bl, transaction, transItem, quantityResult);
        }

        /// <inheritdoc />
        public CanChangeQuantityResult CanIncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item)
        {
            return _baseManager.CanIncrementDecrementQuantity(bl, transaction, item);
        }

        /// <inheritdoc />
        public ChangeQuantityResult IncrementDecrementQuantity(BLogic bl, Transaction transaction, TransItem item, bool isIncrement)
        {
            return _baseManager.IncrementDecrementQuantity(bl, transaction, item, isIncrement);
        }
    }
}
