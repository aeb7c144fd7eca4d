using System;

namespace QUAVORIX.SharedLogic {
    /// <summary>
    /// Values are single bits, so requests combine with |. For example DbTransactions | Traces is
    /// 0x9. New members need an unused power of two.
    /// </summary>
    [Flags]
    public enum DataCollectorHelperRequestEnum {
        /// <summary>Get DB transactions</summary>
        DbTransactions = 0x1,
        /// <summary>Get Transactions</summary>
        Transactions = 0x2,
        /// <summary>Get Journals</summary>
        Journals = 0x4,
        /// <summary>Get Traces</summary>
        Traces = 0x8,
        /// <summary>Get Executables</summary>
        Executables = 0x10,
        /// <summary>Get Local Database</summary>
        LocalDatabase = 0x20,
        /// <summary>Get Data To Send</summary>
        DataToSend = 0x40,
        /// <summary>Get Suspensions</summary>
        Suspensions = 0x80,
        /// <summary>Get Ini files</summary>
        Inifiles = 0x100,
        RequestReports = Traces,
        RequestDbTransactions = DbTransactions,
        RequestTransactions = Transactions,
        RequestJournals = Journals,
        RequestExecutables = Executables,
        RequestLocalDb = LocalDatabase,
        RequestDataToSend = DataToSend,
        RequestSuspensions = Suspensions,
    }
}
