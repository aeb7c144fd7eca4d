/*
 * Wraps another weight manager with the interactive weighing flow for an article. When no weight
 * is set yet, it enables the scale and uses its reply; if there is none, it loops over a scale
 * prompt and keypad input, and hands only plain keypad values to the wrapped manager. Card and
 * barcode readers are off while the keypad is open, and the scale is disabled after the flow. A
 * null article at the end becomes an Error result; otherwise the result is Success with the
 * article.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager
{
    public class WeightManagerFrontEndDecorator : QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager.IWeightManager
    {
        private readonly QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager.IWeightManager _weightManager;

        public WeightManagerFrontEndDecorator(QUAVORIX.FrontEnd.BusinessLogic.Managers.WeightManager.IWeightManager weightManager)
        {
            _weightManager = weightManager;
        }

        public QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<TransArticle> ManageWeight(BLogic bl, QUAVORIX.Core.DataClasses.DbArticle article, bool interactive, bool isWeightSet, bool abortOperation, QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo info, TransArticle art, QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadResult result, decimal tare, decimal weightFactor, Transaction transaction)
        {
            // When interactive, the article's short description is shown on the displays first.
            if (interactive)
            {
                bl.UpdateDisplays((PosDisplay display) => display.Display(article.ShortDescription, ""));
            }
            // Otherwise an abort returns an error, and a weight already set without an abort
            // returns the article unchanged.
            if (!isWeightSet && !abortOperation)
            {
                // The reply to EnableScale replaces info: a WeightInfo in state Ok is taken
                // directly, any other state drops the article, and null starts the prompt loop.
                info = (QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo)bl.CoordinEvent(BLogic.BLogicEvents.EnableScale, info, null);
                if (info != null)
                {
                    if (info.State == QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo.ScaleState.Ok)
                    {
                        art.SetNotCountedQty(bl, info.NetWeight);
                        art.WeightInput = TransArticle.WeightInputMode.Scale;
                        art.RawScaleInfo = info.RawScaleInfo;
                        // The scale price is copied and locked only when it differs from
                        // decimal.MinValue, the value built here.
                        if (info.ScalePrice != new decimal(-1, -1, -1, isNegative: true, 0))
                        {
                            art.ScalePrice = info.ScalePrice;
                            art.PriceNotChangeable = true;
                        }
                        // In negative-quantity mode the weight is negated, unless the article is
                        // an automatic addition.
                        if (transaction.NegativeQuantity && !art.Data.IsAutomaticAddition)
                        {
                            art.SetNotCountedQty(bl, -art.GetNotCountedQty(bl));
                        }
                    }
                    else
                    {
                        art = null;
                    }
                }
                else
                {
                    // Repeats until the user aborts or the quantity is at least 0.001 in absolute
                    // value, so a zero weight asks again; when no new input can be requested, a
                    // zero weight ends with no article.
                    do
                    {
                        bool inputRequested = false;
                        // The scale prompt is used only when manual input is not allowed, the flow
                        // is interactive and the scale reports present; the box closes on a
                        // WeightInfo event or on its single Cancel button.
                        if (!bl.IsManualWeightInputAllowed && interactive && System.Convert.ToBoolean(bl.CoordinEvent(BLogic.BLogicEvents.IsScalePresent, null, null)))
                        {
                            QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters weightParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters(QUAVORIX.Translation.Trl.T("Please put the item on the scale.\n{0}", new object[] { article.Description }));
                            weightParam.Icon = QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Information;
                            weightParam.ButtonsText.Clear();
                            weightParam.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Cancel"));
                            weightParam.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo));
                            // A null return, such as Cancel, aborts; an Ok reading becomes the
                            // keypad result and marks the weight as set; any other state shows an
                            // error and falls through to keypad input.
                            QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo scaleEvent = bl.MessageBox(weightParam) as QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo;
                            inputRequested = true;
                            if (scaleEvent != null)
                            {
                                if (scaleEvent.State == QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo.ScaleState.Ok)
                                {
                                    result = new QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadResult();
                                    result.ObjectValue = scaleEvent;
                                    isWeightSet = true;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(scaleEvent.ErrorMessage))
                                    {
                                        weightParam.Message = scaleEvent.State.ToString();
                                    }
                                    else
                                    {
                                        weightParam.Message = scaleEvent.ErrorMessage;
                                    }
                                    bl.MsgError(QUAVORIX.Translation.Trl.T("The scale returned an error:\n{0}\nEnabling manual weight input.", new object[] { weightParam.Message }), int.MaxValue);
                                }
                            }
                            else
                            {
                                abortOperation = true;
                            }
                        }
                        // Keypad input runs only when interactive and for articles with a measure
                        // unit; with manual input allowed, a scale event can also close it and
                        // yields a WeightInfo result.
                        if (!isWeightSet && !abortOperation && interactive && article.MeasureUnitID > 0)
                        {
                            QUAVORIX.Core.DataClasses.DbMeasureUnit unit = bl.DB.GetMeasureUnitByID(article.MeasureUnitID);
                            QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadParameters keypadParam = new QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadParameters("", 10);
                            keypadParam.MaxLength = 10;
                            keypadParam.Message = QUAVORIX.Translation.Trl.T("{0} in {1}\n{2}", new object[] { QUAVORIX.Translation.Trl.TrlEnum(unit.Type), QUAVORIX.Translation.Trl.T(unit.InputDescription), article.Description });
                            if (unit.UseDecimalSeparator)
                            {
                                keypadParam.DoubleZeroString = bl.DB.SystemParameters.DecimalSeparator;
                            }
                            if (bl.IsManualWeightInputAllowed)
                            {
                                keypadParam.CloseEventObjectTypes.AddType(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo));
                            }
                            // The readers are disabled while the keypad is open and re-enabled in
                            // finally, even when the keypad throws.
                            bl.CoordinEvent(BLogic.BLogicEvents.DisableCardReaders, null, null);
                            bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Disable, null);
                            try
                            {
                                // A false return from NumericKeypad aborts the operation.
                                abortOperation = !bl.NumericKeypad(keypadParam, out result);
                                inputRequested = true;
                            }
                            finally
                            {
                                bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable, null);
                                bl.CoordinEvent(BLogic.BLogicEvents.EnableCardReaders, null, null);
                            }
                        }
                        // Three outcomes: an abort drops the article, a WeightInfo is applied here
                        // as a scale weight, and anything else goes to the wrapped manager as
                        // keyed input.
                        if (abortOperation)
                        {
                            art = null;
                        }
                        else if (result.ObjectValue is QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo)
                        {
                            info = (QUAVORIX.FrontEnd.Devices.SharedInterfaces.WeightInfo)result.ObjectValue;
                            art.RawScaleInfo = info.RawScaleInfo;
                            // For country AU, a negative net weight triggers a warning and is
                            // stored as 0; elsewhere it is stored unchanged.
                            if (bl.DB.SystemParameters.Country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.AU)
                            {
                                if (info.NetWeight < decimal.Zero)
                                {
                                    bl.MsgWarning(QUAVORIX.Translation.Trl.T("The inserted {0} is less than the article tare.\nPlease insert a valid {0}.", new object[] { QUAVORIX.Translation.Trl.TrlEnum(art.GetMeasureUnit(bl).Type).ToLower() }), int.MaxValue);
                                    art.SetNotCountedQty(bl, decimal.Zero);
                                }
                                else
                                {
                                    art.SetNotCountedQty(bl, info.NetWeight);
                                }
                            }
                            else
                            {
                                art.SetNotCountedQty(bl, info.NetWeight);
                            }
                            art.WeightInput = TransArticle.WeightInputMode.Scale;
                            if (transaction.NegativeQuantity && !art.Data.IsAutomaticAddition)
                            {
                                art.SetNotCountedQty(bl, -art.GetNotCountedQty(bl));
                            }
                            // A line that fails the maximum-amount check gets quantity 0, which
                            // makes the loop ask again.
                            if (bl.CheckMaxLineAmount(art) == false)
                            {
                                art.SetNotCountedQty(bl, decimal.Zero);
                            }
                        }
                        else
                        {
                            // The wrapped manager handles tare and factor; on failure the result
                            // manager processes the result, and art takes its ResultObject, so
                            // input below the tare gives quantity 0 and another prompt.
                            QUAVORIX.FrontEnd.BusinessLogic.Result.IResult<TransArticle> managerStatus = _weightManager.ManageWeight(bl, article, interactive, isWeightSet, abortOperation, info, art, result, tare, weightFactor, transaction);
                            if (!managerStatus.IsSuccessful)
                            {
                                art = bl.Services.ResultManager.Manage(managerStatus).ResultObject;
                            }
                        }
                        // Example: an absolute quantity of 0.0004 counts as zero, while 0.001 is
                        // accepted.
                        if (!inputRequested && art != null && System.Math.Abs(art.GetNotCountedQty(bl)) < 0.001m)
                        {
                            art = null;
                        }
                    }
                    while (art != null && (System.Math.Abs(art.GetNotCountedQty(bl)) < 0.001m));
                }
                // Runs after the reading path whether or not an article came out of it.
                bl.CoordinEvent(BLogic.BLogicEvents.DisableScale, null, null);
            }
            else if (abortOperation)
            {
                art = null;
            }
            // Any null article, whether from a scale error, Cancel, an abort or a zero weight,
            // gives an Error result without a message.
            if (art == null)
            {
                return new QUAVORIX.FrontEnd.BusinessLogic.Result.ErrorResult<TransArticle>(QUAVORIX.FrontEnd.BusinessLogic.Result.MessageTypes.Error);
            }
            return new QUAVORIX.FrontEnd.BusinessLogic.Result.SuccessResult<TransArticle>(art);
        }
    }
}
