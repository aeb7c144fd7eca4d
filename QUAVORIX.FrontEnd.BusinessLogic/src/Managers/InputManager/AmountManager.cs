/*
 * Reads a currency amount through an IInputManager, then checks it against the configured rounding
 * step. The convenience overloads pack their arguments into InputAmountParameters and call the
 * parameter-object overload. That overload picks the preset amount buttons (prepayment or normal)
 * from the configuration repository, works out how many decimals the keypad should accept, and
 * passes the request to ReadDecimal. It then checks the typed value: an amount off the rounding
 * step is either confirmed through a message box question or rejected with a warning result,
 * depending on whether the configuration allows decimals.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{
    /// <summary>
    /// The amount manager.
    /// </summary>
    public class AmountManager : IAmountManager
    {
        private readonly IInputManager _inputManager;
        private readonly IConfigurationRepository _configRepository;
        private readonly IMsgBoxManager _msgBoxManager;

        /// <summary>
        /// The constructor of the <see cref="AmountManager"/> class.
        /// </summary>
        /// <param name="inputManager">A class that implements the <see cref="IInputManager"/> interface.</param>
        /// <param name="configRepository">A class that implements the <see cref="IConfigurationRepository"/> interface.</param>
        /// <param name="msgBoxManager">A class that implements the <see cref="IMsgBoxManager"/> interface.</param>
        public AmountManager(IInputManager inputManager, IConfigurationRepository configRepository, IMsgBoxManager msgBoxManager)
        {
            this._inputManager = inputManager;
            this._configRepository = configRepository;
            this._msgBoxManager = msgBoxManager;
        }

        /// <inheritdoc cref="IAmountManager.ReadAmount(string)"/>
        public InputResult<decimal> ReadAmount(string message)
        {
            return this.ReadAmount(new InputAmountParameters()
            {
                Message = message
            });
        }

        /// <inheritdoc cref="IAmountManager.ReadAmount(string, decimal?, bool, bool)"/>
        public InputResult<decimal> ReadAmount(string message, decimal? defaultValue, bool prepayment, bool forceOptionalDecimals = false)
        {
            return this.ReadAmount(new InputAmountParameters()
            {
                Message = message,
                DefaultValue = defaultValue,
                Prepayment = prepayment,
                ForceOptionalDecimals = forceOptionalDecimals
            });
        }

        /// <inheritdoc cref="IAmountManager.ReadAmount(string, decimal?, bool, Type[], bool)"/>
        public InputResult<decimal> ReadAmount(string message, decimal? defaultValue, bool prepayment, Type[] closeTypes, bool forceOptionalDecimals = false)
        {
            // A null closeTypes array leaves CloseEventObjectTypes null, and the copy loop in the
            // core overload then skips it.
            return this.ReadAmount(new InputAmountParameters()
            {
                Message = message,
                DefaultValue = defaultValue,
                Prepayment = prepayment,
                CloseEventObjectTypes = closeTypes?.ToList(),
                ForceOptionalDecimals = forceOptionalDecimals
            });
        }

        /// <inheritdoc cref="IAmountManager.ReadAmount(InputAmountParameters)"/>
        public InputResult<decimal> ReadAmount(InputAmountParameters amountParameters)
        {
            // Value is forwarded unchanged, so the non-interactive InputManager returns it as the
            // result without showing anything.
            InputNumericParameters<decimal> param = new()
            {
                Amounts = amountParameters.Prepayment ? this._configRepository.PrepayValues : this._configRepository.AmountValues,
                Message = amountParameters.Message,
                MaxLength = 12,
                ShowAmounts = true,
                Value = amountParameters.Value,
            };

            // A DefaultValue of -1 takes neither branch, so no default text is set and Decimals
            // stays unset unless ForceOptionalDecimals sets it below.
            if (amountParameters.DefaultValue != null && amountParameters.DefaultValue != -1)
            {
                param.DefaultValue = ((decimal) amountParameters.DefaultValue).ToString(Trl.AmountFormatString, Trl.LocalFormat);

                if (Trl.OptionalDecimals > 0)
                {
                    // Splits on the first character of the currency decimal separator. With 2
                    // currency digits and OptionalDecimals 1, a default formatted as "12.345"
                    // gives the parts "12" and "345"; 3 > 2, so Decimals becomes 3. A default
                    // formatted as "12.30" leaves Decimals unset, so the keypad's own default
                    // applies.
                    string[] decParts = param.DefaultValue.Split(Trl.LocalFormat.NumberFormat.CurrencyDecimalSeparator[0]);

                    if (decParts.Length > 1)
                    {
                        if (decParts[1].Length > Trl.LocalFormat.NumberFormat.CurrencyDecimalDigits)
                        {
                            param.Decimals = Trl.LocalFormat.NumberFormat.CurrencyDecimalDigits + Trl.OptionalDecimals;
                        }
                    }
                }
            }
            else if (amountParameters.DefaultValue == null)
            {
                // With no default at all, the keypad accepts the currency digits plus the optional
                // extra decimals, e.g. 2 + 1 = 3.
                param.Decimals = Trl.LocalFormat.NumberFormat.CurrencyDecimalDigits + Trl.OptionalDecimals;
            }

            if (amountParameters.CloseEventObjectTypes != null)
            {
                foreach (Type type in amountParameters.CloseEventObjectTypes)
                {
                    param.CloseEventObjectTypes.Add(type);
                }
            }

            // Runs after the default-value branches, so it overrides whatever Decimals they chose.
            if (amountParameters.ForceOptionalDecimals)
            {
                param.Decimals = Trl.LocalFormat.NumberFormat.CurrencyDecimalDigits + Trl.OptionalDecimals;
            }

            InputResult<decimal> ret = this._inputManager.ReadDecimal(param);

            if (ret.IsSuccessful)
            {
                // For backward compatibility (terminals), we need to handle the case where a terminal sends an object instead of a value
                if (ret.ResultObject != null)
                {
                    // This return comes before the rounding check, so an object result is never
                    // checked against RoundFactor.
                    return ret;
                }

                decimal result = ret.ResultValue;

                // The raw value is compared with its rounding by the configured RoundFactor. A
                // difference above 0.0001 marks the amount as off the step, while smaller
                // differences count as equal.
                if (Math.Abs(Util.Round(result, this._configRepository.RoundFactor) - result) > 0.0001M)
                {
                    if (this._configRepository.DecimalsAllowed)
                    {
                        // A false answer replaces the read with an aborted result whose
                        // ResultValue is the default 0. A true answer falls through and returns
                        // the original result unchanged.
                        if (!this._msgBoxManager.MsgQuestion(Trl.T("Amount {0:N} is not valid.\nDo you want to continue anyway?", result), int.MaxValue))
                        {
                            return new InputResult<decimal>()
                            {
                                Aborted = true
                            };
                        }
                    }
                    else
                    {
                        // The three-argument constructor marks the result unsuccessful and carries
                        // a Warning message with the formatted amount.
                        return new InputResult<decimal>(false, Result.MessageTypes.Warning, Trl.T("Amount {0:N} is not valid!", result));
                    }
                }
            }

            // Reached for unsuccessful reads, for amounts on the rounding step and for off-step
            // amounts the user confirmed.
            return ret;
        }
    }
}
