/*
 * Builds and checks card QR codes. The card number, optionally followed by a UTC expiry stamp,
 * gets a CODE39 checksum character appended, is encrypted with the configured password and method,
 * and is prefixed with the lowercased card prefix. CheckCardQRCode reverses these steps: it checks
 * the prefix, decrypts, then verifies and strips the checksum. It then splits off the trailing
 * 14-character timestamp and accepts it only while that expiry plus the allowed delta in minutes
 * lies in the future. The instance holds only the encryption method and password, so one manager
 * serves both generation and checking.
 */
using System;
using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class TokenManager
    {
        private Encryption.BaseEncryption _baseEncryption;
        private string _encryptionPassword;
        /// <summary>
        /// Fourteen characters with no separators; the check relies on this fixed length to split
        /// the timestamp from the card number.
        /// </summary>
        private const string DateTimeFormat = "yyyyMMddHHmmss";

        public TokenManager(Encryption.BaseEncryption baseEncryption, string encryptionPassword)
        {
            _baseEncryption = baseEncryption;
            _encryptionPassword = encryptionPassword;
        }

        public string GenerateQRCodeWithExpiration(string cardPrefix, string cardNumber)
        {
            string dateString, encryptedCardNum;
            var expirationTime = DateTime.UtcNow;
            // The stamp is the expiry, 30 seconds after generation and in UTC; a code generated at
            // 12:00:00 UTC carries 12:00:30.
            expirationTime = expirationTime.AddSeconds(30);
            dateString = expirationTime.ToString(DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
            // The date follows the card number directly, so the check takes the card number to be
            // everything before the last 14 characters.
            string token = cardNumber + dateString;
            // The checksum is computed over card number plus date and appended as text, so the
            // check can compare the last decrypted character with a recomputed one.
            encryptedCardNum = Encryption.EncryptStringToBase(token + Util.CalculateChecksumCODE39Barcode(token).ToString(), _encryptionPassword, _baseEncryption);
            // Only the prefix is lowercased, and the check looks for the lowercased prefix as
            // well.
            return cardPrefix.ToLower() + encryptedCardNum;
        }

        public string GenerateQRCode(string cardPrefix, string cardNumber)
        {
            string encryptedCardNum = Encryption.EncryptStringToBase(cardNumber + Util.CalculateChecksumCODE39Barcode(cardNumber).ToString(), _encryptionPassword, _baseEncryption);
            return cardPrefix.ToLower() + encryptedCardNum;
        }

        public bool CheckCardQRCode(string cardPrefix, string qrCode, decimal zensaroCardsDeltaVldty, out string cardNum, out string errorMsg, out DateTime dateTimeUTCBarcode)
        {
            errorMsg = string.Empty;
            cardNum = string.Empty;
            dateTimeUTCBarcode = DateTime.MinValue;

            // Fails with an empty errorMsg, unlike the later failures, so a caller can tell a code
            // without this prefix from a damaged one.
            if (!qrCode.StartsWith(cardPrefix.ToLower()))
                return false;
            string decryptedCardNum;
            Exception error;
            // Skips cardPrefix.Length characters, which matches the lowercased prefix as long as
            // lowercasing keeps its length.
            decryptedCardNum = Encryption.DecryptStringFromBase(qrCode.Substring(cardPrefix.Length), out error, _encryptionPassword, _baseEncryption);
            if (error != null)
            {
                Trace.Log("ZensaroCard : Decrypt error ", error.Message);
                errorMsg = Trl.T("Decrypt error - Barcode is not valid");
                return false;
            }
            // The final decrypted character must equal the checksum of everything before it.
            if (decryptedCardNum[decryptedCardNum.Length - 1] != Util.CalculateChecksumCODE39Barcode(decryptedCardNum.Substring(0, decryptedCardNum.Length - 1)))
            {
                Trace.Log("ZensaroCard : checksum error ");
                errorMsg = Trl.T("Checksum error.");
                return false;
            }
            decryptedCardNum = decryptedCardNum.Substring(0, decryptedCardNum.Length - 1);
            // Decrypted text shorter than 14 characters gives a negative length and is
            // rejected.
            int cardNumberLenght = decryptedCardNum.Length - DateTimeFormat.Length;
            if (cardNumberLenght < 0)
            {
                Trace.Log("ZensaroCard : DateTime error");
                errorMsg = Trl.T("The barcode contains an invalid date.");
                return false;
            }
            // The date is the last 14 characters. For example, a card number of 4 characters
            // followed by the stamp gives cardNumberLenght 4 and a date starting at index 4.
            if (!CheckDateValidity(decryptedCardNum.Substring(cardNumberLenght, DateTimeFormat.Length), zensaroCardsDeltaVldty, out var dateErrMessage, out dateTimeUTCBarcode))
            {
                string errorPartMessage = Trl.T("It is not possibile to add the customer to the transaction.\n");
                errorMsg = errorPartMessage + dateErrMessage;
                return false;
            }
            // cardNum is set only here, so on every failure path it stays empty.
            // dateTimeUTCBarcode, by contrast, can already hold the expiry plus delta when an
            // expired code is rejected.
            cardNum = decryptedCardNum.Substring(0, cardNumberLenght);
            return true;
        }

        private bool CheckDateValidity(string dateToCompare, decimal zensaroCardsDeltaVldty, out string errorMessage, out DateTime dateTimeUTCBarcode)
        {
            errorMessage = string.Empty;
            try
            {
                // ParseExact with the invariant culture rejects any text that is not exactly in
                // the 14-digit form. The result has unspecified kind but is compared as UTC.
                dateTimeUTCBarcode = DateTime.ParseExact(dateToCompare, DateTimeFormat, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                dateTimeUTCBarcode = DateTime.MinValue;
                Trace.Log("ZensaroCard : DateTime error");
                errorMessage = Trl.T("The barcode contains an invalid date.");
                return false;
            }
            // Extends the embedded expiry by zensaroCardsDeltaVldty minutes. Example: an expiry of
            // 12:00:30 with a delta of 2 is accepted until 12:02:30 UTC.
            dateTimeUTCBarcode = dateTimeUTCBarcode.AddMinutes(Convert.ToDouble(zensaroCardsDeltaVldty));
            // An expiry equal to the current time is already rejected, and a negative delta moves
            // the cut-off before the embedded expiry.
            if (DateTime.Compare(dateTimeUTCBarcode, DateTime.UtcNow) <= 0)
            {
                Trace.Log("ZensaroCard : DateTime error - Barcode is no longer valid ");
                errorMessage = Trl.T("Barcode is no longer valid.");
                return false;
            }
            return true;
        }
    }
}
