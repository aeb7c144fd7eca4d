/*
 * Adds restaurant table handling to the point-of-sale front end: listing an operator's open bills,
 * joining several tables in one pass, and an info mode that opens a table's bills before it is
 * processed. The rest are plugin-manager event handlers. They drop blocked menu promotions, fill
 * the info panel, check guest counts and write extra fields when transaction items are serialized.
 * Multi-join runs in this order: the join button arms it, each table click passes through
 * ShowBills and is stored in multiJoinDestinationTable or multiJoinOtherTables, and a second press
 * of the button performs the joins. In info mode, ShowBills stores the chosen bill in
 * suspendedTable, and the table-click handler then processes that bill.
 */
using System;
using System.Linq;
using System.Data;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

using QUAVORIX.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using frontend = QUAVORIX.FrontEnd;
using sharedclasses = QUAVORIX.FrontEnd.SharedClasses;
using sharedinterfaces = QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using System.Globalization;
using System.Resources;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Promotion.Interop;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        #region Fields

        /// <summary>
        /// Collects every suspended bill created by the given operator, paired with its table and
        /// hall, and returns the list sorted by hall code, then table code, then bill number. The
        /// list is empty when there are no suspensions or no suspended tables.
        /// </summary>
        List<TableBillSelection> GetBillsOfOperator(int operatorID)
        {
            List<TableBillSelection> rv = new List<TableBillSelection>();
            if (_bl.DB.Suspensions != null)
            {
                QUAVORIX.Core.DataClasses.DbSuspendedTable[] suspTables;
                _bl.DB.Suspensions.GetSuspendedTables(true, out suspTables);
                if (suspTables != null)
                {
                    // Each table and hall is looked up once per call and cached by ID. A lookup
                    // that yields null is cached too, so that ID is not queried again.
                    SortedList<int, DbTable> lstTables = new SortedList<int, DbTable>();
                    SortedList<int, DbHall> lstHalls = new SortedList<int, DbHall>();

                    foreach (DbSuspendedTable s in suspTables)
                    {
                        // Bills from other operators are skipped before any database lookup
                        // happens.
                        if (s.CreationOperatorID == operatorID)
                        {
                            // workaround for delete table element
                            DbTable thisTable = null;
                            if (lstTables.ContainsKey(s.TableID))
                            {
                                thisTable = lstTables[s.TableID];
                            }
                            else
                            {
                                thisTable = _bl.DB.GetTableByID(s.TableID);
                                lstTables.Add(s.TableID, thisTable);
                            }
                            // A bill whose table cannot be found is left out, so the result may
                            // hold fewer entries than the operator's suspended bills.
                            if (thisTable != null)
                            {
                                DbHall thisHall = null;
                                if (lstHalls.ContainsKey(thisTable.HallID))
                                {
                                    thisHall = lstHalls[thisTable.HallID];
                                }
                                else
                                {
                                    thisHall = _bl.DB.GetHallByID(thisTable.HallID);
                                    lstHalls.Add(thisTable.HallID, thisHall);
                                }
                                rv.Add(new TableBillSelection()
                                {
                                    Table = thisTable,
                                    Hall = thisHall,
                                    BillNum = s.BillNum,
                                    Selected = false
                                });
                            }
                        }
                    }
                }
            }
            // Hall codes are compared only when both entries have a hall; otherwise ordering falls
            // straight through to table code and bill number.
            rv.Sort(delegate(TableBillSelection x, TableBillSelection y)
            {
                int result = 0;
                if (x.Hall != null && y.Hall != null)
                {
                    result = x.Hall.Code.CompareTo(y.Hall.Code);
                }
                if (result == 0)
                {
                    result = x.Table.Code.CompareTo(y.Table.Code);
                }
                if (result == 0)
                {
                    result = x.BillNum.CompareTo(y.BillNum);
                }
                return result;
            });
            return rv;
        }

        /// <summary>
        /// Toggles multi-join mode. The first press arms it and resets the selection. The second
        /// press joins the collected tables, if any, and always restores normal table selection,
        /// clears the prompt and removes the button highlight.
        /// </summary>
        private void btnMultiJoin_Click(object sender, RoutedEventArgs e)
        {
            if (multiJoinMode == MultiJoinModes.Unactive)
            {
                // Activate multi join
                multiJoinMode = MultiJoinModes.SelectFirstTable;
                tablesForm.SetHiglightedButton(sender as PosButton);
                multiJoinDestinationTable = null;
                this.multiJoinOtherTables.Clear();
                tablesForm.SetText(Trl.T("Select next table for join ({0} selected)", multiJoinOtherTables.Count));
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.SelectJoinSourceTable;
                tablesForm.RefreshTablesVisibility();
            }
            else
            {
                // Deactivate multi join
                if (multiJoinDestinationTable != null)
                {
                    var tableDataList = new List<QUAVORIX.FrontEnd.SharedClasses.TableDisplayDataContainer>();
                    tableDataList.Add(frontend.TableSelectionInterface.GetTableData(multiJoinDestinationTable));
                    foreach (var t in multiJoinOtherTables)
                    {
                        tableDataList.Add(frontend.TableSelectionInterface.GetTableData(t));
                    }
                    // Sorting by table ID makes the lowest-ID table the host, whichever table was
                    // clicked first. For example, clicking tables 7, 3 and 12 gives the order 3,
                    // 7, 12, so 3 is the host.
                    var sortedTableDataList = tableDataList.OrderBy(x => x.TableData.ID).ToList();
                    TableDisplayDataContainer destinationHost = null;
                    List<TableDisplayDataContainer> otherTables = new List<TableDisplayDataContainer>();
                    for (int i = 0; i < sortedTableDataList.Count(); i++)
                    {
                        if (i == 0)
                            destinationHost = sortedTableDataList[0];
                        else
                            otherTables.Add(sortedTableDataList[i]);
                    }
                    // When only the first table was picked, there are no other tables and nothing
                    // is joined.
                    if (destinationHost != null && otherTables.Count > 0)
                    {
                        TableDisplayDataContainer currentSource = destinationHost;
                        SelectTableResult sourceRes = new SelectTableResult()
                        {
                            TableID = currentSource.TableData.ID,
                            BillNumber = 1
                        };
                        foreach (TableDisplayDataContainer target in otherTables)
                        {
                            if (target != null)
                            {
                                SelectTableResult destinationRes = new SelectTableResult()
                                {
                                    TableID = target.TableData.ID,
                                    BillNumber = 1
                                };
                                // Each other table is passed as the first argument and the host as
                                // the second. With hosts and tables from the example, the calls
                                // are (7, 3) and then (12, 3), each on bill 1.
                                PerformJoinTables(destinationRes, sourceRes);
                            }
                        }
                    }
                }
                // The join state is reset here even when no join happened, so the next press
                // starts a fresh selection.
                multiJoinDestinationTable = null;
                multiJoinOtherTables.Clear();
                multiJoinMode = MultiJoinModes.Unactive;
                tablesForm.SetText(Trl.T(""));
                TableSelectionLogic.CurrentMode = TableSelectionLogic.SelectionModes.Normal;
                tablesForm.RefreshTablesVisibility();
                tablesForm.SetHiglightedButton(null);
            }
        }

        /// <summary>
        /// Joins two tables and then carries over existing joins. Joining a table to itself only
        /// shows a warning and returns.
        /// </summary>
        private void PerformJoinTables(SelectTableResult source, SelectTableResult destination)
        {
            if (destination.TableID == source.TableID)
            {
                _bl.MessageBox.Invoke(new MessageBoxParameters(
                    Trl.T("Tables to be joined are the same"),
                    QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters.Icons.Warning));
                return;
            }
            var tableSource = _bl.DB.GetTableByID(source.TableID);
            var tableDestination = _bl.DB.GetTableByID(destination.TableID);
            DbTable tableWithHigherCode, tableWithLowerCode;
            // Of the two tables, the one whose code sorts later under the alphanumeric comparer
            // ends up in tableWithLowerCode. For source "T10" and destination "T9", "T10" sorts
            // later, so tableWithLowerCode is the source and tableWithHigherCode is "T9".
            if (QUAVORIX.Utilities.AlphanumComparer.Instance.Compare(tableSource.Code, tableDestination.Code) > 0)
            {
                tableWithHigherCode = tableDestination;
                tableWithLowerCode = tableSource;
            }
            else
            {
                tableWithHigherCode = tableSource;
                tableWithLowerCode = tableDestination;
            }
            List<DbTable> joinedTablesToJoin = new List<DbTable>();
            // IsTableJoined returns false when the join list is null, so the loop below runs only
            // on a non-null list.
            if (IsTableJoined(tableWithLowerCode.ID))
            {
                foreach (TableJoin tj in QUAVORIX.FrontEnd.TableSelectionLogic.JoinedTablesList)
                {
                    if (tj.JoinedTableIDs != null)
                    {
                        // If the table is a master, all tables joined to it are collected. If it
                        // appears as a joined table, its master is collected, once for each time
                        // the ID appears.
                        if (tj.MasterTableID == tableWithLowerCode.ID)
                        {
                            for (int i = 0; i < tj.JoinedTableIDs.Length; i++)
                                joinedTablesToJoin.Add(_bl.DB.GetTableByID(tj.JoinedTableIDs[i]));
                        }
                        else
                        {
                            for (int i = 0; i < tj.JoinedTableIDs.Length; i++)
                            {
                                if (tj.JoinedTableIDs[i] == tableWithLowerCode.ID)
                                    joinedTablesToJoin.Add(_bl.DB.GetTableByID(tj.MasterTableID));
                            }
                        }
                    }
                }
            }
            // The requested join is done first. Each collected table is then joined against
            // tableWithHigherCode on bill 1, so tables already linked to the other table follow
            // it.
            _bl.JoinTables(source, destination);
            foreach (DbTable t in joinedTablesToJoin)
            {
                SelectTableResult newSource = new SelectTableResult()
                {
                    TableID = tableWithHigherCode.ID,
                    BillNumber = 1
                };
                SelectTableResult newDestination = new SelectTableResult()
                {
                    TableID = t.ID,
                    BillNumber = 1
                };
                _bl.JoinTables(newSource, newDestination);
            }
        }

        /// <summary>
        /// Returns true when the ID is the master or one of the joined IDs of any entry in the join
        /// list.
        /// </summary>
        private bool IsTableJoined(int tableID)
        {
            if (TableSelectionLogic.JoinedTablesList == null)
            {
                return false;
            }
            foreach (var tj in TableSelectionLogic.JoinedTablesList)
            {
                if (tj.MasterTableID == tableID)
                {
                    return true;
                }
                if (tj.JoinedTableIDs != null)
                {
                    for (int i = 0; i < tj.JoinedTableIDs.Length; i++)
                    {
                        if (tj.JoinedTableIDs[i] == tableID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles a click on a table panel; clicks on anything other than a table panel with table
        /// data are ignored. When ShowBills returns OK, the bill it stored in suspendedTable is
        /// processed, and the tables form is told to skip its own handling and close.
        /// </summary>
        void PM_OnTablesFormTableClick(object sender, out bool skipStandardOperation, out bool forceFormClosing)
        {
            skipStandardOperation = false;
            forceFormClosing = false;
            var tp = sender as TablePanel;
            if (tp == null)
            {
                return;
            }
            var tdc = frontend.TableSelectionInterface.GetTableData(tp);
            if (tdc == null)
            {
                return;
            }

            DialogResult rv = DialogResult.None;

            // In info mode, cancelling the bill dialog reopens it as long as the table has more
            // than one suspended bill. A table with a single bill stops after one cancel.
            do
            {
                rv = ShowBills(tp, tdc, out skipStandardOperation, out forceFormClosing);
            } while (rv == DialogResult.Cancel && tdc.SuspendedData.Count() > 1);

            if (rv == DialogResult.OK)
            {
                skipStandardOperation = true;
                forceFormClosing = true;
                _bl.ProcessTable(tdc.TableData, suspendedTable.BillNum);
            }

            // Calling the info button handler while info mode is on switches it off, so info mode
            // applies to one table click only.
            if (showInfo)
            {
                btnInfo_Click(btnInfo, null);
            }
        }

        /// <summary>
        /// Updates multi-join state or the prompt text for the clicked table, then handles info
        /// mode. It returns the bill dialog's result only when info mode is on and the table has
        /// suspended bills; in every other case it returns None.
        /// </summary>
        DialogResult ShowBills(TablePanel tablePanel, TableDisplayDataContainer data, out bool skipStandardOperation, out bool forceFormClosing)
        {
            skipStandardOperation = false;
            forceFormClosing = false;

            if (multiJoinMode == MultiJoinModes.SelectFirstTable)
            {
                skipStandardOperation = true;
                multiJoinDestinationTable = tablePanel;
                multiJoinMode = MultiJoinModes.SelectOtherTables;
                // The shown count adds one for the destination table. The first pick shows 1, the
                // next distinct table shows 2, and so on.
                tablesForm.SetText(Trl.T("Select next table for join ({0} selected)", multiJoinOtherTables.Count + 1));
            }
            else if (multiJoinMode == MultiJoinModes.SelectOtherTables)
            {
                skipStandardOperation = true;
                // Clicking the destination again, or a table already picked, leaves the selection
                // unchanged while the prompt is still refreshed.
                if (!multiJoinOtherTables.Contains(tablePanel) && tablePanel != multiJoinDestinationTable)
                {
                    multiJoinOtherTables.Add(tablePanel);
                }
                tablesForm.SetText(Trl.T("Select next table for join ({0} selected)", multiJoinOtherTables.Count + 1));
            }
            else if (TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.Normal)
            {
                tablesForm.SetText("");
            }

            // Reset on every click, so lastTableSelected holds a panel only after a click in
            // normal mode with info mode off.
            lastTableSelected = null;

            if (showInfo)
            {
                skipStandardOperation = true;

                if (data.SuspendedData != null && data.SuspendedData.Count > 0)
                {
                    _infoForm = new InfoTableForm(_bl, data);
                    suspendedTable = _infoForm.SetupForm();
                    // A null result from the form setup means no bill to choose, so no dialog is
                    // shown and the click is treated as not handled.
                    if (suspendedTable == null)
                    {
                        return DialogResult.None;
                    }
                    return _infoForm.ShowDialog();
                }
                else
                {
                    tablesForm.SetHiglightedButton(null);
                }
            }
            else
            {
                if(TableSelectionLogic.CurrentMode == TableSelectionLogic.SelectionModes.Normal)
                    lastTableSelected = tablePanel;
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Flips info mode and shows its state on the button: aquamarine with the hide caption
        /// while on, the stored default colour with the show caption while off. The sender must be
        /// the info button.
        /// </summary>
        void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as PosButton;
            if (!showInfo)
            {
                button.Content = Trl.T("Hide Info");
                button.Background = new System.Windows.Media.SolidColorBrush(Colors.Aquamarine);
            }
            else
            {
                button.Content = Trl.T("Show Info");
                button.Background = new System.Windows.Media.SolidColorBrush(buttonBackColor);
            }
            showInfo = !showInfo;
        }

        /// <summary>
        /// Drops a create-menu promotion when its menu is blocked at the price level of its first
        /// article item. Actions of any other type, promotions with no items, and promotions with
        /// no article item or price level 0 are left alone.
        /// </summary>
        private void PM_OnBeforeEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction, Transaction promotedTransaction, ref bool processed)
        {
            if (action.Action.Action != DbPromotionAction.ActivationActions.CreateMenu)
            {
                return;
            }
            if (promo.PromotedItems.Count == 0)
            {
                return;
            }
            int pricelevelID = 0;
            foreach (TmpPromoItem pi in promo.PromotedItems)
            {
                if (pi.IsArticle)
                {
                    pricelevelID = pi.GetArticle().GetPricelevelID(_bl);
                    break;
                }
            }
            if (pricelevelID == 0)
            {
                return;
            }
            // Only promotions with a negative ID are checked, and the menu ID is the negated
            // value. For example, promotion -42 checks menu 42 at the found price level; if that
            // menu is blocked, the promotion is removed from the valid list and marked as
            // processed.
            if (promo.Promotion.ID < 0 && _articlesMgr.IsMenuBlocked(-promo.Promotion.ID, pricelevelID))
            {
                QUAVORIX.Debug.Trace.Trc("BrareVik plugin - Menu generation blocked for menu ID {0} because sale is blocked on pricelevel ID {1}", promo.Promotion.ID, pricelevelID);
                validPromotions.Remove(promo);
                processed = true;
            }
        }

        public ArticleStatusManager ArticlesManager { get { return _articlesMgr; } }

        /// <summary>
        /// Records the article and barcode info that are about to be added. discardArticle is never
        /// changed, so no article is rejected here.
        /// </summary>
        private void PM_OnBeforeAddArticle(DbArticle article, TransItem.EnterMode enterMode, BarcodeInfo info, ref bool discardArticle)
        {
            articleBeingAdded = article;
            barcodeBeingAdded = info;
        }

        /// <summary>
        /// Runs once every plugin is initialized, so the active plugin list is complete. The name
        /// match ignores case and accepts the name anywhere in the plugin name, and the
        /// business-logic hooks are installed afterwards.
        /// </summary>
        private void PM_OnAfterPluginsInitialized()
        {
            foreach (PluginManager.PluginData p in _bl.PM.ActivePlugins)
            {
                if (p.PluginName.ToUpper().Contains("PLUGIN.MIBELIO.FRONTEND"))
                {
                    MibelioPluginPresent = true;
                    break;
                }
            }

            HookBLEvent();
        }

        private void PM_OnRefreshConfiguration(ref bool confirmation)
        {
            if (_mm != null)
            {
                _mm.ReloadData();
            }
        }

        private void PM_OnAfterSuspendTable(Transaction transaction, bool notification)
        {

            // The suspended flag and the price-level restore apply only when the suspended
            // transaction is the current one.
            if (transaction == _bl.CurrentTransaction)
            {
                _transSuspended = true;
                RestoreOriginalTillPriceLevel();
            }
            // Transaction items are refreshed only when the suspension is not a notification.
            if (!notification)
            {
                _bl.RefreshTransactionItems();
            }
        }

        private void PM_OnAfterCancelTransaction()
        {
            RestoreOriginalTillPriceLevel();
        }

        /// <summary>
        /// Adds up to three information blocks to the info panel list: a dish count, the
        /// transaction comment, and the notes of the selected or last entered article. Input that
        /// is not a list of information entries is ignored.
        /// </summary>
        private void PM_OnPluginInfoPanelRefresh(object fieldList)
        {
            List<InterfaceInformation> list = fieldList as List<InterfaceInformation>;
            if (list == null)
            {
                return;
            }
            var iiPositions = new InterfaceInformation(InformationIdentifiers.BarItems) { PluginIdentifier = 311 };
            decimal totStill = 0;

            if (_bl.CurrentTransaction != null)
            {
                // Dishes are the summed quantities of non-deleted articles whose data has an
                // RF_DISH_COUNTER field holding the integer 1. For example, two pizzas and one
                // dessert, both flagged, give "Dishes: 3". Every matching field on an article adds
                // its quantity again.
                foreach (TransArticle ta in _bl.CurrentTransaction.GetItems(TransArticle.ItemTypes.TransArticle, true, true))
                {
                    if (!ta.Deleted)
                    {
                        var dbart = ta.Data;
                        if (dbart.OtherFields != null)
                        {
                            foreach (NonStandardField nsf in dbart.OtherFields)
                            {
                                if (nsf.Name.ToUpper().Equals("RF_DISH_COUNTER") && nsf.Value is int && (int)nsf.Value == 1)
                                {
                                    totStill += ta.GetQuantity(_bl);
                                }
                            }
                        }
                    }
                }
            }
            // The dish block is always added, showing 0 when there is no current transaction,
            // while the comment and notes blocks need one.
            iiPositions.AddInformation(String.Format(Trl.T("Dishes: {0}"), totStill));
            list.Add(iiPositions);

            if (_bl.CurrentTransaction == null)
                return;

            // Show transaction notes
            var iiComment = new InterfaceInformation(InformationIdentifiers.BarItems) { PluginIdentifier = 111 };
            iiComment.AddInformation(_bl.CurrentTransaction.Comment);
            list.Add(iiComment);

            var iiArtNotes = new InterfaceInformation(InformationIdentifiers.BarItems) { PluginIdentifier = 204 };
            // Falls back to the last entered article when the selection is not an article. The
            // notes block is still added empty when neither is an article.
            var artTrans = _bl.CurrentTransaction.GetSelected() as QUAVORIX.FrontEnd.BusinessLogic.TransArticle;
            if (artTrans == null)
                artTrans = _bl.CurrentTransaction.LastArticleEntered as TransArticle;
            if (artTrans != null)
            {
                iiArtNotes.AddInformation(GetArticleNotes(artTrans));
            }
            list.Add(iiArtNotes);
        }

        /// <summary>
        /// Builds three lines, "Note 1: …" to "Note 3: …", one query per note field for the
        /// article.
        /// </summary>
        private string GetArticleNotes(TransArticle transArticle)
        {
            StringBuilder sb = new StringBuilder();
            // COALESCE picks the translation for the current language first, then the article's
            // own column named by {0}, then "-". The first {0} is an unquoted column name, while
            // the second is a quoted field-name value.
            string q = "SELECT COALESCE(la.description, {0}, '-') FROM articles a LEFT OUTER JOIN lan_articles la ON la.parent_id = a.id AND la.field_name = '{0}' AND la.language_id = {1} WHERE a.id = {2}";
            string note1 = _bl.DB.ExecuteScalar(String.Format(q, "NOTES1", Trl.CurrentLanguageID, transArticle.Data.ID)).ToString();
            string note2 = _bl.DB.ExecuteScalar(String.Format(q, "NOTES2", Trl.CurrentLanguageID, transArticle.Data.ID)).ToString();
            string note3 = _bl.DB.ExecuteScalar(String.Format(q, "NOTES3", Trl.CurrentLanguageID, transArticle.Data.ID)).ToString();
            sb.AppendLine(String.Format("{0} {1}: {2}", Trl.T("Note"), 1, note1));
            sb.AppendLine(String.Format("{0} {1}: {2}", Trl.T("Note"), 2, note2));
            sb.AppendLine(String.Format("{0} {1}: {2}", Trl.T("Note"), 3, note3));
            return sb.ToString();
        }

        private void PM_OnItemSelectionChanged(TransItem selectedItem)
        {
            _bl.RefreshTransactionItems();
        }

        /// <summary>
        /// Checks the entered guest count against two till settings, each active only when above
        /// zero, and then adds guest articles if a popup is configured.
        /// </summary>
        private void PM_OnAfterRequestGuestNumber(Transaction transaction)
        {
            int guestNumLimit = SafeConvert.ToInt32(_bl.DB.Till["guest_num_limit"]);
            int guestNumWarning = SafeConvert.ToInt32(_bl.DB.Till["guest_num_warning"]);
            // Above the hard limit, a warning is shown and guest-number entry is run again. For
            // example, with a limit of 20, entering 25 triggers this.
            if (guestNumLimit > 0 && transaction.GuestsNum > guestNumLimit)
            {
                _bl.MsgWarning(Trl.T("The entered guest number is upper than {0}", guestNumLimit), int.MaxValue);
                _bl.ProcessGuestsNumKey();
            }
            // Above the soft threshold, the operator must confirm; answering no runs guest-number
            // entry again. Both checks can fire for the same entry.
            if (guestNumWarning > 0 && transaction.GuestsNum > guestNumWarning && !_bl.MsgQuestion(Trl.T("Are you sure you want to set the guest number to {0}?\r\nSuggested max value is {1}", transaction.GuestsNum, guestNumWarning), int.MaxValue))
            {
                _bl.ProcessGuestsNumKey();
            }

            // If table has articles to create for each guest...
            int guestArtsItemPopupID = SafeConvert.ToInt32(_bl.DB.Till["guest_article_popup_id"]);
            if (guestArtsItemPopupID > 0)
            {
                SetupGuestNumArticles(guestArtsItemPopupID);
            }
        }

        /// <summary>
        /// Writes extra fields inside an item's serialized element, depending on its type: table
        /// group for tables, barcode identifier for barcode-activated promotions, and VAT,
        /// animation, substitution and production-centre data for articles.
        /// </summary>
        private void PM_OnSerializeToDbTransItemInElement(XmlStringWriter writer, QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            var tt = item as TransTable;
            if (tt != null)
            {
                writer.WriteField("table_group_id", tt.Table.TableGroupId, 0);
            }


            var promotion = item as TransPromotion;
            // The barcode field is written only when the promotion has an activation record with a
            // non-null "_identifier" entry.
            if (promotion != null && promotion.ActivationBarcodeRecord != null && promotion.ActivationBarcodeRecord["_identifier"] != null)
            {
                writer.WriteField("barcode_idstring", promotion.ActivationBarcodeRecord["_identifier"].ToString());
            } 
            
            if (item is QUAVORIX.FrontEnd.BusinessLogic.TransArticle)
            {
                QUAVORIX.FrontEnd.BusinessLogic.TransArticle ta = (QUAVORIX.FrontEnd.BusinessLogic.TransArticle)item;
                if (ta.ArticleCausal != null && ta.VatID > 0)
                {
                    // The VAT rate is looked up at the owning transaction's bookkeeping date,
                    // falling back to the current bookkeeping date when the article has no owner.
                    // The ID is written even if no rate is found, and the percent only if one is.
                    DbVat vat = _bl.DB.GetVatByID(ta.VatID, (ta.OwnerTransaction != null) ? ta.OwnerTransaction.BookkeepingDate : _bl.BookkeepingDate);
                    writer.WriteField("rf_causal_vat_id", ta.VatID);
                    if (vat != null)
                    {
                        writer.WriteField("rf_causal_vat_percent", vat.Percent);
                    }
                }
                SerializeAnimationToDb(writer, ta);

                writer.WriteField("rf_substituted_article_id", ta.GetCustomField("rf-substituted-article-id"));


                WriteProductionCenterState(ta, writer, true);
            }
        }

        /// <summary>
        /// Maps an article's print state to a production-centre state and writes it. useNumeric
        /// selects both the underscore field name and an invariant integer value instead of the
        /// hyphenated name and the enum name.
        /// </summary>
        private void WriteProductionCenterState(TransArticle article, XmlStringWriter writer, bool useNumeric)
        {
            string fldName = "production-center-state";
            if (useNumeric)
            {
                fldName = "production_center_state";
            }
            // Nullable so that "no state" stays distinct from the NULL enum member; with no state,
            // nothing is written.
            ProductionCenterStates? state = null;
            if (article.PrintedStatus == TransArticle.PrintedStatuses.NeverPrinted)
            {
                state = ProductionCenterStates.NULL;
            }
            else if (article.PrintedStatus == TransArticle.PrintedStatuses.Printed && article.GetCourseCaller() != null && article.GetCourseCaller().ProductionCenterAnalized)
            {
                // For printed articles whose course was analysed: ANNULLE if the article was
                // flagged as deleted after notification, otherwise NULL if deleted, otherwise
                // EN_COURS.
                state = (SafeConvert.ToBoolean(article.GetCustomField(fldNameDeletedAfterProductionCenterNotification))) ? ProductionCenterStates.ANNULLE : (article.Deleted ? ProductionCenterStates.NULL : ProductionCenterStates.EN_COURS);
            }
            else if (article.PrintedStatus == TransArticle.PrintedStatuses.Printed || (article.GetCustomField("rest-fr-original-printstatus") != null && Convert.ToInt32(article.GetCustomField("rest-fr-original-printstatus")) == (int)TransArticle.PrintedStatuses.Printed && article.DeletedInThisSession))
            {
                // Reached for other printed articles, and for articles deleted in this session
                // whose original print status was Printed. A never-printed article has already
                // been matched above.
                state = ProductionCenterStates.ENVOYE;
            }
            if (state != null)
            {
                writer.WriteField(fldName, (useNumeric) ? ((int)state).ToString(CultureInfo.InvariantCulture) : state.ToString());
            }
        }
        /// <summary>
        /// For a transaction carrying a parent transaction date, writes a transaction_links element
        /// after the item's element with the parent date, the parent till and link type 2.
        /// </summary>
        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, QUAVORIX.FrontEnd.BusinessLogic.TransItem item)
        {
            if (item.ItemType == QUAVORIX.FrontEnd.BusinessLogic.TransItem.ItemTypes.Transaction)
            {
                Transaction t = (Transaction)item;
                if (item.GetCustomField(ReopenTableLogic.TransactionLinkParentTransDate) != null)
                {
                    writer.WriteStartElement("transaction_links");
                    writer.WriteField("parent_trans_date", t.GetCustomField(ReopenTableLogic.TransactionLinkParentTransDate));
                    writer.WriteField("parent_till_id", t.GetCustomField(ReopenTableLogic.TransactionLinkParentTillID));
                    writer.WriteField("link_type", 2);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
