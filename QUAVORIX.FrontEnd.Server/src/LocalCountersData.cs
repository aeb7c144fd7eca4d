using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// The last counters and signatures of one till as stored in the central database, used to
    /// rebuild the till's counters file. A signature that is not found is "0".
    /// </summary>
    [Serializable]
    public class LocalCountersData : LocalCountersDataDTO
    {
        public DateTime LastBookkeepingDate;
        public decimal LastProgressiveAmount;
        public int LastSaleTicketNum;
        public int LastTreasuryTicketNum;
        public int LastSignatureTransNum;
        public int LastSignatureCreditNoteNum;
        public int LastSignatureExtTransNum;
        public string LastTransactionSignature;
        public string LastTotalSignature;
        public string LastPrePrintSignature;
        public string LastRePrintSignature;
        public string LastExpNoteSignature;
        public string LastLogSignature;
        public int LastLogId;
        public List<ExternalCountersData> ExternalCounters = new List<ExternalCountersData>();

        /// <summary>
        /// A copy of the document and closing numbers alone.
        /// </summary>
        public LocalCountersDataDTO LocalCountersDataDTO
        {
            get { return new LocalCountersDataDTO(this); }
        }
    }
}
