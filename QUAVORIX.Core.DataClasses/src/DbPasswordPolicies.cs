namespace QUAVORIX.Core.DataClasses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    using QUAVORIX.Serialization.XMLs;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    /// <summary>
    /// QUAVORIX_PasswordPolicies class.
    /// </summary>
    [DbTable("password_policies")]
    [SerializationMap("DbPasswordPolicies-59aff87b-37ee-4b1f-9c42-1231fc75903b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPasswordPolicies")]
    public class DbPasswordPolicies 
        : LocalDBClassBase
    {
        /// <summary>
        /// Policy limits below are minimums; a value of 0 disables that character-class check.
        /// </summary>
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("password_length")]
        public int PasswordLength;
        [DbField("number_alpha_characters")]
        public int NumberAlphaCharacters;
        [DbField("number_numeric_characters")]
        public int NumberNumericCharacters;
        [DbField("number_special_characters")]
        public int NumberSpecialCharacters;
        [DbField("number_uppercase_characters")]
        public int NumberUppercaseCharacters;
        [DbField("password_reuse_history")]
        public int PasswordReuseHistory;
        [DbField("password_expiration_days")]
        public int PasswordExpirationDays;
        [DbField("failed_login_attempts")]
        public int FailedLoginAttempts;
        [DbField("unlock_account")]
        public int UnlockAccount;

        /// <summary>
        /// Set of numeric chars.
        /// </summary>
        private const string NUMERIC_CHARSET = "0123456789";
        /// <summary>
        /// Set of alphanumeric chars.
        /// </summary>
        private const string ALPHANUMERIC_CHARSET = "abcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// Set of upper alphanumeric chars.
        /// </summary>
        private const string UPPER_ALPHANUMERIC_CHARSET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Set of special chars.
        /// </summary>
        private const string SPECIAL_CHARSET = "!@$?_-";

        /// <summary>
        /// Check if the new password is valid.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="notAllowed">Defines the string which must be different from the new password.</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        private bool ValidatePasswordByString(
            string newPassword,
            string notAllowed,
            bool getOnlyScores,
            ref string returnMessage)
        {
            // In score-only mode this check always passes, so a password equal to the code is
            // still scored.
            if (newPassword != notAllowed || getOnlyScores)
            {
                return true;
            }
            else
            {
                returnMessage += Trl.T("The new password can not be the same as {0}", notAllowed);
                return false;
            }
        }

        /// <summary>
        /// Check if the current password hash is differen from the current one.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="currentHash">Current password hash.</param>
        /// <param name="saltObject">Salt object.</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        private bool ValidatePasswordCurrentHash(
            string newPassword,
            string currentHash,
            object saltObject,
            bool getOnlyScores,
            ref string returnMessage)
        {
            // The operator or customer ID is passed as the salt object, so the hash can only be
            // checked against the same ID it was computed with.
            if (!Encryption.VerifyHash(newPassword, currentHash, saltObject, Algorithm.CustomCryptAlgorithm))
            {
                return true;
            }
            else if (!getOnlyScores)
            {
                returnMessage += Trl.T("The new password must be different from the old.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the new password is valid-
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="checkType">Check type.</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="score">Password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        private bool ValidatePasswordByCheckType(
            string newPassword,
            PasswordCheckType checkType,
            bool getOnlyScores,
            ref int score,
            ref string returnMessage)
        {
            // Each check compares a count with its policy minimum and adds count times weight to
            // the score. Weights: length 3, letters 3, digits 2, uppercase 2, specials 3.
            int correctValue = 0;
            int actualValue = 0;
            string minValueMessage = string.Empty;
            int scoreValue = 0;
            switch (checkType)
            {
                case PasswordCheckType.PasswordLengthCheck:
                    scoreValue = 3;
                    correctValue = this.PasswordLength;
                    actualValue = newPassword.Length;
                    minValueMessage = Trl.T(
                        "Minimum password length not reached.\n" +
                        "You must use a minimum length of {0} characters",
                        correctValue);
                    break;
                case PasswordCheckType.AlphanumericCheck:
                    scoreValue = 3;
                    correctValue = this.NumberAlphaCharacters;
                    // char.IsLetter counts uppercase letters too, so the letter count already
                    // includes the uppercase ones.
                    actualValue = newPassword.Count(char.IsLetter);
                    minValueMessage = Trl.T(
                        "Minimum number of alphanumeric characters not reached.\n" +
                        "You must use minimum {0} alphanumeric characters",
                        correctValue);
                    break;
                case PasswordCheckType.NumericCheck:
                    scoreValue = 2;
                    correctValue = this.NumberNumericCharacters;
                    actualValue = newPassword.Count(char.IsNumber);
                    minValueMessage = Trl.T(
                        "Minimum number of numeric characters not reached.\n" +
                        "You must use minimum {0} numeric characters",
                        correctValue);
                    break;
                case PasswordCheckType.UpperCaseCheck:
                    scoreValue = 2;
                    correctValue = this.NumberUppercaseCharacters;
                    actualValue = newPassword.Count(char.IsUpper);
                    minValueMessage = Trl.T(
                        "Minimum number of uppercase characters not reached.\n" +
                        "You must use minimum {0} uppercase characters",
                        correctValue);
                    break;
                case PasswordCheckType.SpecialCharacterCheck:
                    scoreValue = 3;
                    correctValue = this.NumberSpecialCharacters;
                    // Symbols and punctuation are counted together. Every character in
                    // SPECIAL_CHARSET is one or the other, so generated passwords meet this count.
                    actualValue = newPassword.Count(char.IsSymbol) + newPassword.Count(char.IsPunctuation);
                    minValueMessage = Trl.T(
                        "Minimum number of special characters not reached.\n" +
                        "You must use minimum {0} special characters",
                        correctValue);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("checkType", checkType, Trl.T("Unknown password check type!"));
            }

            // In score-only mode a shortfall never fails, and the score still rises by the count
            // found.
            if (actualValue < correctValue && !getOnlyScores)
            {
                returnMessage += minValueMessage;
                return false;
            }

            // Example: "Abc12!" gives length 6*3 + letters 3*3 + digits 2*2 + uppercase 1*2 +
            // specials 1*3 = 36.
            score += (actualValue * scoreValue);
            return true;
        }

        /// <summary>
        /// Check if the new password is valid by its history.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="saltObject">Salt object.</param>
        /// <param name="pwdHistories">Password history</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        private bool ValidatePasswordByHistory(
            string newPassword,
            object saltObject,
            List<DbPasswordHistories> pwdHistories,
            bool getOnlyScores,
            ref string returnMessage)
        {
            // A null history list counts as no earlier passwords.
            if (getOnlyScores || pwdHistories == null)
            {
                return true;
            }

            foreach (DbPasswordHistories pwd in pwdHistories)
            {
                if (Encryption.VerifyHash(newPassword, pwd.Password, saltObject, Algorithm.CustomCryptAlgorithm))
                {
                    returnMessage += Trl.T(
                        "Warning!\n" +
                        "The new password has already been used in the past.\n" +
                        "Please change it.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if the new password is valid by its check types.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="score">Password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        private bool ValidatePasswordCheckTypes(string newPassword, bool getOnlyScores, ref int score, ref string returnMessage)
        {
            // The checks stop at the first failure through &&, so the score and message cover only
            // the checks that ran.
            return this.ValidatePasswordByCheckType(
                       newPassword,
                       PasswordCheckType.PasswordLengthCheck,
                       getOnlyScores,
                       ref score,
                       ref returnMessage)
                   && this.ValidatePasswordByCheckType(
                           newPassword,
                           PasswordCheckType.AlphanumericCheck,
                           getOnlyScores,
                           ref score,
                           ref returnMessage)
                   && this.ValidatePasswordByCheckType(
                           newPassword,
                           PasswordCheckType.NumericCheck,
                           getOnlyScores,
                           ref score,
                           ref returnMessage)
                   && this.ValidatePasswordByCheckType(
                           newPassword,
                           PasswordCheckType.UpperCaseCheck,
                           getOnlyScores,
                           ref score,
                           ref returnMessage)
                   && this.ValidatePasswordByCheckType(
                           newPassword,
                           PasswordCheckType.SpecialCharacterCheck,
                           getOnlyScores,
                           ref score,
                           ref returnMessage);
        }

        /// <summary>
        /// Checks if the new password is valid.
        /// </summary>
        /// <remarks>
        /// If the method is used to retrieve only the password score, returnMessage is always
        /// an empty string.
        /// </remarks>
        /// <param name="checkOperator">Operator object.</param>
        /// <param name="newPassword">New password.</param>
        /// <param name="pwdHistories">Password history</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="score">PasswordScore.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        public bool PasswordCheck(
            DbOperator checkOperator,
            string newPassword,
            List<DbPasswordHistories> pwdHistories,
            bool getOnlyScores,
            out int score,
            out string returnMessage)
        {
            // Checks run in this order: not equal to the code, not equal to the current hash,
            // character rules, then history. The first failure stops the rest. The general warning
            // is put in front only when validation fails.
            score = 0;
            returnMessage = string.Empty;
            string generalMessage = Trl.T(
                "Warning!\n" +
                "The new password inserted is not valid.\n");

            // checkOperator must not be null; its Code, PasswordHash and ID are read directly.
            bool isPasswordValid = this.ValidatePasswordByString(
                newPassword,
                checkOperator.Code,
                getOnlyScores,
                ref returnMessage)
                                   && this.ValidatePasswordCurrentHash(
                                          newPassword,
                                          checkOperator.PasswordHash,
                                          checkOperator.ID,
                                          getOnlyScores,
                                          ref returnMessage)
                                   && this.ValidatePasswordCheckTypes(
                                          newPassword,
                                          getOnlyScores,
                                          ref score,
                                          ref returnMessage)
                                   && this.ValidatePasswordByHistory(
                                          newPassword,
                                          checkOperator.ID,
                                          pwdHistories,
                                          getOnlyScores,
                                          ref returnMessage);

            if (!isPasswordValid)
            {
                returnMessage = generalMessage + returnMessage;
            }

            return isPasswordValid;
        }

        /// <summary>
        /// Check if the new password is valid.
        /// </summary>
        /// <remarks>
        /// If the method is used to retrieve only the password score, returnMessage is always
        /// an empty string.
        /// </remarks>
        /// <param name="checkCustomer">Customer object.</param>
        /// <param name="newPassword">New password.</param>
        /// <param name="pwdHistories">Password history</param>
        /// <param name="getOnlyScores">Used to check also the new password score.</param>
        /// <param name="score">Password score.</param>
        /// <param name="returnMessage">Return message.</param>
        /// <returns>True if the new password is valid.</returns>
        public bool PasswordCheck(
            DbCustomer checkCustomer,
            string newPassword,
            List<DbPasswordHistories> pwdHistories,
            bool getOnlyScores,
            out int score,
            out string returnMessage)
        {
            score = 0;
            returnMessage = string.Empty;
            string generalMessage = Trl.T(
                "Warning!\n" +
                "The new password inserted is not valid.\n");

            // Same sequence as the operator overload, using the customer's Password field as the
            // current hash.
            bool isPasswordValid = this.ValidatePasswordByString(
                newPassword,
                checkCustomer.Code,
                getOnlyScores,
                ref returnMessage)
                                   && this.ValidatePasswordCurrentHash(
                                          newPassword,
                                          checkCustomer.Password,
                                          checkCustomer.ID,
                                          getOnlyScores,
                                          ref returnMessage)
                                   && this.ValidatePasswordCheckTypes(
                                          newPassword,
                                          getOnlyScores,
                                          ref score,
                                          ref returnMessage)
                                   && this.ValidatePasswordByHistory(
                                          newPassword,
                                          checkCustomer.ID,
                                          pwdHistories,
                                          getOnlyScores,
                                          ref returnMessage);

            if (!isPasswordValid)
            {
                returnMessage = generalMessage + returnMessage;
            }

            return isPasswordValid;
        }

        /// <summary>
        /// pw and hash stay empty when no policy-compliant password can be generated; otherwise
        /// hash uses the given salt and algorithm.
        /// </summary>
        public bool GeneratePolicyPassword(out string pw, out string hash, out int score, object saltObject, Algorithm algorithm = Algorithm.CustomCryptAlgorithm)
        {
            pw = hash = string.Empty;
            if (!this.GeneratePolicyPassword(out pw, out score))
                return false;
            hash = Encryption.ComputeHash(pw, saltObject, algorithm);
            return true;
        }

        /// <summary>
        /// Generate a password based on its policy parameters.
        /// </summary>
        /// <param name="pw">Generated password.</param>
        /// <param name="score">Generated password score.</param>
        /// <returns>True if a password based on the parameters can be generated.</returns>
        public bool GeneratePolicyPassword(out string pw, out int score)
        {
            // The loop starts from an empty password, which fails whenever any minimum is above 0.
            // With all minimums at 0 it passes at once, and the result is empty.
            score = 0;
            pw = string.Empty;
            StringBuilder genPwBuilder = new StringBuilder(pw);
            int counter = 0;
            string message = string.Empty;
            // Up to 10 attempts. Each run builds the required count of every class, pads, shuffles
            // and revalidates.
            while (!this.ValidatePasswordCheckTypes(pw, false, ref score, ref message) && counter < 10)
            {
                genPwBuilder.Clear();
                if (this.NumberNumericCharacters > 0)
                {
                    genPwBuilder.Append(CreateRandomString(this.NumberNumericCharacters, NUMERIC_CHARSET));
                }

                if (this.NumberAlphaCharacters > 0)
                {
                    genPwBuilder.Append(CreateRandomString(this.NumberAlphaCharacters, ALPHANUMERIC_CHARSET));
                }

                if (this.NumberUppercaseCharacters > 0)
                {
                    genPwBuilder.Append(CreateRandomString(this.NumberUppercaseCharacters, UPPER_ALPHANUMERIC_CHARSET));
                }

                if (this.NumberSpecialCharacters > 0)
                {
                    genPwBuilder.Append(CreateRandomString(this.NumberSpecialCharacters, SPECIAL_CHARSET));
                }

                pw = genPwBuilder.ToString();
                if (pw.Length < this.PasswordLength)
                {
                    // Padding adds random letters and digits until the length is reached. Example:
                    // length 8 with 5 class characters adds 3 random characters.
                    pw += CreateRandomString(
                        this.PasswordLength - pw.Length,
                        NUMERIC_CHARSET + ALPHANUMERIC_CHARSET + UPPER_ALPHANUMERIC_CHARSET);
                }

                // Random reordering by ordering on fresh GUIDs, so the classes are not grouped in
                // a fixed order.
                pw = new string(pw.OrderBy(x => Guid.NewGuid()).ToArray());
                counter++;
            }

            // The score is reset because the loop's failed validations added to it. Only the final
            // password's score is returned.
            score = 0;
            return this.ValidatePasswordCheckTypes(pw, false, ref score, ref message);
        }

        /// <summary>
        /// Generate a random string of length 'length' based on charSet.
        /// </summary>
        /// <param name="length">String expected length.</param>
        /// <param name="charSet">Starting character set.</param>
        /// <returns>An alphanumeric string with length 'length'.</returns>
        private static string CreateRandomString(int length, string charSet)
        {
            // A cryptographic generator is used. The modulo step has a slight bias because 2^32 is
            // not a multiple of the charset size.
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                char[] chars = new char[length];
                byte[] buffer = new byte[4];

                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    uint value = BitConverter.ToUInt32(buffer, 0);
                    chars[i] = charSet[(int)(value % (uint)charSet.Length)];
                }

                return new string(chars);
            }
        }
    }
}
