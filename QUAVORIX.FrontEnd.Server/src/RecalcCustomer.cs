/*
 * Defines serializable data for recalculating customer balances, plus result codes for transaction
 * inserts, signature checks, transaction processing and JWT validation. Several enum members are
 * aliases that share another member's value, so they compare equal.
 */
using System;

namespace QUAVORIX.FrontEnd.Server
{
    using System.Collections.Generic;

    /// <summary>
    /// As a struct, each copy holds its own balances, but every copy shares the same
    /// TransactionsHole list reference.
    /// </summary>
    [Serializable]
    public struct RecalcCustomer
    {
        public string CardNum;
        public string Description;
        public int VisibilityCriteriaID;
        public decimal NewPrepayBalanceCash;
        public decimal NewPrepayBalanceVoucher;
        public decimal NewPrepayBalanceBonus;
        public decimal NewCreditBalance;
        public decimal OldPrepayBalanceCash;
        public decimal OldPrepayBalanceVoucher;
        public decimal OldPrepayBalanceBonus;
        public decimal OldCreditBalance;
        public int FirstAnalizedTransactionID;

        /// <summary>
        /// Each entry holds the number, date, shop, till and operation of the transactions on
        /// either side of a hole.
        /// </summary>
        public List<TransactionHole> TransactionsHole;

        [Serializable]
        public struct TransactionHole
        {
            public int PreviousTransNum;
            public DateTime PreviousTransDate;
            public string PreviousTransShopCode;
            public string PreviousTransTillCode;
            public int PreviousOperationNum;
            public int NextTransNum;
            public DateTime NextTransDate;
            public string NextTransShopCode;
            public string NextTransTillCode;
            public int NextOperationNum;
        }
    }

    public enum InsertResult
    {
        Inserted = 0,
        Duplicated = 1,
        TransDeleted = 2,
        Error = 3,
        ErrorWithSignature = 4,
        Updated = 5,
        NOT_INSERTED = 6,
        NoAttempt = 7,
        /// <summary>
        /// SKIPPED_DUPLICATED_RECORDS equals Duplicated (1), and DB_EXCEPTION and Failed equal
        /// Error (3), so ToString may return any of these names.
        /// </summary>
        SKIPPED_DUPLICATED_RECORDS = Duplicated,
        DB_EXCEPTION = Error,
        SignatureError = ErrorWithSignature,
        Failed = Error
    }

    public enum InsertSignatureError
    {
        NoError,
        TillIsNotRegistered,
        GracePeriodExpired,
        NoGracePeriod,
        SignatureNotFound,
        SignatureNotValid,
        Exception,
        TillRegistrationRequiredOnDB,
        /// <summary>
        /// Unnumbered members count up from NoError at 0, so TillNotRegistered is 1,
        /// TransDataSignatureMissing is 4, TransDataSignatureVerificationFailed is 5 and
        /// SignVerifyException is 6.
        /// </summary>
        TillNotRegistered = TillIsNotRegistered,
        TransDataSignatureMissing = SignatureNotFound,
        TransDataSignatureVerificationFailed = SignatureNotValid,
        SignVerifyException = Exception
    }

    /// <summary>
    /// This enum is internal, unlike the others, so it can be used only inside this assembly.
    /// </summary>
    enum TransactionProcessingStatus
    {
        Inserted = 0,
        Updated,
        DeletedOnDB,
        DeletedInXml
    }

    public enum JwtValidationResult
    {
        Valid,
        Expired,
        NotFound,
        IssuerNotValid,
        AudienceNotValid,
        InvalidSignature,
        Exception
    }

}
