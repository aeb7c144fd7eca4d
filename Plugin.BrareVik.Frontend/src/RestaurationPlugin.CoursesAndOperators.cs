/*
 * Handles a restaurant till's transaction events and its course and operator keys. After each
 * close, each added item or each table is opened, it writes activity-log rows while
 * _logTableStatistics is set, and _articlesMgr adjusts counted-article and counted-comment stock.
 * Before a table is processed it picks a till layer and may switch the current operator, either to
 * _bl.PermissionsSupervisor or to the operator who created the table. The resume, login and
 * customer-added handlers call ProcessResumeTransaction, which applies the till's
 * rest_pricelevels_layers rules, and RestoreOriginalTillPriceLevel undoes any till price-level
 * change on every close. The handlers share originalOperator, originalPricelevelID,
 * _transSuspended and the promotion flags, so the order in which events fire matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using QUAVORIX.Serialization;
using QUAVORIX.Debug;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedLogic;

using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend {
   public partial class RestaurationPlugin : IPlugin {

      /// <summary>
      /// Walks the current transaction's sub-items from the last index down to 0, so the most
      /// recently added menu is returned. An item must pass both the TransMenu cast and the
      /// ItemType check. Returns null when there is no current transaction or it holds no menu.
      /// </summary>
      TransMenu GetLastTransMenu() {
         if (_bl.CurrentTransaction == null) {
            return null;
         }

         for (int i = _bl.CurrentTransaction.SubItemsCount - 1; i >= 0; i--) {
            TransMenu transMenu = _bl.CurrentTransaction[i] as TransMenu;

            if (transMenu != null && transMenu.ItemType == TransItem.ItemTypes.TransMenu) {
               return transMenu;
            }
         }// for 

         return null;
      }

      /// <summary>
      /// Logs a close-table row only for a transaction that has a table while statistics are on.
      /// The price-level restore and the layer check below run for every closed transaction.
      /// </summary>
      void PM_OnAfterCloseTransaction(Transaction transaction) {
         if (transaction.Table != null && _logTableStatistics) {
            string tableName = transaction.Table.GetDescription(_bl);

            // When _bl.SM holds an ArticlesSplitTransaction with a different GUID than the closed
            // transaction, that GUID is appended to the logged table name. This gives the close
            // entry of a split bill a different name from the entry of the original table.
            if (_bl.SM != null
                  && _bl.SM.ArticlesSplitTransaction != null
                  && _bl.SM.ArticlesSplitTransaction.GUID != transaction.GUID) {
               tableName += "-" + _bl.SM.ArticlesSplitTransaction.GUID;
            }

            DbActivityLog activityLog = new DbActivityLog(
               _bl.DB.Till.ID, _bl.CurrentOperator);
            // The "N0" format adds culture group separators, so table ID 12345 is logged as
            // "12,345" under an en-US culture.
            activityLog.SetPluginActivity(
               transaction.Table.Data.TableID.ToString("N0"),
               tableName);
            activityLog.OperationTimestamp = DateTime.Now;
            activityLog.TableNum = transaction.Table.Table.Code;
            activityLog.HallNum = transaction.Table.Hall.Code;
            activityLog.FunctionCode = CoursesLogCloseTable;
            _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), activityLog);
         }

         // Runs unconditionally, so a till price level changed by the ForceTransactionPriceLevel
         // rule in ProcessResumeTransaction is reverted at each close, even when statistics are
         // off or there is no table.
         RestoreOriginalTillPriceLevel();

         // Scheduled layers are re-evaluated only when the closed transaction is the one still
         // current.
         if (transaction == _bl.CurrentTransaction) {
            ManageScheduledTillLayers();
         }
      }

      /// <summary>
      /// Articles and article comments update counted stock and may be removed again. Every other
      /// item type only produces activity-log rows, and only while _logTableStatistics is set.
      /// </summary>
      void PM_OnAfterAddItem(TransItem item) {
         switch (item.ItemType) {
            case TransItem.ItemTypes.TransArticle: {
                  TransArticle transArticle = item as TransArticle;
                  // Suspended articles, articles of another transaction and articles with a
                  // negative quantity skip the stock step completely.
                  if (transArticle.OwnerTransaction == _bl.CurrentTransaction
                           && transArticle.Suspended == false
                           && transArticle.GetSafeQuantity(_bl) >= 0) {

                     bool articleIsBlocked = _articlesMgr.IsArticleBlocked(
                           transArticle.Data.ID, transArticle.OwnerTransaction.Pricelevel.ID);

                     // The counter is touched only for an article that is blocked for the
                     // transaction's price level or that carries the menu-deconstruction custom
                     // field. Ordinary articles make no counter call here.
                     if ( articleIsBlocked || (transArticle.GetCustomField("generated-by-menu-deconstruction") != null)) {
                        // The cast to int drops any fractional part of the quantity. If the
                        // counter cannot be updated, the user is told and the article is removed
                        // from its transaction.
                        if (!_articlesMgr.ReloadUnloadCounterArticle(transArticle.Data.ID, (int)transArticle.GetSafeQuantity(_bl))) {
                           _bl.MsgInfo(
                              Trl.T("A counted article will have its quantity go below 0. Unable to continue with the operation.\nCheck the quantity of articles sold."),
                              int.MaxValue);
                           transArticle.OwnerTransaction.RemoveItem(item);
                        }

                        // This message is shown after the counter step, whether or not the article
                        // was just removed.
                        if (articleIsBlocked) {
                           _bl.MsgInfo(
                              Trl.T("Article {0} is Blocked for pricelevel {1} ", transArticle.Data.ShortDescription, transArticle.OwnerTransaction.Pricelevel.Description),
                              int.MaxValue);
                        }
                     }
                  }

                  break;
               }
            case TransItem.ItemTypes.TransArticleComment: {
                  TransArticleComment transArticleComment = item as TransArticleComment;
                  // Unlike the article branch, comments carrying the menu-deconstruction field are
                  // excluded here.
                  if (transArticleComment.OwnerTransaction == _bl.CurrentTransaction && transArticleComment.Suspended == false
                        && transArticleComment.GetCustomField("generated-by-menu-deconstruction") == null) {
                     int articleID = transArticleComment.Data.ID;
                     int quantity = transArticleComment.Quantity;

                     // The quantity is negated before the counter call, so a comment with quantity
                     // 3 passes -3, while the article branch passes a positive quantity.
                     if (!_articlesMgr.ReloadUnloadCounterComment(articleID, -quantity)) {
                        _bl.MsgInfo(
                           Trl.T("A counted comment will have its quantity go below 0. Unable to continue with the operation.\nCheck the quantity of comment sold."),
                           int.MaxValue);
                        transArticleComment.OwnerTransaction.RemoveItem(item);
                     }
                  }

                  break;
               }

            default: {
                  // Returns from the whole method, not just the switch, so no logging happens for
                  // other item types when statistics are off.
                  if (!_logTableStatistics) {
                     return;
                  }

                  // A non-suspended table item logs an open-table row. A suspended table item
                  // falls through to the else branch and, like any other item type not listed
                  // there, logs a modify row.
                  if (item.ItemType == TransItem.ItemTypes.TransTable && !item.Suspended) {
                     // Table data is read from _bl.CurrentTransaction, not from the added item's
                     // owner transaction.
                     DbActivityLog activityLog = new DbActivityLog(
                        _bl.DB.Till.ID, _bl.CurrentOperator);
                     activityLog.SetPluginActivity(
                        _bl.CurrentTransaction.Table.Data.TableID.ToString("N0"),
                        _bl.CurrentTransaction.Table.GetDescription(_bl));
                     activityLog.OperationTimestamp = DateTime.Now;
                     activityLog.TableNum = _bl.CurrentTransaction.Table.Table.Code;
                     activityLog.HallNum = _bl.CurrentTransaction.Table.Hall.Code;
                     activityLog.FunctionCode = CoursesLogOpenTable;
                     _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), activityLog);
                  } else  {
                     // Course callers, course indicators, seat indicators and notes are never
                     // logged, and neither is anything added while the current transaction has no
                     // table.
                     if (item.ItemType != TransItem.ItemTypes.TransCourseCaller
                         && item.ItemType != TransItem.ItemTypes.TransCourseIndicator
                         && item.ItemType != TransItem.ItemTypes.TransSeatIndicator
                         && item.ItemType != TransItem.ItemTypes.Note
                         && _bl.CurrentTransaction.Table != null) {
                        DbActivityLog activityLog = new DbActivityLog(
                           _bl.DB.Till.ID, _bl.CurrentOperator);
                        activityLog.SetPluginActivity(
                           _bl.CurrentTransaction.Table.Data.TableID.ToString("N0"),
                           _bl.CurrentTransaction.Table.GetDescription(_bl));
                        activityLog.OperationTimestamp = DateTime.Now;
                        activityLog.TableNum = _bl.CurrentTransaction.Table.Table.Code;
                        activityLog.HallNum = _bl.CurrentTransaction.Table.Hall.Code;
                        activityLog.FunctionCode = CoursesLogModifyTable;
                        _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), activityLog);
                     }
                  }

                  break;
               }

         } // switch
      }

      /// <summary>
      /// Price-level rules are reapplied on retrieval only for the current transaction when it
      /// already has sale items and _transSuspended is false.
      /// </summary>
      void PM_OnAfterRetrieveTable(ref Transaction transaction) {
         if (transaction == _bl.CurrentTransaction
            && _bl.CurrentTransaction.HasSaleItemsDefined
            && !_transSuspended) {

            ProcessResumeTransaction(transaction, true);
         }
      }

      void PM_OnBeforeProcessTable(DbTable table, int billNum, ref bool askGuests, ref bool processed) {
         // Cleared first so the caller goes on processing the table. It is set to true only in the
         // deleted-on-another-till branch below.
         processed = false;

         DbHall hall = _bl.DB.GetHallByID(table.HallID);

         // The hall flag is inverted, so a hall marked never-ask sets askGuests to false.
         askGuests = !hall["rf_never_ask_guests_number"].ToBoolean();

         // The table's own layer wins, and a value of 0 falls back to the hall default. For
         // example, table 0 and hall 3 gives layer 3. A result of 0 or below enables no layer.
         int theLayerNum = table["till_layer_num"].ToInt32();
         if (theLayerNum == 0) {
            theLayerNum = hall["rf_default_till_layer"].ToInt32();
         }
         if (theLayerNum > 0) {
            // The layer is switched only for a fresh bill, meaning there is no current transaction
            // with sale items and no suspension exists for this table and bill number.
            if (_bl.CurrentTransaction == null || !_bl.CurrentTransaction.HasSaleItemsDefined) {
               if (_bl.DB.Suspensions.GetSuspendedTable(table.ID, billNum) == null) {
                  _bl.CoordinEvent(BLogic.BLogicEvents.EnableTillLayer, theLayerNum);
               }
            }
         }

         DbSuspendedTable suspendedTable;
         _bl.DB.Suspensions.GetSuspendedTable(table.ID, billNum, true, out suspendedTable);
         // When a supervisor is present and the suspended table belongs to another operator, the
         // supervisor becomes the current operator before the manager test below. The manager flag
         // is therefore read from the supervisor.
         if (_bl.PermissionsSupervisor != null && suspendedTable != null
               && _bl.CurrentOperator.ID != suspendedTable.CreationOperatorID) {
            _bl.CurrentOperator = _bl.PermissionsSupervisor;
            _bl.ResetPermissions();
         }

         if (_bl.CurrentOperator["is_manager"].ToBoolean()) {
            if (suspendedTable != null) {
               bool ok;
               SuspensionsManager.TableLockedInformation lockInfo = default(SuspensionsManager.TableLockedInformation);
               // ok starts from the local lock check, and lockInfo receives the lock owner as the
               // local check sees it.
               ok = !_bl.DB.Suspensions.IsTableLocked(suspendedTable.GUID, "", _bl.DB.Till.ID, out lockInfo);
               // A lock held by another till, where 0 means no owner, is rechecked over messaging,
               // except on a BackOffice node. If the owning till does not answer and this node is
               // a Server, the check is repeated with a null till, and that answer replaces
               // lockInfo.
               if (lockInfo.LockTillID != _bl.DB.Till.ID
                           && lockInfo.LockTillID != 0
                           && _bl.NodeType != QUAVORIX.Messaging.MSPNodeType.BackOffice) {
                  QUAVORIX.Messaging.Tables.TableLockedInformation tillLockInfo = lockInfo;
                  if (! _bl.MSP.CheckTableLock(lockInfo.LockTillID, suspendedTable.GUID, null, ref tillLockInfo)) {
                     if (_bl.MSP.NodeType == QUAVORIX.Messaging.MSPNodeType.Server) {
                        _bl.MSP.CheckTableLock(null, suspendedTable.GUID, null, ref tillLockInfo);
                     }
                  }
                  lockInfo = tillLockInfo;
               }

               // For any non-negative LockTillID, ok is recomputed from the lock flags, which
               // overrides the local result. A table deleted elsewhere removes the lock file,
               // shows an error and marks the table processed so the caller stops.
               if (lockInfo.LockTillID > -1) {
                  if (lockInfo.WasDeleted) {
                     FileHelper.DeleteWithRetry(_bl.MSG, _bl.DB.Suspensions.TablesLockFileName(suspendedTable.GUID),
                        "OnBeforeProcessTable");
                     _bl.MsgError(Trl.T("Error: The Table: {0} - Bill: {1}\nwas deleted/closed on another Till.\nThis operation will be aborted!", table.Code, billNum));
                     processed = true;
                     return;
                  }
                  ok = !lockInfo.IsLocked && !lockInfo.IsLockedByNotAvailableTill;
               }

               // A locked table keeps the current operator and skips the owner change. processed
               // stays false, so the table still opens.
               if (!ok) {
                  _bl.MsgInfo(Trl.T("The table is locked, operator won't be changed to the table owner."),
                     int.MaxValue);
                  return;
               }

               // A manager who resumes another operator's table is offered a change to the table's
               // creator, and only a granted change is audited.
               if (suspendedTable.CreationOperatorID != _bl.CurrentOperator.ID) {
                  if (ProcessChangeOperatorMergePermission(1, suspendedTable.CreationOperatorID)) {
                     LogFunction(((int)LogActivity.ChangeOperatorOrMergeTable).ToString(), Trl.T("Get permission on table resume"));
                  }
               }
            } else {
               // With no suspended table, the manager is asked whether to take the new table as
               // another operator.
               if (_bl.MsgQuestion(
                     Trl.T("Would you like to work with another operator than yourself on the table?"),
                     int.MaxValue)) {
                  if (ProcessChangeOperatorMergePermission(1)) {
                     LogFunction(((int)LogActivity.ChangeOperatorOrMergeTable).ToString(), Trl.T("Get permission on table resume"));
                  }
               }
            }
         }// end if manager
      }

      /// <summary>
      /// Clears the selection and refreshes the items before scanning. It returns the ID of the
      /// course it finds after showing that course's indicator or caller text, or 0 when no course
      /// qualifies, with nothing displayed.
      /// </summary>
      int CalculateNextCourse(bool indicator) {
         _bl.CurrentTransaction.ClearSelection(_bl);
         _bl.RefreshTransactionItems();

         DbCourse newCourse = null;

         if (indicator) {
            // Indicator mode takes the highest CourseOrder among the articles. With articles in
            // orders 1 and 3, maxOrder is 3 and the query asks for courses above 3, or for any
            // course above 0 when no article has a course.
            int maxOrder = 0;
            foreach (TransArticle orderArticle in _bl.CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
               if (orderArticle.Course != null) {
                  maxOrder = Math.Max(maxOrder, orderArticle.Course.CourseOrder);
               }
            }

            //We show telling the next course to set on the notepad.
            //New course must have a higher order than all courses already indicated.
            string sql = string.Format("SELECT * FROM courses WHERE course_order > {0}" +
                              " ORDER BY course_order", maxOrder);

            // The ORDER BY puts the lowest qualifying course order first.
            newCourse = _bl.DB.SelectObject<DbCourse>(sql, false);
         } else {
            // Caller mode finds the lowest course order that has an article but no
            // TransCourseCaller of the same order. With articles in orders 1, 2 and 3 and a caller
            // for order 1, calledOrder becomes 2.
            int calledOrder = Int32.MaxValue;
            foreach (TransArticle orderArticle in _bl.CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
               if (orderArticle.Course != null && orderArticle.Course.CourseOrder < calledOrder) {
                  bool isCalled = false;
                  foreach (TransCourseCaller caller in
                              _bl.CurrentTransaction.GetItems(TransItem.ItemTypes.TransCourseCaller,
                                 false)) {
                     if (caller.Data.CourseOrder == orderArticle.Course.CourseOrder) {
                        isCalled = true;
                        break;
                     }
                  }

                  if (!isCalled) {
                     calledOrder = orderArticle.Course.CourseOrder;
                  }
               }
            }

            // Int32.MaxValue means every course present is already called, so no course is looked
            // up and 0 is returned.
            if (calledOrder < Int32.MaxValue) {
               string sql = string.Format("SELECT * FROM courses WHERE course_order = {0}" +
                                 " ORDER BY course_order", calledOrder);

               newCourse = _bl.DB.SelectObject<DbCourse>(sql, false);
            }
         }
         if (newCourse == null) {
            return 0;
         }

         if (indicator) {
            _bl.UserDisplay.Display(newCourse.IndicatorText, "");
         } else {
            _bl.UserDisplay.Display(newCourse.CallerText, "");
         }
         return newCourse.ID;
      }

      /// <summary>
      /// Does nothing without a table. A courseID of 0 is replaced by the next uncalled course, and
      /// the method stops when there is none.
      /// </summary>
      void ProcessCallCourseKey(int courseID) {
         if (_bl.CurrentTransaction.Table == null) {
            return;
         }

         if (courseID == 0) {
            courseID = CalculateNextCourse(false);
            if (courseID == 0) {
               return;
            }
         }

         DbCourse newCourse = _bl.DB.GetCourseByID(courseID);

         //Check if its already there
         bool found = false;
         // Stops when a caller with this course ID is already in the transaction, so calling the
         // same course twice logs it only once.
         foreach (TransCourseCaller caller in _bl.CurrentTransaction.GetItems(typeof(TransCourseCaller))) {
            if (caller.Data.ID == courseID) {
               found = true;
               break;
            }
         }

         if (found) {
            return;
         }
            
         // The log row stores the course order and the course's indicator text. Nothing is logged
         // when the course ID is not found.
         if (newCourse != null && _logTableStatistics) {
            DbActivityLog activityLog = new DbActivityLog(
               _bl.DB.Till.ID, _bl.CurrentOperator);
            activityLog.SetPluginActivity(
               newCourse.CourseOrder.ToString("N0"),
               newCourse.IndicatorText);
            activityLog.OperationTimestamp = DateTime.Now;
            activityLog.TableNum = _bl.CurrentTransaction.Table.Table.Code;
            activityLog.HallNum = _bl.CurrentTransaction.Table.Hall.Code;
            activityLog.FunctionCode = CoursesLogCallCourse;
            _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), activityLog);
         }
      }

      /// <summary>
      /// Same flow as ProcessCallCourseKey for the indicator key, but it has no duplicate check and
      /// it logs under CoursesLogCallCourse.
      /// </summary>
      void ProcessCourseKey(int courseID) {
            if (_bl.CurrentTransaction.Table == null) {
                return;
            }

            if (courseID == 0) {
                // Dynamic courses are switched on before the next course is calculated. The flag
                // stays on even when no next course is found.
                _bl.CurrentTransaction.DinamicCourseEnabled = true;
                courseID = CalculateNextCourse(true);
                if (courseID == 0) {
                    return;
                }
            }

            DbCourse newCourse = _bl.DB.GetCourseByID(courseID);

            if (newCourse != null && _logTableStatistics) {
                DbActivityLog activityLog = new DbActivityLog(
                   _bl.DB.Till.ID, _bl.CurrentOperator);
                activityLog.SetPluginActivity(
                   newCourse.CourseOrder.ToString("N0"),
                   newCourse.IndicatorText);
                activityLog.OperationTimestamp = DateTime.Now;
                activityLog.TableNum = _bl.CurrentTransaction.Table.Table.Code;
                activityLog.HallNum = _bl.CurrentTransaction.Table.Hall.Code;
                activityLog.FunctionCode = CoursesLogCallCourse;
                _bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), activityLog);
            }
        }

      /// <summary>
      /// Only a customer added to a suspended transaction triggers the price-level rules. The
      /// Suspended value passed in is always true at that point, and removeCustomer is never
      /// changed.
      /// </summary>
      void PM_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer) {
         if (customer != null) {
            Transaction transaction = customer.OwnerTransaction;
            if (transaction != null && transaction.Suspended) {
               ProcessResumeTransaction(customer.OwnerTransaction, transaction.Suspended);
            }
         }
      }

      void OnAfterResumeTransaction(Transaction transaction, string barcode) {
         // Every resumed transaction goes through the price-level rules, whatever its barcode.
         ProcessResumeTransaction(transaction, true);
      }

      void _pm_OnAfterMergeTransaction(ref Transaction destinationTransaction, Transaction sourceTransaction, ref bool abortMergeOperation) {
         // Passes the negation of _promotionsEnabled for the merged destination transaction.
         TogglePromotionsEnabling(destinationTransaction, !_promotionsEnabled);
      }

      /// <summary>
      /// Returns at once when transResumed is false. Otherwise it looks up this till's price-level
      /// rows and acts only when a row matches the transaction's price level. A missing price level
      /// or no matching row leaves everything unchanged.
      /// </summary>
      void ProcessResumeTransaction(Transaction transaction, bool transResumed) {
         if (!transResumed) {
            return;
         }

         //New (26/07/18) : changer le niveau de prix au moment de la reprise d'note
         if (transaction != null) {
            DbPricelevel savedPricelevel = transaction.Pricelevel;
            if (savedPricelevel != null) {
               // On récupère la liste des niveaux de prix à traiter
               string SQL = string.Format(@"SELECT * FROM rest_pricelevels_layers WHERE till_id = {0}", _bl.DB.Till.ID);
               DbPriceLevelsLayers[] listPriceLevels = _bl.DB.SelectObjectArray<DbPriceLevelsLayers>(SQL, Int32.MaxValue, false);

               // On trouve la liste d'action / étages du niveau de prix de la Note actuelle
               PriceLevelAction priceLevelAction = PriceLevelAction.NoAction;
               // NoAction stays in place when no row matches, so neither branch below runs.
               int layerNum = 0;

               foreach (DbPriceLevelsLayers dbPriceLevelsLayers in listPriceLevels) {
                  if (savedPricelevel.ID == dbPriceLevelsLayers.DbPriceLevelId) {
                     priceLevelAction = (PriceLevelAction)dbPriceLevelsLayers.DbPriceLevelAction;
                     layerNum = dbPriceLevelsLayers.DbLayerNum;

                     // The first row whose price level matches wins, and later duplicates for the
                     // same price level are ignored.
                     break;
                  }
               }

               // Selon l'action on Force/change le nieveau de prix
               if (priceLevelAction == PriceLevelAction.ForceTillPriceLevel) {
                  // Forcer .: Modifier le niveau de prix de la note
                  QUAVORIX.Debug.Trace.Trc("Process resume transaction : change transaction price level to {0}", _bl.DB.Till.DefaultPricelevelID);
                  // ForceTillPriceLevel moves the transaction onto the till's default price level.
                  transaction.Pricelevel = _bl.DB.GetPricelevelByID(_bl.DB.Till.DefaultPricelevelID);

                  // Activer/Desactiver Etage
                  if (layerNum > 0) {
                     _bl.CoordinEvent(BLogic.BLogicEvents.EnableTillLayer, layerNum, true); // on spécifie que l'événement est de modifier l'état d'un layer sans le faire basculer le niveau de prix courant, sinon il va servir la touche actuelle sur la commande à laquelle on réplique le niveau de prix
                  }

                  _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction);
               } else if(priceLevelAction == PriceLevelAction.ForceTransactionPriceLevel) {
                  // Changer : Modifier le niveau de prix de la caisse
                  QUAVORIX.Debug.Trace.Trc("Process resume transaction : change till price level to {0}", transaction.Pricelevel.ID);
                  // ForceTransactionPriceLevel does the opposite and changes the till default to
                  // the transaction's level. RestoreOriginalTillPriceLevel reverts this when the
                  // transaction closes, as long as originalPricelevelID is non-zero.
                  _bl.DB.Till.DefaultPricelevelID = transaction.Pricelevel.ID;

                  // Activer/Desactiver Etage
                  if (layerNum > 0) {
                     _bl.CoordinEvent(BLogic.BLogicEvents.EnableTillLayer, layerNum, true); // on spécifie que l'événement est de modifier l'état d'un layer sans le faire basculer le niveau de prix courant, sinon il va servir la touche actuelle sur la commande à laquelle on réplique le niveau de prix
                  }

                  _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction);
               }
            }
         }
      }

      /// <summary>
      /// Does nothing when originalPricelevelID is 0 or the till already uses it. Otherwise it
      /// resets the till default, moves a current transaction on a different non-null price level
      /// back to the original, and refreshes the display.
      /// </summary>
      public void RestoreOriginalTillPriceLevel() {
         if (originalPricelevelID != 0 && _bl.DB.Till.DefaultPricelevelID != originalPricelevelID) {
            _bl.DB.Till.DefaultPricelevelID = originalPricelevelID;
            if (_bl.CurrentTransaction != null) {
               if (_bl.CurrentTransaction.Pricelevel != null && _bl.CurrentTransaction.Pricelevel.ID != originalPricelevelID) {
                  Trace.TrcFull("Plugin.BrareVik: Change CurrentTransaction.Pricelevel");
                  _bl.CurrentTransaction.Pricelevel = _bl.DB.GetPricelevelByID(originalPricelevelID);
               }
            }
            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction);
         }
      }

      void PM_OnBeforeLogout(ref bool confirmation) {
         // Closes the info form, if one is open, before logout goes ahead.
         if (_infoForm != null) {
            _infoForm.Close();
         }
      }

      void PM_OnAfterLogout() {
         // Clearing originalOperator means a later ResetOriginalOperator has no operator to
         // restore for this session.
         originalOperator = null;
         _resetPermissionType = BLogic.ResetPermissionTypes.None;
         // A forced promotion enable survives logout unless the mode is untilLogout.
         if (_promotionsForciblyEnabled && _enablePromotionsMode == EnablePromotionsMode.untilLogout) {
            _promotionsForciblyEnabled = false;
         }
      }

      void PM_OnAfterLogin() {
         // Each button is enabled from its own permission for the operator who just logged in, and
         // a button that was never created is skipped.
         if (btnMultiJoin != null) {
            btnMultiJoin.IsEnabled = _bl.CheckPermission("RestaurationFRTablesMenuBtnMultiJoinEnabled", true);
         }
         if (btnInfo != null) {
            btnInfo.IsEnabled = _bl.CheckPermission("RestaurationFRTablesMenuBtnInfoEnabled", true);
         }
         if (btnTransferBillOwnership != null) {
            btnTransferBillOwnership.IsEnabled = _bl.CheckPermission("RestaurationFRTablesMenuBtnTransferBillOwnershipEnabled", true);
         }
         // Reapplies the price-level rules to a transaction that already holds data when the login
         // happens.
         if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.HasDataDefined) {
            ProcessResumeTransaction(_bl.CurrentTransaction, true);
         }
      }

      void PM_OnAfterInitTransaction() {
         // The original operator comes back only on an empty new transaction with no supervisor
         // and no _bl.SM, and only when permissions are not reset DuringSession.
         if (_bl.PermissionsSupervisor == null
            && _bl.SM == null
            && !_bl.CurrentTransaction.HasDataDefined
            && _resetPermissionType != BLogic.ResetPermissionTypes.DuringSession
            ) {

            ResetOriginalOperator();
         }

         ManageScheduledTillLayers();

         _transSuspended = false;

         // With promotions disabled on the till, a forced enable in currentTransaction mode lasts
         // one transaction and is dropped here. Every new transaction that is not forced has all
         // promotions inhibited.
         if (_bl.DB.Till["RF_DISABLE_PROMOTIONS"].ToBoolean()) {
            if (_promotionsForciblyEnabled && _enablePromotionsMode == EnablePromotionsMode.currentTransaction) {
               _promotionsForciblyEnabled = false;
            }

            if (!_promotionsForciblyEnabled) {
               _bl.CurrentTransaction.InhibitAllPromotions = true;
            }
         }
      }

      /// <summary>
      /// When an original operator is stored, it writes the audit entry while the replaced operator
      /// is still current, then restores the operator and clears originalOperator before firing
      /// OnResetOriginalOperator. _transSuspended is cleared in every case.
      /// </summary>
      internal void ResetOriginalOperator() {
         if (originalOperator != null) {
            _bl.AuditLogManager.Log(null, null, null, QUAVORIX.Core.DataClasses.LogActivityType.FrontEnd, QUAVORIX.Core.DataClasses.LogActivity.ChangeOperator,
               string.Format("Reset operator from : {0} {1} to : {2} {3}.",
                     _bl.CurrentOperator.Code,
                     _bl.CurrentOperator.Description,
                     originalOperator.Code,
                     originalOperator.Description),
                     _bl.CurrentOperator == null?null: _bl.CurrentOperator.ID,
                     _bl.GetProductVersion());
            _bl.CurrentOperator = originalOperator;
            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction);
            originalOperator = null;
            _bl.CoordinEvent(BLogic.BLogicEvents.OnResetOriginalOperator);
         }

         _transSuspended = false;
      }
      #region Working operators
      /// <summary>
      /// Returns the chosen ID only when exactly one operator came back from the list, and 0 on
      /// cancel, on no open shifts or on a read error.
      /// </summary>
      int SelectWorkingOperator(int excludedOperatorID = 0, string aTitle = null, bool excludeCurrent = true) {
         int[] allChosenOperID = SelectWorkingOperators(false, excludedOperatorID, aTitle, excludeCurrent);

         if (allChosenOperID.Length == 1) {
            return allChosenOperID[0];
         } 
         return 0;
      }

      /// <summary>
      /// Builds the candidate list from OpenedShifts.xml, queries those operators and shows a
      /// single- or multi-select list. The result is an empty array when the file cannot be read,
      /// when no shift qualifies or when the user cancels.
      /// </summary>
      int[] SelectWorkingOperators(bool multi, int excludedOperatorID = 0, string aTitle = null, bool excludeCurrent = true) {
         List<int> chosenOperIDs = new List<int>();

         ShiftInfos shiftInfos = null;
         try {
            shiftInfos = (ShiftInfos)new Serializator().Deserialize(
               _bl.DB.LocalDbDirectory + "OpenedShifts.xml");
         } catch (Exception E) {
            // A read or parse failure is only traced, so shiftInfos stays null and an empty array
            // is returned without any message to the user.
            QUAVORIX.Debug.Trace.LogException(E, false);
         }

         if (shiftInfos == null) {
            return chosenOperIDs.ToArray();
         }

         //We get valid operators IDs (opened  shifts and all except self)
         List<Int32> allIDs = new List<Int32>();
         foreach (DbShift shift in shiftInfos.Shifts) {
            // Keeps open shifts with a positive operator ID, minus the current operator when
            // excludeCurrent is set and minus excludedOperatorID. The default excludedOperatorID
            // of 0 removes nobody, because only positive IDs get this far.
            if (shift.Open && shift.OperatorID > 0) {
               if (!excludeCurrent || shift.OperatorID != _bl.CurrentOperator.ID) {
                  if (shift.OperatorID != excludedOperatorID) {
                     allIDs.Add(shift.OperatorID);
                  }
               }
            }
         }

         if (allIDs.Count <= 0) {
            _bl.MsgInfo(
               Trl.T("There's currently no open shifts on other operators. Aborting function."),
               int.MaxValue);
            return chosenOperIDs.ToArray();
         }

         //We get operators from DB
         string strIDs = "";
         // Joins the IDs with a leading separator that is then cut off. For example, [4, 7]
         // becomes ", 4, 7" and then "4, 7". An operator with two open shifts appears twice, but
         // the IN clause still returns that operator once.
         foreach (int ID in allIDs) {
            strIDs += ", " + ID;
         }
         if (strIDs.Length > 0) {
            strIDs = strIDs.Substring(2);
         }

         DbOperator[] operators = _bl.DB.SelectObjectArray<DbOperator>(
            string.Format("SELECT * FROM operators WHERE id IN ({0})", strIDs),
            Int32.MaxValue, false);

         //We select operator
         string title = Trl.T("Please select the operator");
         if (multi) {
            title = Trl.T("Please select the operator / operators");
         }
         if (aTitle != null) {
            title = aTitle;
         }

         ChoiceListParameters cp = new ChoiceListParameters(title, false);
         cp.CellLines = new List<ChoiceListLine>();
         // Each line shows the operator code in 20 percent of the width and the description in 80
         // percent, and the operator's ID is added to cp.IDs in the same order.
         foreach (DbOperator oper in operators) {
            ChoiceListLine line = new ChoiceListLine(oper.ID, true);
            line.AddCell(20, oper.Code.ToString(CultureInfo.InvariantCulture),
               ContentAlignment.TopCenter, ChoiceListLineCellGrid.CellMarginHorizontal);
            line.AddCell(80, oper.Description, ContentAlignment.TopLeft,
               ChoiceListLineCellGrid.CellMarginHorizontal);
            cp.CellLines.Add(line);
            cp.IDs.Add(oper.ID);
         }

         cp.HeightPercent = 200;
         cp.MultiSelect = multi;

         // In single mode only an int result counts, and in multi mode only the int elements of an
         // object array count. Any other result shape gives an empty array.
         object res = _bl.ChoiceList(cp);
         if (res != null) {
            if (!multi && res is int) {
               chosenOperIDs.Add((int)res);
            }

            if (multi && res is Object[]) {
               foreach (object item in (object[])res){
                  if (item is int) {
                     chosenOperIDs.Add((int)item);
                  }
               }
            }
         }

         return chosenOperIDs.ToArray();
      }
      #endregion Working operators
   } // class
}  // namespace 
