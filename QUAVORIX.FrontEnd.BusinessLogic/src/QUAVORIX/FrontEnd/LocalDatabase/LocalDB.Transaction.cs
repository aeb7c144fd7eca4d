using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB
    {
        #region Public Methods

        /// <summary>
        /// Saves one transaction: first any additional transaction, then the local database file
        /// (unless divideIntoBaseTransaction), then the suspension file. A partial storno that
        /// leaves no items stops before anything is written.
        /// </summary>
        public void SaveTransaction(Transaction transaction, bool firstSave, bool training, bool divideIntoBaseTransaction)
        {
            Trace.Trc(string.Format("SaveTransaction with firstSave = {0}, 4 pars method", firstSave));

            #region Delete non transacted article if StornoPartialTransaction
            // For a partial storno, items whose remaining quantity is zero are removed before
            // saving. Not-counted articles are checked by their not-counted quantity, counted
            // articles by their quantity.
            if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
            {
                foreach (var artObj in transaction.GetTransactionItems<TransItem>())
                {
                    var art = artObj as TransArticle;
                    if (art != null)
                    {
                        if ((art.GetIsCountedArticle(BL) == false && art.GetNotCountedQty(BL) == 0) ||
                            (art.GetIsCountedArticle(BL) && art.GetQuantity(BL) == 0))
                        {
                            transaction.DeleteItem(BL, art);
                            // An article is never a menu, so the menu check is skipped for it.
                            continue;
                        }
                    }

                    var menu = artObj as TransMenu;
                    if (menu != null && menu.GetQuantity(BL) == 0)
                    {
                        transaction.DeleteItem(BL, menu);
                    }
                }

                // If the storno removed every item, the document numbers are given back to
                // Counters and nothing is saved, not even the suspension file.
                if (transaction.SubItemsCount == 0)
                {
                    transaction.ReuseDocumentNumbers(Counters);
                    return;
                }
            }
            #endregion

            #region Save additional transaction
            if (transaction.AdditionalTransaction != null)
            {
                if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                {
                    // The additional transaction takes the guest number and original quantities of
                    // the matching items, found by ID. A partial storno can then be reverted
                    // against them.
                    transaction.AdditionalTransaction.OriginalGuestNum = transaction.OriginalGuestNum;

                    foreach (TransArticle artFirst in transaction.GetTransactionItems<TransArticle>().ToList())
                    {
                        foreach (TransArticle artSecond in transaction.AdditionalTransaction.GetTransactionItems<TransArticle>().ToList())
                        {
                            if (artSecond.ID == artFirst.ID)
                            {
                                artSecond.ValueOfRevertableQuantity = artFirst.OriginalQuantity;
                            }
                        }
                    }

                    foreach (TransMenu menuFirst in transaction.GetTransactionItems<TransMenu>().ToList())
                    {
                        foreach (TransMenu menuSecond in transaction.AdditionalTransaction.GetTransactionItems<TransMenu>().ToList())
                        {
                            if (menuSecond.ID == menuFirst.ID)
                            {
                                menuSecond.OriginalQuantity = menuFirst.OriginalQuantity;
                            }
                        }
                    }
                }

                // additionalFirstSave must be read before BookkeepingDate is filled below. After that it
                // would always be false.
                bool additionalFirstSave;
                // Only a transaction of this till is saved through the full local path. It is
                // saved recursively with the same training and divide flags.
                if (transaction.AdditionalTransaction.TillID == Till.ID)
                {
                    additionalFirstSave = (transaction.AdditionalTransaction.BookkeepingDate == DateTime.MinValue);
                    if (transaction.AdditionalTransaction.GetTransDate(BL) == DateTime.MinValue)
                    {
                        transaction.AdditionalTransaction.SetTransDate(BL.GetTransactionTimestamp());
                    }
                    if (transaction.AdditionalTransaction.BookkeepingDate == DateTime.MinValue)
                    {
                        transaction.AdditionalTransaction.BookkeepingDate = BL.BookkeepingDate;
                    }
                    SaveTransaction(transaction.AdditionalTransaction, additionalFirstSave, training, divideIntoBaseTransaction);
                }
                else if (SafeConvert.ToInt32(ExecuteScalar(string.Format("SELECT shop_id FROM tills WHERE id = {0}", transaction.AdditionalTransaction.TillID))) == Shop.ID) // Check the tills belong to the same shop: in this case only local transactions are supported.
                {
                    if (!BL.MSP.SaveTransaction(transaction.AdditionalTransaction)) //In case of other shop for now only MSP support
                    {
                        BL.MsgError(Trl.T("Unable to save the original transaction on the original till"));
                    }
                }
                #region Serialize additional transaction
                if (BL.DB.SystemParameters.SaveSerializedTrans)
                {
                    Serializator sa = new Serializator();

                    string asXml = sa.SerializeToString(transaction.AdditionalTransaction);

                    BL.DB.InsertUpdateTransactionSerializedData(transaction.AdditionalTransaction, asXml);
                }
                #endregion
            }
            #endregion

            // Clearing here means the items deleted above by the storno are not kept in the saved
            // data.
            transaction.ClearDeletedList();

            // VAT is calculated only when missing, so stored VAT details are never overwritten on
            // later saves.
            if (transaction.VatDetails == null)
            {
                transaction.VatDetails = transaction.CalculateVatAmounts(BL);
            }

            string serializedTransaction = SerializeDbTransaction(BL, transaction);

            // A divide-into base transaction gets only the suspension file, with no local database
            // file and no server or offline copy.
            if (!divideIntoBaseTransaction)
            {
                //Local transaction file
                string fileName = DbTransactionsBaseDir + transaction.StorageFileName(BL, true, training);

                string backupFileName = "";
                string offlineFileName = null;

                // Offline and backup names are set only on the first non-training save. Otherwise
                // the third argument below stays "", so the callee returns right after writing the
                // log file.
                if (firstSave && !training)
                {
                    backupFileName = _dbm.OfflineTransactionsBaseDir + transaction.StorageFileName(BL, true, false);
                    offlineFileName = OfflineTransactionsDir + transaction.StorageFileName(BL, true, false);
                }
                SaveTransaction(serializedTransaction, fileName, backupFileName, offlineFileName);
            }

            //Suspension file
            string suspendFileName = TransactionsBaseDir + transaction.StorageFileName(BL, false, training, divideIntoBaseTransaction);
            // firstSave decides whether a blocked suspension file ends the save with an exception
            // or is only traced.
            this.SaveSuspendTransaction(suspendFileName, transaction, firstSave);
            // The cached list of last transactions is refreshed only when local shifts are
            // limited.
            if (ShouldLimitLocalShifts)
            {
                var tle = new TransactionListElement(this.BL, transaction, null);
                this.RefreshLastTransactionsCache(tle);
            }
        }

        /// <summary>
        /// Save the suspended transaction to the file managing access errors.
        /// </summary>
        protected void SaveSuspendTransaction(string fileName, Transaction transaction, bool firstSave)
        {
            Trace.Trc(string.Format("SaveSuspendTransaction started {0}", firstSave));
            // Five attempts in total. The first two fail silently, and from the third the user
            // sees "trial 1 / 3" up to "trial 3 / 3".
            int skipFirstAttempts = 2;

            int attempts = 0;
            int maxAttempts = 5;
            TimeSpan maxDuration = new TimeSpan(0, 0, 2);
            using (var messBox = new SafeShowMessage(BL))
            {
                do
                {
                    DateTime start = DateTime.Now;
                    try
                    {
                        attempts++;
                        if (attempts > skipFirstAttempts)
                        {
                            messBox.WarningInformation(Trl.T("Saving transaction {0} trial {1} / {2}", (firstSave ? Trl.T("main") : Trl.T("secondary")), attempts - skipFirstAttempts, maxAttempts - skipFirstAttempts));
                        }
                        _dbm.Suspensions.SuspendTransaction(fileName, transaction);
                        // Success sets attempts to the maximum so the loop ends.
                        attempts = maxAttempts;
                    }
                    catch (Exception)
                    {
                        // Between failed attempts each cycle lasts about two seconds from the
                        // attempt's start. That is at least the fixed 100 ms, and up to about 8 s
                        // over the four waits.
                        if (attempts < maxAttempts)
                        {
                            if (attempts == 1)
                            {
                                // Only the first failure is traced, to avoid repeated log lines
                                // for the same file.
                                Trace.Trc("SaveSuspendTransaction error writing file " + fileName);
                            }

                            // wait some time in order to let completing all serialization, that uses the same data
                            Thread.Sleep(100);
                            
                            // The remaining time is measured after the 100 ms sleep. So a slow
                            // failed write of more than two seconds adds only the 100 ms.
                            TimeSpan sleep = maxDuration - (DateTime.Now - start);
                            if (sleep.TotalMilliseconds > 0)
                            {
                                Thread.Sleep(sleep);
                            }
                        }
                        else
                        {
                            // A failing first save rethrows the last exception to the caller.
                            // Later saves give up, because an earlier state is already on disk.
                            if (firstSave)
                            {
                                throw;
                            }
                            else
                            {
                                Trace.Trc("Save last transaction state skipped due to blocked file. Transaction is already saved");
                                break;
                            }
                        }
                    }
                }
                while (attempts < maxAttempts);
            }
        }

        /// <summary>
        /// Writes the serialized data to the log file, then to the server when online, otherwise to
        /// the offline file. It also writes a backup while offline. An empty third argument stops
        /// after the log file.
        /// </summary>
        public void SaveTransaction(string data, string logFileName, string offlineFileName, string backupFileName)
        {
            // The SYN character is only traced with the stack, and the data is still saved
            // unchanged.
            if (data.Contains("\x16"))
            {
                Trace.Trc("Identified SYN char into the transaction data, stack trace:\n{0}\n", Environment.StackTrace);
            }

            // An empty name skips the local log file, but the server and offline handling still
            // run.
            if (logFileName != "")
            {
                _dbm.WriteFile(logFileName, data);
            }

            if (offlineFileName == "")
            {
                return;
            }

            // The server is tried only when transactions are not kept local and the till is
            // online.
            if (!Till.LocalDbTrans && _dbm.Online)
            {
                try
                {
                    // The server call runs on a task so a hanging call can be abandoned after 15
                    // seconds.
                    var saveTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        byte[] dataBlob = Encoding.UTF8.GetBytes(data);

                        InsertSignatureError signatureError;
                        // Error and SignatureError are turned into exceptions. Any other result
                        // counts as saved.
                        InsertResult result = _dbm.Server.SaveTransaction2(_dbm.DbAlias, dataBlob, false, out signatureError);
                        switch (result)
                        {
                            case InsertResult.Error:
                                throw new Exception("There was an error in save transaction procedure.");
                            case InsertResult.SignatureError:
                                throw new TransactionSignatureException(signatureError);
                        }
                    });
                    // On timeout the task is not cancelled and may still finish later. The till
                    // goes offline, so the data is also written to the offline file below.
                    bool saved;
                    try
                    {
                        saved = saveTask.Wait(15000);
                    }
                    catch (AggregateException aggEx)
                    {
                        throw aggEx.InnerException;
                    }
                    if (saved == false)
                    {
                        BL.MsgError(Trl.T("Timeout during transaction insert in database.\nTill goes in offline mode to avoid other delays."));
                        _dbm.GoOffline(BL, null, true);
                    }
                }
                catch (TransactionSignatureException signEx)
                {
                    Trace.Trc("ERROR on saving transaction with the signature: {0}", signEx.SignatureError);
                    ShowErrorOnTransSignatureProblem(signEx.SignatureError, null);
                }
                catch (Exception e)
                {
                    // Any other failure switches the till offline, so the checks below route the
                    // data to the offline file.
                    _dbm.GoOffline(BL, e, true);
                }
            }

            // This must run after the server attempt, because GoOffline above changes Online. A
            // failed or timed-out insert still ends in the offline file.
            if (Till.LocalDbTrans || !_dbm.Online)
            {
                _dbm.WriteFile(offlineFileName, data);
                // MinValue resets the last transmission time while data waits in the offline
                // folder.
                _dbm.LastTransactionTransmission = DateTime.MinValue;
            }

            if (!_dbm.Online)
            {
                _dbm.WriteBackupFile(backupFileName, data, false);
            }
        }

        /// <summary>
        /// Identify the problem in transaction signature, preventing the error of showing multiple times the message.
        /// Signature problems are very rare, so the block of code is very rare.
        /// </summary>
        private void ShowErrorOnTransSignatureProblem(InsertSignatureError signatureError, string trnIdentifier)
        {
            bool showMessage = (trnIdentifier == null);

            if (trnIdentifier != null)
            {
                // The list is locked because the server save runs on another thread.
                lock (_signatureErrorsTrnIDList)
                {
                    if (!_signatureErrorsTrnIDList.Contains(trnIdentifier))
                    {
                        showMessage = true;
                        _signatureErrorsTrnIDList.Add(trnIdentifier);
                    }
                }
            }

            if (showMessage)
            {
                // Messages closer than one second to the previous one are suppressed. The
                // identifier is still recorded, so it will not be shown later either.
                if ((DateTime.Now.Subtract(_signatureErrorLastMessage).TotalSeconds <= 1))
                {
                    showMessage = false;
                }
            }

            if (!showMessage)
            {
                return;
            }

            // An unlisted error value leaves the detail text empty, and the general message is
            // still shown.
            string signatureErrorMsg = "";
            switch (signatureError)
            {
                case InsertSignatureError.TillNotRegistered:
                    signatureErrorMsg = Trl.T("Till is not registered");
                    break;
                case InsertSignatureError.GracePeriodExpired:
                    signatureErrorMsg = Trl.T("The grace period of the till has expired. Cannot save transactions until till is registered.");
                    break;
                case InsertSignatureError.TillRegistrationRequiredOnDB:
                    signatureErrorMsg = Trl.T("The till has to be registered");
                    break;
                case InsertSignatureError.TransDataSignatureMissing:
                    signatureErrorMsg = Trl.T("Transaction signature not present in transaction data");
                    break;
                case InsertSignatureError.TransDataSignatureVerificationFailed:
                    signatureErrorMsg = Trl.T("Transaction signature could not be verified (transaction data has been tampered?)");
                    break;
                case InsertSignatureError.SignVerifyException:
                    signatureErrorMsg = Trl.T("An exception occurred while verifying the transaction signature");
                    break;
            }
            BL.MsgError(Trl.T("An error occurred while saving the transaction due to a problem with signature.\r\n{0}", signatureErrorMsg));
            this._signatureErrorLastMessage = DateTime.Now;
        }

        /// <summary>
        /// Deletes the files of resumed transactions that are resumed as the original, in the
        /// suspension, database and offline folders.
        /// </summary>
        public void DeleteResumedTransaction(List<TransactionResumeData> resumeData)
        {
            foreach (TransactionResumeData data in resumeData)
            {
                if (data.ResumeType.IsResumeAsOriginal())
                {
                    // Folders are named by day and file names contain the time. For example
                    // 14:05:09, number 12, split 3 gives the pattern "*14-05-09 #12-3*".
                    string transDateFolder = data.ResumedTransactionDate.ToString("yyyy-MM-dd");
                    string transDateFilePart = data.ResumedTransactionDate.ToString("HH-mm-ss");
                    string[] masterPaths = { TransactionsDir, DbTransactionsDir, OfflineTransactionsDir };

                    foreach (string masterPath in masterPaths)
                    {
                        string dailyTransactionDir = _dbm.FilesPath + masterPath + transDateFolder;
                        if (Directory.Exists(dailyTransactionDir))
                        {
                            string searchPattern = "*" + transDateFilePart;
                            // A number or split of zero is left out of the pattern, so every file
                            // at that second matches.
                            if (data.ResumedTransactionNum > 0)
                            {
                                searchPattern = searchPattern + " #" + data.ResumedTransactionNum.ToString();
                            }
                            if (data.ResumedSplitNum > 0)
                            {
                                searchPattern = searchPattern + "-" + data.ResumedSplitNum.ToString();
                            }
                            searchPattern += "*";


                            // Every matching file is deleted without further checks, including
                            // files of other numbers when the number is zero.
                            string[] filesToDelete = Directory.GetFiles(dailyTransactionDir, searchPattern);

                            foreach (string fd in filesToDelete)
                            {
                                File.Delete(fd);
                            }
                        }
                    } //foreach local folder
                }//Close if deleteType IsResumeAsOriginal
            }
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="interactive">specify if should interactive with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, bool interactive, DateTime transDate = default(DateTime))
        {
            // The default search covers 30 days.
            return FindTransaction(transNum, training, 30, interactive, transDate);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays"> max number of days search must go on (both past and future)</param>
        /// <param name="interactive">specify if should interact with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, int maxSearchDays, bool interactive, DateTime transDate)
        {
            // Split 0 and no solar date mean the base transaction is searched by bookkeeping date
            // range.
            return FindTransaction(transNum, training, maxSearchDays, 0, DateTime.MinValue, interactive, transDate);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays">specify the range of days, historically = bookkeeping date backward to bookkeeping date forward</param>
        /// <param name="splitNum">The slilt number of the original transaction.</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range for backward and forward is ignored, the result is from 00:00:00 of solarDate to MinValue
        /// <param name="interactive">specify if should interact with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// to solarDate 23:59:59</param>
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, int maxSearchDays, int splitNum, DateTime solarDate, bool interactive, DateTime transDate)
        {
            bool noSelection = false;
            // The noSelection result is discarded here.
            return FindTransaction(transNum, training, maxSearchDays, splitNum, solarDate, interactive, transDate, true, out noSelection);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays"> max number of days search must go on (both past and future)</param>
        /// <param name="splitNum">The slilt number of the original transaction.</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range for backward and forward is ignored, the result is from 00:00:00 of solarDate to MinValue
        /// <param name="interactive">specify if should interact with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// to solarDate 23:59:59</param>
        /// <param name="alsoTransSign">determines if the search should find transaction also searching for transaction signature field.
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, int maxSearchDays, int splitNum, DateTime solarDate, bool interactive, DateTime transDate, bool alsoTransSign)
        {
            bool noSelection = false;
            return FindTransaction(transNum, training, maxSearchDays, splitNum, solarDate, interactive, transDate, alsoTransSign, out noSelection);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays"> max number of days search must go on (both past and future)</param>
        /// <param name="splitNum">The slilt number of the original transaction.</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range for backward and forward is ignored, the result is from 00:00:00 of solarDate to MinValue
        /// <param name="noSelection">Out parameter to indicate that a list was shown and user had not selected anything.</param>
        /// <param name="interactive">specify if should interact with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// to solarDate 23:59:59</param>
        /// <param name="alsoTransSign">determines if the search should find transaction also searching for transaction signature field.
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, int maxSearchDays, int splitNum, DateTime solarDate, bool interactive, DateTime transDate, bool alsoTransSign, out bool noSelection)
        {
            // alsoTransSign is not passed on. The search below behaves the same whatever its
            // value.
            return FindTransaction(transNum, training, ref maxSearchDays, splitNum, solarDate, interactive, transDate, out noSelection, false);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays"> max number of days search must go on (both past and future)</param>
        /// <param name="splitNum">The slilt number of the original transaction.</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range for backward and forward is ignored, the result is from 00:00:00 of solarDate to MinValue
        /// <param name="noSelection">Out parameter to indicate that a list was shown and user had not selected anything.</param>
        /// <param name="returnLastIfNonInteractive">returns the last file in the list if LDB is non interactive and the list contains more items</param>
        /// <param name="interactive">specify if should interact with the user</param>
        /// <param name="transDate">specify the transaction date</param>
        /// to solarDate 23:59:59</param>
        /// <param name="alsoTransSign">determines if the search should find transaction also searching for transaction signature field.
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        public string FindTransaction(int transNum, bool training, int maxSearchDays, int splitNum, DateTime solarDate, bool interactive, DateTime transDate, bool alsoTransSign, out bool noSelection, bool returnLastIfNonInteractive)
        {
            return FindTransaction(transNum, training, ref maxSearchDays, splitNum, solarDate, interactive, transDate, out noSelection, returnLastIfNonInteractive);
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="transNum">the transaction number</param>
        /// <param name="training">specify if transaction is for training mode or not</param>
        /// <param name="maxSearchDays"> max number of days search must go on (both past and future)</param>
        /// <param name="splitNum">The slilt number of the original transaction.</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range for backward and forward is ignored, the result is from 00:00:00 of solarDate to MinValue
        /// <param name="interactive">Specify if should interact with the user.</param>
        /// <param name="transDate">specify the transaction date.</param>
        /// <param name="noSelection">Out parameter to indicate that a list was shown and user had not selected anything.</param>
        /// <param name="returnLastIfNonInteractive">returns the last file in the list if LDB is non interactive and the list contains more items</param>
        /// to solarDate 23:59:59</param>
        /// <returns>the file name that identify the transaction with the correct search values</returns>
        private string FindTransaction(int transNum, bool training, ref int maxSearchDays, int splitNum, DateTime solarDate, bool interactive, DateTime transBookkeepingDate, out bool noSelection, bool returnLastIfNonInteractive = false)
        {
            // Searches day folders backwards from the day after the bookkeeping date, or only the
            // solar date's folder. It keeps files within the date range and returns one, asking
            // the user when several match.
            noSelection = false;

            // The bookkeeping date and the solar date must not be used together in a way the
            // assertion rejects.
            transBookkeepingDate.AssertSearchBookkeepingOrSolarUsage(solarDate);

            DateTime today, fromDate, toDate;
            if (solarDate == DateTime.MinValue)
            {
                // try standard method
                this.BL.BookkeepingDate.GetBookkeepingSearchRangeFromBookkeepingDate(maxSearchDays, out fromDate, out toDate);
                // The scan starts one day after the bookkeeping date. The two extra days cover
                // files stored in folders outside the exact range.
                today = this.BL.BookkeepingDate.AddDays(1);
                // one extra check for safety because the range of files is extended in case of not exact dates
                maxSearchDays += 2;
            }
            else
            {
                // only the files with dates in the file name are considered
                solarDate.GetBookkeepingSearchRangeFromSolarDate(out fromDate, out toDate);
                today = solarDate;
                // With a solar date only that day's folder is read.
                maxSearchDays = 1;
            }

            // The start day is kept, because the loop moves today and MC needs the original.
            DateTime startToday = today;

            // Training and normal transactions are told apart by the file name, so one search
            // never returns the other kind.
            string searchPattern = training ? String.Format("*Training*#{0}*.xml", transNum) : String.Format("*Trn*#{0}*.xml", transNum);
            StringCollection fileCollection = new StringCollection();
            for (int i = 0; i < maxSearchDays; i++)
            {
                string searchPath = this.TransactionsBaseDir + today.ToString("yyyy-MM-dd");
                if (Directory.Exists(searchPath))
                {
                    string[] files = Directory.GetFiles(searchPath, searchPattern);

                    if (files.Length > 0)
                    {
                        foreach (string aFileName in files)
                        {
                            // Names with "#<num>-" carry a split number. Split 0 matches the "-0."
                            // base file and other splits match "-<split>.".
                            if (aFileName.IndexOf(String.Format("#{0}-", transNum)) >= 0)
                            {
                                if (splitNum == 0 && aFileName.IndexOf("-0.") >= 0)
                                {
                                    fileCollection.Add(aFileName);
                                }
                                else if (splitNum != 0 && aFileName.IndexOf("-" + splitNum + ".") >= 0)
                                {
                                    fileCollection.Add(aFileName);
                                }
                            }
                            else
                            {
                                // A name without a split, such as "#12.xml", counts only as the
                                // base transaction.
                                if (splitNum == 0)
                                {
                                    if ((aFileName.IndexOf("#" + transNum + ".xml")) > 0)
                                    {
                                        fileCollection.Add(aFileName);
                                    }
                                }
                            }
                        }
                    }
                }

                // The search stops at the first day folder with matches, so older days with the
                // same number are not considered.
                if (fileCollection.Count > 0)
                {
                    break;
                }

                today = today.AddDays(-1);
            }

            // remove all files not fulfilling the criteria of fromDate-toDate            
            for (int i = fileCollection.Count - 1; i >= 0; i--)
            {
                Transaction ti = Serializator.DeserializeFile<Transaction>(fileCollection[i]);
                if (ti == null || ti.BookkeepingDate < fromDate || ti.BookkeepingDate > toDate)
                {
                    fileCollection.RemoveAt(i);
                }
                else if ((transBookkeepingDate != DateTime.MinValue) && (transBookkeepingDate.Date != ti.BookkeepingDate) && (ti.SplitNum == splitNum))
                {
                    fileCollection.RemoveAt(i);
                }
            }

            // MC may add further files, found by signature transaction number, after the date
            // filtering.
            BL.MC.AddTransactionsAvailableNamesWithSignatureTransNum(fileCollection, transNum, transBookkeepingDate, startToday, maxSearchDays, TransactionsBaseDir);

            switch (fileCollection.Count)
            {
                // No match gives null. One match is returned without asking.
                case 0:
                    return null;
                case 1:
                    return fileCollection[0];
                default:
                    if (interactive)
                    {
                        string selectedTrn = BL.SelectTransactionWithSameTransNumFromScreen(fileCollection);
                        // An empty choice sets noSelection, so callers can tell a cancelled list
                        // from no match.
                        if (string.IsNullOrEmpty(selectedTrn))
                        {
                            noSelection = true;
                            return null;
                        }
                        return selectedTrn;
                    }
                    else
                    {
                        // Without interaction the first file is returned, or the last one when
                        // asked. The order is that of the folder listing.
                        if (returnLastIfNonInteractive)
                        {
                            return fileCollection[fileCollection.Count - 1];
                        }
                        return fileCollection[0];
                    }
            }
        }

        /// <summary>
        /// Returns the path of the first withdrawal found, or null. Its name is rebuilt from the
        /// object in the current training mode.
        /// </summary>
        public string FindWithdrawal(int withdrawalNum, int maxSearchDays, DateTime solarDate, bool interactive, DateTime withdrawalDate)
        {
            List<DbWithdrawalTransaction> withdrawalTransactions = this.FindWithdrawals(withdrawalNum, maxSearchDays, solarDate, interactive, withdrawalDate, keepLooking: false);
            if (withdrawalTransactions.Count <= 0)
            {
                return null; // not found
            }
            return System.IO.Path.Combine(this.TransactionsBaseDir, withdrawalTransactions[0].StorageFileName(false, this.BL.Training));
        }

        /// <summary>
        /// Find a suspended transaction, using the specified size string normalized to use 4 characters.
        /// If called interactive, shows a window to select element in the list.
        /// </summary>
        /// <param name="withdrawalNum">the transaction number</param>
        /// <param name="maxSearchDays">max number of days search must go on (both past and future)</param>
        /// <param name="solarDate">If different from DateTime.MinValue, the range is restricted, the result is from 00:00:00 of solarDate to MinValue solarDate + 1 day - 1 second</param>
        /// <param name="interactive">Specify if should interact with the user.</param>
        /// <param name="withdrawalDate">specify the transaction date.</param>
        /// <returns>the withdrawal transactions fulfilling the search values</returns>
        public List<DbWithdrawalTransaction> FindWithdrawals(int withdrawalNum, int maxSearchDays, DateTime solarDate, bool interactive, DateTime withdrawalDate, bool keepLooking)
        {
            // With no solar date, the range covers maxSearchDays days ending at the bookkeeping
            // date. For example, 3 days back from day D gives D-2 to D. The scan reads five
            // folders, D+1 down to D-3.
            DateTime today, fromDate, toDate;
            if (solarDate == DateTime.MinValue)
            {
                // go back and forth in search of the previous withdrawal transaction
                today = this.BL.BookkeepingDate;
                toDate = today;
                fromDate = today.AddDays(1 - maxSearchDays);

                today = this.BL.BookkeepingDate.AddDays(1);
                // one extra check for safety because the range of files is extended in case of not exact dates
                maxSearchDays += 2;
            }
            else
            {
                // we are looking for a withdrawal with no past attempt, only the files with dates in the file name are considered
                toDate = solarDate.Date.AddDays(1);
                fromDate = solarDate.Date.AddDays(-1);
                today = solarDate;
                maxSearchDays = 1;
            }

            var fileCollection = new StringCollection();

            // we search for files while going back until we find a parking transaction date matching the required one
            // usually (no parking => withdrawaltransaction.withdrawaldate is custom) or
            // the one parked the day before (eod case)
            string searchPattern = String.Format(this.BL.Training ? "*TrainWdrw*#{0}.xml" : "*Wthdrw*#{0}.xml", (withdrawalNum > 0) ? withdrawalNum.ToString() : "*");
            

            for (int i = 0; i < maxSearchDays; i++)
            {
                string searchPath = this.TransactionsBaseDir + today.ToString("yyyy-MM-dd");
                if (Directory.Exists(searchPath))
                {
                    string[] files = Directory.GetFiles(searchPath, searchPattern);
                    if (files.Length > 0)
                    {
                        foreach (string aFileName in files)
                        {
                            fileCollection.Add(aFileName);
                        }
                    }
                }

                // Without keepLooking the scan stops at the first folder with files. With it,
                // every folder in the range is collected.
                if (!keepLooking && fileCollection.Count > 0)
                {
                    break;
                }

                today = today.AddDays(-1);
            }

            // remove all files not fulfilling the criteria of fromDate-toDate
            var trns = new List<DbWithdrawalTransaction>();
            // Walking backwards reverses the order, so the first item is the last file collected.
            for (int i = fileCollection.Count - 1; i >= 0; i--)
            {
                DbWithdrawalTransaction ti = Serializator.DeserializeFile<DbWithdrawalTransaction>(fileCollection[i]);
                if (ti == null || ti.BookkeepingDate < fromDate || ti.BookkeepingDate > toDate)
                {
                    continue;
                }
                else if ((withdrawalDate == DateTime.MinValue) || (withdrawalDate == ti.WithdrawalDate.Date))
                {
                    trns.Add(ti);
                }
            }
            return trns;
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto)
        {
            return GetTransactionsList(bookkeepingDate, training, operatorID, hideDivideInto, 0, 0);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto, int transNum)
        {
            return GetTransactionsList(bookkeepingDate, training, operatorID, hideDivideInto, 0, transNum);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto, int tableID, int transNum)
        {
            return GetTransactionsList(bookkeepingDate, training, operatorID, hideDivideInto, tableID, transNum, false, true);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto, int tableID, int transNum, bool getP2PTransactions)
        {
            return GetTransactionsList(bookkeepingDate, training, operatorID, hideDivideInto, tableID, transNum, false, true, getP2PTransactions);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto, int tableID, int transNum, bool getStornoTransactions, bool interactive)
        {
            return GetTransactionsList(bookkeepingDate, training, operatorID, hideDivideInto, tableID, transNum, getStornoTransactions, interactive, false);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime bookkeepingDate, bool training, int operatorID, bool hideDivideInto, int tableID, int transNum, bool getStornoTransactions, bool interactive, bool getP2PTransactions)
        {
            // Zero or negative filter values become null, which means no filter.
            return GetTransactionsList(bookkeepingDate, bookkeepingDate, training, operatorID > 0 ? new int[] { operatorID } : null, hideDivideInto, tableID > 0 ? new int[] { tableID } : null, transNum > 0 ? new int[] { transNum } : null, getStornoTransactions, interactive, getP2PTransactions);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool training, int operatorID, bool hideDivideInto, int tableID, int transNum, bool getStornoTransactions, bool interactive, bool getP2PTransactions)
        {
            return GetTransactionsList(fromBookkeepingDate, toBookkeepingDate, training, operatorID > 0 ? new int[] { operatorID } : null, hideDivideInto, tableID > 0 ? new int[] { tableID } : null, transNum > 0 ? new int[] { transNum } : null, getStornoTransactions, interactive, getP2PTransactions);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool training, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool getStornoTransactions, bool interactive)
        {
            return GetTransactionsList(fromBookkeepingDate, toBookkeepingDate, training, operatorIDs, hideDivideInto, tableIDs, transNums, getStornoTransactions, interactive, false);
        }

        public List<TransactionListElement> GetTransactionsList(DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool training, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool getStornoTransactions, bool interactive, bool getP2PTransactions)
        {
            List<TransactionListElement> targetList = null;

            if (interactive)
            {
                BL.WarningInformation(Trl.T("Please wait."));
            }

            try
            {
                // targetList starts null and is created by ScanTransactions.
                this.ScanTransactions(ref targetList, fromBookkeepingDate, toBookkeepingDate, training, operatorIDs, hideDivideInto, tableIDs, transNums, false, getStornoTransactions);

                if (getP2PTransactions)
                {
                    // P2P results from MSP are appended unfiltered for duplicates.
                    targetList.AddRange(this.BL.MSP.ScanTransactionList(fromBookkeepingDate, toBookkeepingDate, training, operatorIDs, hideDivideInto, tableIDs, transNums, false, getStornoTransactions));
                }
                    
                this.BL.MC.ScanTransactions(ref targetList, BL, fromBookkeepingDate, toBookkeepingDate, training, operatorIDs, hideDivideInto, tableIDs, transNums, getStornoTransactions);

                // Newest first, then higher transaction number. Differences below one second count
                // as equal, because the seconds are cut to int.
                targetList.Sort((TransactionListElement t1, TransactionListElement t2) => 
                {
                    int value = (int)(t2.TransDate - t1.TransDate).TotalSeconds;
                    if (value == 0)
                    {
                        value = t2.TransNum - t1.TransNum;
                    }
                    return value;
                });
            }
            catch (Exception exc)
            {
                // Exceptions are only logged. The caller gets the list as far as it was filled and
                // unsorted, or null.
                Trace.LogException(exc);
            }
            finally
            {
                if (interactive)
                {
                    // The wait message is closed even when the scan fails.
                    BL.WarningClose();
                }
            }

            return targetList;
        }

        /// <summary>
        /// Adds matching local transactions to targetList, creating it when null. Day folders are
        /// read from one day after the range down to one day before it.
        /// </summary>
        public void ScanTransactions(ref List<TransactionListElement> targetList, DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool training, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool usePreprintNumbers, bool getStornoTransactions)
        {
            if (targetList == null)
            {
                targetList = new List<TransactionListElement>();
            }

            // When MC also searched by signature number, file names cannot be used to pre-filter
            // by number.
            bool alsoSignatureTransNumSearched = this.BL.MC.ScanTransactionsBothTransNumAndSignatureTransNum(ref targetList, fromBookkeepingDate, toBookkeepingDate, operatorIDs, hideDivideInto, tableIDs, transNums, getStornoTransactions);

            DateTime day = toBookkeepingDate.AddDays(1);
            while (day >= fromBookkeepingDate.AddDays(-1))
            {
                string searchPath = this.TransactionsBaseDir + day.ToString("yyyy-MM-dd");
                if (Directory.Exists(searchPath))
                {
                    string searchPattern = training ? "*Training*#*.xml" : "*Trn*#*.xml";
                    string[] files = Directory.GetFiles(searchPath, searchPattern);

                    foreach (string aFileName in files)
                    {
                        // Here the number is read from the file name between the last '#' and
                        // ".xml". For example "...#57.xml" gives 57, so non-matching files are not
                        // deserialized.
                        if (!alsoSignatureTransNumSearched && !usePreprintNumbers && transNums != null)
                        {
                            // TransNum correction => trnsNum parameter is by transaction.TransNum,
                            // no need to deserialize transactions not fulfilling this filter condition
                            int transNum = SafeConvert.ToInt32(aFileName.Substring(aFileName.LastIndexOf('#') + 1, aFileName.LastIndexOf(".xml") - aFileName.LastIndexOf('#') - 1));
                            if (!transNums.Contains(transNum))
                            {
                                continue;
                            }
                        }
                        Transaction trn = DeserializeTransactionFromFile(aFileName);
                        if (trn == null)
                        {
                            continue;
                        }

                        // Each transaction is checked by its TransNum and then by its
                        // SignatureTransNum. One matching both is added twice.
                        if (alsoSignatureTransNumSearched && transNums != null)
                        {
                            if (CanAddTransationToList(trn, aFileName, fromBookkeepingDate, toBookkeepingDate, operatorIDs, hideDivideInto, tableIDs, transNums, false, getStornoTransactions))
                            {
                                targetList.Add(new TransactionListElement(this.BL, trn, aFileName));
                            }

                            if (CanAddTransationToList(trn, aFileName, fromBookkeepingDate, toBookkeepingDate, operatorIDs, hideDivideInto, tableIDs, transNums, true, getStornoTransactions))
                            {
                                targetList.Add(new TransactionListElement(this.BL, trn, aFileName));
                            }
                        }
                        else 
                        {
                            if (CanAddTransationToList(trn, aFileName, fromBookkeepingDate, toBookkeepingDate, operatorIDs, hideDivideInto, tableIDs, transNums, usePreprintNumbers, getStornoTransactions))
                            {
                                targetList.Add(new TransactionListElement(this.BL, trn, aFileName));
                            }
                        }
                    }
                }

                day = day.AddDays(-1);
            }
        }

        private bool CanAddTransationToList(Transaction t, string transFileName, DateTime fromBookkeepingDate, DateTime toBookkeepingDate, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool usePreprintNumbers, bool getStornoTransactions)
        {
            // With preprint numbers the bookkeeping date range is not checked.
            if (!usePreprintNumbers)
            {
                if (t.BookkeepingDate.Date < fromBookkeepingDate.Date || t.BookkeepingDate.Date > toBookkeepingDate.Date)
                {
                    return false;
                }
            }
            if (operatorIDs != null && Array.IndexOf(operatorIDs, t.CashierID) < 0)
            {
                return false;
            }

            if (t.Deleted)
            {
                return false;
            }

            if (!CanAddStornoTransactionToList(this.BL, t, getStornoTransactions))
            {
                return false;
            }

            if (transNums != null)
            {
                // Preprint searches compare the signature number, the others the transaction
                // number.
                if (Array.IndexOf(transNums, usePreprintNumbers ? t.SignatureTransNum : t.TransNum) < 0)
                {
                    return false;
                }
            }

            // Hiding divide-into drops split parts. Otherwise the "-0." base file is dropped so
            // only the parts appear.
            if (hideDivideInto && t.SplitNum > 0)
            {
                return false;
            }
            if (!hideDivideInto && transFileName.IndexOf("-0.") >= 0)
            {
                return false;
            }

            if (tableIDs != null)
            {
                TransTable transTable = t.Table;
                // A transaction without a table never passes a table filter.
                if (transTable == null || Array.IndexOf(tableIDs, transTable.Table.ID) < 0)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
