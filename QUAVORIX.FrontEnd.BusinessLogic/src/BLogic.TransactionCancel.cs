#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Messaging;
using QUAVORIX.Persist.Base;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;

#endregion

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Questa classe rappresenta l'interfacciamento fra Windows Client e
    /// le classi di Business Logic del front-end
    /// </summary>
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        private void CloseTillNowSync(ref Transaction transaction)
        {
            // TryEnter makes a second concurrent close request return at once and do nothing,
            // instead of waiting and closing the till twice.
            if (Monitor.TryEnter(isSyncCloseTillPendingLockObject))
            {
                try
                {
                    // The operator is logged out first, so nobody can keep working on the till
                    // while it closes.
                    this.OperatorLogout();
                    // Input devices are disabled while the till closes. Barcodes read in this
                    // window are set aside by ProcessBarcode rather than added to a sale.
                    devicesDisabled = true;
                    this.IsCloseShiftInProgress = true;
                    this.MsgWarning(Trl.T("The cash register will be closed now!"), 60);
                    CloseTillAutomatically(false, ref transaction);
                }
                catch (Exception exc)
                {
                    Trace.LogException(exc);
                    this.MsgError(Trl.T("Unable to perform closing, please try again"), Int32.MaxValue);
                }
                finally
                {
                    // The finally block always re-enables the devices, clears the pending flag and
                    // releases the lock, even when the close throws. A failed close must not leave
                    // barcode input disabled or block later close requests.
                    devicesDisabled = false;
                    this.isSyncCloseTillPending = false;
                    Monitor.Exit(this.isSyncCloseTillPendingLockObject);
                }
            }
        }

        /// <summary>
        /// The pending flag is a timestamp. Reading it is true only while the enqueue time plus
        /// closeTillEnqueueSkipToleranceSec has not yet passed. For example, with a tolerance of 30
        /// and an enqueue at 10:00:00, it reads true until 10:00:30. After that a stale request no
        /// longer counts as pending.
        /// </summary>
        private bool isSyncCloseTillPending
        {
            get => this.valueOfSyncCloseTillEnqueueTimestamp.AddSeconds(this.closeTillEnqueueSkipToleranceSec) >= this.SystemTime;
            // Setting true stamps the current SystemTime. Setting false stores DateTime.MinValue,
            // so the getter reads false from then on.
            set => this.valueOfSyncCloseTillEnqueueTimestamp = value ? this.SystemTime : DateTime.MinValue;
        }

        /// <summary>
        /// Fast logout follows the till setting. It is turned off for operators who logged in with
        /// a key, and whenever a transaction exists while a multi-split (MSM) is active.
        /// </summary>
        private bool GetFastLogoutActive(Transaction transaction)
        {
            bool active = DB.Till.FastLogout;
            if (active && this.CurrentOperator != null)
            {
                active = !this.CurrentOperator.LoginWithKey;
            }
            if (transaction != null && this.MSM != null)
            {
                active = false;
            }
            return active;
        }

        private bool CancelTransaction(bool beforeLogout)
        {
            return CancelTransaction(beforeLogout, true);
        }

        public bool CancelTransaction(bool beforeLogout, bool interactive)
        {
            Trace.Trc("Cancel transaction");
            // chiudo tutti i layer popup avviati da questa funzione (combo in articoli menu)
            this.CoordinEvent(BLogicEvents.CloseAllPopupLayers);
            bool cancelAllowed = true;
            bool rollbackLayers = false;
            // Only a cancel in the total phase, and not one done before logout, is handled
            // specially here. Without MSM it just steps back to the item-entry layer and cancels
            // nothing.
            if (this.InTotalState && !beforeLogout)
            {
                // se l'utente ha scelto di fare un annullo a nella fase totale lo gestisco
                // in maniera differente, se sono in attesa di un divide into di ripristinare il
                // layer per la compilazione dello scontrino altrimenti esco subito senza durlo un annullo
                if (this.MSM != null)
                {
                    // sono in MSM, ho quindi la possibilità di uscire dal divide into
                    // ma verifico prima se si tratta del divide into o di una operazione interna del MSM
                    if (MSM.DivideIntoInProgress && !MSM.DivideIntoCanRollback)
                    {
                        // si tratta di una operazione non ripristinabile (MSM internamente alla chiusura della table somma gli importi del master sui separati)
                        if (interactive) this.MsgError(Trl.T("Divide into operation must be terminated before continuing"));
                        // operazione chiaramente non ammessa
                        return false;
                    }
                    // In MSM a rollbackable divide-into, or a split, is allowed to go on. The
                    // actual choice is made in the MSM branch further down.
                    cancelAllowed = true;
                }
                else
                {
                    // se non sono in split denaro devo selezionare la prima linea e simulare il livello corretto per attivarmi
                    this.ProcessLayerKey(Services.CoordinatorInterop.LayerNum);
                    // aggiorno la status bar, con questo metodo so che oltre al testo anche il font è tornato giusto
                    this.CoordinEvent(BLogicEvents.RefreshStatusbar);
                    // non devo eseguire un annullo, sospesione, ecc
                    cancelAllowed = false;
                }
            }
            if (cancelAllowed)
            {
                bool confirmNeeded = true; // bisogna confermare la cancellazione degli articoli?
                                           // Se stava ripartendo uno storno parziale o il MSM e' in pausa non setto nessuno stato
                if ((CurrentTransaction != null) &&
                    (CurrentTransaction.PrePrintSignatures != null ||
                    (CurrentTransaction.HasDataDefined)))
                {
                    if (!CurrentTransaction.GetCanCancel(this))
                    {
                        if (interactive) this.MsgError(Trl.T("This transaction cannot be canceled!"));
                        return false;
                    }
                    // Aborting a partial reversal (storno) and closing an MSM split need no
                    // "Cancel" permission. Every other cancel does.
                    if (CurrentTransaction.ResumeType != TransactionResumeData.DeleteTypes.StornoPartialTransaction && MSM == null)
                    {
                        if (!CheckPermission("Cancel")) return false;
                    }
                    // Se sono in MSM chiudo direttamente il multiSplit
                    if (this.MSM != null)
                    {
                        // sono in MSM, ho quindi la possibilità di uscire dal divide into
                        // alternativamente se sono nell'in split money è possibile abortire
                        // l'operazione e sospendere/resumere i rimanenti, verifico quindi quale
                        // di queste due operazioni si sta effettuando
                        if (MSM.DivideIntoInProgress && MSM.DivideIntoCanRollback)
                        {
                            // devo eseguire il rollback del divide into, quindi metto le cose
                            // nello stato corretto per ripristinare il layer
                            if (!MsgQuestion(Trl.T("Do you want to abort the divide into operation\nand resume the original transaction?"), Int32.MaxValue)) return false;
                            // faccio un rollback
                            // Ripristino dei numeri pre-stampa e fiscali, se utilizzati
                            if (CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.None && CurrentTransaction.PreprintCount == 0)
                            {
                                CurrentTransaction.ReuseDocumentNumbers(DB.Counters);
                            }
                            // rollbackLayers stops the fast logout at the end, because the
                            // operator goes back to the original transaction after the divide-into
                            // rollback.
                            rollbackLayers = true;
                            // ripristino il layer
                            this.ProcessLayerKey(Services.CoordinatorInterop.LayerNum, false);
                        }
                        else
                        {
                            // A split can be aborted only when the original transaction came from
                            // a table, since the remaining parts are suspended back onto it.
                            if (MSM.OriginalTransaction.Table != null)
                            {
                                if (!MsgQuestion(Trl.T("Do you want to abort the split operation\nand suspend the remaining transactions?"), Int32.MaxValue)) return false;
                            }
                            else
                            {
                                this.MsgInfo(Trl.T("Is not possible to abort the split operation."), Int32.MaxValue);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // controlla se è possibile eseguire un annullo
                        if (beforeLogout) { return false; }
                        string questionText = Trl.T("Do you want to cancel the current transaction?");
                        // Aborting a partial reversal uses a different question and sets
                        // confirmNeeded false. That means no journal detail and no activity log
                        // entry are written for it.
                        if (this.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                        {
                            questionText = Trl.T("Do you want to abort the current operation?");
                            confirmNeeded = false;
                        }
                        else if (!this.MC.AllowCancelTransaction(this))
                        {
                            return false;
                        }
                        // chiedo conferma dell'operazione
                        if (interactive && !MsgQuestion(questionText, Int32.MaxValue)) return false;
                    }
                    // notifica del processo di annullamento lanciata anche nel caso di multisplit
                    if (!this.PM.BeforeCancelTransaction()) { return false; }
                    // reset del negative quantity nel caso di storno
                    if (CurrentTransaction.NegativeQuantity)
                    {
                        // The negative-quantity mode of a reversal is reset before the items are
                        // counted and logged.
                        ResetNegativeQuantity(CurrentTransaction);
                    }

                    // Variable-barcode coupons in the whitelist get their status changed back, so
                    // the coupons of the cancelled sale can be used again.
                    this.ChangeStatusOfVariableBarcodeCouponsInWhitelist(CurrentTransaction, true);

                    // Activity Log
                    decimal qty = 0;
                    // The logged quantity is the sum of the safe quantities of all articles,
                    // nested ones included, taken before the transaction is re-initialised.
                    foreach (TransArticle article in CurrentTransaction.GetItems(typeof(TransArticle), true))
                    {
                        qty += article.GetSafeQuantity(this);
                    }
                    // The activity record is built now, while the transaction still holds its
                    // data. It is written only at the end, and only when confirmNeeded is set.
                    var activity = new DbActivityLog(DB.Till.ID, this.CurrentOperator);
                    if (CurrentTransaction.Table != null)
                    {
                        activity.SetDataCancelTransaction(CurrentTransaction.Total, qty, CurrentTransaction.Table.Hall.Code, CurrentTransaction.Table.Table.Code, CurrentTransaction.Table.Data.BillNum);
                    }
                    else
                    {
                        activity.SetDataCancelTransaction(CurrentTransaction.Total, qty);
                    }

                    if (confirmNeeded)
                    {
                        //Se l'operazione va confermata scrivo un dettaglio dell'annullato sulla giornale
                        JM.JournalTime(this, Trl.TS("Transaction canceled"));
                        JM.JournalTime(this, Trl.TS("Transaction amount: {0:N}", CurrentTransaction.Total));
                        if (CurrentOperator != null) JM.JournalTime(this, Trl.TS("Current operator: {0} {1}", CurrentOperator.Code, CurrentOperator.Description));
                        JM.JournalTime(this, Trl.TS("Transaction items:"));
                        this.TransactionItemsToJournal(CurrentTransaction, true);
                    }
                    if (MSM == null)
                    {
                        DBM.Suspensions.ClearSuspendedCustomer(CurrentTransaction, interactive);
                        // If clearing the suspended table is refused, the cancel stops here.
                        // Document numbers stay taken and the transaction is not re-initialised.
                        if (!this.CheckDeleteSuspendedTable(interactive, out bool tableCleared))
                        {
                            return false;
                        }
                       
                        // The persisted copy of the transaction is deleted only when a persistence
                        // store is loaded and the transaction carries persistence markers. A
                        // failed delete is only traced and does not stop the cancel.
                        if (this.PersistenceManager.IsLoaded() && CurrentTransaction.HasPersistenceMarkers(out string persistenceType, out string persistenceGuid, false))
                        {
                            var transactionDocument = CurrentTransaction.ToDocument<ITransactionDocument>(
                                this,
                                this.PersistenceManager.DocumentInstance<ITransactionDocument>(),
                                true);

                            var deleteResponse = this.PersistenceManager.Persist.DeleteTransaction(transactionDocument);
                            Trace.Trc($"Persistence: cancel transaction {(deleteResponse.Ok ? "completed" : "not possible")}");
                        }
                    }
                    if (confirmNeeded)
                        DB.InsertActivityLog(GetCurrentTransactionGUID(), activity);

                }
                //Ripristino dei numeri pre-stampa e fiscali, se utilizzati
                if (MSM == null)
                {
                    // A transaction number of zero means no document number was taken, so there is
                    // nothing to hand back. Receipt and invoice numbers are always offered for
                    // reuse outside MSM.
                    if (CurrentTransaction.TransNum != 0)
                    {
                        CurrentTransaction.ReuseDocumentNumbers(DB.Counters);
                    }
                    CurrentTransaction.ReuseReceiptNum(this, true);
                    CurrentTransaction.ReuseInvoiceNum(this, true);
                }

                this.PM.AfterCancelTransaction();
                // Display refresh is skipped for a cancel before logout. Fast logout is forced in
                // that case and otherwise follows GetFastLogoutActive.
                InitTransaction(false, true, !beforeLogout, beforeLogout || GetFastLogoutActive(CurrentTransaction), "CancelTransaction");
                // GetFastLogoutActive is called again here on the new transaction just set up by
                // InitTransaction, not on the cancelled one.
                if (GetFastLogoutActive(CurrentTransaction) && !rollbackLayers)
                {
                    this.CurrentTransaction = null;
                    this.OperatorLogout();
                }
            }
            // aggiorno la griglia degli clients, questa viene fatta anche quando si entra in questa funzione
            // per chiudere la split money in quanto vengono cancellati i clients inseriti
            RefreshTransactionItems(false);
            return true;
        }

        /// <summary>
        /// Checks for suspended tables to be deleted.
        /// </summary>
        /// <param name="interactive">If true some user interaction may be involved.</param>
        /// <param name="tableCleared">True when the table has been cleared.</param>
        private bool CheckDeleteSuspendedTable(bool interactive, out bool tableCleared)
        {
            // Returns false only when the operator may not delete the suspended table. The caller
            // must then abort the cancel. tableCleared tells whether the table was actually
            // cleared.
            tableCleared = false;
            // With persistence loaded, a table with a non-blank persistence GUID is cleared only
            // after permission and confirmation. Declining still returns true, so the cancel goes
            // on and the table stays suspended.
            if (this.PersistenceManager.IsLoaded() && (CurrentTransaction.Table != null) && 
                CurrentTransaction.GetPersistenceGuid() != null)
            {
                if (!string.IsNullOrWhiteSpace(CurrentTransaction.GetPersistenceGuid()) && (CurrentOperator != null) && CheckPermission(CurrentOperator.ID, "CancelSuspended"))
                {
                    if (interactive && this.MsgQuestion(Trl.T("Do you want to cancel the transaction suspended on the table?"), Int32.MaxValue))
                    {
                        tableCleared = true;
                        DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, false, "CancelTransaction1");
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
                    }
                }

                return true;
            }
            else
            {
                // Without persistence, only table transactions with a table GUID are checked. Each
                // block below sets transactionCanceled once one of the allowed cases holds.
                if (CurrentTransaction.Table != null && CurrentTransaction.Table.Data.GUID != null)
                {
                    // In questo caso mi basta che almeno una delle condizioni sia verificata e rientro nel caso corretto
                    // 1) Stiamo cancellando un suspend ed esso appartiene a chi fa la cancellazione e possiede il grant CancelSuspended
                    // 2) Stiamo cancellando un tavolo sbloccato per errore di noi stessi, su cui non sono stati ancora inseriti gli articoli
                    // 3) abbiamo il grant di cancellazione transazioni suspese
                    // 4) sto cancellando un tavolo svincolato di cui non abbiamo la grant per la cancellazione

                    bool transactionCanceled = false; // lo scopo della funzione è di verificare se si sta cercando di cancellare una transazione
                                                      // suspesa, il parametro serve a dire alla funzione che si tratta di una cancellazione
                                                      // come mi deriva dai differenti casi presi in considerazione della transazione
                    if (CurrentTransaction.Suspended && CurrentOperator != null && CheckPermission(CurrentOperator.ID, "CancelSuspended"))
                    {
                        // Asking the user is needed only when the table has sale items or was
                        // created on this till. Otherwise the empty table is deleted without
                        // asking. The permission check counts as a pass even if the user declines.
                        if (CurrentTransaction.GetHasSaleItemsDefined(this) || CurrentTransaction.Table.Data.CreationTillID == DB.Till.ID)
                        {
                            if (interactive && MsgQuestion(Trl.T("Do you want to cancel the transaction suspended on the table?"), Int32.MaxValue))
                            {
                                DeleteSuspendedTable();
                                tableCleared = true;
                            }
                            // in entrambi i casi la precondizione 1 è verificata per cui setto il flag di operazione
                            transactionCanceled = true;
                        }
                        else
                        {
                            DeleteSuspendedTable();

                            tableCleared = true;
                            // nemmeno in questo caso devo chiedere la conferma
                            transactionCanceled = true;
                        }
                    }
                    if (!transactionCanceled)
                    {
                        // verifico se si tratta di un caso di tavolo bloccato inavvertitamente
                        if (!CurrentTransaction.Suspended && CurrentTransaction.Table.Data.CreationTillID == DB.Till.ID)
                        {
                            CurrentTransaction.Table.Data.LastOperationTillID = DB.Till.ID;

                            tableCleared = true;
                            // se non si è ancora inserito niente nella transazione
                            DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, false, "CancelTransaction2");
                            transactionCanceled = true;
                            Trace.Trc("The operator has no grants for deleting the transaction but we delete it anyway because there are no sales item defined");
                        }
                    }
                    if (!transactionCanceled)
                    {
                        // verifico se si tratta di un caso di tavolo bloccato
                        if (CurrentTransaction.Table.Table.LockTable)
                        {
                            DBM.Suspensions.UnlockSuspendedTable(CurrentTransaction.Table,true);
                        }
                    }
                    if (!transactionCanceled)
                    {
                        if (interactive) this.MsgWarning(Trl.T("The transaction suspended on the table was not deleted\nbecause you don't have the permission."), Int32.MaxValue);
                        // operazione non ammessa
                        return false;
                    }
                    CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
                }
            }
            return true;
        }

        private void DeleteSuspendedTable()
        {
            // COMMENTO: se si sta cancellando un suspend lanciato localmente, ma sono in slave e il server è 
            // down si deve bloccare la cassa. Non si può accettare di umanare lo status perchè si rischia
            // di avere dati sporchi lato server (operazioni da rifare in backoffice, rti a cui non corrisponde niente, etc..)
            // Se veramente non si riesce a raggiungere il server mettendosi in offline, la cassa andrebbe poi riavviata
            // perchè esco dalla transazione ma il tavolo rimane bloccato quindi anche gli altri sui nodi slave non
            // verranno sbloccati e quindi potrebbero subentrare gli stessi problemi citati.
            // Per questo si preferisce notificare all'utente che deve aspettare che il server sia riacceso prima di poter cancellare la transazione
            if (NodeType == MSPNodeType.MobileDevice && !TMS.Ping(MSPNodeType.Server, false, true))
            {
                // memorizzo che devo fare comunq sblocco al prossimo contatto con lo slave
                DBM.Suspensions.LastTableUnlockedGUID = CurrentTransaction.Table.Data.GUID;
                // cancellazione comunque locale
                DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, true, "CancelTransactionLocally");
                MsgError(Trl.T("No server till available, the table has not been canceled."), Int32.MaxValue);
            }
            else
            {
                // The last operation is stamped with this till before clearing, so the change is
                // attributed to this till.
                CurrentTransaction.Table.Data.LastOperationTillID = DB.Till.ID;
                // cancellazione comunque locale
                DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, false, "CancelTransaction1");
            }
        }


        private void ProcessBarcodeKey(int keypadType, Transaction transaction)
        {
            string barcode = transaction.GetKeyBuffer(this);
            // An empty key buffer opens a keypad for up to 40 characters. keypadType 1 selects the
            // alphanumeric keypad. A cancelled keypad leaves the string empty and nothing is
            // processed.
            if (barcode == "")
            {
                KeypadResult result;
                KeypadParameters kdp = new KeypadParameters(Trl.T("Barcode"), 40);
                if (keypadType == 1)
                {
                    if (AlphaKeypad(kdp, out result))
                        barcode = result.StringValue;
                }
                else
                {
                    if (NumericKeypad(kdp, out result))
                        barcode = result.StringValue;
                }
            }
            if (barcode != "")
            {
                // Keyed barcodes are marked ManualInput. For a badge this makes the customer be
                // looked up by card number instead of by card data.
                BarcodeInfo info = new BarcodeInfo(barcode) { ManualInput = true };
                ProcessBarcode(info);
            }
        }

        #region Barcode

        /// <summary>
        /// Process the reading of a barcode on a barcode reader
        /// </summary>
        /// <param name="info">The infos on the read barcode</param>
        public void ProcessBarcode(BarcodeInfo info)
        {
            if (DevicesDisabled)
            {
                Trace.Trc("*** Barcode {0} received while input devices are disabled. Barcode discarded by BLogic", info.Barcode);
                // Barcodes read while devices are disabled are stored in DiscardedBarcodes, not
                // dropped. Barcodes without a transaction or with the till paused are dropped.
                DiscardedBarcodes.Add(info);
                return;
            }
            if (CurrentTransaction == null)
            {
                Trace.Trc("*** Barcode {0} received when CurrentTransaction is not defined. Barcode discarded", info.Barcode);
                return;
            }
            if (TillPaused)
            {
                // tastierino cassa sospesa
                Trace.Trc("*** Barcode {0} received while till is paused. Barcode discarded", info.Barcode);
                return;
            }
            // The barcode is first tried as a loyalty badge on track 0. Only when it does not
            // decode is it looked up as an article, menu or promotion.
            CardInfo cardInfo = new CardInfo(-1, false);
            cardInfo.Tracks[0] = info.Barcode;
            cardInfo.IsBarcode = true;
            if (DecodeBadge(cardInfo))
            {
                if (info.ManualInput)
                {
                    AddCustomer(null, cardInfo.CardNum, true, true);
                }
                else
                {
                    AddCustomer(cardInfo, null, true, true);
                }
            }
            else
            {
                string articleCode;
                bool isMenu;
                DbUOMUnit nextArticleUOM;
                articleCode = DB.GetArticleMenuCodeByBarcode(info, out isMenu, out nextArticleUOM);
                
                if (isMenu && articleCode != null)
                {
                    CurrentTransaction.AddMenu(this, articleCode, info);
                }
                else 
                {
                    // If no article or menu matches, the barcode is tried as a promotion
                    // activation. After that PM gets a chance to resolve it, and it may return an
                    // article code used below.
                    if (articleCode == null)
                    {
                        DbPromotion prom;
                        DbPromotionBarcode promotionBarcode;
                        if (DB.GetPromotionActivationRecordByBarcode(info, out prom, out promotionBarcode))
                        {
                            ProcessPromotionKey(prom, info, promotionBarcode);
                        }
                        else if (!this.PM.BarcodeNotFound(info, out articleCode))
                        {
                            try
                            {
                                // The reader gets a negative signal while the error shows, and is
                                // always reset in finally, even if the message throws.
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Beep);
                                // A GTIN that differs from the full barcode means the barcode
                                // carried extra data. Both values are shown so the operator can
                                // tell them apart.
                                if (info.GTIN != info.Barcode)
                                {
                                    MsgError(Trl.T("GTIN {0} not found!" +
                                        "\nFull barcode is '{1}'", info.GTIN, info.Barcode));
                                }
                                else if (prom != null &&
                                    prom.IsVariableBarcodeWithWhitelist &&
                                    !DBM.Online)
                                {
                                    MsgError(Trl.T("Cash register currently offline, variable barcode promotions cannot be accepted", info.Barcode));
                                }
                                else
                                {
                                    MsgError(Trl.T("Barcode '{0}' not found!", info.Barcode));
                                }
                            }
                            finally
                            {
                                CoordinEvent(BLogicEvents.BarcodeReaderCommand, FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.Enable);
                            }
                        }
                    }

                    // funzionalita di abilitazione articolo tramite lettura barcode
                    if (!string.IsNullOrEmpty(articleCode))
                    {
                        // When the disable-elements manager is on, scanning an article toggles
                        // whether it is enabled and never adds it to the sale. An unknown article
                        // code returns without refresh or dump.
                        if (DEM.IsEnabled)
                        {
                            // verifico se l'articolo è un fake e non faccio nessun tipo di controllo in quanto le funzionalità riguardano gli articoli reali
                            DbArticle article = DB.GetArticlesByCode(articleCode).FirstOrDefault();
                            if (article == null) return;

                            DEM.EnableDisableArticle(article.ID);
                            if (DEM.IsDisabledArticle(article))
                            {
                                MsgInfo(Trl.T("Article with barcode {0} disabled", info.Barcode));
                            }
                            else
                            {
                                MsgInfo(Trl.T("Article with barcode {0} enabled", info.Barcode));
                            }

                            return;
                        }


                        // lockBarcode keeps the next-article unit of measure and the AddArticle
                        // call together. Concurrent scans then cannot pick up each other's unit.
                        lock (lockBarcode)
                        {
                            if (nextArticleUOM != null)
                            {
                                CurrentTransaction.NextArticleUOM = nextArticleUOM;
                            }
                            CurrentTransaction.AddArticle(this, articleCode, info, FrontEnd.BusinessLogic.TransItem.EnterMode.Manually);
                        }
                    }
                }
                RefreshTransactionItems(false);
            }
            if (DB.Till.DumpTransaction)
            {
                DumpTransaction(CurrentTransaction);
                Trace.TrcFull("ProcessBarcode method => Dump current transaction.");
            }
        }
        #endregion Barcode

        private bool IsCreatedByDifferentOperator(TransItem transItem)
        {
            // True only when the item, the current operator and differing operator IDs are all
            // present. A null item or no logged-in operator gives false.
            return transItem != null && CurrentOperator != null && transItem.OperatorID != CurrentOperator.ID;
        }

        private void ProcessQuantityKey(Transaction transaction)
        {
            TransItem selItem = null;
            // While article popup layers are being processed there is no selected item, so the
            // quantity change gets null.
            if (!transaction.processArticlePopupLayersInProgress)
            {
                selItem = transaction.GetSelected();
            }
            IResult<bool> result = ChangeQuantityItem(transaction, selItem);
            Services.ResultManager.Manage(result);
        }

        private void ProcessIncrementDecrementQuantityKeys(bool isIncrement, Transaction transaction)
        {
            ClearStatusVariables(transaction, false);
            TransItem selItem = transaction.GetSelected();
            IResult<bool> result = IncrementDecrementQuantityItem(transaction, selItem, isIncrement);
            Services.ResultManager.Manage(result);
        }

        private void ProcessShowPriceKey()
        {
            ShowArticlePrice = ShowArticlePriceStatus.ToShow;
            UpdateDisplays(display => display.ShowArticlePrice());
        }

        private void ProcessShowArticleCustomAttributes(int keyParameter, int keyParameter2, Transaction transaction)
        {
            ShowArticleAttributes = true;
            TransItem selItem = transaction.GetSelected();
            if (selItem != null && selItem.ItemType == TransItem.ItemTypes.TransArticle)
            {
                ShowArticleCustomAttributes(((TransArticle)selItem).Data, keyParameter, keyParameter2);
                selItem.ClearSelection(this);
                RefreshTransactionItems(false);
            }

            // The category and template IDs are stored on the transaction even when no article is
            // selected, so the display step can use them later.
            transaction.SetCustomField("custom-attribute-category-id", keyParameter);
            transaction.SetCustomField("custom-attribute-template-id", keyParameter2);

            UpdateDisplays(display => display.ShowArticleCustomAttributes());
        }

        private void ProcessShowArticleNotesKey(Transaction transaction)
        {
            TransItem selItem = transaction.GetSelected();
            if (selItem != null && selItem.ItemType == TransItem.ItemTypes.TransArticle)
            {
                ShowArticlePrintoutNotes(selItem as TransArticle);
                selItem.ClearSelection(this);
                RefreshTransactionItems(false);
            }
            else
            {
                ShowArticleNotes = true;
                UserDisplay.ShowArticleNotes();
            }
        }

        internal void ShowArticlePrintoutNotes( TransArticle article)
        {
            if (string.IsNullOrEmpty(article.Data.PrintoutNotes))
            {
                MsgInfo(Trl.T("Article {0} {1}\nhas no printout notes set", article.Data.Code, article.GetDescription(this)));
            }
            else
            {
                MsgInfo(Trl.T("Printout notes for article\n{0} {1}:\n{2}",article.Data.Code, article.GetDescription(this), article.Data.PrintoutNotes));
            }
            ShowArticleNotes = false;
            UserDisplay.Clear();
        }
        internal void ShowArticleCustomAttributes(DbArticle article, int categoryID, int templateID)
        {
            string data = DB.SerializeArticleCustomAttributes(article,categoryID);
            Core.Debug.Trace.Trc("XML for article custom attributes printing\n" + data);

            string templateData = DB.GetTemplateByIDOrFile(templateID, null);
            // Printing happens only when a non-blank template exists and the bill preview returns
            // true.
            if (templateData.Trim() != "")
            {
                // trasformo il template con gli XML
                string xmlOut = TransformXmlData(data, templateData);
                // se previewBill da esito positivo alora stampo
                if ((bool)CoordinEvent(BLogicEvents.PreviewBill, new PrinterPreviewParameters(xmlOut, true)))
                {
                    this.PrintBill01(xmlOut);
                }
            }
            ShowArticleAttributes = false;
            UserDisplay.Clear();
        }


        private void ProcessShowSuspensionInfo(Transaction transaction)
        {
            if (transaction == null || !transaction.GetHasSaleItemsDefined(this))
            {
                MsgInfo(Trl.T("No information can be displayed for the current transaction"));
                return;
            }
            ChoiceListParameters ckp = new ChoiceListParameters(Trl.T("Suspension information"), true, "ProcessShowSuspensionInfo");
            ckp.HeightPercent = 100; // screen height
            ckp.AddItem(Trl.T("Transaction created on: {0:g}", transaction.CreationTimestamp));
            DbOperator oper = DB.GetOperatorByID(transaction.OperatorID);
            if (oper != null)
            {
                ckp.AddItem(Trl.T("  by operator: {0} - {1}", oper.Code, oper.Description));
            }
            // display last suspension timestamp when table is suspended
            if (transaction.Table != null && transaction.Suspended)
            {
                ckp.AddItem(Trl.T("Last suspension: {0:g}", transaction.Table.Data.LastOperationTimestamp));
            }
            
            ckp.AddItem("*StrikeoutLine*");
            // MinValue marks "no header printed yet", so the first item always gets a time and
            // operator line, with no separator above it.
            DateTime prevTime = DateTime.MinValue;
            int prevOpId = -1;
            List<TransItem> allItems = new List<TransItem>();
            foreach (TransItem ti in transaction.GetTransactionItems<TransItem>(true, null))
            {
                if (ti.ItemType == TransItem.ItemTypes.TransArticle || ti.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    allItems.Add(ti);
                }
            }
            // sort by timestamp
            allItems.Sort(new SuspensionInfoComparer());
            foreach (TransItem ti in allItems)
            {
                bool addTime = false;
                // A new header line is added when the minute, hour or date changes, or when the
                // operator changes. Items in the same minute by the same operator share one
                // header.
                if (prevTime == DateTime.MinValue) addTime = true;
                else if (prevTime.Date != ti.CreationTimestamp.Date) addTime = true;
                else if (prevTime.Hour != ti.CreationTimestamp.Hour || prevTime.Minute != ti.CreationTimestamp.Minute) addTime = true;
                if (addTime || ti.OperatorID != prevOpId)
                {
                    if (prevTime > DateTime.MinValue) ckp.AddItem("*DotStrikeoutLine*");
                    string timeLine = Trl.T("{0:g}", ti.CreationTimestamp);
                    oper = DB.GetOperatorByID(ti.OperatorID);
                    if (oper != null)
                    {
                        timeLine += string.Format("   {0}-{1}", oper.Code, oper.Description);
                    }
                    ckp.AddItem(timeLine);
                    prevTime = ti.CreationTimestamp;
                    prevOpId = ti.OperatorID;
                }
                if (ti.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    TransArticle art = (TransArticle)ti;
                    string description = "";
                    // A leading "* " marks articles that belong to a menu.
                    if (art.BelongsToMenu)
                    {
                        description = "* ";
                    }
                    ckp.AddItem(description + art.GetDescription(this));
                }
                else if (ti.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    TransMenu menu = (TransMenu)ti;
                    ckp.AddItem(menu.GetDescription(this));
                }
            }
            ckp.AddItem("*DotStrikeoutLine*");
            ChoiceList(ckp);
        }

        private void ProcessPriceKey(Transaction transaction)
        {
            TransItem selItem = transaction.GetSelected();
            IResult<bool> result = ChangePriceItem(transaction, selItem);
            Services.ResultManager.Manage(result);
        }

        private void ProcessResumeOldPriceKey(Transaction transaction)
        {
            // Restoring an old price needs ApprovePriceChange on both the shop and the article.
            // Frozen articles are refused.
            if (!DB.Shop.ApprovePriceChange)
            {
                MsgError(Trl.T("This function is not allowed in this shop"));
                return;
            }
            TransArticle art = (transaction.GetSelected() as TransArticle);
            if (art == null)
            {
                MsgError(Trl.T("No article selected"));
                return;
            }
            if (art.IsFrozen())
            {
                MsgError(Trl.T("Cannot resume old price for a frozen article"));
                return;
            }
            if (!art.Data.ApprovePriceChange)
            {
                MsgError(Trl.T("This function is not allowed for this article"));
                return;
            }
            DbNewPriceApproval[] appr = DB.GetNewPriceApprovals(art.Data, this.BookkeepingDate);
            // When PM handles the approvals, this method stops here, before the empty-list check.
            if (PM.BeforeApproveArticlePrices(art, appr, true)) return;
            if (appr == null || appr.Length == 0)
            {
                MsgError(Trl.T("There is no old price for this article"));
                return;
            }
            // Prices are reloaded for the transaction's price level, or the till's default price
            // level, at the transaction creation time. An article with no price then stops
            // quietly.
            art.RefreshPrices(this, ConvertPricelevel(transaction.CreationTimestamp, transaction != null && transaction.Pricelevel != null ? transaction.Pricelevel.ID : DB.Till.DefaultPricelevelID), DB.Till.ShopId, false); // devo prendere i prezzi in base al pricelevel
            if (art.Prices.Length == 0) return;
            // store current active price
            decimal newPrice = art.CalculateUnitPrice(this, true);
            MessageBoxParameters msgBoxParam = null;
            foreach (DbNewPriceApproval approval in appr)
            {
                // for the moment only one pricelevel
                // in the future I should select the right one
                if (approval.PricelevelID == art.GetUsedPricelevelID(this))
                {
                    msgBoxParam = new MessageBoxParameters(Trl.T("Choose the price for the article {0}", art.Data.Description), MessageBoxParameters.Icons.Question);
                    msgBoxParam.ButtonsWidth = msgBoxParam.ButtonsWidth * 135 / 100; // enlarge buttons
                    msgBoxParam.ButtonsHeight = msgBoxParam.ButtonsHeight * 130 / 100; // enlarge buttons
                    msgBoxParam.ButtonsText.Clear();
                    int askAgainId = -1;
                    // The NEW button is left out when it equals the old price. Button indexes are
                    // therefore taken from the list count, not fixed numbers. For example, with no
                    // NEW button OLD is 0, and "ask again" becomes 1 instead of 2.
                    if (newPrice != approval.OldPrice)
                    {
                        msgBoxParam.ButtonsText.Add(Trl.T("Use the NEW price:\n{0:N}", newPrice));
                    }
                    msgBoxParam.ButtonsText.Add(Trl.T("Use the OLD price:\n{0:N}", approval.OldPrice));
                    int useOldPriceId = msgBoxParam.ButtonsText.Count - 1;
                    //the "ask me later" feature is available also in undo previous selection, because of multiusage of the button UndoOldPrice
                    if (approval.ApprovalTimestamp.HasValue && CheckPermission("ApproveNewPrice", true))
                    {
                        msgBoxParam.ButtonsText.Add(Trl.T("Use the OLD price:\n{0:N}\nand ask me again", approval.OldPrice));
                        askAgainId = msgBoxParam.ButtonsText.Count - 1;
                    }
                    int response = QUAVORIX.Utilities.SafeConvert.ToInt32(MessageBox(msgBoxParam));
                    // 0,1 = 1a e 2a scelta (new, old price)
                    // 2 = scelta ask me again
                    if (response == useOldPriceId || response == askAgainId)
                    {
                        // if the "use old price" option is selected, replace the new articles with the old price
                        foreach (DbPrice p in art.Prices)
                        {
                            foreach (DbNewPriceApproval origApproval in appr)
                            {
                                if (p.PricelevelID == origApproval.PricelevelID)
                                {
                                    p.Price = origApproval.OldPrice;
                                    p.OriginalPrice = null;
                                    break;
                                }
                            }
                        }
                    }
                    // Clearing approval_timestamp makes the back office ask for the price choice
                    // again. The central database is written only while online, and a failure
                    // switches the till offline.
                    if (response == askAgainId)
                    {
                        // call for update function
                        // setting approvalTimestamp to NULL we tell the back-office to
                        // ask the user again for choosing the right price
                        string sql = $"UPDATE price_change_approvals SET approval_timestamp = NULL WHERE shop_id={DB.Shop.ID} AND article_id={art.Data.ID} AND pricelevel_id={approval.PricelevelID}";
                        // only try for offline update if the control thinks we're online
                        if (DBM.Online)
                        {
                            try
                            {
                                DB.CentralDbExecuteNonQuery(sql);
                            }
                            catch (Exception e)
                            {
                                DBM.GoOffline(this, e, false);
                            }
                        }
                        // for safety update local database, so that next change price will be correct
                        DB.ExecuteNonQuery(sql);
                        MSP.ExecuteSqlStatements(new string[] { sql });

                    }
                    transaction.CalculateTransTotal(this);
                    // all done
                    UpdateDisplays(display => display.Article(art));
                    RefreshTransactionItems(false);
                    break;
                }
            }
            // A null msgBoxParam means no approval matched the article's price level, so no dialog
            // was shown.
            if (msgBoxParam == null) MsgError(Trl.T("There is no old price for this article"));
        }
    }
}
