/*
 * Operator account record for the operators table, holding login code, password hash, validity
 * window, card number, names, permission profile, language and failed-login tracking. The copy
 * constructor transfers the fields from another instance, and IsActive combines the enabled flag
 * with the validity dates against the current clock. CodeNumeric turns the string code into an int
 * through DataHelper.MapCodeToInteger.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;
    using QUAVORIX.Utilities;

    [DbTable("operators")]
    [SerializationMap("DbOperator-213fca62-d1ae-4641-acf2-d06e3daeaa24")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbOperator")]
    public class DbOperator
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        /// <summary>
        /// Part of the unique key; the password policy check rejects a new password equal to this
        /// code.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        /// <summary>
        /// The password policy compares new passwords against this hash with Encryption.VerifyHash,
        /// passing the operator ID as the salt.
        /// </summary>
        [DbField("passwd")]
        public string PasswordHash;
        [DbField("passcode_expiry_date", Nullable = true)]
        public DateTime? PasscodeExpiryDate;
        [DbField("valid_from", Nullable = true)]
        public DateTime? ValidFrom;
        [DbField("valid_to", Nullable = true)]
        public DateTime? ValidTo;
        [DbField("windows_username", Nullable = true, NullValue = "")]
        public string WindowsUsername;
        [DbField("card_num")]
        public string CardNum;
        [DbField("description")]
        public string Description;
        [DbField("first_name")]
        public string FirstName;
        [DbField("permission_profile_id")]
        public int PermissionProfileID;
        [DbField("visibility_criteria_id")]
        public int VisibilitaCriteriaID;
        [DbField("can_fast_login")]
        public bool CanFastLogin;
        [DbField("list_on_left")]
        public bool ListOnLeft;
        [DbField("language")]
        public int Language;
        [DbField("enabled")]
        public bool Enabled = true;
        /// <summary>
        /// Has no DbField mapping and is marked NonSerialized, yet the copy constructor still
        /// carries it over.
        /// </summary>
        [NonSerialized]
        public bool LoginWithKey;
        [DbField("full_access_visibility", IsTemporary = true)]
        public string FullAccessVisibilities;
        [DbField("passwd_failure_retry", Nullable = true, NullValue = 0)]
        public int PasswdFailureRetry;
        [DbField("last_passwd_failure_date", Nullable = true)]
        public DateTime LastPasswdFailureDate;

        public DbOperator()
        {
        }
        
        /// <summary>
        /// Copies every field one by one, including LoginWithKey, so reference fields such as
        /// strings point to the same instances; a null original leaves the defaults in place.
        /// </summary>
        public DbOperator(DbOperator original)
        {
            if (original == null)
            {
                return;
            }

            this.ID = original.ID;
            this.Code = original.Code;
            this.PasswordHash = original.PasswordHash;
            this.PasscodeExpiryDate = original.PasscodeExpiryDate;
            this.Enabled = original.Enabled;
            this.ValidFrom = original.ValidFrom;
            this.ValidTo = original.ValidTo;
            this.WindowsUsername = original.WindowsUsername;
            this.CardNum = original.CardNum;
            this.Description = original.Description;
            this.FirstName = original.FirstName;
            this.PermissionProfileID = original.PermissionProfileID;
            this.VisibilitaCriteriaID = original.VisibilitaCriteriaID;
            this.CanFastLogin = original.CanFastLogin;
            this.ListOnLeft = original.ListOnLeft;
            this.Language = original.Language;
            this.LoginWithKey = original.LoginWithKey;
            this.FullAccessVisibilities = original.FullAccessVisibilities;
            this.PasswdFailureRetry = original.PasswdFailureRetry;
            this.LastPasswdFailureDate = original.LastPasswdFailureDate;
        }
        
        /// <summary>
        /// True only when the operator is enabled, ValidFrom is absent or strictly before now, and
        /// ValidTo is absent or on or after today's midnight. Example: a ValidTo of today at 00:00
        /// still counts as active for the whole of today.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.Enabled
                    && (!this.ValidFrom.HasValue || this.ValidFrom.Value < DateTime.Now)
                    && (!this.ValidTo.HasValue || this.ValidTo.Value >= DateTime.Today);
            }
        }

        /// <summary>
        /// Returns a numeric representation of Code composing its decimal representation.
        /// </summary>
        public int CodeNumeric
        {
            get
            {
                // Computed on each read from the current Code; nothing is cached.
                return DataHelper.MapCodeToInteger(this.Code);
            }
        }
    }
}
