using System;
using System.Collections.Generic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of the customers table: a customer card with its credit and prepayment balances,
    /// limits, address and fiscal data.
    /// </summary>
    [Serializable]
    [SerializationMap("DbCustomer-d0ecf1df-2ca2-47b3-86f4-196bda9bcd80")]
    [DbTable("customers")]
    public class DbCustomer : LocalDBClassBase
    {
        /// <summary>
        /// Stored in card_type; the names are parsed by the customer input dialog.
        /// </summary>
        [SerializationMap("DbCustomer+Types-32f9055d-2956-4c6e-a523-014ec806da43")]
        public enum Types
        {
            Credit = 1,
            Prepayment = 2,
            PrepaymentAndCredit = 3,
            Identification = 4,
            CreditAndPrepayment = 5,
            Login = 6,
            Arrangement = 7,
            CreditCard = 8,
            LOYAL = 9,
            ReceiptDelivery = 10,
            Prepay = Prepayment,
            PRE_PAY = Prepayment,
            Prepaid = Prepayment,
            PrepayCard = Prepayment,
            CreditPrepayment = CreditAndPrepayment,
            PrepaymentCredit = PrepaymentAndCredit,
        }

        /// <summary>
        /// Limits holding these values mean "no limit"; they are stored as NULL.
        /// </summary>
        public const decimal PrepayLimitLowNullValue = -99999999m;
        public const decimal PrepayLimitHighNullValue = 99999999m;
        public const decimal CreditLimitHighNullValue = 99999999m;
        public const decimal DefaultLimitLow = PrepayLimitLowNullValue;
        public const decimal DefaultLimitHigh = PrepayLimitHighNullValue;

        [DbField("id")]
        public int ID;
        [DbField("code", Nullable = true)]
        public string Code;
        [DbField("card_num", IsUniqueKeyMember = true)]
        public string CardNum;
        [DbField("card_type")]
        public Types Type = Types.Credit;
        [DbField("description")]
        public string Description;
        [DbField("first_name", Nullable = true)]
        public string FirstName;
        [DbField("title", Nullable = true)]
        public string Title;
        [DbField("c_o", Nullable = true)]
        public string C_o;
        [DbField("street", Nullable = true)]
        public string Street;
        [DbField("zip_code", Nullable = true)]
        public string ZipCode;
        [DbField("city", Nullable = true)]
        public string City;
        [DbField("state", Nullable = true)]
        public string State;
        [DbField("country", Nullable = true)]
        public string Country;
        [DbField("phone", Nullable = true)]
        public string Phone;
        [DbField("fax", Nullable = true)]
        public string Fax;
        [DbField("email", Nullable = true)]
        public string Email;
        [DbField("url", Nullable = true)]
        public string Url;
        [DbField("anniversary", Nullable = true)]
        public DateTime Anniversary = DateTime.MinValue;
        [DbField("language", Nullable = true, NullValue = 0)]
        public int Language;
        [DbField("category", Nullable = true)]
        public string Category;
        [DbField("other_infos", Nullable = true)]
        public string OtherInfos;
        [DbField("notes1", Nullable = true)]
        public string Notes1;
        [DbField("notes2", Nullable = true)]
        public string Notes2;
        [DbField("notes3", Nullable = true)]
        public string Notes3;
        [DbField("notes4", Nullable = true)]
        public string Notes4;
        [DbField("fiscal_code", Nullable = true)]
        public string FiscalCode;
        [DbField("fiscal_vat_number", Nullable = true)]
        public string VatNumber;
        [DbField("pin", Nullable = true)]
        public string PIN;
        [DbField("password", Nullable = true)]
        public string Password;
        [DbField("billing_description", Nullable = true)]
        public string BillingDescription;
        [DbField("billing_address", Nullable = true)]
        public string BillingAddress;
        [DbField("billing_zip_code", Nullable = true)]
        public string BillingZipCode;
        [DbField("billing_city", Nullable = true)]
        public string BillingCity;
        [DbField("is_valid")]
        public bool IsValid = true;
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to", Nullable = true)]
        public DateTime ValidTo = DateTime.MaxValue;
        [DbField("creation_date", Nullable = true)]
        public DateTime CreationDate = DateTime.MinValue;
        [DbField("first_transaction_date", Nullable = true)]
        public DateTime FirstTransactionDate = DateTime.MinValue;
        [DbField("last_transaction_date", Nullable = true)]
        public DateTime LastTransactionDate = DateTime.MinValue;
        [DbField("visibility_criteria_id", Nullable = true, NullValue = 0)]
        public int VisibilityCriteriaID;
        [DbField("company_id", Nullable = true, NullValue = 0)]
        public int CompanyID;
        [DbField("cost_center_id", Nullable = true, NullValue = 0)]
        public int CostCenterID;
        [DbField("abc_group_id", Nullable = true, NullValue = 0)]
        public int AbcGroupID;
        [DbField("macro_id", Nullable = true, NullValue = 0)]
        public int MacroID;
        [DbField("subsidy_id", Nullable = true, NullValue = 0)]
        public int SubsidyID;
        [DbField("no_manual_input")]
        public bool NoManualInput;
        [DbField("balance_on_card")]
        public bool BalanceOnCard;
        [DbField("identification_pricelevel_id", Nullable = true, NullValue = 0)]
        public int IdentificationPricelevelID;
        [DbField("credit_pricelevel_id", Nullable = true, NullValue = 0)]
        public int CreditPricelevelID;
        [DbField("credit_payment_id", Nullable = true, NullValue = 0)]
        public int CreditPaymentID;
        [DbField("credit_balance", Nullable = true, NullValue = 0)]
        public decimal CreditBalance;
        [DbField("credit_limit", Nullable = true, NullValue = 99999999)]
        public decimal CreditLimitHigh = CreditLimitHighNullValue;
        [DbField("prepay_pricelevel_id", Nullable = true, NullValue = 0)]
        public int PrepayPricelevelID;
        [DbField("prepay_payment_id", Nullable = true, NullValue = 0)]
        public int PrepayPaymentID;
        [DbField("prepay_mode", Nullable = true, NullValue = 0)]
        public PrepayMode CurrentPrepayMode;
        [DbField("prepay_balance_cash", Nullable = true, NullValue = 0)]
        public decimal PrepayBalanceCash;
        [DbField("prepay_balance_voucher", Nullable = true, NullValue = 0)]
        public decimal PrepayBalanceVoucher;
        [DbField("prepay_balance_bonus", Nullable = true, NullValue = 0)]
        public decimal PrepayBalanceBonus;
        [DbField("prepay_limit_low", Nullable = true, NullValue = -99999999)]
        public decimal PrepayLimitLow = PrepayLimitLowNullValue;
        [DbField("prepay_limit_high", Nullable = true, NullValue = 99999999)]
        public decimal PrepayLimitHigh = PrepayLimitHighNullValue;
        [DbField("prepay_balance_warning", Nullable = true, NullValue = null)]
        public decimal? PrepayWarningBalance;
        [DbField("prepay_recharge_vat", Nullable = true, NullValue = null)]
        public decimal? PrepayRechargeVat;
        [DbField("voucher_balance_vat_id", Nullable = true, NullValue = 0)]
        public int VoucherBalancePrepayVatId;

        /// <summary>
        /// The wildcard card number (with '?' or '*') this customer was matched through; CardNum
        /// then holds the real number.
        /// </summary>
        public string Wildcard;
        /// <summary>
        /// The additional card the customer was found by, if any.
        /// </summary>
        public string AdditionalCardNumber;
        public List<DbCustomerAdditionalCards> AdditionalCardsNumbers = new List<DbCustomerAdditionalCards>();
        public List<DbCustomAttribute> DietaryAttributes = new List<DbCustomAttribute>();
        public ICustomerSubsidiesRepository Subsidies;
        /// <summary>
        /// Recharge amount still allowed on the card, when known.
        /// </summary>
        public decimal? PrepayRechargeAvailable;

        public bool IsWildcard
        {
            get { return !string.IsNullOrEmpty(Wildcard); }
        }

        /// <summary>
        /// True when the customer already carries a fiscal code or a VAT number.
        /// </summary>
        public bool HasFiscalDataDefined
        {
            get { return !string.IsNullOrWhiteSpace(FiscalCode) || !string.IsNullOrWhiteSpace(VatNumber); }
        }

        /// <summary>
        /// Cash, voucher and bonus balances together.
        /// </summary>
        public decimal PrepayBalance
        {
            get { return PrepayBalanceCash + PrepayBalanceVoucher + PrepayBalanceBonus; }
        }

        #region Prepay modes
        public static bool CheckPrepayMode(PrepayMode modes, PrepayMode mode)
        {
            return (modes & mode) == mode;
        }

        public static void SetPrepayMode(ref PrepayMode modes, PrepayMode mode)
        {
            modes |= mode;
        }

        public static void ClearPrepayMode(ref PrepayMode modes, PrepayMode mode)
        {
            modes &= ~mode;
        }

        /// <summary>
        /// SQL condition ("AND ...") on a prepay mode column; a null flag leaves that mode free.
        /// </summary>
        public static string SQLFilterPrepayMode(string fieldName, bool? preCollected, bool? postCollected)
        {
            var values = new List<string>();
            for (int value = 0; value <= (int)PrepayMode.PreAndPostCollectedVAT; value++)
            {
                PrepayMode mode = (PrepayMode)value;
                if ((!preCollected.HasValue || CheckPrepayMode(mode, PrepayMode.PreCollectedVAT) == preCollected.Value)
                    && (!postCollected.HasValue || CheckPrepayMode(mode, PrepayMode.PostCollectedVAT) == postCollected.Value))
                {
                    values.Add(value.ToString());
                }
            }
            return string.Format(" AND COALESCE({0},0) IN ({1}) ", fieldName, string.Join(",", values));
        }
        #endregion

        #region Italian fiscal code and VAT number
        /// <summary>
        /// Checks an Italian fiscal code (16 characters, or 11 digits for companies); returns null
        /// when it is valid or empty, otherwise the reason.
        /// </summary>
        public static string CheckItalianCF(string fiscalCode)
        {
            if (string.IsNullOrEmpty(fiscalCode))
            {
                return null;
            }
            string cf = fiscalCode.Trim().ToUpperInvariant();
            if (cf.Length == 11)
            {
                return CheckItalianVatNumber(cf);
            }
            if (cf.Length != 16)
            {
                return Trl.T("The fiscal code must be 16 characters long.");
            }
            const string oddValues = "BAKPLCQDREVOSFTGUHMINJWZYX";
            int sum = 0;
            for (int i = 0; i < 15; i++)
            {
                char c = cf[i];
                int index;
                if (c >= '0' && c <= '9')
                {
                    index = c - '0';
                }
                else if (c >= 'A' && c <= 'Z')
                {
                    index = c - 'A';
                }
                else
                {
                    return Trl.T("The fiscal code contains invalid characters.");
                }
                // Odd positions (1st, 3rd, ...) use the conversion table, even ones the plain value.
                sum += (i % 2 == 0) ? oddValues.IndexOf((char)('A' + index)) : index;
            }
            if (cf[15] != (char)('A' + sum % 26))
            {
                return Trl.T("The fiscal code is not valid: the check character does not match.");
            }
            return null;
        }

        /// <summary>
        /// Checks an Italian VAT number (11 digits); returns null when it is valid or empty,
        /// otherwise the reason.
        /// </summary>
        public static string CheckItalianVatNumber(string vatNumber)
        {
            if (string.IsNullOrEmpty(vatNumber))
            {
                return null;
            }
            string pi = vatNumber.Trim();
            if (pi.Length != 11)
            {
                return Trl.T("The VAT number must be 11 digits long.");
            }
            int sum = 0;
            for (int i = 0; i < 11; i++)
            {
                if (pi[i] < '0' || pi[i] > '9')
                {
                    return Trl.T("The VAT number may contain digits only.");
                }
                int digit = pi[i] - '0';
                if (i % 2 == 1)
                {
                    digit *= 2;
                    if (digit > 9)
                    {
                        digit -= 9;
                    }
                }
                sum += digit;
            }
            if (sum % 10 != 0)
            {
                return Trl.T("The VAT number is not valid: the check digit does not match.");
            }
            return null;
        }
        #endregion
    }
}
