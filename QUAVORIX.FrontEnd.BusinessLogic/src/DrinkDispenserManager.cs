/*
 * Keeps an in-memory list of drink dispensers, local ones (no gateway address) and ones reached
 * through a gateway address, and moves credits and debits between transactions and those
 * dispensers. DrinkDispenserManager fills the list through RegisterLocalDrinkDispensers and
 * RegisterRemoteDrinkDispenser and looks entries up by code. SendCredits walks a transaction's
 * articles and calls SendCredit for each eligible one. ProcessEvent checks an incoming debit
 * against the database and then writes it to a suspended table or queues it on the dispenser. Each
 * DrinkDispenser caches its database record and conversion tables, and a local one keeps its
 * pending debits in a DebitCollection that is saved to an XML file after every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.Compression;
using QUAVORIX.Update.Components;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.SharedData;
using QUAVORIX.Persist;
using QUAVORIX.Serialization;
using QUAVORIX.FrontEnd.LocalDatabase;
using System.IO;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.GraphicsHelper;
using Serializator = QUAVORIX.Serialization.XMLs.Serializator;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Lookups by code return the first match, so the list should hold at most one entry per code.
    /// Both register methods look for an existing entry before they add one.
    /// </summary>
    public class DrinkDispenserManager
    {
        private readonly BLogic BL;

        /// <summary>
        /// Created once in the constructor and never replaced. It holds local entries (null gateway
        /// address) and remote entries side by side.
        /// </summary>
        private readonly List<DrinkDispenser> drinkDispensers;

        public List<DrinkDispenser> DrinkDispensers
        {
            get
            {
                // Returns a new list, so callers cannot add or remove entries in the internal one.
                // The DrinkDispenser objects inside are the same instances the manager uses.
                return drinkDispensers == null ? new List<DrinkDispenser>() : new List<DrinkDispenser>(drinkDispensers);
            }
        }

        public DrinkDispenserManager(BLogic bl)
        {
            BL = bl;
            drinkDispensers = new List<DrinkDispenser>();
        }

        /// <summary>
        /// Returns null when no registered entry has this code, and every caller must handle that.
        /// </summary>
        private DrinkDispenser GetDrinkDispenser(int code)
        {
            return drinkDispensers.Where(d => d.Code == code).FirstOrDefault();
        }

        /// <summary>
        /// Sends the signal to the network that
        /// the local drink dispensers are running.
        /// </summary>
        public void BroadcastLocalDrinkDispensers()
        {
            // Entries with a gateway address are skipped. Each local entry is reported with its
            // current Active flag, whether that is true or false.
            foreach (DrinkDispenser dispenser in drinkDispensers)
                if (dispenser.GatewayAddress == null) // is local
                    BL.MSP.NotifyDrinkDispenser(dispenser.Code, dispenser.Active);
        }

        /// <summary>
        /// Add the local drink dispensers, 
        /// if they were not added yet
        /// </summary>
        public void RegisterLocalDrinkDispensers()
        {
            // A null result means there is nothing to register, and the existing list is left
            // unchanged.
            int[] drinkDispenserCodes = (int[])BL.CoordinEvent(BLogic.BLogicEvents.GetAvailableDrinkDispensers, null, null);

            if (drinkDispenserCodes == null)
                return;

            for (int i = 0; i < drinkDispenserCodes.Length; i++)
            {
                // A code missing from the database gets an error message and is skipped, and the
                // loop goes on with the next code.
                DbDrinkDispenser dbDrinkDispenser = BL.DB.GetDrinkDispenserByCode(drinkDispenserCodes[i]);

                if (dbDrinkDispenser == null)
                {
                    BL.MsgError(Trl.T("The drink dispenser {0} is not defined in the database.", drinkDispenserCodes[i]));
                    continue;
                }

                // An entry that was first registered as remote is only refreshed here. Its gateway
                // address is readonly, so it stays remote.
                DrinkDispenser drinkDispenser = GetDrinkDispenser(dbDrinkDispenser.Code);
                if (drinkDispenser == null)
                {
                    drinkDispensers.Add(new DrinkDispenser(BL, dbDrinkDispenser.Code, null));
                }
                else
                {
                    drinkDispenser.RefreshData(dbDrinkDispenser.Code);
                }
            }
        }

        /// <summary>
        /// Register a drink dispenser from another Till
        /// This method is public because the same drink dispenser might
        /// be registered twice (one time as local, and then as remote).
        /// </summary>
        public void RegisterRemoteDrinkDispenser(int code, bool active, string gatewayAddress)
        {
            // A new code is added with this gateway. An existing entry keeps its original gateway
            // address, so a dispenser registered as local first stays local. A new entry starts
            // Enabled and Active through the field initializers, whatever the active argument is.
            DrinkDispenser drinkDispenser = GetDrinkDispenser(code);
            if (drinkDispenser == null)
            {
                Trace.Trc("Remote drink dispenser {0} registered to {1}", code, gatewayAddress);
                drinkDispensers.Add(new DrinkDispenser(BL, code, gatewayAddress));
            }
            else
            {
                // Only active=true changes the existing entry's state, and it re-enables the
                // entry. active=false leaves Enabled and Active as they are.
                if (active)
                    drinkDispenser.Enabled = true;
                drinkDispenser.RefreshData(code);
            }
        }

        /// <summary>
        /// Unregisters all remote drink dispensers attached to a remote Till
        /// </summary>
        public void UnregisterRemoteDrinkDispenser(string gatewayAddress)
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited. The comparison
            // is a string value match, so passing null matches every local entry.
            for (int i = drinkDispensers.Count - 1; i >= 0; i--)
            {
                DrinkDispenser drinkDispenser = drinkDispensers[i];
                if (drinkDispenser.GatewayAddress == gatewayAddress)
                {
                    Trace.Trc("Remote drink dispenser {0} attached to from {1} removed", drinkDispenser.Code, gatewayAddress);
                    drinkDispensers.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns false only when a credit fails and the user is not allowed, or declines, to
        /// disable that dispenser. Every other path, including all skip paths, returns true. Each
        /// return path except the last calls AbortSendCreditToDrinkDispenser. Only the path that
        /// reaches the end calls AfterSendCreditToDrinkDispenser.
        /// </summary>
        public virtual bool SendCredits(Transaction transaction)
        {
            // When BeforeSendCreditToDrinkDispenser returns true, nothing is sent, the abort call
            // is made, and success is reported.
            if (BL.PM.BeforeSendCreditToDrinkDispenser(transaction))
            {
                BL.PM.AbortSendCreditToDrinkDispenser(transaction);
                return true;
            }

            // If no production center has a nonzero DrinkDispenserID, no article can be routed to
            // a dispenser, so the whole pass is aborted.
            bool pcFound = false;
            for (int i = 0; i < BL.DB.ProductionCenters.Length; i++)
            {
                if (BL.DB.ProductionCenters[i].DrinkDispenserID != 0)
                {
                    pcFound = true;
                    break;
                }
            }

            if (!pcFound)
            {
                BL.PM.AbortSendCreditToDrinkDispenser(transaction);
                return true;
            }

            // Stays 0 for a transaction without a table. It is passed with the production center
            // ID when resolving the redirected production center.
            int tableHallID = 0;
            TransTable table = transaction.Table;
            if (table != null) //It is an entire table transaction
                tableHallID = table.Table.HallID;

            // Example: a new article with PrintedStatus Waiting is sent, and it is then marked as
            // entered by the dispenser, so a second call skips it. If it is later deleted in this
            // session, it is picked up again and DrinkDispenser.SendCredit sends it with a negated
            // quantity.
            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                if (article.Data.ProductionCenters.Count == 0)
                    continue;

                // A deleted article is sent only if it was earlier marked as entered through the
                // dispenser. A non-deleted article is sent only while it is Waiting, not Deleted,
                // and not already marked.
                if (article.DeletedInThisSession)
                {
                    if (article.Entered != TransItem.EnterMode.DrinkDispenser) //Ignore deleted items not sent to the drink dispenser
                        continue;
                }
                else if (article.PrintedStatus != TransArticle.PrintedStatuses.Waiting || article.Deleted || article.Entered == TransItem.EnterMode.DrinkDispenser)
                {
                    continue;
                }

                // Only the article's first production center is considered, after redirection for
                // the table's hall.
                int pcID = article.Data.ProductionCenters[0].ID;
                DbProductionCenter pc = BL.DB.GetRedirectedProductionCenterByID(pcID, tableHallID);

                // Articles whose resolved production center has no dispenser are left untouched
                // and are not marked.
                if (pc != null && pc.DrinkDispenserID != 0)
                {
                    // A disabled dispenser is only traced. The article still falls through to the
                    // marking below, so it will not be offered to the dispenser again.
                    if (!BL.DDM.GetDrinkDispenserEnabled(pc.DrinkDispenserID))
                    {
                        Trace.Trc(
                            "Drink dispenser manager. The article {0} {1} has not been sent to production center ID {2} because it is disabled",
                            article.Data.Code,
                            article.Data.Description,
                            pc.DrinkDispenserID
                            );
                    }
                    else
                    {
                        string errorMessage;
                        bool conversionError;

                        // On failure, errorMessage is always set, because the manager's SendCredit
                        // fills it on both of its false paths.
                        if (!SendCredit(pc.DrinkDispenserID, article, out errorMessage, out conversionError))
                        {
                            DbDrinkDispenser drinkDispenser = BL.DB.GetDrinkDispenserByID(pc.DrinkDispenserID);
                            // Stays true, and so aborts the pass, unless the database record
                            // allows disabling and either the failure was a conversion error or
                            // the user agrees to disable the dispenser.
                            bool MessageError = true;
                            if (drinkDispenser != null && drinkDispenser.CanDisable)
                            {
                                // A conversion error with CanDisable only shows the message.
                                // Processing goes on and the article is still marked below.
                                if (conversionError)
                                {
                                    BL.MsgError(errorMessage);
                                    MessageError = false;
                                }
                                else if (BL.MsgQuestion(Trl.T("The drink dispenser {0} is not answering\nand it is not possible to unlock the article {1}.\nDo you want to disable the drink dispenser management\nuntil next login?", drinkDispenser.Description, article.Data.Description)))
                                {
                                    SetDrinkDispenserEnabled(pc.DrinkDispenserID, false);
                                    Trace.Trc(
                                        "Drink dispenser manager. The article {0} {1} has not been sent to production center ID {2} because it is disabled",
                                        article.Data.Code,
                                        article.Data.Description,
                                        pc.DrinkDispenserID
                                        );
                                    MessageError = false;
                                }
                            }

                            // The pass is aborted at the first failing article. Articles already
                            // handled earlier in the loop keep their dispenser mark.
                            if (MessageError)
                            {
                                BL.MsgError(errorMessage);
                                BL.PM.AbortSendCreditToDrinkDispenser(transaction);
                                return false;
                            }
                        }
                    }

                    // Reached on success, for a disabled dispenser, and after a failure the user
                    // accepted. From then on, the filter above skips this article unless it is
                    // deleted in this session.
                    article.Entered = TransItem.EnterMode.DrinkDispenser;
                }
            }

            BL.PM.AfterSendCreditToDrinkDispenser(transaction);
            return true;
        }

        /// <summary>
        /// Only sets Enabled. Its setter changes Active only when given false, so Active flags are
        /// left as they are.
        /// </summary>
        public void EnableAllDrinkDispensers()
        {
            foreach (DrinkDispenser dispenser in drinkDispensers)
                dispenser.Enabled = true;
        }

        /// <summary>
        /// Affects only the first entry with this code, and an unknown code does nothing. Setting
        /// Active on an inactive local entry notifies BL.MSP and forces Enabled back to true.
        /// </summary>
        public void ActivateDrinkDispenser(int drinkDispenserCode)
        {
            foreach (DrinkDispenser dispenser in drinkDispensers)
            {
                if (dispenser.Code == drinkDispenserCode)
                {
                    dispenser.Active = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The ID must exist in the database, because its record is read without a null check. It
        /// is then mapped to a code to find the registered entry.
        /// </summary>
        public bool SendCredit(int dispenserID, TransArticle article, out string errorMessage, out bool conversionError)
        {
            conversionError = false;
            DbDrinkDispenser drinkDispenser = BL.DB.GetDrinkDispenserByID(dispenserID);
            errorMessage = null;
            DrinkDispenser dispenser = GetDrinkDispenser(drinkDispenser.Code);

            // The record exists but no entry with its code is registered, for example because a
            // remote till has not registered it or its gateway was unregistered.
            if (dispenser == null)
            {
                errorMessage = Trl.T("Drink dispenser {0}-{1} is not available\nCheck the network and the till where it is connected.", drinkDispenser.Code, drinkDispenser.Description);
                return false;
            }

            string ecrErrorMessage;
            if (!dispenser.SendCredit(article, out ecrErrorMessage, out conversionError))
            {
                errorMessage = Trl.T(
                    "Error sending a credit for article {0}\nto drink dispenser {1}-{2}",
                    article.Data.Description,
                    drinkDispenser.Code,
                    drinkDispenser.Description
                    );
                // The inner message is added under the generic one. A null inner message differs
                // from "" and would add just a line break.
                if (ecrErrorMessage != "")
                    errorMessage += "\n" + ecrErrorMessage;

                return false;
            }

            return true;
        }

        /// <summary>
        /// IDs with no registered entry are ignored. Passing false also clears Active through the
        /// Enabled setter.
        /// </summary>
        public void SetDrinkDispenserEnabled(int dispenserID, bool enabled)
        {
            DbDrinkDispenser drinkDispenser = BL.DB.GetDrinkDispenserByID(dispenserID);
            DrinkDispenser dispenser = GetDrinkDispenser(drinkDispenser.Code);
            if (dispenser != null)
                dispenser.Enabled = enabled;
        }

        public bool GetDrinkDispenserEnabled(int dispenserID)
        {
            DbDrinkDispenser drinkDispenser = BL.DB.GetDrinkDispenserByID(dispenserID);
            DrinkDispenser dispenser = GetDrinkDispenser(drinkDispenser.Code);
            // An unregistered dispenser counts as enabled, so SendCredits still tries it and
            // SendCredit then reports it as not available.
            return dispenser == null || dispenser.Enabled;
        }

        /// <summary>
        /// The first tuple value is true only when the debit was written to the table that
        /// currentTransaction has open and that transaction was reloaded. Every discard or queue
        /// path returns false with the transaction passed in.
        /// </summary>
        public (bool drinkDispenserTransactionChanged, Transaction transaction) ProcessEvent(Transaction currentTransaction, DrinkDispenserDebit debit)
        {
            // DrinkDispenserCodes must hold at least one code, since the first one is read here
            // and in the log below.
            if (debit.Offline)
            {
                DbDrinkDispenser badEcr = BL.DB.GetDrinkDispenserByCode(debit.DrinkDispenserCodes[0]);
                if (badEcr != null)
                    BL.MsgError(Trl.T("The drink dispenser {0}-{1} is not answering\nCheck cables and power!", badEcr.Code, badEcr.Description), 30);
                return (false, currentTransaction);
            }

            // A zero-quantity debit is dropped without logging or an error record.
            if (debit.Quantity == 0)
                return (false, currentTransaction);

            // Tries each code in order until one has a mapping for the dispenser article, and
            // stops early at the first unregistered code, leaving drinkDispenser null. Example:
            // with codes [5, 7], where 5 has no mapping and 7 does, ArticleCode and the factor
            // come from 7's table. ConvertArticleCode changes Quantity only on a match, so the
            // factor is applied once.
            DrinkDispenser drinkDispenser = null;
            foreach (int ddc in debit.DrinkDispenserCodes)
            {
                drinkDispenser = GetDrinkDispenser(ddc);
                if (drinkDispenser == null)
                    break;
                drinkDispenser.ConvertArticleCode(debit);
                if (debit.ArticleCode != null)
                    break;
            }

            if (drinkDispenser != null)
            {
                // Starts again from the first code and rewrites OperatorCode in place. An unmapped
                // code comes back unchanged, so a nonzero code stops at the first dispenser.
                // Example: unmapped 12 gives "12", then 12, which is nonzero, so the loop stops.
                // Afterwards, drinkDispenser is the last entry checked here, which can differ from
                // the one that converted the article.
                foreach (int ddc in debit.DrinkDispenserCodes)
                {
                    drinkDispenser = GetDrinkDispenser(ddc);
                    if (drinkDispenser == null)
                        break;
                    debit.OperatorCode = SafeConvert.ToInt32(drinkDispenser.ConvertOperatorCode(debit.OperatorCode));
                    if (debit.OperatorCode != 0)
                        break;
                }
            }

            // Logged before any check, so discarded debits also appear with their converted
            // article code, quantity and operator.
            Trace.Log(
                "Drink dispenser {0} debit received. Article={1}, Quantity={2}, Operator={3}, Table={4}, BillNum={5}, QUAVORIXArticle='{6}'",
                debit.DrinkDispenserCodes[0],
                debit.DrinkDispenserArticleCode,
                debit.Quantity,
                debit.OperatorCode,
                debit.TableCode,
                debit.BillNum,
                debit.ArticleCode
                );

            DbDrinkDispenserError err;
            // Null here means an unregistered code was reached in one of the two loops above.
            if (drinkDispenser == null)
            {
                BL.MsgError(Trl.T("Drink dispenser {0} not found", debit.DrinkDispenserCodes[0]));
                return (false, currentTransaction);
            }
            // Receiving a debit counts as proof the dispenser is alive. For an inactive local
            // entry this sends a notification and re-enables it.
            drinkDispenser.Active = true;

            debit.Timestamp = BL.SystemTime;

            // Filled in once and stored only on the discard paths below, each with its own
            // ErrorType. The quantity stored is the converted one.
            err = new DbDrinkDispenserError();
            err.DrinkDispenserID = drinkDispenser.ID;
            err.DispenserArticleCode = debit.DrinkDispenserArticleCode;
            err.Quantity = Convert.ToInt32(debit.Quantity);
            err.DispenserOperatorCode = debit.OperatorCode;
            err.ErrorDate = debit.Timestamp;

            if (debit.ArticleCode == null)
            {
                err.ErrorType = DbDrinkDispenserError.ErrorTypes.ArticleNotFound;
                BL.DB.InsertDrinkDispenserError(err);
                BL.MsgError(Trl.T("The drink dispenser article {0} is not defined.\nDefine a QUAVORIX article in Drink Dispenser configuration to avoid other errors.\nTHIS DEBIT IS DISCARDED.", debit.DrinkDispenserArticleCode));
                return (false, currentTransaction);
            }

            // The article must exist, have no UOM group, and have either no measure unit or one of
            // type QUAVORIXArticle. A nonzero MeasureUnitID must resolve, because its record is
            // read without a null check.
            DbArticle article = BL.SelectArticleByCode(debit.ArticleCode, currentTransaction?.Pricelevel?.ID, true);
            if (article == null || (article.UOMGroupID != 0 || (article.MeasureUnitID > 0 && BL.DB.GetMeasureUnitByID(article.MeasureUnitID).Type != DbMeasureUnit.MeasureUnitTypes.QUAVORIXArticle)))
            {
                err.ErrorType = DbDrinkDispenserError.ErrorTypes.ArticleInvalid;
                BL.DB.InsertDrinkDispenserError(err);
                BL.MsgError(Trl.T("The drink dispenser article {0} cannot be sold with this till.\nDefine a QUAVORIX article that can be sold to avoid other errors.\nTHIS DEBIT IS DISCARDED.", debit.DrinkDispenserArticleCode));
                return (false, currentTransaction);
            }

            DbPrice[] prices = null;
            // Without a current transaction, the till's bookkeeping date and the system date are
            // used instead. The online branch picks one of the two dates by
            // PriceChangeByBookkeepingDate, and the offline branch always uses the bookkeeping
            // date.
            DateTime priceDate = currentTransaction != null ? currentTransaction.BookkeepingDate : BL.BookkeepingDate;
            DateTime transDate = currentTransaction != null ? currentTransaction.GetTransDate(BL).Date : BL.SystemTime.Date; // if DrinkDispencer waits for some time, the price of the PM_Ppe offers based on some attribute must be the one valid when the article is sent

            // Both branches read the article again, replacing the one checked above, and load its
            // prices for the transaction's price level or the till's default.
            if (BL.DBM.Online)
            {
                BL.DB.GetArticleAndPricesByCode(debit.ArticleCode, currentTransaction, out article, out prices, BL.DB.SystemParameters.PriceChangeByBookkeepingDate ? priceDate : transDate);
            }
            else
            {
                article = BL.SelectArticleByCode(debit.ArticleCode, currentTransaction?.Pricelevel?.ID, true);
                if (article != null)
                    prices = BL.DB.GetPricesByArticleID(article.ID, currentTransaction?.Pricelevel?.ID ?? BL.DB.Till.DefaultPricelevelID, BL.DB.Till.ShopId, priceDate);
            }

            // A null prices array makes this comparison false, so only a non-null empty array
            // discards the debit.
            if (prices?.Length == 0)
            {
                err.ErrorType = DbDrinkDispenserError.ErrorTypes.ArticleInvalid;
                BL.DB.InsertDrinkDispenserError(err);
                BL.MsgError(Trl.T("The drink dispenser article {0} cannot be sold because the prices are not defined.\nDefine a QUAVORIX article prices that can be sold to avoid other errors.\nTHIS DEBIT IS DISCARDED.", debit.DrinkDispenserArticleCode));
                return (false, currentTransaction);
            }


            // OperatorID is set only for an existing, active operator whose code equals the
            // converted operator code. If it is still 0 afterwards, the debit is discarded.
            DbOperator op = BL.DB.GetOperatorByCode(debit.OperatorCode.ToString());
            if (op != null && op.IsActive)
                debit.OperatorID = op.ID;

            if (debit.OperatorID == 0)
            {
                err.ErrorType = DbDrinkDispenserError.ErrorTypes.OperatorNotFound;
                BL.DB.InsertDrinkDispenserError(err);
                BL.MsgError(Trl.T("The drink dispenser debit for article {0}, quantity {1}\nwas generated by operator {2} that is not present in QUAVORIX!\nDefine a QUAVORIX operator with this code to avoid other errors\nTHIS DEBIT IS DISCARDED.", debit.ArticleCode, debit.Quantity, debit.OperatorCode));
                return (false, currentTransaction);
            }

            // An unknown table code leaves TableID unset. The debit is then queued, and GetDebits
            // later reports that the table does not exist.
            if (debit.TableCode != 0)
            {
                DbTable table = BL.DB.GetTableByCode(debit.TableCode.ToString());
                if (table != null)
                    debit.TableID = table.ID;
            }

            if (debit.TableID != 0)
            {
                // The lock string is the same for Lock and Release, and Release runs only when
                // Lock returned true. An exception in this block propagates, so opCanWorkOnTable
                // is always assigned when it is read below.
                bool locked = false;
                bool opCanWorkOnTable;
                try
                {
                    DbSuspendedTable table;
                    BL.DBM.Suspensions.GetSuspendedTable(debit.TableID, debit.BillNum, true, out table);
                    locked = BL.DBM.Suspensions.Lock("ProcessEvent(DrinkDispenserDebit debit)");

                    opCanWorkOnTable = BL.DBM.Suspensions.CanOperatorWorkOnTable(debit.TableID, debit.OperatorID, table, false);
                }
                finally
                {
                    if (locked)
                        BL.DBM.Suspensions.Release("ProcessEvent(DrinkDispenserDebit debit)");
                }

                // A failed write to the table (retrieve or suspend) is treated like a refusal, and
                // the debit is queued instead.
                if (opCanWorkOnTable)
                    opCanWorkOnTable = AddDebitToTable(debit);

                // When the debit went into the table the caller has open, the caller's transaction
                // is reloaded so it shows the new article.
                if (opCanWorkOnTable && currentTransaction?.Table != null && debit.TableID != 0 && debit.TableID == currentTransaction.Table.Table.ID)
                {
                    BL.DBM.Suspensions.RetrieveTable(ref currentTransaction, debit.TableID, debit.BillNum, operatorId: debit.OperatorID);
                    return (true, currentTransaction);
                }
                else
                {
                    // A debit written to another table only raises SuspendedTablesChanged. A
                    // refused one is queued with its TableID set, so GetDebits later tells the
                    // operator the table could not be used.
                    if (opCanWorkOnTable) // The changes to the tables are propagated automatically by the network
                        BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
                    else
                        drinkDispenser.AddDebit(debit);
                }
            }
            else
            {
                // Debits without a table wait on the dispenser until the operator collects them
                // through GetDebits.
                drinkDispenser.AddDebit(debit);
            }

            return (false, currentTransaction);
        }

        /// <summary>
        /// Builds a fresh transaction with a new item ID, loads the table into it, updates the
        /// audit fields, adds the article, and suspends the table again with three attempts.
        /// Returns false if loading or suspending fails.
        /// </summary>
        bool AddDebitToTable(DrinkDispenserDebit debit)
        {
            Transaction t = new Transaction(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL );
            t.IsDrinkDispenserTransaction = true;

            if (BL.DBM.Suspensions.RetrieveTable(ref t, debit.TableID, debit.BillNum, operatorId: debit.OperatorID))
            {
                // The creation operator is set only when the table has none, while the
                // last-operation operator, till and time are always overwritten.
                if (t.Table.Data.CreationOperatorID == 0)
                    t.Table.Data.CreationOperatorID = debit.OperatorID;
                t.Table.Data.LastOperationOperatorID = debit.OperatorID;
                t.Table.Data.LastOperationTillID = BL.DB.Till.ID;
                t.Table.Data.LastOperationTimestamp = BL.SystemTime;

                AddArticleToTransaction(t, debit);

                if (!BL.DBM.Suspensions.SuspendTableRetry(t, false, 3))
                    return false;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The EnterMode DrinkDispenser and the Analyzed status keep SendCredits from sending this
        /// article back as a credit, unless it is deleted in this session.
        /// </summary>
        private TransArticle AddArticleToTransaction(Transaction transaction, DrinkDispenserDebit debit)
        {
            TransArticle newArticle = transaction.AddArticle(BL, debit.ArticleCode, null, TransItem.EnterMode.DrinkDispenser);
            newArticle.SetQuantity(BL, debit.Quantity);
            newArticle.OperatorID = debit.OperatorID;
            newArticle.SetPrintedStatus(BL, TransArticle.PrintedStatuses.Analyzed);

            return newArticle;
        }

        /// <summary>
        /// Adds the pending debits of the operator to the transaction
        /// </summary>
        /// <returns>True if at leas one item has been added</returns>
        public bool GetDebits(int operatorID, Transaction transaction)
        {
            // For a local entry, the operator's pending debits are removed and saved. For a remote
            // one, they are requested through BL.MSP. Each debit becomes an article, and those
            // that carry a table code also show why they were not put on the table.
            bool itemsAdded = false;
            foreach (DrinkDispenser dispenser in drinkDispensers)
            {
                DebitCollection debits = dispenser.GetDebits(operatorID);
                for (int i = 0; i < debits.Count; i++)
                {
                    itemsAdded = true;
                    TransArticle article = AddArticleToTransaction(transaction, debits[i]);
                    // A nonzero TableID means the table existed but the operator could not use it
                    // or writing to it failed. Zero means the table code was unknown.
                    if (debits[i].TableCode != 0)
                    {
                        if (debits[i].TableID != 0)
                        {
                            BL.MsgError(Trl.T("The article {0} {1}, quantity {2} was assigned to table {3},\nbut you can't add any article to it because it is used by somebody else or\nyou don't have the authorizations to work on this table.", article.Data.Code, article.Data.Description, article.GetQuantity(BL), debits[i].TableCode));
                        }
                        else
                        {
                            BL.MsgError(Trl.T("The article {0} {1}, quantity {2} was assigned to table {3},\nbut the table does not exist.", article.Data.Code, article.Data.Description, article.GetQuantity(BL), debits[i].TableCode));
                        }
                    }
                }
            }
            return itemsAdded;
        }
        
        /// <summary>
        /// answer stays null when no entry has this code. For a remote entry, the debits are
        /// requested from its gateway before being serialized.
        /// </summary>
        public void GetDebits(int operatorID, int dispenserCode, out string answer)
        {
            answer = null;
            foreach (DrinkDispenser dispenser in drinkDispensers)
            {
                if (dispenser.Code == dispenserCode)
                {
                    DebitCollection debits = dispenser.GetDebits(operatorID);
                    Serializator ser = new Serializator();
                    answer = ser.SerializeToString(debits);
                    break;
                }
            }
        }
    }


    // This class is only for storing and is not doing any drink dispenser communication (interface)
    public class DrinkDispenser
    {
        /// <summary>
        /// Code and ID are read from the cached database record, so RefreshData must run before
        /// either is used. The constructor calls it first.
        /// </summary>
        private readonly BLogic BL;

        /// <summary>
        /// Reloaded by RefreshData. The code passed there must exist in the database, because the
        /// record is read without a null check.
        /// </summary>
        private DbDrinkDispenser _currentDrinkDispenser;

        /// <summary>
        /// The debit table maps a dispenser article code to an article code. The credit table is
        /// searched the other way. Both multiply the quantity by the row's Factor.
        /// </summary>
        private DbDrinkDispenserArticle[] _articleConversionsDebit;
        private DbDrinkDispenserArticle[] _articleConversionsCredit;
        private DbDrinkDispenserOperator[] _operatorConversions;

        /// <summary>
        /// Null marks a local dispenser. It is set only in the constructor.
        /// </summary>
        private readonly string gatewayAddress;

        /// <summary>
        /// Loaded from the local file only for local entries. Remote entries read their debits over
        /// BL.MSP instead.
        /// </summary>
        private DebitCollection debits;

        /// <summary>
        /// Setting Enabled to false also clears Active, and setting Active to true also sets
        /// Enabled. The two setters cannot recurse endlessly, because neither calls back on the
        /// other value.
        /// </summary>
        private bool enabled = true;
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
                if (!enabled)
                    Active = false;
            }
        }

        private bool active = true;
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                // Checked before assigning, so a notification goes out only on an
                // inactive-to-active change of a local entry. Deactivation is never notified from
                // here.
                if (value && !active && GatewayAddress == null)
                    BL.MSP.NotifyDrinkDispenser(Code, true);

                active = value;
                if (active)
                    Enabled = true;
            }
        }

        public string GatewayAddress
        {
            get
            {
                return gatewayAddress;
            }
        }

        private bool isLocal
        {
            get
            {
                return gatewayAddress == null;
            }
        }

        public int Code
        {
            get
            {
                return _currentDrinkDispenser.Code;
            }
        }

        public int ID
        {
            get
            {
                return _currentDrinkDispenser.ID;
            }
        }

        /// <summary>
        /// The files directory is created for every entry, but only local entries load their saved
        /// debits.
        /// </summary>
        public DrinkDispenser(BLogic bl, int code, string gatewayAddress)
        {
            BL = bl;
            RefreshData(code);
            this.gatewayAddress = gatewayAddress;
            if (!Directory.Exists(localFilesRoot))
                Directory.CreateDirectory(localFilesRoot);

            if (isLocal)
                LoadLocalDebits();
        }

        /// <summary>
        /// Called again when a dispenser is registered a second time, so changed conversions in the
        /// database take effect without creating a new entry.
        /// </summary>
        public void RefreshData(int code)
        {
            _currentDrinkDispenser = BL.DB.GetDrinkDispenserByCode(code);
            _articleConversionsCredit = BL.DB.GetDrinkDispenserArticles(_currentDrinkDispenser.ID, true);
            _articleConversionsDebit = BL.DB.GetDrinkDispenserArticles(_currentDrinkDispenser.ID, false);
            _operatorConversions = BL.DB.GetDrinkDispenserOperators(_currentDrinkDispenser.ID);
        }

        /// <summary>
        /// Resets ArticleCode first, so a debit with no match leaves with null. The first matching
        /// row wins. Example: quantity 2 with Factor 3 becomes 6, and calling this twice on a
        /// matched debit would multiply twice.
        /// </summary>
        public void ConvertArticleCode(DrinkDispenserDebit debit)
        {
            debit.ArticleCode = null;
            foreach (DbDrinkDispenserArticle dda in _articleConversionsDebit)
            {
                if (dda.DispenserArticleCode == debit.DrinkDispenserArticleCode)
                {
                    debit.ArticleCode = dda.ConvertedArticleCode;
                    debit.Quantity = debit.Quantity * dda.Factor;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false when no credit row maps this article, and the credit is then left
        /// unchanged.
        /// </summary>
        public bool ConvertArticleCode(DrinkDispenserCredit credit)
        {
            bool found = false;

            foreach (DbDrinkDispenserArticle dda in _articleConversionsCredit)
            {
                if (dda.ConvertedArticleCode == credit.ArticleCode)
                {
                    credit.DrinkDispenserArticleCode = dda.DispenserArticleCode;
                    credit.Quantity *= dda.Factor;
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// A row must match both the dispenser operator code and this dispenser's ID. It then gives
        /// the mapped operator's Code. Otherwise the input is returned unchanged as a string.
        /// </summary>
        public string ConvertOperatorCode(int opCode)
        {
            DbDrinkDispenserOperator dda = _operatorConversions.Where(oc => oc.DispenserOpCode == opCode && oc.DispenserId == ID).FirstOrDefault();
            if (dda != null)
                return BL.DB.GetOperatorByID(dda.OperatorId).Code;
            return opCode.ToString();
        }

        #region Local _debits

        /// <summary>
        /// Example: dispenser code 4 uses the file named "Drink Dispenser 4 Debits.xml" in the
        /// DrinkDispensers folder under BL.DBM.FilesPath.
        /// </summary>
        private string localFilesRoot
        {
            get
            {
                return BL.DBM.FilesPath + "/DrinkDispensers/";
            }
        }

        private string localFileName
        {
            get
            {
                return string.Format("{0}Drink Dispenser {1} Debits.xml", localFilesRoot, Code);
            }
        }

        /// <summary>
        /// A missing file, or a file that deserializes to null, starts an empty collection, so
        /// debits is never null for a local entry.
        /// </summary>
        private void LoadLocalDebits()
        {
            if (File.Exists(localFileName))
            {
                debits = Serializator.DeserializeFile<DebitCollection>(localFileName);
                if (debits == null)
                {
                    debits = new DebitCollection();
                    Trace.Trc("Transaction file {0} not found.", localFileName);
                }
            }
            else
            {
                debits = new DebitCollection();
            }
        }

        /// <summary>
        /// Writes the whole collection each time, replacing the earlier file.
        /// </summary>
        private void SaveLocalDebits()
        {
            Serializator.SerializeFile(localFileName, debits);
        }
        #endregion

        /// <summary>
        /// Merging and saving happen under the same lock, so the file matches the collection after
        /// each add.
        /// </summary>
        public void AddDebit(DrinkDispenserDebit debit)
        {
            lock (debits)
            {
                debits.Add(debit);
                SaveLocalDebits();
            }
        }

        /// <summary>
        /// A local entry removes the operator's debits and saves the smaller set. A remote entry
        /// maps the operator ID to the dispenser operator code, or uses the ID itself, and returns
        /// an empty collection when the request fails.
        /// </summary>
        public DebitCollection GetDebits(int operatorID)
        {
            DebitCollection answer;
            if (isLocal)
            {
                lock (debits)
                {
                    answer = debits.GetDebits(operatorID);
                    SaveLocalDebits();
                }
            }
            else
            {
                string xmlServer;
                DbDrinkDispenserOperator dda = _operatorConversions.Where(oc => oc.OperatorId == operatorID && oc.DispenserId == ID).FirstOrDefault();
                int opCode = dda == null ? operatorID : dda.DispenserOpCode;
                if (BL.MSP.RequestDrinkDispenserDebits(opCode, Code, gatewayAddress, out xmlServer))
                {
                    answer = Serializator.DeserializeString<DebitCollection>(xmlServer);
                }
                else
                {
                    answer = new DebitCollection();
                }
            }

            return answer;
        }

        /// <summary>
        /// Works only on the local collection. It removes and saves, like the local branch above,
        /// and then serializes the removed debits.
        /// </summary>
        public void GetDebits(int operatorID, out string answer)
        {
            DebitCollection debitsSharedObj;
            lock (debits)
            {
                debitsSharedObj = debits.GetDebits(operatorID);
                SaveLocalDebits();
            }

            Serializator ser = new Serializator();
            answer = ser.SerializeToString(debitsSharedObj);
        }

        /// <summary>
        /// Builds a credit from the article. The quantity is negated when the article was deleted
        /// in this session. The operator code comes from the conversion table or from
        /// DataHelper.MapCodeToInteger, and is left unset when the article's operator is not found.
        /// </summary>
        public bool SendCredit(TransArticle article, out string errorMessage, out bool conversionError)
        {
            conversionError = false;
            DrinkDispenserCredit credit = new DrinkDispenserCredit();
            credit.DrinkDispenserCode = Code;
            credit.Quantity = Convert.ToInt32(article.GetQuantity(BL));
            if (article.DeletedInThisSession)
                credit.Quantity = -credit.Quantity;
            credit.ArticleCode = article.Data.Code;

            DbOperator op = BL.DB.GetOperatorByID(article.OperatorID);
            if (op != null)
                credit.OperatorCode = _operatorConversions?.Where(oc => oc.OperatorId == op.ID && oc.DispenserId == ID).FirstOrDefault()?.DispenserOpCode ?? DataHelper.MapCodeToInteger(op.Code);

            // Failing to map the article is marked as a conversion error, which SendCredits
            // handles without asking to disable the dispenser.
            if (!ConvertArticleCode(credit))
            {
                errorMessage = Trl.T("The QUAVORIX article {0}-{1} is not defined in the drink dispenser\nIt is not possible to send the credit", article.Data.Code, article.Data.Description);
                conversionError = true;
                return false;
            }

            // Locally, the credit object itself is passed to CoordinEvent, and its ErrorMessage is
            // read after the call. Success re-activates the entry, and through that re-enables it.
            if (isLocal)
            {
                BL.CoordinEvent(BLogic.BLogicEvents.SendDrinkDispenserCredit, credit, null);
                if (credit.ErrorMessage == null)
                    Active = true; //If it was disabled, we re-activate it because we have success in the credit sending
            }
            else
            {
                // The remote message is a new object built from the credit's fields. The result
                // below therefore comes from the credit's own fields, not from the remote call.
                BL.TMS.SendDrinkDispenserCredit(
                    new Messaging.DrinkDispensers.DrinkDispenserCredit()
                    {
                        ArticleCode = credit.ArticleCode,
                        DrinkDispenserArticleCode = credit.DrinkDispenserArticleCode,
                        DrinkDispenserCode = credit.DrinkDispenserCode,
                        ErrorMessage = credit.ErrorMessage,
                        OperatorCode = credit.OperatorCode,
                        Quantity = credit.Quantity,
                        RecordNum = credit.RecordNum
                    },
                    gatewayAddress
                    );
            }

            // A non-null record number is stored on the article. A null one leaves the article's
            // earlier value.
            if (credit.RecordNum != null)
                article.DrinkDispenserCreditNum = credit.RecordNum;

            // Success means no error message. The caller gets the message itself to show or
            // combine.
            errorMessage = credit.ErrorMessage;
            return errorMessage == null;
        }
    }

    /// <summary>
    /// Holds pending debits in arrival order. Entries with the same operator code and dispenser
    /// article code are merged into one.
    /// </summary>
    public class DebitCollection
    {
        private readonly List<DrinkDispenserDebit> debits;

        public DebitCollection()
        {
            debits = new List<DrinkDispenserDebit>();
        }

        public int Count
        {
            get
            {
                return debits.Count;
            }
        }

        public DrinkDispenserDebit this[int index]
        {
            get
            {
                return debits[index];
            }
        }

        /// <summary>
        /// Example: an entry for operator code 12, article 3, with quantity 2, plus a new debit
        /// with the same codes and quantity 1, leaves one entry with quantity 3. The new object is
        /// dropped, together with its own OperatorID, table and timestamp values.
        /// </summary>
        public void Add(DrinkDispenserDebit debit)
        {
            bool found = false;
            foreach (DrinkDispenserDebit d in debits)
            {
                if (d.OperatorCode == debit.OperatorCode && d.DrinkDispenserArticleCode == debit.DrinkDispenserArticleCode)
                {
                    d.Quantity += debit.Quantity;
                    found = true;
                    break;
                }
            }
            if (!found)
                debits.Add(debit);
        }

        /// <summary>
        /// Selects entries by OperatorID, not by OperatorCode, and moves them into a new
        /// collection, removing them from this one. Calling it again for the same operator returns
        /// an empty collection.
        /// </summary>
        public DebitCollection GetDebits(int operatorID)
        {
            DebitCollection answer = new DebitCollection();
            foreach (DrinkDispenserDebit debit in debits)
            {
                if (debit.OperatorID == operatorID)
                    answer.Add(debit);
            }
            // Removal runs after the selection loop, because removing while enumerating the same
            // list would throw.
            for (int i = 0; i < answer.Count; i++)
                debits.Remove(answer[i]);

            return answer;
        }

    }
}
