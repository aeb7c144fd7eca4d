/*
 * Carries the last-used number of each local counter, such as transactions, receipts, invoices and
 * closings, as a serializable object with a zeroing constructor and a copying constructor.
 */
using System;

namespace QUAVORIX.FrontEnd.Server
{
    [Serializable]
    public class LocalCountersDataDTO
    {
        public int LastTransNum;
        public int LastReceiptNum;
        public int LastInvoiceNum;
        public int LastWithdrawalNum;
        public int LastPrePrintNum;
        public int LastExpNoteNum;
        public int LastPrimaryClosingNum;
        public int LastSecondaryClosingNum;

        public LocalCountersDataDTO()
        {
            LastTransNum = 0;
            LastInvoiceNum = 0;
            LastReceiptNum = 0;
            LastWithdrawalNum = 0;
            LastPrePrintNum = 0;
            LastExpNoteNum = 0;
            LastPrimaryClosingNum = 0;
            LastSecondaryClosingNum = 0;
        }
        /// <summary>
        /// Copies every field, and since all of them are ints, later changes to the copy leave lcd
        /// unchanged. A null lcd throws NullReferenceException.
        /// </summary>
        public LocalCountersDataDTO(LocalCountersDataDTO lcd)
        {
            LastTransNum = lcd.LastTransNum;
            LastInvoiceNum = lcd.LastInvoiceNum;
            LastReceiptNum = lcd.LastReceiptNum;
            LastWithdrawalNum = lcd.LastWithdrawalNum;
            LastPrePrintNum = lcd.LastPrePrintNum;
            LastExpNoteNum = lcd.LastExpNoteNum;
            LastPrimaryClosingNum = lcd.LastPrimaryClosingNum;
            LastSecondaryClosingNum = lcd.LastSecondaryClosingNum;
        }
    }
}
