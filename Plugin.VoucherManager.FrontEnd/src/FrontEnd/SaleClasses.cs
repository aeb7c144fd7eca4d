/*
 * Models voucher sales and voucher usages as transaction items, and loads voucher definitions from
 * the database. When a transaction is stored, TransVoucherSale either adds a new
 * trans_voucherman_vouchers row or emits an UPDATE that raises an issued voucher's current_value.
 * TransVoucherUsage emits UPDATEs that lower current_value and then set or clear usage_date. Both
 * item classes expect Owner to be set: the sale casts it to TransArticle, and the usage reads its
 * amount from a TransPayment or TransDiscount owner. DbVoucherManagerVoucher maps a voucher
 * definition, fills its list of allowed values, matches barcodes to patterns and generates new
 * barcodes, while the last two classes map an XML coupon list for XmlSerializer.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd;
using System.Xml.Serialization;

namespace Plugin.VoucherManager.FrontEnd
{
    /// <summary>
    /// Sale of a voucher attached to an article line; the article's unit price is the amount
    /// charged, and serialization turns it into a new voucher or a top-up of an existing one.
    /// </summary>
    public class TransVoucherSale : TransItem
    {
        public string Barcode;
        public DbVoucherManagerVoucher Data;
        /// <summary>
        /// Null when a new voucher is being issued; non-null when value is added to a voucher that
        /// already exists, which switches serialization from insert to UPDATE.
        /// </summary>
        public IssuedVoucherData IssuedVoucher;
        public VoucherSaleTypes VoucherSaleType;

        public enum VoucherSaleTypes
        {
            Manual,
            Difference,
            Refund
        }

        /// <summary>
        /// Leaves Data null, so Data must be assigned before GetDescription or any serialization,
        /// because they dereference it.
        /// </summary>
        public TransVoucherSale()
            : base()
        {
        }

        public TransVoucherSale(string barcode, DbVoucherManagerVoucher data, VoucherSaleTypes voucherSaleType)
        {
            Barcode = barcode;
            Data = data;
            VoucherSaleType = voucherSaleType;
        }

        /// <summary>
        /// issuedVoucher must not be null because its Barcode is read; the item then counts as a
        /// top-up of that voucher.
        /// </summary>
        public TransVoucherSale(IssuedVoucherData issuedVoucher, DbVoucherManagerVoucher data, VoucherSaleTypes voucherSaleType)
        {
            Barcode = issuedVoucher.Barcode;
            IssuedVoucher = issuedVoucher;
            Data = data;
            VoucherSaleType = voucherSaleType;
        }

        public override string GetDescription(BLogic bl)
        {
            // Puts the definition's description and the barcode on separate lines.
            string s = Trl.T("{0}\n# {1}", Data.Description, Barcode);
            // Only top-ups show the value the voucher already holds.
            if (IssuedVoucher != null)
                s+= Trl.T("\nCurrent value: ") + PreviousValue.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
            return s;
        }

        /// <summary>
        /// Zero for new vouchers, so the sums below reduce to the unit price alone.
        /// </summary>
        private decimal PreviousValue
        {
            get
            {
                if (IssuedVoucher == null)
                    return 0;
                else
                    return IssuedVoucher.CurrentValue;
            }
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // Throws InvalidCastException if the owner is not a TransArticle.
            TransArticle a = (TransArticle)Owner;

            writer.WriteStartElement("trans-sale-voucher");
            writer.WriteElement("code", Data.Code);
            writer.WriteElement("description", Data.Description);
            writer.WriteElement("issue-shop-only", Data.IssueShopOnly);
            writer.WriteElement("partial-usage-mode", Data.PartialUsageMode);
            writer.WriteElement("barcode", Barcode);
            // A top-up keeps the existing expiration date; a new voucher expires ValidityDays
            // after the bookkeeping date, e.g. 365 days from it, formatted as a short local date.
            writer.WriteElement("expiration-date", (IssuedVoucher != null ? IssuedVoucher.ExpirationDate : bl.BookkeepingDate.AddDays(Data.ValidityDays)).ToString("d", Trl.LocalFormat));
            // A current_value custom field on the article wins; otherwise unit price plus previous
            // value, e.g. price 20 on a voucher holding 30 prints 50.
            writer.WriteElement("value", (decimal?)a.GetCustomField("current_value") ?? (a.GetUnitPrice(bl) + PreviousValue));
            writer.WriteEndElement();
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            TransArticle a = (TransArticle)Owner;

            // A deleted article writes nothing; the else below belongs to the inner if, so it runs
            // only for live articles without an issued voucher.
            if (!a.Deleted)
                if (IssuedVoucher != null)
                {
                    // The existing row is found by barcode and issue date, and the unit price is
                    // added to its current value.
                    string s = string.Format(
                        "UPDATE trans_voucherman_vouchers SET current_value=current_value+({0}) WHERE barcode={1} AND issue_date={2} ",
                        SqlHelper.TO_NUMBER(a.GetUnitPrice(bl)),
                        SqlHelper.Quote(Barcode),
                        SqlHelper.TO_DATE(IssuedVoucher.IssueDate)
                        );
                    // Narrows the match: by the voucher's transaction when its ID is known,
                    // otherwise by a subquery limiting it to transactions of the current shop for
                    // shop-only vouchers, otherwise barcode and issue date alone.
                    if (IssuedVoucher.TransactionID > 0)
                        s += string.Format("AND transaction_id={0} ", IssuedVoucher.TransactionID);
                    else if (IssuedVoucher.VoucherData.IssueShopOnly)
                            s += string.Format("AND transaction_id=(SELECT ID from transactions where id=transaction_id AND shop_id={0}) ", bl.DB.Shop.ID);
                    writer.WriteElement("execute", s);
                }
                else
                {
                    // New voucher row; issue date is the bookkeeping date and expiration is
                    // ValidityDays later, matching what SerializeToPrinter prints.
                    writer.WriteStartElement("trans_voucherman_vouchers");
                    // Records the hash codes of this item and of its owning article alongside the
                    // row.
                    writer.WriteField("hash_code", this.GetHashCode());
                    writer.WriteField("barcode", Barcode);
                    writer.WriteField("voucherman_voucher_id", Data.ID);
                    // An issue_value custom field overrides the unit price as the recorded issue
                    // value.
                    writer.WriteField("issue_value", (decimal?)a.GetCustomField("issue_value") ?? a.GetUnitPrice(bl));
                    writer.WriteField("current_value", (decimal?)a.GetCustomField("current_value") ?? (a.GetUnitPrice(bl) + PreviousValue));
                    writer.WriteField("issue_date", bl.BookkeepingDate);
                    writer.WriteField("expiration_date", bl.BookkeepingDate.AddDays(Data.ValidityDays));
                    writer.WriteField("article_hash_code", a.GetHashCode());
                    writer.WriteEndElement();
                }
        }
    }

    /// <summary>
    /// Use of an issued voucher as the payment or discount that owns this item; serialization
    /// subtracts the used amount from the voucher's stored value.
    /// </summary>
    public class TransVoucherUsage : TransItem
    {
        public IssuedVoucherData Data;    // for accessing barcode and validity dates during the transaction

        public TransVoucherUsage()
            : base()
        {
        }

        public TransVoucherUsage(IssuedVoucherData data)
        {
            Data = data;
        }

        public override string GetDescription(BLogic bl)
        {
            return Trl.T("Voucher {0}", Data.Barcode);
        }

        /// <summary>
        /// A used_amount custom field wins; otherwise a payment owner supplies its amount and a
        /// discount owner its negated total; any other owner gives 0.
        /// </summary>
        public decimal UsedAmount
        {
            get
            {
                decimal res = 0m;
                decimal? ua = (decimal?)GetCustomField("used_amount");
                if (ua != null)
                    res = (decimal)ua;
                else if (Owner is TransPayment)
                    res = ((TransPayment)Owner).Amount;
                else if (Owner is TransDiscount)
                    res = -((TransDiscount)Owner).TotalDiscount;
                return res;
            }
            set
            {
                // Once set, the getter returns this value whatever the owner is.
                SetCustomField("used_amount", value);
            }
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            decimal amount = UsedAmount;
            // In a transaction with a delete cashier the amount is negated so the UPDATE gives the
            // value back, e.g. 15 used becomes current_value-(-15), adding 15; Owner.Owner must be
            // a Transaction.
            if (Owner.Owner != null && ((Transaction)Owner.Owner).DeleteCashierID > 0)
                amount = -amount;

            // Subtracts the amount from the row found by barcode and issue date.
            string s = string.Format(
                "UPDATE trans_voucherman_vouchers SET current_value=current_value-({0}) WHERE barcode={1} AND issue_date={2} ",
                SqlHelper.TO_NUMBER(amount),
                SqlHelper.Quote(Data.Barcode),
                SqlHelper.TO_DATE(Data.IssueDate)
                );
            // Same narrowing by transaction or by shop as in the voucher sale.
            if (Data.TransactionID > 0)
                s += string.Format("AND transaction_id={0} ", Data.TransactionID);
            else if (Data.VoucherData.IssueShopOnly)
                s += string.Format("AND transaction_id=(SELECT ID from transactions where id=transaction_id AND shop_id={0}) ", bl.DB.Shop.ID);
            writer.WriteElement("execute", s);
            
            // The second statement tests current_value after the first has changed it, so it is
            // written second. A negative amount clears usage_date once the value is positive
            // again; zero or a positive amount sets usage_date to the current clock time only if
            // it was unset and the value has reached zero or below.
            if (amount < 0) // refund
                s = string.Format(
                    "UPDATE trans_voucherman_vouchers SET usage_date=NULL WHERE barcode={0} AND issue_date={1} AND current_value > 0 ",
                    SqlHelper.Quote(Data.Barcode),
                    SqlHelper.TO_DATE(Data.IssueDate)
                    );
            else // normal usage
                s = string.Format(
                    "UPDATE trans_voucherman_vouchers SET usage_date=COALESCE(usage_date,{0}) WHERE barcode={1} AND issue_date={2} AND current_value <= 0 ",
                    SqlHelper.TO_DATE(DateTime.Now),
                    SqlHelper.Quote(Data.Barcode),
                    SqlHelper.TO_DATE(Data.IssueDate)
                    );
            // Applies the same narrowing to the usage_date update as to the value update.
            if (Data.TransactionID > 0)
                s += string.Format("AND transaction_id={0} ", Data.TransactionID);
            else if (Data.VoucherData.IssueShopOnly)
                s += string.Format("AND transaction_id=(SELECT ID from transactions where id=transaction_id AND shop_id={0}) ", bl.DB.Shop.ID);
            writer.WriteElement("execute", s);
        }
    }

    /// <summary>
    /// Voucher definition read from voucherman_vouchers, with each field bound to the column named
    /// in its DbField attribute.
    /// </summary>
    public class DbVoucherManagerVoucher : LocalDBClassBase
    {
        public enum IssueModes
        {
            PrintedByTill = 1,
            PreprintedVoucher = 2
        }
        public enum PartialUsageModes
        {
            UpdateVoucherValue = 1,
            PrintAnotherVoucher = 2,
            NoChange = 3
        }

        [DbField("ID")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;   // visibility on the sale page
        [DbField("barcode_pattern")]
        public string BarcodePattern;
        [DbField("sale_article_id")]
        public int SaleArticleID;          // Sale article ID - determines tax rate for the voucher
        [DbField("usage_voucher_id")]
        public int UsageVoucherID;         // Usage voucher ID - determines tax rate used by which the voucher is purchased
        [DbField("usage_discount_id")]
        public int UsageDiscountID;        // Usage discount ID - determines tax rate used by which the voucher is purchased if a discount
        [DbField("ticket_template_id")]
        public int TicketTemplateID;       // ticket template ID to use for printing voucher
        [DbField("issue_mode")]
        public IssueModes IssueMode;       // issue mode
        [DbField("partial_usage_mode")]
        public PartialUsageModes PartialUsageMode;     // partial usage mode
        [DbField("partial_usage_voucher_id")]
        public int PartialUsageVoucherID;      // reference to another voucher for direct usage of the amount used (in checkout)
        [DbField("discount_difference_article_id")]
        public int DiscountDifferenceArticleID; // reference to an article which shuld be issued as voucher, when the difference between transaction amount and used voucher amount should be charged with a voucher
        [DbField("min_refund_amount")]
        public int MinRefundAmount;        // minimal refund amount (percentage value of the sale value)
        [DbField("max_refund_amount")]
        public int MaxRefundAmount;        // maximal refund amount (percentage value of the sale value)
        [DbField("validity_days")]
        public int ValidityDays;           // number of days for which the voucher is valid
        [DbField("keep_used_voucher_days")]
        public int KeepUsedDays;           // if this parameter is non-zero -> after the voucher value is 0 -> the voucher stays valid for this number of days
        [DbField("usable_offline")]
        public bool UsableOffline;         // offline usage
        [DbField("online_check")]
        public bool OnlineCheck;           // if true -> started as thread before issuing a voucher or before usage of voucher
        [DbField("issue_shop_only")]
        public bool IssueShopOnly;         // voucher can only be issued in the issuing shop
        [DbField("multiple_sell")]
        public bool MultipleSell;         // multiple printing of vouchers with the same barcode
        [DbField("allow_discount")]
        public bool AllowDiscount;         // allow discount on voucher sale

        /// <summary>
        /// Filled by GetVoucherByID and GetVoucherByBarcode from voucherman_voucher_values in
        /// ascending order; an empty array when the definition has no values.
        /// </summary>
        [NonSerialized]
        public decimal[] Values;        // possible values of the voucher

        public static string VoucherArticleFldConstant = "is_voucher_article";
        public static string IsVoucherPartialUsageRefund = "is_voucher_partial_usage_refund";
        public static string UnconvertedVoucherArticle = "unconverted_voucher_article_";
        public static string ArtResNDelReservationGuid = "reservation_guid";
        public static string RemoveVoucherDifferenceFieldName = "remove_voucher_difference";

        /// <summary>
        /// Returns null when no row has the ID; otherwise the definition with Values loaded by a
        /// second query.
        /// </summary>
        public static DbVoucherManagerVoucher GetVoucherByID(BLogic BL, int id)
        {
            string sql = "SELECT * FROM voucherman_vouchers WHERE id = " + id;
            DbVoucherManagerVoucher res = BL.DB.SelectObject<DbVoucherManagerVoucher>(sql, false);
            if (res != null)
            {
                sql = string.Format("SELECT voucher_value FROM voucherman_voucher_values WHERE voucherman_voucher_id={0} ORDER BY 1", id);
                DataTable dt = BL.DB.ExecuteDataTable(sql);
                res.Values = new Decimal[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                    res.Values[i] = Convert.ToDecimal(dt.Rows[i][0]);
            }
            return res;
        }

        /// <summary>
        /// Replaces each '?' in BarcodePattern with the next lowest decimal digit of a random
        /// 64-bit number and copies every other character, e.g. pattern "VC??" with a number ending
        /// in 47 gives "VC74".
        /// </summary>
        public string GenerateBarcode()
        {
            string res = "";
            // The first eight bytes of the MD5 digest of a new GUID, read in the byte order
            // BitConverter uses on the platform; a pattern with more '?' than the number has
            // digits gets zeros for the rest.
            ulong value = BitConverter.ToUInt64( System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(Guid.NewGuid().ToString().ToUpper())), 0);
            foreach (char c in BarcodePattern)
                if (c == '?')
                {
                    res += value % 10;
                    value = value / 10;
                }
                else
                    res += c;
            return res;
        }

        /// <summary>
        /// Resolves SaleArticleID to an article code and then to the article; shows an error
        /// message and returns null when none is found.
        /// </summary>
        public QUAVORIX.Core.DataClasses.DbArticle GetSaleArticle(QUAVORIX.FrontEnd.BusinessLogic.BLogic BL)
        {
            string code = BL.DB.GetArticleCodeByID(SaleArticleID);
            DbArticle da = BL.DB.GetArticleByCode(code);
            if (da == null)
            {
                BL.MsgError(Trl.T("Sale article for voucher {0} - {1} not found", Code, Description));
                return null;
            }
            else
                return da;
        }

        /// <summary>
        /// Scans all definitions and returns the first whose pattern WildcardMatch accepts for the
        /// barcode, with Values loaded; no match returns null.
        /// </summary>
        public static DbVoucherManagerVoucher GetVoucherByBarcode(BLogic BL, string barcode, out decimal? voucherValue)
        {
            voucherValue = null;
            string sql = "SELECT * FROM voucherman_vouchers";
            foreach (DbVoucherManagerVoucher vm in BL.DB.SelectObjectArray<DbVoucherManagerVoucher>(sql, Int32.MaxValue, false))
                if (BL.DB.WildcardMatch(barcode, vm.BarcodePattern))
                {
                    // The barcode characters at the pattern's '#' positions form the value in
                    // hundredths, e.g. digits "2500" give 25.00; the positions assume the barcode
                    // lines up with the pattern.
                    if (vm.BarcodePattern.Contains("#"))
                    {
                        string cnt = "";
                        for (int i = 0; i < vm.BarcodePattern.Length; i++)
                            if (vm.BarcodePattern[i] == '#')
                                cnt += barcode[i];
                        // A value that does not parse leaves voucherValue null and the definition
                        // is still returned.
                        try
                        {
                            voucherValue = decimal.Parse(cnt) / 100;
                        }
                        catch
                        {
                        }
                    }
                    if (vm != null)
                    {
                        sql = string.Format("SELECT voucher_value FROM voucherman_voucher_values WHERE voucherman_voucher_id={0} ORDER BY 1", vm.ID);
                        DataTable dt = BL.DB.ExecuteDataTable(sql);
                        vm.Values = new Decimal[dt.Rows.Count];
                        for (int i = 0; i < dt.Rows.Count; i++)
                            vm.Values[i] = Convert.ToDecimal(dt.Rows[i][0]);
                    }
                    return vm;
                }
            return null;
        }
    }

    /// <summary>
    /// In-memory copy of an issued voucher row; a TransactionID above zero narrows the UPDATEs to
    /// that transaction, otherwise VoucherData.IssueShopOnly decides whether the shop subquery is
    /// added.
    /// </summary>
    public class IssuedVoucherData
    {
        public DbVoucherManagerVoucher VoucherData;
        public string Barcode;
        public DateTime IssueDate;
        public DateTime ExpirationDate;
        public decimal IssueValue;
        public decimal CurrentValue;
        public DateTime? UsageDate;
        public bool Deleted;
        public int TransactionID;
    }
    
    #region Payback classes

    /// <summary>
    /// Root element of the coupon list; each child element is deserialized as a PaybackCoupon into
    /// the untyped Coupons list.
    /// </summary>
    [XmlRoot("gutscheine")]
    public class PaybackCoupons
    {
        [XmlElement("gutschein", typeof(PaybackCoupon))]
        public ArrayList Coupons;
    }

    /// <summary>
    /// One coupon, with each field read from the XML attribute named in its attribute.
    /// </summary>
    public class PaybackCoupon
    {
        [XmlAttribute("gutscheindatum")]
        public DateTime VoucherDate;
        [XmlAttribute("gutscheinNummer")]
        public string VoucherNumber;
        [XmlAttribute("gutscheinBetrag")]
        public decimal VoucherAmount;
        [XmlAttribute("paybackTransaktionsId")]
        public string PaybackTransactionId;
        [XmlAttribute("status")]
        public string Status;
        [XmlAttribute("anzahlDruckauftraege")]
        public int CountPrints;
        [XmlAttribute("paybackNummer")]
        public string PaybackNumber;
        [XmlAttribute("aenderungsdatum")]
        public DateTime Change;
    }
    #endregion
}
