/*
 * Maps print requests to a PrintDocType from flags, slip printer types or reprint types. It also
 * builds the SQL text for one branch of the VAT statistics, which groups a transaction's VAT rows
 * by rate and splits positive from negative gross amounts.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedData;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PrintDocTypeHelper : QUAVORIX.SharedData.PrintDocTypeHelper
    {
        /// <summary>
        /// Receipt wins over expense note, which wins over invoice, and all false gives
        /// TransactionBill. For example, isExpNote and isInvoice both true give ExpenseNote.
        /// </summary>
        public PrintDocType GetPrintDocType(bool isReceipt, bool isExpNote, bool isInvoice = false)
        {
            PrintDocType printDocType = PrintDocType.Undefined;
            if (isReceipt)
                printDocType = PrintDocType.Receipt;
            else if (isExpNote)
                printDocType = PrintDocType.ExpenseNote;
            else if (isInvoice)
                printDocType = PrintDocType.Invoice;
            else
                printDocType = PrintDocType.TransactionBill;

            return printDocType;
        }

        public PrintDocType GetPrintDocType(PrintDocType docType, Transaction transactionToPrint)
        {
            // The document type is returned unchanged, and the transaction is not consulted.
            return docType;
        }

        public PrintDocType GetPrintDocType(SlipPrinterPrinterData.PrintType slipType)
        {
            // Every slip type other than Invoice prints as a Receipt.
            if (slipType != SlipPrinterPrinterData.PrintType.Invoice)
                return PrintDocType.Receipt;
            return PrintDocType.Invoice;
        }

        public PrintDocType GetPrintDocType(ReprintTransDocType reprintType, Transaction transactionToPrint)
        {
            PrintDocType ans = PrintDocType.Undefined;
            switch (reprintType)
            {
                case ReprintTransDocType.Bill:
                    ans = PrintDocType.TransactionBill;
                    break;
                case ReprintTransDocType.Invoice:
                    ans = PrintDocType.Invoice;
                    break;
                case ReprintTransDocType.Receipt:
                    ans = PrintDocType.Receipt;
                    break;
                // Any reprint type besides Bill, Invoice and Receipt throws.
                default:
                    throw new System.ApplicationException("Not implemented");
            }

            return ans;
        }

        /// <summary>
        /// One branch of the VAT statistics: the VAT rows of the transactions that transFilter keeps
        /// (it begins with WHERE), in the nine columns of the StatVats union. Without an exemption VAT
        /// the taxed transactions by their own VAT; with one, the tax exempt transactions under it.
        /// </summary>
        public string SelectTransactionVatsBillsSql(int vatExemptionID = 0, string transFilter = "WHERE 1 = 1 ")
        {
            // With no exemption, each trans_vats row joins its own vat_id. With an exemption id
            // such as 4, every row joins vat 4 and only transactions with a tax_exempt_code are
            // kept.
            string vatJoin = vatExemptionID == 0 ? "tv.vat_id" : vatExemptionID.ToString();
            // Rows with no matching vat report -1 for id, code and percent. i_taxes_included is 1
            // when the transaction has neither tax_amount nor tax_exempt_code. transFilter is
            // inserted as it stands and is followed by AND, so it must end with a space.
            return "SELECT COALESCE(v.id, -1) vat_id, COALESCE(CAST(v.code AS VARCHAR(20)), '-1') vat_code, COALESCE(v.notes, v.description) vat_description, "
                + "COALESCE(v.vat_percent, -1) f_vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included, "
                + "SUM(CASE WHEN tv.gross_amount > 0 THEN tv.gross_amount ELSE 0 END) gross_amount, SUM(CASE WHEN tv.gross_amount < 0 THEN tv.gross_amount ELSE 0 END) gross_negative_amount, "
                + "'yes' transaction_printed, 'yes' printed "
                + "FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id , trans_vats tv LEFT JOIN vats v ON v.id = " + vatJoin + " "
                + transFilter + "AND tv.transaction_id = t.id AND t.tax_exempt_code IS " + (vatExemptionID == 0 ? "NULL " : "NOT NULL ")
                + "GROUP BY COALESCE(v.id, -1), COALESCE(CAST(v.code AS VARCHAR(20)), '-1'), COALESCE(v.notes, v.description), COALESCE(v.vat_percent, -1), "
                + "CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END";
        }
    }
}
