/*
 * Accepts meal tickets and ticket refund vouchers read as barcodes at the till, and issues a
 * refund voucher for an unspent remainder. An unmatched scan is tried first as a refund voucher,
 * then as a ticket, which must pass checksum, issuer voucher, validity window and earlier-use
 * checks before it becomes a payment or a prepaid-card recharge. The decoded amount waits in
 * storedTicketValue until PM_OnBeforeAddVoucher consumes it. At close, the voucher difference
 * decides whether a refund voucher is issued. Used tickets and vouchers are then written locally,
 * forwarded through BL.MSP and serialized, and undone again on delete or storno.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Security.Cryptography;

using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;

using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;

using QUAVORIX.Translation;

namespace Plugin.TicketRestaurantManager.FrontEnd {
    
    /// <summary>
    /// The plugin object that Register wires into the plugin manager; every handler shares BL and
    /// the three mutable fields below. A scan stores state that a later PM_OnBeforeAddVoucher call
    /// reads, so both calls must reach this same instance.
    /// </summary>
    public class TicketRestaurantManager: IPlugin, ILicensedFrontEndPlugin {
        //
        // FIELDS
        //
        
        private BLogic BL;

        /// <summary>
        /// Name of the vouchers column whose value GetVoucher's query matches.
        /// PM_OnBeforeAddVoucher treats any voucher with a non-null value here as a ticket voucher,
        /// and the serializers reuse the same string as the field name for the issuer.
        /// </summary>
        private const string issuer_code = "issuer_code";

        // dati relativi alla gestione buoni rimborso
        private const string refund_barcode_prefix       = "refund_barcode_prefix";
        /// <summary>
        /// Voucher column read as a boolean. When it is true and the database reports online,
        /// ticket and refund checks also query the central database instead of relying only on the
        /// downloaded local tables.
        /// </summary>
        private const string online_ticket_check         = "online_ticket_check";
        /// <summary>
        /// This key and the next four are custom fields on the Transaction that describe the refund
        /// voucher chosen in PM_OnBeforeCloseTransaction. The close, delete, serialize and print
        /// handlers test voucher_refund_barcode to know whether a refund voucher was issued.
        /// </summary>
        private const string voucher_refund_payment_hash_code  = "voucher_refund_payment_hash_code";
        private const string voucher_refund_expiration_date  = "voucher_refund_expiration_date";
        private const string voucher_refund_voucher_id  = "voucher_refund_voucher_id";
        private const string voucher_refund_amount       = "voucher_refund_amount";
        private const string voucher_refund_barcode      = "voucher_refund_barcode";
        /// <summary>
        /// This key and the next three are custom fields on a TransPayment made from a scanned
        /// ticket. Serial number, issuer code and validity year together identify a ticket in
        /// trans_ticket_restaurants and in the duplicate checks, and the full barcode is kept for
        /// serialization.
        /// </summary>
        private const string ticket_serial_num           = "ticket_serial_num";
        private const string ticket_issuer_code          = "ticket_issuer_code";
        private const string ticket_validity_year        = "ticket_validity_year";
        private const string ticket_barcode              = "ticket_barcode";
        /// <summary>
        /// Custom field on a TransPayment that redeems a refund voucher, holding the scanned
        /// barcode. Its presence marks the payment as a redemption in the recheck, close, delete,
        /// display and serialize handlers.
        /// </summary>
        private const string refund_voucher_barcode      = "refund_voucher_barcode";
        /// <summary>
        /// Flag set to 1 on the TransPrepayment created for a ticket recharge; ValidateAddElement
        /// reads it to block articles and menus in a transaction that holds such a recharge.
        /// </summary>
        private const string ticket_is_recharge          = "ticket_is_recharge";

        /// <summary>
        /// Stores the answer to the recharge question for the current customer. Null means the
        /// answer is not yet decided, so the question is asked. PM_OnAfterCustomerAdded resets it
        /// to null, so each newly added customer is asked again on the next eligible scan.
        /// </summary>
        private bool? rechargeMode;
        /// <summary>
        /// Copy of the shop flag AUTO_LOAD_CCARD, loaded in PM_OnDataAvailable; when true, an
        /// eligible ticket becomes a recharge without asking.
        /// </summary>
        private bool autoLoadCustomerCard;
        
        /// <summary>
        /// Handoff from a scan to PM_OnBeforeAddVoucher. It is set to the decoded amount right
        /// before AddPayment, and that handler clears it on every call. A ticket or refund voucher
        /// added without a preceding scan therefore finds it empty and is rejected.
        /// </summary>
        private decimal? storedTicketValue;

        //
        // METHODS
        //

        /// <summary>
        /// check that the control codes are really mathematically linked to the barcode
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        private bool CheckBarcodeDigits(string barcode) {
            // Lengths other than the French and Swiss ones fall through with this initial true, so
            // only those two formats are verified here.
            bool result = true;

            switch (barcode.Length) {
                // French format: six digit groups are added as numbers, the sum is taken modulo
                // 97, and the remainder is compared with the two control digits at positions 17
                // and 18. ParseTicketBarcode calls this only after testing every character with
                // Char.IsNumber.
                case BarcodeLengths.France:
                    // Au cas ou la chaine ne serait composee que de chiffres :

                    long sum1 =
                        Convert.ToInt64(Convert.ToDecimal(barcode.Substring(0, 9)) + 
                        Convert.ToDecimal(barcode.Substring(9, 2)) + 
                        Convert.ToDecimal(barcode.Substring(11, 5)) +
                        Convert.ToDecimal(barcode.Substring(16, 1)));

                    int code = Convert.ToInt32(barcode.Substring(17, 2));

                    long sum2 = 
                        Convert.ToInt64(Convert.ToDecimal(barcode.Substring(19, 3)) + 
                        Convert.ToDecimal(barcode.Substring(22, 1)) + 
                        Convert.ToDecimal( barcode.Substring(23, 1) ));

                    long totalSum = sum1 + sum2;
                    // Example: groups 000000100, 05, 00800 and 1 add to 906, and groups 001, 0 and
                    // 5 add to 6. The total 912 leaves 912 - 9 * 97 = 39, so the control digits
                    // must read 39.
                    result = totalSum % 97 == code;
                    break;
                case BarcodeLengths.Switzerland:
                    // The Swiss format is verified by Util.CheckEANBarcode over the whole
                    // 28-character string.
                    result = Util.CheckEANBarcode(barcode);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Parses a ticket barcode
        /// If the barcode belongs to a ticket valid in the station, returns the informations
        /// Else returns false
        /// In every case returns the ticket voucher
        /// </summary>
        private bool ParseTicketBarcode(string barcode
            , out TicketBarcodeTypes ticketBarcodeType
            , out string ticketSerialNum
            , out decimal ticketValue
            , out int ticketIssuerCode
            , out DateTime ticketFirstValidDay
            , out DateTime ticketLastValidDay
            , out int ticketValidityYear
            , out TicketUsageProduct ticketUsageProduct
            , out int ticketUsageFamily
            , out DbVoucher voucher
            , out bool isInvalidBarcode) {

            bool result = false;

            // Every out parameter gets a sentinel first, so any early return leaves defined
            // values. These are an empty validity window (first day MaxValue, last day MinValue),
            // MinValue for issuer and year, NotAvailable types, family 0 and a null voucher.
            ticketBarcodeType     = TicketBarcodeTypes.NotAvailable;
            ticketSerialNum       = null;
            ticketValue           = 0;
            ticketIssuerCode      = Int32.MinValue;
            ticketFirstValidDay   = DateTime.MaxValue;
            ticketLastValidDay    = DateTime.MinValue;
            ticketValidityYear    = Int32.MinValue;
            ticketUsageProduct    = TicketUsageProduct.NotAvailable;
            ticketUsageFamily     = 0;
            voucher               = null;
            isInvalidBarcode      = false;

            bool isNumericBarcode = 
                (barcode.Length == BarcodeLengths.France || barcode.Length == BarcodeLengths.Switzerland);

            // Loop with an empty body. The iterator clause ANDs in Char.IsNumber for the current
            // index before advancing, and the condition stops at the first non-numeric character.
            // A barcode of any other length starts false and is never scanned.
            for (int i = 0; isNumericBarcode && i < barcode.Length; isNumericBarcode &= Char.IsNumber(barcode, i), i++ );

            // A non-numeric or wrong-length barcode returns false with isInvalidBarcode still
            // false. ManageTicketRestaurantBarcode then leaves the scan unprocessed for other
            // handlers.
            if (isNumericBarcode) {
                /// check the barcode
                if (!this.CheckBarcodeDigits(barcode)) {
                    // A numeric barcode of a known length that fails its checksum is reported here
                    // and flagged invalid. The caller turns this into processed = true, so nothing
                    // else tries to interpret the scan.
                    BL.MsgError(
                        Trl.T("Voucher barcode {0} not accepted: the barcode failed checksum verification",
                            barcode));
                    isInvalidBarcode = true;
                    return result;
                }

                switch (barcode.Length) {
                    case BarcodeLengths.France:
                        /// parse
                        ticketBarcodeType = TicketBarcodeTypes.France;
                        // French layout: the serial number is the first 11 digits, and the value
                        // is digits 11 to 15 in hundredths, so 00800 becomes 8.00. The issuer is
                        // the single digit at position 16.
                        ticketSerialNum = barcode.Substring(0, 11);
                        ticketValue = Convert.ToDecimal(barcode.Substring(11, 5)) / 100;
                        ticketIssuerCode = Convert.ToInt32(barcode.Substring(16, 1));
                        // The last digit, at position 23, carries the validity year;
                        // DecodeFrenchTicketValidity expands it to a four-digit year.
                        this.DecodeFrenchTicketValidity(
                            barcode.Substring(barcode.Length - 1, 1), out ticketValidityYear, out ticketFirstValidDay, out ticketLastValidDay
                            );
                    
                        /// check voucher
                        voucher = GetVoucher(ticketIssuerCode);

                        // No voucher is configured for this issuer, so the ticket is rejected.
                        // Type, serial, value, issuer and validity outs already hold their parsed
                        // values at this point.
                        if (voucher == null) {
                            return result;
                        }

                        // The window is widened and the result set true only after a voucher is
                        // found. In both layouts, a true result therefore always comes with a
                        // non-null voucher.
                        AdjustValidityInterval(ref ticketFirstValidDay, ref ticketLastValidDay, voucher);
                        result = true;

                        // The product digit sits at position 22. Enum.Parse accepts a numeric
                        // string even when no member has that value, so an unnamed digit yields an
                        // unnamed product that none of the caller's usage checks match.
                        ticketUsageProduct = (TicketUsageProduct) 
                            Enum.Parse(typeof(TicketUsageProduct), barcode.Substring(22, 1));
                        // The usage family is the three digits at positions 19 to 21, read as an
                        // integer bit mask. The caller tests it against shop masks only for
                        // Services and CAP products.
                        Int32.TryParse(barcode.Substring(19, 3), out ticketUsageFamily);

                        break;
                    case BarcodeLengths.Switzerland:
                        /// parse
                        ticketBarcodeType = TicketBarcodeTypes.Switzerland;
                        // Swiss layout: the first digit is the issuer. Only issuer 5 with a second
                        // digit of 1 is decoded; any other Swiss barcode passes the checksum but
                        // returns false with no voucher.
                        ticketIssuerCode = Int32.Parse(barcode.Substring(0, 1));
                        // usiamo i ticket restaurant versione rimborso
                        if (ticketIssuerCode == 5  && barcode.Substring(1, 1) == "1") {
                            ticketUsageProduct = TicketUsageProduct.Restaurant;
                            // Digits 2 and 3 are the validity code. ticketValidityYear stays that
                            // two-digit number rather than a four-digit year, which matters to
                            // callers that compare years.
                            this.DecodeSwissTicketValidity(
                                 barcode.Substring(2, 2), out ticketValidityYear, out ticketFirstValidDay, out ticketLastValidDay
                                );
                            ticketSerialNum = barcode.Substring(4, 9);
                            // The value is the eight digits at positions 13 to 20 in hundredths,
                            // so 00001250 becomes 12.50. The serial number is the nine digits just
                            // before them.
                            ticketValue = Convert.ToDecimal(barcode.Substring(13, 8)) / 100;
                            /// check voucher
                            voucher = GetVoucher(ticketIssuerCode);
                            if (voucher != null) {
                                AdjustValidityInterval(ref ticketFirstValidDay, ref ticketLastValidDay, voucher);
                                result = true;
                            }

                        }
                        break;
                    default:
                        break;

                }
            }
            
            return result;
        }

        /// <summary>
        /// Decodes the year and the validity dates from the validity code
        /// </summary>
        /// <param name="validityCode"></param>
        /// <param name="validityYear"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        private void DecodeSwissTicketValidity(string validityCode, out int validityYear, out DateTime fromDate, out DateTime toDate) {
            // Dates start as an empty window, so an unparsable code leaves the ticket outside its
            // validity; on failure TryParse sets validityYear to 0.
            fromDate = DateTime.MaxValue;
            toDate = DateTime.MinValue;
            if (Int32.TryParse(validityCode, out validityYear)) {
                // The window runs from 1 March of the year before to the end of February of the
                // year after. Code 24 gives 2023-03-01 to 2025-02-28, and DaysInMonth yields 29
                // when the end year is a leap year.
                fromDate = new DateTime(2000 + validityYear - 1, 3, 1);
                Int32 year = 2000 + validityYear + 1;
                toDate = new DateTime(year, 2, DateTime.DaysInMonth(year, 2));
            }
        }

        /// <summary>
        /// Decodes the year and the validity dates from the validity code
        /// </summary>
        /// <param name="validityCode"></param>
        /// <param name="validityYear"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        private void DecodeFrenchTicketValidity(string validityCode, out int validityYear, out DateTime fromDate, out DateTime toDate) {
            // The window stays empty unless the digit parses; on failure validityYear is 0.
            fromDate = DateTime.MaxValue;
            toDate = DateTime.MinValue;
            if (Int32.TryParse(validityCode, out validityYear)) {
                // The single digit is raised in steps of ten until it is no more than five years
                // below the current year. With a current year of 2030, digit 7 stops at 2027.
                // Digit 2 passes 2022, eight years back, and stops at 2032, so the result can lie
                // up to four years ahead.
                while (DateTime.Today.Year - validityYear > 5) {
                    validityYear += 10;
                }
                // The window is the whole calendar year up to 1 January of the next year. The
                // caller rejects only days after the last day, so that 1 January still passes.
                fromDate = new DateTime(validityYear, 1, 1);
                toDate = new DateTime(validityYear + 1, 1, 1);
            }
        }

        /// <summary>
        /// Gets the voucher identified by the issuer code
        /// </summary>
        /// <param name="issuerCode"></param>
        /// <returns></returns>
        private DbVoucher GetVoucher(int issuerCode) {
            // The control involves possibly more than one issuer codes
            string sql = string.Format(
                "SELECT * FROM vouchers WHERE issuer_code={0} OR issuer_code2={0}",
                issuerCode
                );

            // Matches the issuer against either issuer column and returns one voucher. A null
            // result is treated by ParseTicketBarcode as an issuer this station does not accept.
            return BL.DB.SelectObject<DbVoucher>(sql, false);
        }

        /// <summary>
        /// Adjusts the validity interval adding/subtracting days speficied on the voucher
        /// </summary>
        /// <param name="fromDate">receives the new fromDate corrected for the station</param>
        /// <param name="toDate">receives the new toDate corrected for the station</param>
        /// <param name="voucher"></param>
        private void AdjustValidityInterval(ref DateTime fromDate, ref DateTime toDate, DbVoucher voucher) {
            // Widens the window in place: the start moves back by valid_days_before and the end
            // moves forward by extra_validity_days. Example: a French year from 1 January to 1
            // January, with 10 days before and 15 extra, runs from 22 December to 16 January.
            if (voucher != null) {
                if (fromDate != DateTime.MinValue) {
                    fromDate = fromDate.AddDays(-1 * SafeConvert.ToInt32(voucher["valid_days_before"]));
                }
                if (toDate != DateTime.MaxValue) {
                    toDate = toDate.AddDays(SafeConvert.ToInt32(voucher["extra_validity_days"]));
                }
            }
        }

        #region IPlugin Members

        /// <summary>
        /// Stores BL, which every handler uses, and subscribes all handlers to the plugin manager.
        /// The extra database name added last is the one PM_OnDownloadExtraDatabases fills and
        /// PM_OnDataAvailable indexes.
        /// </summary>
        public void Register(BLogic bl, PluginManager PM) {
            this.BL = bl;

            PM.OnDownloadExtraDatabases += new NotificationEvent(this.PM_OnDownloadExtraDatabases);
            PM.OnDataAvailable += new NotificationEvent(this.PM_OnDataAvailable);

            // Barcode, voucher and item hooks drive the scanning path. The group after them keeps
            // refund vouchers and ticket records consistent across close, delete and
            // serialization.
            PM.OnBarcodeNotFound += new BarcodeNotFoundEvent(this.PM_OnBarcodeNotFound);
            PM.OnBeforeAddVoucher += new BeforeAddVoucherEvent(this.PM_OnBeforeAddVoucher);
            PM.OnAfterDeleteItem += new SimpleItemNotificationEvent(this.PM_OnAfterDeleteItem);
            PM.OnAfterAddItem += new SimpleItemNotificationEvent(this.PM_OnAfterAddItem);
            PM.OnOverrideListBoxParameters += new OverrideListBoxParametersEvent(this.PM_OnOverrideListBoxParameters);
            // codice per gestione buoni rimborso
            PM.OnBeforeCloseTransaction += new BeforeCloseTransactionEvent(this.PM_OnBeforeCloseTransaction);
            PM.OnAfterCloseTransaction += new SimpleTransactionNotificationEvent(this.PM_OnAfterCloseTransaction);
            PM.OnAfterDeleteModifyTransaction += new AfterDeleteModifyTransactionEvent(this.PM_OnAfterDeleteModifyTransaction);
            PM.OnBeforeDeleteModifyTransaction += new BeforeDeleteModifyTransactionEvent(this.PM_OnBeforeDeleteModifyTransaction);
            // Of these three serialization hooks, two add fields to the database form of items and
            // one adds ticket and refund details to the printer form.
            PM.OnSerializeToDbTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemInElement);
            PM.OnSerializeToDbTransItemOutOfElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemOutOfElement);
            PM.OnSerializeToPrinterTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToPrinterTransItemInElement);
            PM.OnAfterRetrieveTable += new ModifiableTransactionNotificationEvent(PM_OnAfterRetrieveTable);
            // fine codice

            PM.OnAfterCustomerAdded += new AfterCustomerEvent(PM_OnAfterCustomerAdded);

            PM.OnBeforeAddArticle += new BeforeAddArticleEvent(PM_OnBeforeAddArticle);
            PM.OnBeforeAddMenu += new BeforeAddMenuEvent(PM_OnBeforeAddMenu);

            PM.OnCustomiseForm += new CustomiseFormEvent(PM_OnCustomiseForm);

            this.BL.DBM.ExtraDatabaseNames.Add("TicketRestaurant");
        }

        #region OnCustomiseForm
        void PM_OnCustomiseForm(Form form) {
            // Only the drawer contents form is customised. Both handlers answer the form's
            // requests to disable and later re-enable cards and barcodes with abort = true, so
            // those requests are cancelled.
            if(form is DrawerContentsForm) {
                var drawerContentsForm = form as DrawerContentsForm;
                (form as DrawerContentsForm).OnDisableCardsAndBarcodes +=
                    delegate(ref bool abort) { abort = true; };
                drawerContentsForm.OnReEnableCardsAndBarcodes +=
                    delegate(ref bool abort) { abort = true; };

                // Shown and FormClosed bracket the form with the EvalBillingOpIdentStart and
                // EvalBillingOpIdentEnd events passed to BL.CoordinEvent. The start raised when
                // the form appears is paired with an end when it closes.
                form.FormClosed += new FormClosedEventHandler(
                    delegate(object sender, FormClosedEventArgs e) {
                        this.BL.CoordinEvent(BLogic.BLogicEvents.EvalBillingOpIdentEnd);
                    }
                );

                form.Shown += new EventHandler(
                    delegate(object sender, EventArgs e) {
                        this.BL.CoordinEvent(BLogic.BLogicEvents.EvalBillingOpIdentStart);
                    }
                );
            }
        }
        #endregion

        #region OnDownloadExtraDatabases
        /// <summary>
        /// Download voucher refunds
        /// </summary>
        void PM_OnDownloadExtraDatabases() {
            // The download window starts from now minus the largest offline_check_days of any
            // voucher. If the central query does not return exactly one row, the window is left at
            // now.
            DateTime dateFrom = DateTime.Now;
            DataTable dt = this.BL.DB.CentralDbSelectDataTable(
                "SELECT MAX(offline_check_days) days FROM vouchers"
                );
            if (dt != null && dt.Rows.Count == 1) {
                dateFrom = dateFrom.AddDays( -1 * SafeConvert.ToInt32(dt.Rows[0]["days"]));
            }

            string sql;
            string sqlRefunds;

            // The shop flag tr_no_offline_checklist selects between real data and queries that
            // cannot match (WHERE 1=0). With the flag set, the local tables get their columns but
            // no rows, so offline checks find nothing.
            if (SafeConvert.ToBoolean(
                this.BL.DB.CentralDbAccess.ExecuteScalar(
                    string.Format("SELECT tr_no_offline_checklist FROM shops WHERE code={0}", 
                        this.BL.DBM.ShopCode)
                    ))) {
                // synchronization is set to off: download one empty record
                sql = 
                    "SELECT transaction_id, payment_hash_code, serial_num, validity_year, issuer_code "
                    + "FROM trans_ticket_restaurants WHERE 1=0";
                sqlRefunds =
                    "SELECT barcode, expiration_date, voucher_value, usage_date, unused_value "
                    + "FROM trans_refund_vouchers WHERE 1=0";
            } else {
                // Tickets come from non-deleted transactions inside the widest window, recorded
                // with usage_year equal to the current year. Each row must also fall within the
                // offline_check_days of the voucher its payment used, so the outer date only
                // bounds the scan.
                sql =
                    "SELECT trans_ticket_restaurants.transaction_id, "
                    + "trans_ticket_restaurants.payment_hash_code, "
                    + "trans_ticket_restaurants.serial_num, "
                    + "trans_ticket_restaurants.validity_year, "
                    + "trans_ticket_restaurants.issuer_code "
                    + string.Format("FROM transactions, trans_payments, vouchers, trans_ticket_restaurants "
                      + "WHERE transactions.bookkeeping_date >= {0} "
                        + "AND transactions.id=trans_ticket_restaurants.transaction_id "
                        + "AND transactions.delete_operator_id IS NULL "
                        + "AND trans_ticket_restaurants.usage_year = {1} "
                        + "AND trans_payments.transaction_id=trans_ticket_restaurants.transaction_id "
                        + "AND trans_payments.hash_code=trans_ticket_restaurants.payment_hash_code "
                        + "AND vouchers.id=trans_payments.voucher_id "
                        + "AND transactions.bookkeeping_date >= ADD_DAYS(GETDATE(), -vouchers.offline_check_days) "
                      , SqlHelper.TO_DATE(dateFrom)
                      , DateTime.Now.Year);
                // Refund vouchers are limited to non-deleted transactions that are not yet expired
                // on the bookkeeping date and are bound to this shop through usage_shop_id. This
                // is why IsRefundTicketUsed, when checking offline, reports an unknown barcode as
                // possibly expired.
                sqlRefunds =
                    String.Format(
                      "SELECT trans_refund_vouchers.barcode, trans_refund_vouchers.expiration_date, "
                      + "trans_refund_vouchers.voucher_value, trans_refund_vouchers.usage_date, "
                      + "trans_refund_vouchers.unused_value "
                      + "FROM transactions, trans_refund_vouchers "
                      + "WHERE transactions.id=trans_refund_vouchers.transaction_id "
                        + "AND transactions.delete_operator_id IS NULL "
                        + "AND trans_refund_vouchers.expiration_date >= {0} AND usage_shop_id=(SELECT id FROM shops WHERE code={1})",
                      SqlHelper.TO_DATE(this.BL.BookkeepingDate),
                      this.BL.DBM.ShopCode);
            }

            // Both queries are passed, tickets first, under the same database name that Register
            // added to ExtraDatabaseNames.
            BL.DB.DownloadExtraDatabase(
                "TicketRestaurant",
                new String[] { sql, sqlRefunds }
            );
        }
        #endregion OnDownloadExtraDatabases

        #region OnDataAvailable
        void PM_OnDataAvailable() {
            try {
                Trace.Trc("PLUGIN TICKET RESTAURANT : Start Create index");
                // Indexes the two columns looked up on each scan: serial_num by IsTicketUsed and
                // barcode by IsRefundTicketUsed.
                this.BL.DB.ExecuteNonQuery("CREATE INDEX TicketRestaurant.idx_trans_ticket_restaurants_serialnum ON trans_ticket_restaurants (serial_num)");
                this.BL.DB.ExecuteNonQuery("CREATE INDEX TicketRestaurant.idx_trans_refund_vouchers_barcode ON trans_refund_vouchers(barcode)");
                Trace.Trc("PLUGIN TICKET RESTAURANT : End Create index");
                // This flag is read inside the same try as the index statements. If either CREATE
                // INDEX throws, the flag keeps its previous value, which is false on first load.
                this.autoLoadCustomerCard = SafeConvert.ToBoolean(this.BL.DB.Shop["AUTO_LOAD_CCARD"]);
            } catch {
                // Any failure here is only traced and not rethrown.
                Trace.Trc("PLUGIN TICKET RESTAURANT : Problem in Create index");
            }
        }
        #endregion OnDataAvailable

        /// <summary>
        /// Ridefinisce il conto da pagare se viene aggiunto un articolo che va a rimuovere
        /// la differenza sui buoni buono rimborso in una transazione
        /// 
        /// Ticket_#4686
        /// </summary>
        /// <param name="item"></param>
        void PM_OnAfterAddItem(TransItem item) {
            // When an article joins a transaction that already carries a voucher-difference
            // article, CheckVoucherDifference runs again so the difference follows the new total.
            Transaction transaction = item.OwnerTransaction;
            if (item.ItemType == TransItem.ItemTypes.TransArticle && transaction != null) {
                TransArticle transArticle = transaction.GetVoucherDifference(BL);
                // The added item is compared with the difference article by ID, so inserting the
                // difference article itself does not start another recalculation.
                if (transArticle != null && item.ID != transArticle.ID) {
                    transaction.CheckVoucherDifference(BL, false);
                }
            }
        }

        /// <summary>
        /// Ridefinisce il conto da pagare se viene eliminato un articolo che non va a rimuovere
        /// la differenza sui buoni buono rimborso in una transazione
        /// 
        /// Ticket_#6479
        /// </summary>
        /// <param name="item"></param>
        void PM_OnAfterDeleteItem(TransItem item) {

            // Undefined items are ignored. Any other deleted item, not only articles, triggers the
            // same recalculation as PM_OnAfterAddItem.
            if (item.ItemType == TransItem.ItemTypes.Undefined)
                return;

            Transaction transaction = item.OwnerTransaction;
            if (transaction != null) {
                TransArticle transArticle = transaction.GetVoucherDifference(BL);
                if (transArticle != null && item.ID != transArticle.ID) {
                    transaction.CheckVoucherDifference(BL, false);
                }
            }
            else {
                // Without an owner transaction there is nothing to recalculate, so only a trace is
                // written.
                Trace.Trc(
                    "PLUGIN TicketRestaurantManager: OnAfterDeleteItem. Owner Transaction of Item not found. CheckVoucherDifference aborted."
                );
            }
        }

        #region OnBarcodeNotFound
        /// <summary>
        /// This is a chained handler, so it returns at once when an earlier handler consumed the
        /// scan. It tries the refund-voucher format before the ticket format, so a barcode that
        /// matches a refund prefix never reaches ticket parsing.
        /// </summary>
        void PM_OnBarcodeNotFound(BarcodeInfo info, ref string articleCode, ref bool processed) {
            if (processed)
                return;
            this.ManageTicketRefundBarcode(info.Barcode, ref processed);
            if (processed)
                return;
            this.ManageTicketRestaurantBarcode(info.Barcode, ref processed);
        }
        /// <summary>
        /// Gestisce la lettura di un buono emesso come buono rimborso
        /// per ticket restaurant
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="processed"></param>
        private void ManageTicketRefundBarcode(string barcode, ref bool processed) {

            // The first voucher in code order whose padded refund_barcode_prefix begins the
            // barcode, and that leaves exactly 12 more characters, claims the scan.
            DbVoucher dbVoucher = null;
            foreach (DbVoucher voucher in
                this.BL.DB.SelectObjectArray<DbVoucher>("SELECT * FROM vouchers WHERE refund_barcode_prefix IS NOT NULL ORDER BY code",
                int.MaxValue, false)) {
                string refundBarcodePrefix = voucher[TicketRestaurantManager.refund_barcode_prefix].ToString();
                // Odd-length prefixes get a leading zero: 123 becomes 0123, and a match then needs
                // 16 characters. PM_OnBeforeCloseTransaction pads the same way when it builds
                // refund barcodes, so both sides agree.
                if (refundBarcodePrefix.Length % 2 == 1) {
                    refundBarcodePrefix = "0" + refundBarcodePrefix;
                }
                if (barcode.StartsWith(refundBarcodePrefix) &&
                    barcode.Length == refundBarcodePrefix.Length + 12) {
                    dbVoucher = voucher;
                    break;
                }
            }

            // No prefix matched, so the scan is left for the ticket path.
            if (dbVoucher == null) {
                return;
            }

            // From here the scan counts as handled even if a later check fails, so
            // PM_OnBarcodeNotFound does not try the ticket path.
            processed = true;

            // Central checking is switched on per voucher through its online_ticket_check column.
            bool onlineCheck = SafeConvert.ToBoolean(dbVoucher[online_ticket_check]);

            decimal value;

            // Passing true also rejects a barcode already used by a payment in the open
            // transaction. A non-null message means the voucher cannot be accepted, and value is
            // set only on success.
            string message = this.IsRefundTicketUsed(onlineCheck, true, barcode, out value);

            if (message != null) {
                this.BL.MsgError(message);
                return;
            }

            // SAASBL-IT #6117 TICKETRESTAURANT BUG SU SPAZIO POSTO MAGGIORATO
            // SAASBL-IT #6307 - Plugin TicketRestaurant fix bug prima correzione
            if (this.BL.CurrentTransaction.AmountToPay() == 0) {
                // Refuses the voucher while nothing is owed, before any payment is created.
                this.BL.MsgError(Trl.T("You must enter articles before paying with a ticket restaurant refund voucher"));
                return;
            }

            // NegativeQuantity is cleared and the amount is parked in storedTicketValue just
            // before AddPayment. When PM_OnBeforeAddVoucher handles this voucher, it replaces the
            // voucher's value with the stored one.
            this.BL.CurrentTransaction.NegativeQuantity = false;
            this.storedTicketValue = value;
            //---

            TransPayment transPayment = this.BL.CurrentTransaction.AddPayment(BL, 0, 0, dbVoucher.ID, 0);

            // When AddPayment yields a payment, it is tagged with the barcode; that tag later
            // marks it as a redemption for recheck, close and serialization.
            if (transPayment != null) {
                transPayment.SetCustomField(refund_voucher_barcode, barcode);
            }

            this.BL.RefreshTransactionItems();

        }

        /// <summary>
        /// Controlla validitÃ  buono rimborso buono;
        /// </summary>
        /// <param name="onlineCheck"></param>
        /// <param name="checkInCurrentTransaction"></param>
        /// <param name="barcode"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        private string IsRefundTicketUsed(bool onlineCheck, bool checkInCurrentTransaction, string barcode, out decimal amount) {

            // Returns null when the voucher is valid, with amount set to its value. Otherwise it
            // returns a translated message and leaves amount at 0.
            amount = 0;
            // verifico corrispondenza nella transazione in corso
            if (checkInCurrentTransaction) {
                //find customised field in transposition
                foreach (TransPayment p in BL.CurrentTransaction.GetItems(typeof(TransPayment))) {
                    // A redemption already present in the open transaction is refused before any
                    // database lookup. The flag is false when stored transactions are rechecked,
                    // because their own payment would otherwise match itself.
                    if (p.GetCustomField(refund_voucher_barcode) != null &&
                        p.GetCustomField(refund_voucher_barcode).ToString() == barcode) {

                        return Trl.T("This refund voucher was already in this transaction");
                    }
                }
            }

            DataTable dt = null;

            // verifico valore in rete
            if (this.BL.DB.Online & onlineCheck) {
                // Central lookup of this barcode for this shop, skipping rows from deleted
                // transactions and vouchers that expired more than 90 days ago. Any exception is
                // swallowed and leaves dt null, which leads to the local table below.
                string sql = 
                    string.Format(
                    "SELECT trv.expiration_date, trv.voucher_value, trv.usage_date " +
                    "FROM trans_refund_vouchers trv JOIN transactions t ON t.id=trv.transaction_id " +
                    "WHERE trv.barcode={0} " +
                    "AND trv.usage_shop_id={1} " +
                    "AND trv.expiration_date>ADD_DAYS(GETDATE(), -90) " +
                    "AND t.delete_operator_id IS NULL "
                    , SqlHelper.Quote(barcode), this.BL.DB.Shop.ID);

                try {
                    dt = this.BL.DB.CentralDbSelectDataTable(sql);
                } catch (Exception) {}
            }

            // The local table is consulted when offline, when checking is off, or when the central
            // query failed or found nothing. It is also consulted when the central row is still
            // unused, so that a use recorded only locally still counts.
            if (!this.BL.DB.Online
                || !onlineCheck
                || dt == null
                || dt.Rows.Count == 0
                || (dt.Rows.Count > 0 && dt.Rows[0]["usage_date"] == DBNull.Value)
                ) {

                string sql = string.Format(
                   "SELECT trv.expiration_date, trv.voucher_value, trv.usage_date " +
                   "FROM trans_refund_vouchers trv " +
                   "WHERE trv.barcode={0} ",
                   SqlHelper.Quote(barcode));
                   

                // verifico valore locale
                DataTable localDt = this.BL.DB.ExecuteDataTable(sql);
                // The local rows replace the central result when there was no central row, or when
                // the local row is marked used. Example: central says unused but the local row has
                // a usage date, so the local row wins and the voucher is refused as used.
                if (
                    dt == null
                    || dt.Rows.Count == 0
                    || (localDt.Rows.Count > 0 && localDt.Rows[0]["usage_date"] != DBNull.Value)
                ) {
                    dt = localDt;
                }
            }

            // prosegue la logica di verifica
            if (dt != null && dt.Rows.Count > 0) {
                // Only the first row is inspected. A usage date refuses the voucher; otherwise the
                // expiration date is compared with the bookkeeping date rather than the clock, and
                // voucher_value becomes the amount.
                if (dt.Rows[0]["usage_date"] != DBNull.Value) {
                    return Trl.T("This refund voucher was already used on {0:d}", dt.Rows[0]["usage_date"]);
                } else {
                    DateTime expirationDate = Convert.ToDateTime(dt.Rows[0]["expiration_date"]);
                    if (expirationDate < this.BL.BookkeepingDate) {
                        return Trl.T("This refund voucher is expired on {0:d}", expirationDate);
                    }
                    amount = Convert.ToDecimal(dt.Rows[0]["voucher_value"]);
                    return null;
                }
            }

            // With no row, an online check means the barcode is unknown centrally. Offline, the
            // local table holds only vouchers that had not expired at download time, so the
            // message cannot tell expired from unknown.
            if (this.BL.DB.Online & onlineCheck) {
                return Trl.T("This refund voucher is not defined");
            } else {
                return Trl.T("This refund voucher is expired or not defined");
            }

        }

        /// <summary>
        /// Controlla la validit di un ticket restaurant
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public DbVoucher CheckTicketRestaurantBarcode(string barcode, int year) {

            // Public lookup that parses a ticket barcode and returns its voucher, which is
            // non-null only when parsing succeeded. The voucher's Value is set to the ticket
            // amount only when year equals the decoded validity year, which for Swiss tickets is
            // the two-digit code.
            try {
                // The reader is disabled for the whole call and re-enabled in the finally block,
                // even when parsing throws or shows a checksum error.
                BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

                TicketBarcodeTypes ticketBarcodeType;
                TicketUsageProduct ticketUsageProduct;

                string ticketSerialNum;
                decimal ticketValue;
                int ticketIssuerCode;
                DateTime ticketFirstValidDay;
                DateTime ticketLastValidDay;
                int ticketValidityYear;
                int ticketUsageFamily;
                DbVoucher ticketVoucher;
                bool isInvalidBarcode = false;

                bool result =
                    this.ParseTicketBarcode(barcode
                    , out ticketBarcodeType
                    , out ticketSerialNum
                    , out ticketValue
                    , out ticketIssuerCode
                    , out ticketFirstValidDay
                    , out ticketLastValidDay
                    , out ticketValidityYear
                    , out ticketUsageProduct
                    , out ticketUsageFamily
                    , out ticketVoucher
                    , out isInvalidBarcode
                    );
                if (result) {
                    if (year == ticketValidityYear) {
                        if (ticketVoucher != null) {
                            ticketVoucher.Value = ticketValue;
                        }
                    }
                }
                // The voucher is returned even when the year does not match; in that case its
                // Value is not overwritten.
                return ticketVoucher;
            } finally {
                BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
            }
        }

        /// <summary>
        /// Records which barcode layout ParseTicketBarcode recognised.
        /// </summary>
        public enum TicketBarcodeTypes {
            NotAvailable = 0
            , France = 1
            , Switzerland = 2
        }

        /// <summary>
        /// These lengths select the layout in ParseTicketBarcode and CheckBarcodeDigits, and no
        /// other length is parsed as a ticket.
        /// </summary>
        public static class BarcodeLengths {
            public const int France = 24;
            public const int Switzerland = 28;
        }

        /// <summary>
        /// Bit flags for usage families. HomeAndAccomodation is 64 + 1 = 65, so it also carries the
        /// FoodAndHygiene bit, and a mask test succeeds when the mask has either bit.
        /// </summary>
        [FlagsAttribute()]
        public enum TicketUsageFamilies {
            NotAvailable = 0
            , FoodAndHygiene = 1
            , Clothing = 2
            , EducationAndCulture = 4
            , SportAndRecreation = 8
            , Transportation = 16
            , Energy = 32
            , HomeAndAccomodation = 64 + 1
        }

        /// <summary>
        /// French ticket restaurant products
        /// </summary>
        public enum TicketUsageProduct {
            /// <summary>
            /// Named values are the digits read at position 22 of a French barcode through
            /// Enum.Parse. NotAvailable (-1) can never come from a single digit, and Swiss tickets
            /// are set to Restaurant directly.
            /// </summary>
            NotAvailable = -1
            , Restaurant = 0
            , Services = 2
            , CAP = 9
        }

        /// <summary>
        /// Ticket scan path: parse the barcode, check product permissions, validity window and
        /// earlier use, then add either a prepaid-card recharge or a payment. The barcode reader is
        /// disabled throughout and re-enabled in the finally block, including on the early returns
        /// after error messages.
        /// </summary>
        private void ManageTicketRestaurantBarcode(string barcode, ref bool processed) {
            if (!processed) {
                try {
                    this.BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

                    TicketBarcodeTypes ticketBarcodeType;
                    TicketUsageProduct ticketUsageProduct;

                    string ticketSerialNum;
                    decimal ticketValue;
                    int ticketIssuerCode;
                    DateTime ticketFirstValidDay;
                    DateTime ticketLastValidDay;
                    int ticketValidityYear;
                    int ticketUsageFamily;
                    DbVoucher ticketVoucher;
                    bool isInvalidBarcode;

                    bool valid =
                        this.ParseTicketBarcode(
                        barcode
                        , out ticketBarcodeType
                        , out ticketSerialNum
                        , out ticketValue
                        , out ticketIssuerCode
                        , out ticketFirstValidDay
                        , out ticketLastValidDay
                        , out ticketValidityYear
                        , out ticketUsageProduct
                        , out ticketUsageFamily
                        , out ticketVoucher
                        , out isInvalidBarcode
                        );
                    // Valid tickets and checksum failures consume the scan. A barcode that is not
                    // ticket-shaped, or whose issuer has no voucher, stays unprocessed for other
                    // handlers.
                    processed = valid || isInvalidBarcode;
                    if (valid) {
                        // Services and CAP tickets need at least one of their usage family bits in
                        // the shop's allowed mask. Example: family 6 against allowed 4 gives 4 and
                        // passes, while family 2 against allowed 5 gives 0 and is refused.
                        // Restaurant and unnamed products skip this test.
                        switch (ticketUsageProduct) {
                            case TicketUsageProduct.Services:
                                int allowedVoucherTypes =
                                    Convert.ToInt32(BL.DB.Shop["allowed_voucher_types"]);
                                if ((ticketUsageFamily & allowedVoucherTypes) == 0) {
                                    BL.MsgError(
                                        Trl.T("Voucher type not allowed on this shop")
                                        );
                                    return;
                                }
                                break;
                            case TicketUsageProduct.CAP:
                                int allowedCapTypes =
                                    Convert.ToInt32(BL.DB.Shop["allowed_CAP_types"]);
                                if ((ticketUsageFamily & allowedCapTypes) == 0) {
                                    BL.MsgError(
                                        Trl.T("CAP type not allowed on this shop")
                                        );
                                    return;
                                }
                                break;
                        }
                        // Whole days are compared against today, so the first and the last valid
                        // day themselves are accepted.
                        if (DateTime.Today < ticketFirstValidDay) {
                            BL.MsgError(
                                Trl.T("This ticket will be valid only after {0:d}", ticketFirstValidDay)
                                );
                            return;
                        }
                        if (DateTime.Today > ticketLastValidDay) {
                            BL.MsgError(
                                Trl.T("This is not valid any more. It could be used only before {0:d}", ticketLastValidDay)
                                );
                            return;
                        }

                        bool onlineCheck = SafeConvert.ToBoolean(ticketVoucher[TicketRestaurantManager.online_ticket_check]);

                        // Earlier use is checked with the open transaction included, centrally as
                        // the voucher's online_ticket_check allows. A used ticket is refused
                        // before any payment is created.
                        if (this.IsTicketUsed(
                            onlineCheck,
                            true,
                            ticketSerialNum,
                            ticketIssuerCode,
                            ticketValidityYear
                            )) {
                            BL.MsgError(
                                Trl.T("This ticket restaurant was already used")
                                );
                            return;
                        }

                        this.BL.CurrentTransaction.GetKeyBuffer();
                        // IF Ricarica prepagato
                        if (ticketVoucher.UseInPrepayment && this.BL.CurrentTransaction.Customer != null && this.BL.CurrentTransaction.Customer.CardType != DbCustomer.Types.PRE_PAY && !this.rechargeMode.HasValue) {
                            //if the autoloadcardparamter is yes dont ask the richa
                            if (autoLoadCustomerCard) {
                                // Recharge is considered when the ticket's voucher is usable in
                                // prepayment, the transaction has a customer whose card is not
                                // already PRE_PAY, and no answer is stored yet. With auto-load on,
                                // the answer is yes without asking.
                                this.rechargeMode = true;
                            }
                            else {
                                // The answer is remembered in rechargeMode, so later tickets for
                                // the same customer follow it without asking again.
                                this.rechargeMode = this.BL.MsgQuestion(Trl.T("Do you want to recharge a prepaymet card?"), int.MaxValue);
                            }
                        }

                        // These are the same conditions plus a stored yes; a stored no falls
                        // through to the ordinary payment branch below.
                        if (ticketVoucher.UseInPrepayment && this.BL.CurrentTransaction.Customer != null && this.BL.CurrentTransaction.Customer.CardType != DbCustomer.Types.PRE_PAY && this.rechargeMode.HasValue && this.rechargeMode.Value) {

                            // stessa condizione del plugin prepaid
                            TransCustomer transCustomer = this.BL.CurrentTransaction.Customer;

                            // The recharge is valued at the ticket amount.
                            // BL.PPM.IsPaymentAllowedToChargeCard must accept it for this
                            // customer, prepay mode and payment type; otherwise its message is
                            // shown and nothing is added.
                            DbPayment payment = this.BL.DB.GetPaymentByID(ticketVoucher.PaymentID);
                            ticketVoucher.Value = ticketValue;

                            string paymentNotAllowedMessage;
                            if (this.BL.PPM.IsPaymentAllowedToChargeCard(transCustomer, transCustomer.PrepayMode, payment, out paymentNotAllowedMessage)) {
                                // Builds a prepayment flagged as a ticket recharge and attaches it
                                // to the customer, then adds the ticket payment under that
                                // prepayment.
                                TransPrepayment transPrepayment = new TransPrepayment();

                                transPrepayment.SetCustomField(TicketRestaurantManager.ticket_is_recharge, 1);
                                BL.CurrentTransaction.Customer.AddItem(BL, transPrepayment);

                                // The payment takes a fresh item ID from the counters and carries
                                // the same four ticket fields as an ordinary ticket payment, with
                                // its amount taken from the voucher value set above.
                                TransPayment transPayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, transPrepayment, payment);

                                transPayment.VoucherData = ticketVoucher;
                                transPayment.VoucherQuantity = 1;
                                transPayment.Amount = ticketVoucher.Value;
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_serial_num, ticketSerialNum);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_issuer_code, ticketIssuerCode);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_validity_year, ticketValidityYear);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_barcode, barcode);

                                transPrepayment.AddItem(BL, transPayment);

                                // The customer's prepay VAT value is checked and the grid
                                // refreshed before returning.
                                this.BL.PPM.CheckCustomerVatPrepayValue(transCustomer);
                                this.BL.RefreshTransactionItems();
                                // Returning here skips the voucher-difference update and the
                                // automatic total key that follow for ordinary payments.
                                return;
                            } else {
                                this.BL.MsgError(paymentNotAllowedMessage);
                                return;
                            }
                        }
                        else {
                            // SAASBL-IT #6117 TICKETRESTAURANT BUG SU SPAZIO POSTO MAGGIORATO
                            if (this.BL.CurrentTransaction.AmountToPay() == 0) {
                                // A ticket is refused while nothing is owed, the same check the
                                // refund path applies.
                                this.BL.MsgError(Trl.T("You must enter articles before paying with a ticket restaurant"));
                                return;
                            }

                            // As in the refund path, the value is parked for PM_OnBeforeAddVoucher
                            // before AddPayment. It is then also written on the created payment,
                            // together with the ticket fields and a quantity of 1.
                            this.BL.CurrentTransaction.NegativeQuantity = false;
                            this.storedTicketValue = ticketValue;
                            //---

                            TransPayment transPayment = this.BL.CurrentTransaction.AddPayment(BL, 0, 0, ticketVoucher.ID, 0);

                            if (transPayment != null) {
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_serial_num, ticketSerialNum);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_issuer_code, ticketIssuerCode);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_validity_year, ticketValidityYear);
                                transPayment.SetCustomField(TicketRestaurantManager.ticket_barcode, barcode);
                                transPayment.VoucherQuantity = 1;
                                transPayment.Amount = ticketValue;
                            }
                            //---
                        }

                        // After an ordinary ticket payment, the voucher difference is recomputed
                        // and the grid refreshed before testing whether the bill is covered.
                        this.BL.CurrentTransaction.CheckVoucherDifference(BL, false);
                        this.BL.RefreshTransactionItems();

                        //! SAASBL-IT #6307 - Plugin TicketRestaurant fix bug prima correzione
                        decimal paymentSum = this.BL.CurrentTransaction.AmountToPay();
                        decimal totalAmount = this.BL.CurrentTransaction.Total;
                        // Presses the total key automatically once payments cover the bill, in the
                        // direction of its sign. Example: with a total of 12.00, one 8.00 ticket
                        // leaves 4.00 to pay and nothing happens; a second 8.00 ticket brings the
                        // amount to pay to zero or below, and the total key runs. For a negative
                        // total, the test is mirrored.
                        if ((totalAmount >= 0 && paymentSum <= 0) || (totalAmount < 0 && paymentSum >= 0)) {
                            this.BL.ProcessTotalKey();
                        }
                    }
                } finally {
                    this.BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks if a serial number has been already used
        /// </summary>
        /// <param name="serialNum"></param>
        /// <returns></returns>
        private bool IsTicketUsed(bool onlineCheck, bool checkInCurrentTransaction, string serialNum, int issuerCode, int validityYear) {
            // Returns true when the ticket identified by serial, issuer and year is already used.
            // It checks the open transaction first if asked, then the central database when online
            // and enabled, then the local table.
            try {
                // Se la verifica_si_ disabilitata direttamente per voucer, non interroghiamo pi la base dati remota
                string sql = string.Format(
                    "SELECT COUNT(*) FROM trans_ticket_restaurants tr, transactions t "
                    + "WHERE tr.serial_num={0} AND tr.issuer_code={1} AND tr.validity_year={2} "
                    + "AND tr.transaction_id = t.id AND t.delete_operator_id IS NULL",
                    SqlHelper.Quote(serialNum), issuerCode, validityYear);

                bool used = false;

                // verifico corrispondenza nella transazione in corso
                if (checkInCurrentTransaction) {
                    //find customised field in any transPayment
                    foreach (TransPayment tp in BL.CurrentTransaction.GetItems(typeof(TransPayment))) {
                        // Only items carrying a serial field are compared, and all three fields
                        // must match, so the same serial from another issuer or year counts as a
                        // different ticket.
                        if (tp.GetCustomField(ticket_serial_num) != null) {
                            String ts = tp.GetCustomField(ticket_serial_num).ToString();
                            Int32 ti = Convert.ToInt32(tp.GetCustomField(ticket_issuer_code));
                            Int32 ty = Convert.ToInt32(tp.GetCustomField(ticket_validity_year));
                            if (ts == serialNum && ti == issuerCode && ty == validityYear) {
                                used = true;
                                break;
                            }
                        }
                    }
                    // Cerchiamo anche nelle prepayment
                    if (!used) {
                        //find customised field in any TransPrepayment
                        foreach (TransPrepayment tp in BL.CurrentTransaction.GetItems(typeof(TransPrepayment))) {
                            if (tp.GetCustomField(ticket_serial_num) != null) {
                                String ts = tp.GetCustomField(ticket_serial_num).ToString();
                                Int32 ti = Convert.ToInt32(tp.GetCustomField(ticket_issuer_code));
                                Int32 ty = Convert.ToInt32(tp.GetCustomField(ticket_validity_year));
                                if (ts == serialNum && ti == issuerCode && ty == validityYear) {
                                    used = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Se non nella transazione in corso, verifica il DB locale (umm)
                if (!used) {
                    // verifico valore in rete
                    if (this.BL.DB.Online & onlineCheck) {
                        try {
                            // Central errors are logged and leave used false, which then leads on
                            // to the local count.
                            DataTable dt = this.BL.DB.CentralDbSelectDataTable(sql);
                            if (dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0) {
                                used = true;
                            }
                        } catch (Exception ex) {
                            Trace.LogException(ex);
                        }
                    }

                    // verifico valore in locale
                    if (!this.BL.DB.Online || !onlineCheck || !used) {
                        // The local count runs when offline, when central checks are off, or when
                        // the central query did not find the ticket, so a use known only locally
                        // is still caught.
                        sql = string.Format(
                            "SELECT COUNT(*) FROM trans_ticket_restaurants "
                            + "WHERE serial_num={0} AND issuer_code={1} and validity_year={2}",
                            SqlHelper.Quote(serialNum), issuerCode, validityYear);
                        if (Convert.ToInt32(this.BL.DB.ExecuteScalar(sql)) > 0) {
                            used = true;
                        }
                    }
                }

                return used;
            } catch (Exception ex) {
                Trace.LogException(ex);
                // just log it and use the barcode
                return false;
            }
        }

        /// <summary>
        /// Controlla la prepayret caricata e verifica la validit di eventuali
        /// buoni ticket restaurant usati
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        void PM_OnAfterRetrieveTable(ref Transaction transaction) {
            // After a parked transaction is retrieved, its ticket and refund payments are checked
            // again, since they may have been used elsewhere in the meantime.
            this.CheckSuspendedTransaction(transaction);
        }

        /// <summary>
        /// Controlla l'incasso in sospeso e verifica la validit di eventuali
        /// buoni ticket restaurant usati
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="removeCustomer"></param>
        void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer) {
            // A new customer clears the stored recharge answer so the next eligible ticket asks
            // again, and the current transaction's vouchers are checked again.
            this.rechargeMode = null;
            this.CheckSuspendedTransaction(this.BL.CurrentTransaction);
        }

        /// <summary>
        /// Toglie i ticket restaurant che sono stati usati nel frattempo
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private void CheckSuspendedTransaction(Transaction transaction) {
            // Walks items from last to first, so deleting one does not shift the indexes still to
            // be visited.
            for (int z = transaction.SubItemsCount; z > 0; z--) {
                if (transaction[z - 1] is TransPayment) {
                    TransPayment p = (TransPayment)transaction[z - 1];
                    if (p.IsVoucher) {
                        bool onlineCheck = SafeConvert.ToBoolean(p.VoucherData[TicketRestaurantManager.online_ticket_check]);

                        if (p.GetCustomField(TicketRestaurantManager.ticket_serial_num) != null) {
                            String serialNum = p.GetCustomField(TicketRestaurantManager.ticket_serial_num).ToString();
                            Int32 issuerCode = Convert.ToInt32(p.GetCustomField(TicketRestaurantManager.ticket_issuer_code));
                            Int32 validityYear = Convert.ToInt32(p.GetCustomField(TicketRestaurantManager.ticket_validity_year));
                            // Passes false for the open-transaction check because the payment
                            // under test is itself in this transaction and would always match.
                            if (this.IsTicketUsed(onlineCheck, false, serialNum, issuerCode, validityYear)) {
                                transaction.DeleteItem(BL, p, false);
                            }
                        } else if (p.GetCustomField(TicketRestaurantManager.refund_voucher_barcode) != null) {
                            String barcode = p.GetCustomField(TicketRestaurantManager.refund_voucher_barcode).ToString();
                            decimal amount;
                            // Any message, whether used, expired or undefined, removes the refund
                            // payment.
                            if (this.IsRefundTicketUsed(onlineCheck, false, barcode, out amount) != null) {
                                transaction.DeleteItem(BL, p, false);
                            }
                        }
                    }
                }
            }//for

            // TCK_744 - For example, we added a ticket restaurant (that generates a prequote for automatic discounts).
            // Then, adding an article and a discount with a discount code, we receive an error message that the discount
            // code is invalid. The invalid discount code is deleted by BLogic, but as we adjust the voucher difference
            // coherently with the selected items before automatic discounts, such real effect is not reflected in
            // the items in grid. Here we refresh the grid before the bogus prequote is deleted by plugin StandardDiscounts
            this.BL.RefreshTransactionItems();
        }
        
        /// <summary>
        /// Gate for every voucher added. A voucher with an issuer code or a refund prefix is
        /// accepted only when a scan has just stored its value, which then becomes the voucher's
        /// Value. Other vouchers pass untouched.
        /// </summary>
        void PM_OnBeforeAddVoucher(DbVoucher voucher, ref bool removeVoucher) {

            if (voucher[TicketRestaurantManager.issuer_code] != null
                || voucher[TicketRestaurantManager.refund_barcode_prefix] != null) {

                // Mantis #6475
                if (!this.storedTicketValue.HasValue) {
                    BL.MsgError(Trl.T("This ticket can be accepted only reading its barcode"));
                    removeVoucher = true;
                } else {
                    voucher.Value = this.storedTicketValue.Value;
                }
            }
            // Cleared on every call, matching or not, so one stored value feeds at most one
            // voucher.
            this.storedTicketValue = null;
        }

        #region OnOverrideListBoxParameters
        /// <summary>
        /// Adds a second description line to ticket payments showing their serial, and to refund
        /// redemptions showing their barcode; all other parameters are left as they are.
        /// </summary>
        void PM_OnOverrideListBoxParameters(TransItem transItem, ref bool drawItem, ref string description, ref string amount, ref System.Drawing.Font font, ref System.Drawing.Color foreColor, ref bool selectable) {
            if (transItem is TransPayment) {
                if (transItem.GetCustomField(TicketRestaurantManager.ticket_serial_num) != null) {
                    description += Trl.T("\nSerial # {0}", transItem.GetCustomField(TicketRestaurantManager.ticket_serial_num));
                }
                else if (transItem.GetCustomField(TicketRestaurantManager.refund_voucher_barcode) != null) {
                    description += Trl.T("\nRefund # {0}", transItem.GetCustomField(TicketRestaurantManager.refund_voucher_barcode));
                }
            }
        }
        #endregion OnOverrideListBoxParameters

        /// <summary>
        /// Carica i dati di override dei rimborsi
        /// </summary>
        /// <param name="voucher"></param>
        /// <returns></returns>
        private DbVoucher ApplyRefundOverrides(DbVoucher voucher) {
            // Writes any per-shop overrides onto the same voucher object and returns it. Because
            // the caller passes a payment's VoucherData, that payment then carries the overridden
            // refund voucher and limits.
            if (voucher == null) {
                return null;
            }

            string sql = string.Format(
                "SELECT * FROM voucher_refund_overrides WHERE shop_id = {0} AND voucher_id = {1} ",
                BL.DB.Shop.ID, voucher.ID);
            DbVoucherRefundOverride voucherRefundOverride = BL.DB.SelectObject<DbVoucherRefundOverride>(sql, false);

            // Without an override row, the voucher keeps its own refund settings. With one,
            // refund_voucher_id is always replaced, while the amount limits change only when they
            // are set.
            if (voucherRefundOverride != null) {
                voucher["refund_voucher_id"] = voucherRefundOverride.RefundVoucherID;
                if (voucherRefundOverride.MaxRefundAmount.HasValue) {
                    voucher["max_refund_amount"] = voucherRefundOverride.MaxRefundAmount.Value;
                }
                if (voucherRefundOverride.MinRefundAmount.HasValue) {
                    voucher["min_refund_amount"] = voucherRefundOverride.MinRefundAmount.Value;
                }
            }
            return voucher;
        }

        /// <summary>
        /// Ritorna l'elenco di tutti i pagamenti di ticket restaurant in una transazione
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private List<TransPayment> GetTicketRestaurantPayments(Transaction transaction) {
            List<TransPayment> payments = new List<TransPayment>();

            foreach (TransPayment tp in transaction.GetItems<TransPayment>()) {
                // Collects voucher payments made from scanned tickets and every payment that
                // redeems a refund voucher, in the order GetItems yields them.
                // SetUnusedValueTicketRestaurantPayments relies on that order for its last
                // element.
                if ((tp.IsVoucher && tp.GetCustomField(TicketRestaurantManager.ticket_barcode) != null)
                    || tp.GetCustomField(refund_voucher_barcode) != null
                ) {
                    payments.Add(tp);
                }
            }

            return payments;
        }

        /// <summary>
        /// Distribuisce il valore tra i pagamenti di tipo ticket restaurant in una transazione
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="value"></param>
        private void SetUnusedValueTicketRestaurantPayments(Transaction transaction, decimal value) {
            List<TransPayment> payments = this.GetTicketRestaurantPayments(transaction);

            // There is nothing to record when the transaction has no such payments.
            if (payments.Count == 0) {
                return;
            }

            // Tutti i pagamenti di ticket restaurant sono azzerati
            foreach (TransPayment tp in payments) {
                // Every entry is reset first, then a non-zero remainder goes on the last payment
                // only. Example: three ticket payments with 2.50 left give 0, 0 and 2.50.
                tp.SetCustomField("UnusedValue", 0);
            }

            if (value != 0) {
                payments[payments.Count - 1].SetCustomField("UnusedValue", value);
            }
        }

        /// <summary>
        /// Prepara la transazione per il salvataggio ed il rimborso sui buoni
        /// </summary>
        void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool processed) {
            // Runs only when the transaction has a voucher-difference article; otherwise neither
            // the refund fields nor the unused values are changed.
            TransArticle va = transaction.GetVoucherDifference(BL);
            if (va == null)
                return;

            // controlla se la transazione include dei buoni che sono rimborsabili con altri buoni
            decimal amount = 0;
            TransPayment selectedVoucher = null;
            // Picks the voucher payment that offers the largest refund. Each candidate is capped
            // at the difference total and counts only if the difference reaches its minimum; on a
            // tie, the later payment wins because of the >= test. Example: difference 3.20, A with
            // min 1 and max 5 gives 3.20, B with min 0 and max 2 gives 2.00, so A is chosen for
            // 3.20.
            foreach (TransPayment tp in transaction.GetItems<TransPayment>()) {
                if (tp.IsVoucher) {
                    // se non ho a db il buono override utilizzo il buono originale
                    DbVoucher voucher = this.ApplyRefundOverrides(tp.VoucherData);

                    // After overrides, a voucher with no refund_voucher_id cannot produce a
                    // refund.
                    if (voucher["refund_voucher_id"] != null) {
                        decimal minRefundAmount = SafeConvert.ToDecimal(voucher["min_refund_amount"]);
                        decimal maxRefundAmount = SafeConvert.ToDecimal(voucher["max_refund_amount"]);
                        if (va.GetTotalPrice(BL) >= minRefundAmount) {
                            // A maximum above the difference is lowered to it, so no refund
                            // exceeds the difference total.
                            if (maxRefundAmount > va.GetTotalPrice(BL)) {
                                maxRefundAmount = va.GetTotalPrice(BL);
                            }
                            if (maxRefundAmount >= amount) {
                                amount = maxRefundAmount;
                                selectedVoucher = tp;
                            }
                        }
                    }
                }
            }
            // A refund voucher is issued only for a positive amount; otherwise the else branch
            // clears the refund fields and records the remainder as unused value.
            if (selectedVoucher != null && amount > 0) {
                // Expiry is counted from the bookkeeping date, using refund_validity_days of the
                // selected payment's voucher.
                DateTime expirationDate = this.BL.BookkeepingDate.AddDays(SafeConvert.ToInt32(selectedVoucher.VoucherData["refund_validity_days"]));

                // si tratta di un numero di 13 cifre: il primo campo  lo stesso del prefisso del buono rimborso
                // le rimanenti cifre sono in modalit random per evitare usi non controllati 
                byte[] randomBytes = new byte[5];
                // Five bytes from the cryptographic random generator are packed big-endian into a
                // 40-bit number, at most 1,099,511,627,775.
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
                    rng.GetBytes(randomBytes);
                }
                long prgNum = 0;
                for (int i = 0; i < 5; i++) {
                    prgNum = prgNum << 8;
                    prgNum = prgNum | randomBytes[i];
                }
                // The number is reduced modulo 10^12 so it fits in 12 digits. For example,
                // 1,099,511,627,775 becomes 99,511,627,775, printed as 099511627775.
                prgNum = prgNum % 1000000000000;

                // The prefix comes from the refund voucher named by the selected payment's
                // refund_voucher_id, which may have been overridden; it is not the paying
                // voucher's own prefix.
                DbVoucher voucherRefund = 
                    this.BL.DB.GetVoucherByID(SafeConvert.ToInt32(selectedVoucher.VoucherData["refund_voucher_id"]));
                // The prefix is padded to an even length exactly as in ManageTicketRefundBarcode
                // and followed by 12 zero-padded digits. Prefix 7 thus gives 07 plus 12 digits, 14
                // characters, which that method recognises.
                string prefix = SafeConvert.ToString(voucherRefund[refund_barcode_prefix]);
                if (prefix.Length % 2 == 1) {
                    prefix = "0" + prefix;
                }
                string barcode = string.Format("{0}{1:000000000000}", prefix, prgNum);

                // The refund data is stored on the transaction, tied to the selected payment
                // through its hash code, for the close, serialize, print and delete handlers to
                // read.
                transaction.SetCustomField(TicketRestaurantManager.voucher_refund_payment_hash_code, selectedVoucher.GetHashCode());
                transaction.SetCustomField(TicketRestaurantManager.voucher_refund_expiration_date, expirationDate);
                transaction.SetCustomField(TicketRestaurantManager.voucher_refund_voucher_id, voucherRefund.ID);
                transaction.SetCustomField(TicketRestaurantManager.voucher_refund_amount, amount);
                transaction.SetCustomField(TicketRestaurantManager.voucher_refund_barcode, barcode);
                // Unused values are zeroed because the remainder is handed back as the refund
                // voucher.
                this.SetUnusedValueTicketRestaurantPayments(transaction, 0);

                Trl.TS("Plugin TicketRestaurant force the printout type to bill.");
                // The printout is forced to a bill; the printer serialization adds the
                // refund-voucher block for a transaction that carries a refund barcode.
                BL.SetPrintoutType(DbPayment.PrintoutType.BILL);
            } else {
                // All five refund fields are removed, so a transaction closed without a refund
                // leaves none to insert, serialize or print.
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_payment_hash_code);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_expiration_date);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_voucher_id);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_amount);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_barcode);


                // The remaining difference total is recorded on the last ticket payment, or 0 when
                // the difference article is missing.
                decimal dV = 0;
                if(transaction.GetVoucherDifference(BL) != null)
                    dV = transaction.GetVoucherDifference(BL).CalculateItemTotal(BL);

                //aggiorniamo il valore rimanente
                this.SetUnusedValueTicketRestaurantPayments(transaction, dV);
            }
        }

        /// <summary>
        /// Runs the statement locally and logs any error, then passes it to
        /// BL.MSP.ExecuteSqlStatements whether or not the local run succeeded.
        /// </summary>
        private void ExecuteAndBroadcastSQL(string sql) {
            try {
                this.BL.DB.ExecuteNonQuery(sql);
            } catch (Exception e) {
                Trace.LogException(e);
            }
            this.BL.MSP.ExecuteSqlStatements(new string[] {sql});
        }

        void PM_OnAfterCloseTransaction(Transaction transaction) {
            // An issued refund voucher is inserted with barcode, expiry and value and no usage
            // date, so the local refund lookup finds it as soon as it is scanned.
            if (transaction.GetCustomField(voucher_refund_barcode) != null) {
                string sql = string.Format("INSERT INTO trans_refund_vouchers(barcode, expiration_date, voucher_value) "
                    + "VALUES ({0},{1},{2})",
                    SqlHelper.ToChar(transaction.GetCustomField(voucher_refund_barcode)),
                    SqlHelper.ToChar(transaction.GetCustomField(voucher_refund_expiration_date)),
                    SqlHelper.ToChar(transaction.GetCustomField(voucher_refund_amount)));
                this.ExecuteAndBroadcastSQL(sql);
            }

            foreach (TransPayment tp in transaction.GetItems(typeof(TransPayment))) {
                // Each ticket payment is recorded with transaction ID, payment hash code and the
                // three identifying fields, which is what IsTicketUsed counts locally.
                if (tp.GetCustomField(ticket_serial_num) != null) {
                    string sql = string.Format(
                          "INSERT INTO trans_ticket_restaurants(transaction_id, payment_hash_code, serial_num, issuer_code, validity_year) "
                        + "VALUES ({0},{1},{2},{3},{4})",
                        transaction.ID,
                        tp.GetHashCode(),
                        SqlHelper.ToChar(tp.GetCustomField(TicketRestaurantManager.ticket_serial_num)),
                        tp.GetCustomField(TicketRestaurantManager.ticket_issuer_code),
                        tp.GetCustomField(TicketRestaurantManager.ticket_validity_year)
                        );
                    this.ExecuteAndBroadcastSQL(sql);
                } else if (tp.GetCustomField(TicketRestaurantManager.refund_voucher_barcode) != null) {

                    // A redeemed refund voucher is marked with the bookkeeping date and the unused
                    // value that SetUnusedValueTicketRestaurantPayments left on it. The usage date
                    // is what later makes it refused.
                    decimal dUnusedValue = SafeConvert.ToDecimal(tp.GetCustomField("UnusedValue"));

                    string sql = string.Format(
                          "UPDATE trans_refund_vouchers SET usage_date={0} , unused_value={2} "
                        + "WHERE barcode={1} "
                        , SqlHelper.TO_DATE(this.BL.BookkeepingDate)
                        , SqlHelper.ToChar(tp.GetCustomField(TicketRestaurantManager.refund_voucher_barcode))
                        , SqlHelper.ToCharNull(dUnusedValue));
                    this.ExecuteAndBroadcastSQL(sql);
                }
            }//for
        }

        /// <summary>
        /// Undoes the close. It removes the issued refund voucher row and its transaction fields,
        /// deletes each ticket row so the ticket can be scanned again, and resets redeemed refund
        /// vouchers to unused.
        /// </summary>
        void PM_OnAfterDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive) {
            // nella retrieveTable al retrieve parziale del transaction, il customfield  null
            // mentre non  null quando si revoca il record con deleteParkedTransaction
            if (transaction.GetCustomField(TicketRestaurantManager.voucher_refund_barcode) != null) {
                string sql = string.Format(
                    "DELETE FROM trans_refund_vouchers WHERE barcode={0}"
                    , SqlHelper.ToChar(transaction.GetCustomField(TicketRestaurantManager.voucher_refund_barcode)));
                this.ExecuteAndBroadcastSQL(sql);
                // The fields are removed so that a later close or serialization of this
                // transaction does not act on the deleted refund voucher.
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_payment_hash_code);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_expiration_date);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_voucher_id);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_amount);
                transaction.DeleteCustomField(TicketRestaurantManager.voucher_refund_barcode);
            }

            foreach (TransPayment tp in transaction.GetItems(typeof(TransPayment))) {
                if (tp.GetCustomField(ticket_serial_num) != null) {
                    string sql = string.Format(
                        "DELETE FROM trans_ticket_restaurants WHERE serial_num={0} AND issuer_code={1} AND validity_year={2} "
                        , SqlHelper.ToChar(tp.GetCustomField(ticket_serial_num))
                        , tp.GetCustomField(ticket_issuer_code)
                        , tp.GetCustomField(ticket_validity_year)
                        );
                    this.ExecuteAndBroadcastSQL(sql);
                }
                if (tp.GetCustomField(refund_voucher_barcode) != null) {
                    string sql = string.Format(
                        "UPDATE trans_refund_vouchers SET usage_date=NULL, unused_value=NULL WHERE barcode={0}", 
                        SqlHelper.ToChar(tp.GetCustomField(refund_voucher_barcode))
                        );
                    this.ExecuteAndBroadcastSQL(sql);                        
                }
            }
        }

        /// <summary>
        /// Verifica l'usabilit del buono precedente disponibile
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="deleteType"></param>
        /// <param name="interactive"></param>
        /// <param name="abortOperation"></param>
        void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation) {
            // Blocks deleting or modifying a transaction whose issued refund voucher already has a
            // usage date. It checks the central database first when online and the local table
            // when central gave no evidence; central errors are ignored.
            if (transaction.GetCustomField(TicketRestaurantManager.voucher_refund_barcode) != null) {
                string sql = string.Format("SELECT count(*) FROM trans_refund_vouchers WHERE barcode={0} AND usage_date IS NOT NULL"
                        , SqlHelper.ToChar(transaction.GetCustomField(TicketRestaurantManager.voucher_refund_barcode)));
                // Verifichiamo prima se il voucher  gi stato usato presso il central server.
                if (this.BL.DB.Online) {
                    try {
                        DataTable dt = this.BL.DB.CentralDbSelectDataTable(sql);
                        abortOperation = (Convert.ToInt32(dt.Rows[0][0]) > 0);
                    } catch { }
                }
                // Se non  stata trovata alcuna evidenza in centrale, usiamo il voucher buono scaricato in locale.
                if (!abortOperation) {
                    // The local count runs only when abortOperation is still false, so a central
                    // used result is not overridden by the local one.
                    abortOperation = (Convert.ToInt32(this.BL.DB.ExecuteScalar(sql)) > 0);
                }
                if (abortOperation) {
                    string message = Trl.T("The refound voucher related to this transaction was already used.\nOperation aborted.");
                    Trace.Trc(message);
                    // The reason is always traced and shown as a warning only for interactive
                    // operations.
                    if (interactive) {
                        BL.MsgWarning(message, int.MaxValue);
                    }
                }
            }
        }

        /// <summary>
        /// Metodo per la serializzazione a db del TransItem
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="item"></param>
        private static void PM_OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item) {
            // Writes the refund barcode field for every TransPayment, passing whatever
            // GetCustomField returns for it.
            if (item is TransPayment) {
                writer.WriteField(TicketRestaurantManager.refund_voucher_barcode, item.GetCustomField(TicketRestaurantManager.refund_voucher_barcode));
            }
        }

        /// <summary>
        /// Metodo per la serializzazione del TransItem a db
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="item"></param>
        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item) {
            // For a transaction that issued a refund voucher, a storno or a deletion that is not a
            // suspension emits a statement removing the voucher row. Otherwise it emits the row to
            // insert, with this shop as usage shop and the selected payment's hash code.
            if (item is Transaction && item.GetCustomField(voucher_refund_barcode) != null) {
                Transaction transaction = (Transaction)item;
                // Umm. Suppongo che se faccio uno storno, non bisogna usare il buono rimborso
                if (transaction.StornoDetails != null && transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.STORNO
                    || (transaction.DeleteCashierID != 0 && (transaction.StornoDetails == null || transaction.StornoDetails.StornoType != StornoDetail.TransactionStornoType.SUSPENDED))) {
                    string sql = string.Format(
                        "DELETE FROM trans_refund_vouchers WHERE barcode={0} "
                        , SqlHelper.ToChar(item.GetCustomField(TicketRestaurantManager.voucher_refund_barcode)));
                    writer.WriteElement("execute", sql);
                } else {
                    writer.WriteStartElement("trans_refund_vouchers");
                    writer.WriteField("payment_hash_code", item.GetCustomField(TicketRestaurantManager.voucher_refund_payment_hash_code));
                    writer.WriteField("usage_shop_id", this.BL.DB.Shop.ID);
                    writer.WriteField("expiration_date", item.GetCustomField(TicketRestaurantManager.voucher_refund_expiration_date));
                    writer.WriteField("voucher_id", item.GetCustomField(TicketRestaurantManager.voucher_refund_voucher_id));
                    writer.WriteField("voucher_value", item.GetCustomField(TicketRestaurantManager.voucher_refund_amount));
                    writer.WriteField("barcode", item.GetCustomField(TicketRestaurantManager.voucher_refund_barcode));
                    writer.WriteEndElement();
                }
            } else if (item is TransPayment) {
                //! La condizione insonda  OwnerTransaction viene
                //  valutata  null quxando viene effettuato il ripristino di
                //  di una prepayment cancellata.
                Transaction ot = item.OwnerTransaction;
                // OwnerTransaction can be null here, so both flags default to false and the
                // payment is serialized as a normal use.
                bool isStorno = ot != null && ot.StornoDetails != null && ot.StornoDetails.StornoType == StornoDetail.TransactionStornoType.STORNO;
                bool isSuspend = ot != null && ot.StornoDetails != null && ot.StornoDetails.StornoType == StornoDetail.TransactionStornoType.SUSPENDED;

                if (item.GetCustomField(TicketRestaurantManager.ticket_serial_num) != null) {
                    String serialNum = item.GetCustomField(TicketRestaurantManager.ticket_serial_num).ToString();
                    Int32 issuerCode = Convert.ToInt32(item.GetCustomField(TicketRestaurantManager.ticket_issuer_code));
                    Int32 validityYear = Convert.ToInt32(item.GetCustomField(TicketRestaurantManager.ticket_validity_year));
                    String ticketBarcode = (String)item.GetCustomField(TicketRestaurantManager.ticket_barcode); //! MDM#2073

                    // Only a storno deletes the ticket row. In every other case the ticket is
                    // written with usage_year set to the current calendar year, the year the
                    // download query filters on.
                    if (isStorno) {
                        string sql = string.Format(
                            "DELETE FROM trans_ticket_restaurants WHERE serial_num={0} AND issuer_code={1} AND validity_year={2} "
                            , SqlHelper.Quote(serialNum)
                            , issuerCode
                            , validityYear
                            );
                        writer.WriteElement("execute", sql);
                    } else {
                        writer.WriteStartElement("trans_ticket_restaurants");
                        writer.WriteField("payment_hash_code", item.GetHashCode());
                        writer.WriteField("serial_num", serialNum);
                        writer.WriteField(TicketRestaurantManager.issuer_code, issuerCode);
                        writer.WriteField("validity_year", validityYear);
                        writer.WriteField("usage_year", DateTime.Now.Year);
                        writer.WriteField(TicketRestaurantManager.ticket_barcode, ticketBarcode); //! MDM#2073
                        writer.WriteEndElement();
                    }
                } else if (item.GetCustomField(TicketRestaurantManager.refund_voucher_barcode) != null) {
                    // A storno, or a deletion that is not a suspension, resets the redemption at
                    // this shop. Otherwise the update sets usage date and unused value only where
                    // usage_date is still NULL, so a voucher already marked used keeps its first
                    // date.
                    if (isStorno || (ot != null && ot.DeleteCashierID != 0 && !isSuspend)) {
                        string sql = string.Format("UPDATE trans_refund_vouchers SET usage_date=NULL, unused_value=NULL WHERE barcode={0} AND usage_shop_id={1} ",
                            SqlHelper.ToChar(item.GetCustomField(TicketRestaurantManager.refund_voucher_barcode)), this.BL.DB.Shop.ID);
                        writer.WriteElement("execute", sql);
                    } else {

                        decimal dUnusedValue = SafeConvert.ToDecimal(item.GetCustomField("UnusedValue"));

                        string sql = string.Format(
                            "UPDATE trans_refund_vouchers SET usage_date={0}, unused_value={3} "
                            + "WHERE barcode={1} AND usage_shop_id={2} AND usage_date IS NULL "
                            , SqlHelper.TO_DATE(this.BL.BookkeepingDate)
                            , SqlHelper.ToChar(item.GetCustomField(TicketRestaurantManager.refund_voucher_barcode))
                            , this.BL.DB.Shop.ID
                            , SqlHelper.ToCharNull(dUnusedValue));
                        writer.WriteElement("execute", sql);
                    }
                }
            } else if (item is TransCustomer) {
                // Customer items are serialized through their prepayments, with the same storno
                // and deletion rules as the payments above.
                TransCustomer trCust = (TransCustomer)item;
                Transaction ot = item.OwnerTransaction;
                bool isStorno = ot != null && ot.StornoDetails != null && ot.StornoDetails.StornoType == StornoDetail.TransactionStornoType.STORNO;
                bool isSuspend = ot != null && ot.StornoDetails != null && ot.StornoDetails.StornoType == StornoDetail.TransactionStornoType.SUSPENDED;

                foreach (TransPrepayment tp in trCust.GetItems<TransPrepayment>()) {

                    if (tp.GetCustomField(TicketRestaurantManager.ticket_serial_num) != null) {
                        String serialNum = tp.GetCustomField(TicketRestaurantManager.ticket_serial_num).ToString();
                        Int32 issuerCode = Convert.ToInt32(tp.GetCustomField(TicketRestaurantManager.ticket_issuer_code));
                        Int32 validityYear = Convert.ToInt32(tp.GetCustomField(TicketRestaurantManager.ticket_validity_year));
                        String ticketBarcode = (String)tp.GetCustomField(TicketRestaurantManager.ticket_barcode); //! MDM#2073

                        if (isStorno) {
                            string sql = string.Format(
                                "DELETE FROM trans_ticket_restaurants WHERE serial_num={0} AND issuer_code={1} AND validity_year={2} "
                                , SqlHelper.Quote(serialNum)
                                , issuerCode
                                , validityYear
                                );
                            writer.WriteElement("execute", sql);
                        } else {
                            writer.WriteStartElement("trans_ticket_restaurants");
                            writer.WriteField("payment_hash_code", tp.GetHashCode());
                            writer.WriteField("serial_num", serialNum);
                            writer.WriteField(TicketRestaurantManager.issuer_code, issuerCode);
                            writer.WriteField("validity_year", validityYear);
                            writer.WriteField("usage_year", DateTime.Now.Year);
                            writer.WriteField(TicketRestaurantManager.ticket_barcode, ticketBarcode); //! MDM#2073
                            writer.WriteEndElement();
                        }
                    } else if (tp.GetCustomField(TicketRestaurantManager.refund_voucher_barcode) != null) {
                        if (isStorno || (ot != null && ot.DeleteCashierID != 0 && !isSuspend)) {
                            string sql = string.Format("UPDATE trans_refund_vouchers SET usage_date=NULL, unused_value=NULL WHERE barcode={0} AND usage_shop_id={1} ",
                                SqlHelper.ToChar(tp.GetCustomField(TicketRestaurantManager.refund_voucher_barcode)), this.BL.DB.Shop.ID);
                            writer.WriteElement("execute", sql);
                        } else {

                            decimal dUnusedValue = SafeConvert.ToDecimal(tp.GetCustomField("UnusedValue"));

                            string sql = string.Format(
                                "UPDATE trans_refund_vouchers SET usage_date={0}, unused_value={3} "
                                + "WHERE barcode={1} AND usage_shop_id={2} AND usage_date IS NULL "
                                , SqlHelper.TO_DATE(this.BL.BookkeepingDate)
                                , SqlHelper.ToChar(tp.GetCustomField(TicketRestaurantManager.refund_voucher_barcode))
                                , this.BL.DB.Shop.ID
                                , SqlHelper.ToCharNull(dUnusedValue));
                            writer.WriteElement("execute", sql);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Aggiunge le informazioni sul voucher buono rimborso per la successiva stampa
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="item"></param>
        private void PM_OnSerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item) {

            // For a transaction that issued a refund voucher, the print data gets a refund-voucher
            // block with barcode, amount and expiry as a short date in Trl.LocalFormat. Payments
            // get either their ticket serial and year or their refund barcode.
            if (item is Transaction && item.GetCustomField(voucher_refund_barcode) != null) {
                writer.WriteStartElement("refund-voucher");
                writer.WriteElement("barcode", item.GetCustomField(TicketRestaurantManager.voucher_refund_barcode));
                writer.WriteElement("amount", item.GetCustomField(TicketRestaurantManager.voucher_refund_amount));
                writer.WriteElement("expiration-date",
                    Convert.ToDateTime(item.GetCustomField(TicketRestaurantManager.voucher_refund_expiration_date)).ToString("d", Trl.LocalFormat));
                writer.WriteEndElement();
            } else if (item is TransPayment) {
                if (item.GetCustomField(ticket_serial_num) != null) {
                    writer.WriteField("ticket-serial-num", item.GetCustomField(ticket_serial_num));
                    writer.WriteField("ticket-validity-year", item.GetCustomField(ticket_validity_year));
                } else if (item.GetCustomField(refund_voucher_barcode) != null) {
                    writer.WriteField("refund-voucher-barcode", item.GetCustomField(refund_voucher_barcode));
                }
            }
        }

        #endregion


        #region ILicensedFrontEndPlugin Members

        /// <summary>
        /// Constant module description returned through ILicensedFrontEndPlugin.
        /// </summary>
        string ILicensedFrontEndPlugin.ModuleDescription {
            get { return "Ticket restaurant manager"; }
        }

        /// <summary>
        /// Constant module identifier returned through ILicensedFrontEndPlugin.
        /// </summary>
        string ILicensedFrontEndPlugin.ModuleID {
            get { return "ticketrestaurantmanager"; }
        }

        #endregion

        /// <summary>
        /// Catena gli eventi per verifica aggiunta
        /// </summary>
        void PM_OnBeforeAddArticle(DbArticle article, TransItem.EnterMode enterMode, BarcodeInfo info, ref bool discardArticle) {
            // Rejects the article with a message when ValidateAddElement finds a ticket recharge
            // in a transaction without articles.
            if (!this.ValidateAddElement()) {
                BL.MsgError(Trl.T("There is a Ticket Restaurant recharge in the current \ntransaction. It is not possible to add articles."));
                discardArticle = true;
            }
        }

        /// <summary>
        /// Catena gli eventi per verifica aggiunta
        /// </summary>
        void PM_OnBeforeAddMenu(DbMenu menu, BarcodeInfo info, ref bool skipValidityCheck, ref bool skipValidFromToCheck, ref bool discardMenu, Transaction currentTransaction) {
            // Applies the same rule to menus, setting discardMenu instead.
            if (!this.ValidateAddElement()) {
                BL.MsgError(Trl.T("There is a Ticket Restaurant recharge in the current \ntransaction. It is not possible to add menus."));
                discardMenu = true;
            }
        }

        /// <summary>
        /// Returns false only when the current transaction has no articles and holds at least one
        /// prepayment flagged ticket_is_recharge; every other case allows the addition.
        /// </summary>
        private bool ValidateAddElement() {
            // Se non abbiamo transazione, qualunque cosa tu faccia non sto a sentire il tuo parere.
            if (BL.CurrentTransaction == null) {
                return true;
            }

            // Se ci sono articoli, posso fare modifiche all'ordine, attendendomi successivi errori.
            if (BL.CurrentTransaction.GetArticlesNumber(BL) > 0) {
                return true;
            }

            // Se non ci sono TransprePayment dentro la transazione, stiamo aggiungendo modifiche ed informazioni.
            ArrayList alPP = BL.CurrentTransaction.GetItems(TransItem.ItemTypes.TransPrepayment, true);
            if (alPP.Count == 0) {
                return true;
            }

            // Se ho un TransPrepayment di ricarica ticket restaurant, non ci sono modifiche permesse.
            foreach (TransPrepayment tpp in alPP) {
                // A single flagged prepayment is enough to refuse.
                if (SafeConvert.ToBoolean(tpp.GetCustomField(ticket_is_recharge))) {
                    return false;
                }
            }
            return true;
        }
    }
}
