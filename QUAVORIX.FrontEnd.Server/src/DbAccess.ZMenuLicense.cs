/*
 * Checks a license by rebuilding a canonical text from customer name, reference, expiration date
 * and sorted product codes, then checking two RSA signatures against a public key held in
 * resources. VerifyZMenuLicense builds the text with ConvertDate, checks codeA as a signature over
 * that text, then checks codeC as a signature over codeA followed by codeB. The first failing
 * check decides the result.
 */
using System;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        private static partial class ZMenuLicenseVerificator
        {
            public enum VerifyZMenuLicenseResult
            {
                OK = 0,
                InvalidCodeA = 1,
                InvalidCodeC = 2,
            }

            /// <summary>
            /// Returns InvalidCodeA when the text signature fails and InvalidCodeC when the chained
            /// one fails. Sorting makes the text independent of the order the codes were supplied
            /// in, but it reorders the caller's array in place.
            /// </summary>
            public static VerifyZMenuLicenseResult VerifyZMenuLicense(string customerName, string customerReference, DateTime expirationDate, string[] productCodes, string codeA, string codeB, string codeC)
            {
                if (customerReference == null) customerReference = "";

                string verifyTextComponent1 = customerName + "§" + customerReference + "§" + ConvertDate(expirationDate) + "§";
                Array.Sort(productCodes);
                foreach (var pc in productCodes)
                {
                    verifyTextComponent1 += pc + "§";
                }
                // Drops the last separator: name N, reference R and codes {B, A} give
                // N§R§<date>§A§B, and with no codes the separator after the date is the one
                // removed.
                verifyTextComponent1 = verifyTextComponent1.Substring(0, verifyTextComponent1.Length - 1);

                if (customerReference == null) customerReference = "";

                string verifyTextComponent2 = customerName + "§" + customerReference + "§" + ConvertDate(expirationDate) + "§";
                foreach (var pc in productCodes)
                {
                    verifyTextComponent2 += pc + "§";
                }
                verifyTextComponent2 = verifyTextComponent2.Substring(0, verifyTextComponent2.Length - 1);

                if (verifyTextComponent1 != verifyTextComponent2)
                {
                    return VerifyZMenuLicenseResult.InvalidCodeA;
                }

                if (!VerifySignature(verifyTextComponent1, codeA))
                {
                    return VerifyZMenuLicenseResult.InvalidCodeA;
                }
                // codeC must sign codeA and codeB joined with nothing between them, so codeB
                // cannot change without a matching new codeC.
                if (!VerifySignature(codeA + codeB, codeC))
                {
                    return VerifyZMenuLicenseResult.InvalidCodeC;
                }

                return VerifyZMenuLicenseResult.OK;
            }

            private static string ConvertDate(DateTime date)
            {
                // Gives a zero-padded four-digit year followed by two-digit month and day with no
                // separators, so the time of day never affects the signed text.
                return string.Format("{0:0000}{1:00}{2:00}", date.Year, date.Month, date.Day);
            }

            private static bool VerifySignature(string verifyText, string signature)
            {
                System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
                rsa.FromXmlString(QUAVORIX.FrontEnd.Server.Properties.Resources.ZMenuPublicKey);

                byte[] bytesSigned = System.Text.Encoding.UTF8.GetBytes(verifyText);
                // Malformed Base64 in codeA or codeC throws FormatException here instead of
                // producing an invalid result.
                byte[] bytesSignature = Convert.FromBase64String(signature);
                // Hashes the UTF-8 bytes with SHA-512 and checks the PKCS#1 v1.5 signature,
                // returning false on a mismatch.
                return rsa.VerifyData(bytesSigned, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA512"), bytesSignature);
            }
        }
    }
}
