/*
 * Links customer loyalty barcodes to the life of a POS transaction. When a customer is added,
 * unused barcodes for the card are offered in BarcodeSelectionForm. The chosen id is kept in the
 * custom field cc_selected_barcode_id and the barcode is processed as a scan. Closing the
 * transaction marks the barcode used, a Save-type delete marks it unused again, and cancelling or
 * closing with no lines drops the field. Each is_used change runs on the local database and is
 * passed to BL.MSP, and serialization writes matching UPDATE statements.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.PritaVan.FrontEnd {

    public class PritaVanPlugin : IPlugin {

        /// <summary>
        /// Set in Register. Every handler reaches the current transaction, the database and MSP
        /// through it, so Register must run first.
        /// </summary>
        private BLogic BL;

        public void Register(BLogic BL, PluginManager PM) {
            this.BL = BL;

            // Plugin events registration
            PM.OnAfterCustomerAdded += new AfterCustomerEvent(PM_OnAfterCustomerAdded);
            PM.OnBeforeCloseTransaction += new BeforeCloseTransactionEvent(PM_OnBeforeCloseTransaction);
            PM.OnAfterCloseTransaction += new SimpleTransactionNotificationEvent(PM_OnAfterCloseTransaction);
            PM.OnBeforeCancelTransaction += new BeforeCancelTransactionEvent(PM_OnBeforeCancelTransaction);
            PM.OnBeforeDeleteModifyTransaction += new BeforeDeleteModifyTransactionEvent(PM_OnBeforeDeleteModifyTransaction);
            PM.OnSerializeToDbTransItemOutOfElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemOutOfElement);
        }

        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item) {
            if (item is Transaction) {
                Transaction transaction = item as Transaction;

                // Writes one execute element for each field that is present, so the stored
                // transaction carries the same updates as the live handlers: a selected id sets
                // is_used = 1 and a reset id sets is_used = 0.
                if (transaction.GetCustomField("cc_selected_barcode_id") != null)
                    writer.WriteElement("execute", string.Format("UPDATE cc_loyalty_barcodes SET is_used = 1 WHERE id = {0}", (int)transaction.GetCustomField("cc_selected_barcode_id")));

                if (transaction.GetCustomField("cc_reseted_barcode_id") != null)
                    writer.WriteElement("execute", string.Format("UPDATE cc_loyalty_barcodes SET is_used = 0 WHERE id = {0}", (int)transaction.GetCustomField("cc_reseted_barcode_id")));
            }
        }

        private void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool abort) {
            // A transaction that closes with zero lines drops the selection, so the after-close
            // handler finds no field and does not burn the barcode.
            if (transaction.GetCustomField("cc_selected_barcode_id") != null && transaction.GetLinesNumber(BL) == 0)
                transaction.DeleteCustomField("cc_selected_barcode_id");
        }

        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation) {
            // Only the Save delete type releases the barcode. Other delete types leave the field
            // as it is.
            if (deleteType == TransactionResumeData.DeleteTypes.Save && transaction.GetCustomField("cc_selected_barcode_id") != null) {
                ResetBurnedBarcode(transaction);
            }
        }

        private void ResetBurnedBarcode(Transaction transaction) {
            string query = string.Format(@"UPDATE cc_loyalty_barcodes 
          SET is_used = 0
          WHERE id = {0}", (int)transaction.GetCustomField("cc_selected_barcode_id"));

            // The id moves to cc_reseted_barcode_id so serialization can emit the is_used = 0
            // update. Removing the selected field keeps a later close from burning the barcode.
            transaction.SetCustomField("cc_reseted_barcode_id", transaction.GetCustomField("cc_selected_barcode_id"));
            transaction.DeleteCustomField("cc_selected_barcode_id");

            BL.DB.ExecuteNonQuery(query);
            BL.MSP.ExecuteSqlStatements(new string[] { query });
        }

        private void PM_OnBeforeCancelTransaction(ref bool abortCancel) {
            // Only forgets the selection and changes no database row. is_used becomes 1 only in
            // BurnBarcode, after close.
            if (BL.CurrentTransaction.GetCustomField("cc_selected_barcode_id") != null) {
                BL.CurrentTransaction.DeleteCustomField("cc_selected_barcode_id");
            }
        }

        // Barcode is burn only after transaction is closed
        private void PM_OnAfterCloseTransaction(Transaction transaction) {
            if (transaction.GetCustomField("cc_selected_barcode_id") != null) {
                BurnBarcode(transaction);
            }
        }

        private void BurnBarcode(Transaction transaction) {
            string query = string.Format(@"UPDATE cc_loyalty_barcodes 
          SET is_used = 1
          WHERE id = {0}", (int)transaction.GetCustomField("cc_selected_barcode_id"));

            BL.DB.ExecuteNonQuery(query);
            BL.MSP.ExecuteSqlStatements(new string[] { query });
        }


        private void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer) {
            // Once a barcode is chosen for the transaction, adding another customer does not
            // prompt again.
            if (BL.CurrentTransaction.GetCustomField("cc_selected_barcode_id") == null) {
                RetrieveAvailableBarcodes(customer);
            }
        }

        private static string SqlEscape(string value) {
            // Doubles single quotes so the card number can sit inside a quoted SQL literal, e.g.
            // O'B becomes O''B. Null becomes an empty string.
            return (value ?? string.Empty).Replace("'", "''");
        }

        private void RetrieveAvailableBarcodes(TransCustomer customer) {
            DataTable dt;
            List<LoyaltyBarcode> barcodeList = new List<LoyaltyBarcode>();

            try {
                // Online, the central query also requires a matching promotion whose date_to is
                // empty or not earlier than the system time. Offline, the local table is filtered
                // only by card number and is_used.
                if (BL.DB.Online) {
                    dt = BL.DB.CentralDbSelectDataTable(
                      "SELECT lb.* " +
                      "FROM cc_loyalty_barcodes lb " +
                      "JOIN promotion_barcodes pb ON pb.activation_barcode = lb.barcode " +
                      "WHERE lb.card_num = '" + SqlEscape(customer.Data.CardNum) + "' AND lb.is_used = 0 " +
                      "AND (pb.date_to IS NULL OR pb.date_to >= " + SqlHelper.TO_DATE(BL.SystemTime) + ")");
                }
                else {
                    dt = BL.DB.ExecuteDataTable("SELECT * FROM cc_loyalty_barcodes WHERE card_num = '" + SqlEscape(customer.Data.CardNum) + "' AND is_used = 0");
                }

                foreach (DataRow dr in dt.Rows) {
                    barcodeList.Add(new LoyaltyBarcode(dr));
                }

                // An empty list shows no dialog. On OK, the id is stored first and the barcode is
                // then processed as if scanned. Cancel leaves the transaction unchanged.
                if (barcodeList.Count != 0) {
                    using (BarcodeSelectionForm bcsf = new BarcodeSelectionForm(customer, barcodeList)) {
                        bcsf.SetupForm();

                        switch (bcsf.ShowDialog()) {
                            case DialogResult.OK:
                                BL.CurrentTransaction.SetCustomField("cc_selected_barcode_id", bcsf.selectedBarcode.Id);
                                BL.ProcessBarcode(new BarcodeInfo(bcsf.selectedBarcode.Barcode));
                                break;
                            case DialogResult.Cancel:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any failure in the query or the dialog is only traced, and no barcode is
                // selected.
                Trace.Trc("Error while retreiving barcodes : " + ex.Message);
            }
        }
    }

    public class LoyaltyBarcode {

        public int Id;
        public int CustomerId;
        public string CardNum;
        public string Barcode;
        public string Description;

        /// <summary>
        /// The column names must match cc_loyalty_barcodes, and the values go through SafeConvert
        /// rather than direct casts.
        /// </summary>
        public LoyaltyBarcode(DataRow row) {
            Id = SafeConvert.ToInt32(row["id"]);
            CustomerId = SafeConvert.ToInt32(row["customer_id"]);
            CardNum = SafeConvert.ToString(row["card_num"]);
            Barcode = SafeConvert.ToString(row["barcode"]);
            Description = SafeConvert.ToString(row["description"]);
        }
    }
}
