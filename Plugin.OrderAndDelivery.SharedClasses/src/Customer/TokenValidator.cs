/*
 * Checks a customer token through a TokenManager and turns the outcome into an API error code,
 * paired with the decoded code on success.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses.Customer
{
    public class TokenValidator
    {
        private string _customerToken;
        /// <summary>
        /// Passed unchanged to every check; TokenManager decides how it limits the token.
        /// </summary>
        private readonly decimal _validity;
        private TokenManager _tokenManager;
        public TokenValidator(string customerToken, decimal validity)
        {
            _customerToken = customerToken;
            _validity = validity;
            // A token can only pass if it was made with this same encryption scheme and key.
            _tokenManager = new TokenManager(Encryption.BaseEncryption.CndAes256_SHA512, "TOKEN_KEY_PLACEHOLDER");
        }
        public (WebErrorCodes.ApiErrorCodes, string) Validate()
        {
            // The decoded code is returned only on success; any failed check reports token
            // expired, whatever the cause.
            if (!_tokenManager.CheckCardQRCode("TCPOSAPP", _customerToken, _validity, out string code, out string masterCardNum, out System.DateTime validityTime))
                return (WebErrorCodes.ApiErrorCodes.TokenExpired, string.Empty);
            // The master card number and validity time from the check are dropped here.
            return (WebErrorCodes.ApiErrorCodes.Ok, code);
        }
    }
}
