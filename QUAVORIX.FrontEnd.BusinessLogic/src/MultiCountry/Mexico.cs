/*
 * Sets the Mexican country rules by overriding the manual card authorization step of
 * AMultiCountry. It asks the card manager for the card's last digits. If the input fails, it
 * returns a failed IResult<bool> that describes the missing input for the caller. If it succeeds,
 * it writes a masked card number onto the authorization passed in and returns a success result.
 * Code and Name identify the country through the MX code and a translated name.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    /// <summary>
    /// Mexican rules: a manual card authorization asks only for the last digits of the card number.
    /// </summary>
    public class Mexico : AMultiCountry
    {
        #region Public methods
        internal Mexico(IVATSystem vatSystem)
            : base(vatSystem)
        {
        }


        public override IResult<bool> CompleteManualAuthorizationData(BLogic bl, CreditCardAuthorization authorization, PaymentInputContext inputContext = null)
        {
            // This one count drives the prompt text, the digit request and the MissingInput
            // bounds, so changing it changes all three.
            const int cardReaderLastDigits = 4;
            // The same message text is used for the prompt and for the MissingInput on failure.
            string message = Translation.Trl.T("Please enter last {0} digits of card number", cardReaderLastDigits);
            // Exactly 4 digits are requested; on failure a numeric MissingInput with minimum and
            // maximum both 4 is attached.
            var cardNumberLastDigitsResult = bl.CCM.EnterLastDigits(message, cardReaderLastDigits, inputContext);

            // On failure the missing-input entry is added to the card manager's own result, which
            // is then returned as a bool result.
            if (!cardNumberLastDigitsResult.IsSuccessful)
            {
                cardNumberLastDigitsResult.AddResult( new MissingInput<string>(message)
                                                        { InputField = "CardNumber",
                                                        InputType = MissingInputTypes.NumericString,
                                                        MinValue = cardReaderLastDigits,
                                                        MaxValue = cardReaderLastDigits } );

                return cardNumberLastDigitsResult.CopyAs(false);
            }

            // Left-padded with asterisks to 16 characters. Example: "1234" becomes
            // "************1234".
            authorization.CardNumber = cardNumberLastDigitsResult.ResultObject.PadLeft(16, '*');
            // Only the success path writes CardNumber. On failure the authorization passed in is
            // left unchanged.
            return new SuccessResult<bool>(true);
        }
        #endregion // Public methods


        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.MX; }
        }

        public override string Name
        {
            get { return Translation.Trl.T("Mexico"); }
        }
    }
}
