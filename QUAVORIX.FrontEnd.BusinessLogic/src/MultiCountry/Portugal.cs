/*
 * Portuguese rules for preprint signatures and signature-number lookups.
 * IsAllowedPrePrintSignatures checks only the till of the last preprint signature, while the
 * close-transaction check requires every preprint to come from this till.
 * AddTransactionsAvailableNamesWithSignatureTransNum scans dated log directories backwards for
 * files that contain a given SignatureTransNum. ScanTransactionsBothTransNumAndSignatureTransNum
 * only reports whether transaction numbers were supplied.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Portugal : AMultiCountry
    {
        internal Portugal(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.PT; } }
        public override string Name { get { return Trl.T("Portugal"); } }

        public override bool IsAllowedPrePrintSignatures(BLogic bl, Transaction transaction)
        {
            if (transaction.PrePrintSignatures != null)
            {
                var prePrintSignature = transaction.PrePrintSignatures[transaction.PrePrintSignatures.Count - 1];
                // A signature from another till always rejects. The warning is shown only when the
                // transaction is the current one.
                if (prePrintSignature.TillID != bl.DB.Till.ID)
                {
                    if (bl.IsCurrentTransaction(transaction))
                    {
                        bl.MsgWarning(Trl.T("The previous transaction's print was done by till {0}, operation aborted", prePrintSignature.TillCode), int.MaxValue);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops at the first preprint from a different till, shows that till's code and returns
        /// false. A null signature list passes.
        /// </summary>
        private bool IsPreprintConstraintSatisfied(BLogic bl, Transaction transaction)
        {
            if (transaction.PrePrintSignatures != null)
            {
                foreach (PrePrintData preprintData in transaction.PrePrintSignatures)
                {
                    if (bl.DB.Till.ID != preprintData.TillID)
                    {
                        bl.MsgError(Trl.T("There were some preprints from till {0}.\nTransaction cannot be closed.", preprintData.TillCode), int.MaxValue);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Nothing is added when transNum is 0 or less.
        /// </summary>
        public override void AddTransactionsAvailableNamesWithSignatureTransNum(StringCollection availableNames, int transNum, DateTime transDate, DateTime startFilesDate, int maxSearchDays, string transactionsBaseDir)
        {
            if (transNum > 0)
            {
                DateTime loopDate = startFilesDate;

                for (int i = 0; i < maxSearchDays; ++i)
                {
                    // With a specific transDate, the loop stops as soon as loopDate differs from
                    // it. At most one day is searched, and only if startFilesDate equals transDate
                    // exactly, time included. DateTime.MinValue means all maxSearchDays days back
                    // are searched.
                    if (transDate != DateTime.MinValue && transDate != loopDate)
                    {
                        break;
                    }

                    // The date text is appended directly to transactionsBaseDir with no separator
                    // added, so the base path must already end with one.
                    string logFilesDir = $"{transactionsBaseDir}{loopDate.ToString("yyyy-MM-dd")}";
                    if (Directory.Exists(logFilesDir))
                    {
                        string[] files = Directory.GetFiles(logFilesDir);
                        if (files is { Length: > 0 })
                        {
                            foreach (var file in files)
                            {
                                string contents = File.ReadAllText(file);
                                // Matches the literal attribute text with the number in quotes.
                                // For transNum 12 it looks for SignatureTransNum="12", so a file
                                // holding 123 does not match. Files already in the list are not
                                // added twice.
                                if (contents.Contains($"SignatureTransNum=\"{transNum.ToString()}\"") && !availableNames.Contains(file))
                                {
                                    availableNames.Add(file);
                                }
                            }
                        }
                    }

                    // Steps back one day per iteration.
                    loopDate = loopDate.AddDays(-1);
                }
            }
        }

        public override bool ScanTransactionsBothTransNumAndSignatureTransNum(ref List<TransactionListElement> targetList, DateTime fromBookkeepingDate, DateTime toBookkeepingDate,
                                      int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool getStornoTransactions)
        {
            // Returns true whenever transNums is non-null. The list and the other filters are not
            // touched.
            return transNums != null;
        }

        public override bool ExecuteChecksOnCloseTransaction(BLogic bl, Transaction transaction)
        {
            // Closing is blocked when any preprint came from another till.
            return IsPreprintConstraintSatisfied(bl, transaction);
        }
        #endregion
    }

}
