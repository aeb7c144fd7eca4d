/*
 * Exposes the point-of-sale flow's extension hooks for subsidies, customer, article and
 * transaction-number searches, prices, printing, snapshots, drawer counts, tables and bill
 * splitting, so that plugin observers can watch or change each step. Each hook method packs its
 * inputs into an object array and hands that array, a text label and the event to InvokeDelegate,
 * which lives elsewhere in PluginManager. After the call, selected slots of the same array are
 * read back, so a value an observer places there replaces the caller's ref or out value or becomes
 * the method's result. Some hooks also use InvokeDelegate's return value as their result. Some
 * hooks pass the event to InvokeDelegate without first checking it for subscribers.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public partial class PluginManager
    {
        #region =============================================================================
        #endregion
        #region ==================================================== ON CONVERT SUBSIDY ====
        #endregion

        /// <summary>
        /// Signature for the OnBeforeConvertSubsidy observers raised by BeforeConvertSubsidy: the
        /// int returned is taken as the subsidy id to use instead of idSubsidy, and abortOperation
        /// is read back from the second argument slot.
        /// </summary>
        public delegate int BeforeConvertSubsidyEvent(int idSubsidy, out bool abortOperation);


        #region =============================================================================
        #endregion
        #region ===================================================== ON SCALING PERIOD ====
        #endregion

        /// <summary>
        /// Lets observers correct the passage count and amount already used for a subsidy's scaling
        /// period. The subsidy and customer go in a reference-data object and the two counters in a
        /// mutable-data object. After the call the counters are copied from whatever object sits in
        /// slot 1. An observer can either change that object's properties or put a new one in the
        /// slot. Example: passagesDone 3 and amountUsed 12.50 go in; an observer sets PassagesDone
        /// to 4, and the caller's passagesDone becomes 4 while amountUsed stays 12.50. With no
        /// observer, both refs are left untouched.
        /// </summary>
        internal void GetScalingPeriod(QUAVORIX.Core.DataClasses.DbSubsidy mySubsidy, QUAVORIX.Core.DataClasses.DbCustomer myCustomer, ref int passagesDone, ref decimal amountUsed)
        {

            // Without this check no argument objects are built and the label string is never
            // formatted, so the hook costs nothing when no plugin listens.
            if (this.OnGetScalingPeriod != null)
            {
                object[] eventArgs = new object[] {
                    new QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.ScalingPeriodReferenceData(mySubsidy, myCustomer),
                    new QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.ScalingPeriodMutableData(passagesDone, amountUsed)
                };

                // The label embeds the ToString text of both data objects.
                InvokeDelegate(string.Format("{0} ({1}, {2})", "OnGetScalingPeriod", eventArgs[0], eventArgs[1]), OnGetScalingPeriod, eventArgs);

                // A direct cast: slot 1 must still hold a ScalingPeriodMutableData after the call,
                // or an InvalidCastException is thrown.
                QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.ScalingPeriodMutableData mutableDataOutput =
                    ((QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.ScalingPeriodMutableData)eventArgs[1]);
                passagesDone = mutableDataOutput.PassagesDone;
                amountUsed = mutableDataOutput.AmountUsed;
            }
        }



        #region =============================================================================
        #endregion
        #region ======================================================= ON CHECK PERIOD ====
        #endregion

        public event PluginManager.GetCheckPeriodDelegate OnGetCheckPeriod ;

        /// <summary>
        /// Same round trip as GetScalingPeriod, but for the check period and its own
        /// CheckPeriodReferenceData and CheckPeriodMutableData types. Only PassagesDone and
        /// AmountUsed of the object left in slot 1 flow back to the caller.
        /// </summary>
        internal void GetCheckPeriod(QUAVORIX.Core.DataClasses.DbSubsidy mySubsidy, QUAVORIX.Core.DataClasses.DbCustomer myCustomer, ref int passagesDone, ref decimal amountUsed)
        {

            if (this.OnGetCheckPeriod != null)
            {
                object[] eventArgs = new object[] {
                    new QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.CheckPeriodReferenceData(mySubsidy, myCustomer),
                    new QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.CheckPeriodMutableData(passagesDone, amountUsed)
                };

                InvokeDelegate(string.Format("{0} ({1}, {2})", "OnGetCheckPeriod", eventArgs[0], eventArgs[1]), OnGetCheckPeriod, eventArgs);

                // Direct cast, so slot 1 must still hold a CheckPeriodMutableData after observers
                // ran.
                QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.CheckPeriodMutableData mutableDataOutput =
                    ((QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events.CheckPeriodMutableData)eventArgs[1]);
                passagesDone = mutableDataOutput.PassagesDone;
                amountUsed = mutableDataOutput.AmountUsed;
            }
        }



        #region =============================================================================
        #endregion
        #region ===================================================== ON SUBSIDY UNDO ====
        #endregion

        /// <summary>
        /// Observer signature for undoing a subsidy application; it receives the TransSubsidy being
        /// withdrawn.
        /// </summary>
        public delegate void AbortSubsidyApplication(TransSubsidy transSubsidy);
        public event AbortSubsidyApplication OnAbortSubsidyApplication = null;

        /// <summary>
        /// Pure notification: nothing is read back, so observers can only act on the TransSubsidy
        /// object itself. The argument is passed directly rather than inside an array.
        /// </summary>
        public void UndoSubsidyApplication(TransSubsidy transSubsidy)
        {
            if (this.OnAbortSubsidyApplication != null)
            {

                // The label reads the subsidy's code description and the owner customer's card
                // number. It is built only when an observer exists, so transSubsidy and its owner
                // customer are dereferenced only in that case.
                InvokeDelegate("OnAbortSubsidyApplication (subsidy = " + transSubsidy.GetData(BL).CodeDescription + ", card = " + transSubsidy.OwnerCustomer.Data.CardNum + ")",
                    OnAbortSubsidyApplication, transSubsidy);
            }
        }

        #region =============================================================================
        #endregion
        #region ============================================== ON SET SUBSIDY VALUE ====
        #endregion

        public delegate void AfterSubsidyApplyDelegate(object sender, QUAVORIX.FrontEnd.UserInterface.Interfaces.SubsidyEventArgs e);

        public delegate void NotifySaveSubsidyDelegate(TransSubsidy sourceSubsidy, TransSubsidy destinationSubsidy);
        public delegate void NotifyUndoSubsidyDelegate(TransSubsidy sourceSubsidy);

        public event BeforeCalculateSubsidyAmountEvent OnBeforeCalculateSubsidyAmount = null;

        /// <summary>
        /// Gives observers a chance to override the subsidy calculation before it runs. Slot
        /// layout: 0 the subsidy, 1 the subsidized item count, 2 the subsidized total, 3 the
        /// balance, 4 an abort flag that starts false. Slots 2 to 4 are read back, so observers can
        /// change the total and balance and ask for the operation to be aborted. subsidizedItems
        /// goes in only. Without observers the method returns false and leaves both refs as they
        /// were.
        /// </summary>
        internal bool BeforeCalculateSubsidyAmount(TransSubsidy transSubsidy, decimal subsidizedItems, ref decimal subsidizedTotal, ref decimal balanceValue)
        {
            bool abortOperation = false;

            if (this.OnBeforeCalculateSubsidyAmount != null)
            {
                object[] eventCallParams = new object[] {
                        transSubsidy,
                        subsidizedItems,
                        subsidizedTotal, balanceValue, false
                };

                InvokeDelegate("OnBeforeCalculateSubsidyAmount (subsidy = " + transSubsidy.GetData(BL).CodeDescription + ", card = " + transSubsidy.OwnerCustomer.Data.CardNum + ")",
                    OnBeforeCalculateSubsidyAmount, eventCallParams);

                // The values are read through SafeConvert, so an observer may leave a value of
                // another convertible type in these slots.
                subsidizedTotal = SafeConvert.ToDecimal(eventCallParams[2]);
                balanceValue = SafeConvert.ToDecimal(eventCallParams[3]);
                abortOperation = SafeConvert.ToBoolean(eventCallParams[4]);
            }

            return abortOperation;
        }

        public event PluginManager.SetSubsidizedValueDelegate OnBeforeSetSubsidizedValue = null;
        /// <summary>
        /// Returns true only when an observer sets slot 1 to true, presumably meaning it has set
        /// the item's subsidized value itself; with no observer the result is false.
        /// </summary>
        public bool SetCustomSubsidizedValue(TransItem myItem)
        {

            bool toReturn = false;
            if (this.OnBeforeSetSubsidizedValue != null)
            {
                object[] eventParams = new object[] {
                    myItem,
                    toReturn
                };

                InvokeDelegate("BeforeSetSubsidizedValue", this.OnBeforeSetSubsidizedValue, eventParams);

                // A direct unboxing cast: slot 1 must still hold a bool after the call, or an
                // InvalidCastException is thrown.
                toReturn = ((bool)eventParams[1]);
            }

            return toReturn;
        }

        public event PluginManager.ApplySubsidyDelegate OnBeforeApplySubsidy = null;
        /// <summary>
        /// Lets an observer build the subsidy to apply. Slot 3 starts null, and whatever
        /// TransSubsidy an observer puts there is returned. The result is null when there is no
        /// observer or when none fills the slot, so callers must handle null.
        /// </summary>
        public TransSubsidy ApplyCustomSubsidy(int numPassages, bool allowPromptAmount, QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies.ISubsidyManagement availableSubsidies)
        {
            TransSubsidy newSubsidy = null;
            if (this.OnBeforeApplySubsidy != null)
            {
                object[] eventParams = new object[] { numPassages, allowPromptAmount, availableSubsidies, newSubsidy };
                InvokeDelegate("BeforeApplySubsidy", this.OnBeforeApplySubsidy, eventParams);

                // A direct cast: a non-null value of another type in slot 3 throws an
                // InvalidCastException, while null passes through.
                newSubsidy = (TransSubsidy)eventParams[3];
            }

            return newSubsidy;
        }

        #region =============================================================================
        #endregion
        #region =============== ON ASSIGNLISTBOXITEMS FOR PANELS/MENU+ON LIST BOX ASSIGN ====
        #endregion


        public event AssignListBoxItemsEvent OnBeforeAssignListBoxItems = null;

        /// <summary>
        /// Observers receive the list itself and the transaction. Any change has to be made to the
        /// list's contents, because nothing is read back from the array.
        /// </summary>
        public void BeforeAssignListBoxItems(List<QUAVORIX.FrontEnd.UserInterface.Interfaces.PosListBoxItem> items, Transaction trans)
        {
            InvokeDelegate("OnBeforeAssignListBoxItems", OnBeforeAssignListBoxItems, new object[] { items, trans });
        }

        public event AssignListBoxBackColorEvent OnBeforeAssignListBoxBackColor = null;

        /// <summary>
        /// Color is a struct, so it is boxed into slot 0, and only the unboxed copy read back
        /// afterwards reaches the caller's ref.
        /// </summary>
        public void BeforeAssignListBoxBackColor(ref Color backColor, Transaction trans)
        {
            if (OnBeforeAssignListBoxBackColor != null)
            {
                object[] args = new object[] { backColor, trans };
                InvokeDelegate("OnBeforeAssignListBoxBackColor", OnBeforeAssignListBoxBackColor, args);
                // A direct unboxing cast: an observer must leave a Color in slot 0.
                backColor = (System.Drawing.Color)args[0];
            }
        }

        public event RefreshPosListBoxEvent OnAfterRefreshPosListBox = null;
        /// <summary>
        /// Passes an extra true argument to an InvokeDelegate overload that takes a flag before the
        /// event.
        /// </summary>
        public void AfterRefreshPosListBox(Object PosListBox)
        {
            InvokeDelegate("OnAfterRefreshPosListBox", true, OnAfterRefreshPosListBox, new object[] { PosListBox });
        }

        #region =============================================================================
        #endregion
        #region ====================================================== ON PRICE LEVEL ====
        #endregion

        public delegate bool BeforePricelevelLoad(TransArticle transArticle, QUAVORIX.Core.DataClasses.DbArticle myArt, int pricelevelId);
        public delegate void AfterPricelevelLoadEvent(Transaction transaction);

        public event SimpleTransactionNotificationEvent OnAfterPricelevelChange = null;
        /// <summary>
        /// Pure notification after a price level change; observers get the transaction only.
        /// </summary>
        internal void AfterPricelevelChange(Transaction transaction)
        {
            InvokeDelegate("OnAfterPricelevelChange", OnAfterPricelevelChange, new object[] { transaction });
        }


        #region =============================================================================
        #endregion
        #region ======================================================== ON ITEM CHANGE ====
        #endregion

        public event AfterManualChangeItemQuantityOrPriceEvent OnAfterManualChangeItemQuantityOrPrice = null;
        /// <summary>
        /// Pure notification after a manual change to an item's quantity or price.
        /// </summary>
        internal void AfterManualChangeItemQuantityOrPrice(TransItem item)
        {
            InvokeDelegate("OnAfterManualChangeItemQuantityOrPrice", OnAfterManualChangeItemQuantityOrPrice, new object[] { item });
        }


        #region =============================================================================
        #endregion
        #region =================================================== ON DATE TIME CHANGE ====
        #endregion

        public event BeforeChangeDateTimeEvent OnBeforeChangeDateTime = null;
        /// <summary>
        /// Lets an observer replace the date and time and report that it handled the change.
        /// processed is cleared first, so it has a value on every path. With no observer, dateTime
        /// stays unchanged and processed stays false.
        /// </summary>
        internal void BeforeChangeDateTime(ref DateTime dateTime, out bool processed)
        {
            processed = false;
            if (this.OnBeforeChangeDateTime != null)
            {
                object[] eventArgs ={ dateTime, false };
                InvokeDelegate("OnBeforeChangeDateTime", OnBeforeChangeDateTime, eventArgs);

                // The caller's own value is passed as the second argument of SafeConvert.ToDate,
                // alongside the slot read back from the observer.
                dateTime = SafeConvert.ToDate(eventArgs[0], dateTime);
                processed = SafeConvert.ToBoolean(eventArgs[1]);
            }
        }


        #region =============================================================================
        #endregion
        #region ==================================================== ON DECODE BADGE ====
        #endregion

        /// <summary>
        /// Observer signature for custom badge decoding; its bool return is what CustomDecodeBadge
        /// hands back.
        /// </summary>
        public delegate bool DecodeBadge(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo);
        public event DecodeBadge OnCustomDecodeBadge = null;
        /// <summary>
        /// Unlike most hooks here, the result comes from InvokeDelegate's return value rather than
        /// from an array slot. It is converted with SafeConvert.ToBoolean, and the result is false
        /// when there is no observer. Any decoded data can only come back through the cardInfo
        /// object itself.
        /// </summary>
        internal bool CustomDecodeBadge(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo)
        {
            bool toReturn = false;
            if (this.OnCustomDecodeBadge != null)
            {
                toReturn = SafeConvert.ToBoolean(InvokeDelegate("OnCustomDecodeBadge", OnCustomDecodeBadge, new object[] { cardInfo }));
            }
            return toReturn;
        }


        #region =============================================================================
        #endregion
        #region ========================================================= ON SPLIT/MOVE TABLE ====
        #endregion


        public event SplitMoveItem OnSplitMoveItem = null;

        /// <summary>
        /// Lets an observer take over how an item is split or moved. handled comes from
        /// InvokeDelegate's return value, and the list is read back from slot 1. With no observer
        /// the method returns false and itemsToSplit is not touched.
        /// </summary>
        public bool SplitMoveItemOverride(TransItem item, ref System.Collections.ArrayList itemsToSplit)
        {
            bool handled = false;
            if (this.OnSplitMoveItem != null)
            {
                object[] eventArgs = new object[] { item, itemsToSplit };
                handled = SafeConvert.ToBoolean(InvokeDelegate("OnSplitMoveItem", OnSplitMoveItem, eventArgs));

                // Because of the as cast, anything other than an ArrayList left in slot 1,
                // including null, sets the caller's itemsToSplit to null.
                itemsToSplit = eventArgs[1] as System.Collections.ArrayList;
            }
            return handled;
        }


        #region =============================================================================
        #endregion
        #region ==================================================== ON CUSTOM ITEM SEARCH (Old GET ARTICLES BY DESCRIPTION) ====
        #endregion

        public event BeforeGetArticlesByDescriptionEvent OnBeforeGetArticlesByDescription = null;
        /// <summary>
        /// Lets an observer take over an article search by description. articles is set to an empty
        /// array first, so callers always get an assigned array when no observer exists. When an
        /// observer exists, the method returns true whether or not it filled slot 2. The caller
        /// should then use the read-back array instead of running its own search.
        /// </summary>
        internal bool BeforeGetArticlesByDescription(string description, int searchType, out QUAVORIX.Core.DataClasses.DbArticle[] articles)
        {
            articles = new QUAVORIX.Core.DataClasses.DbArticle[0];
            if (this.OnBeforeGetArticlesByDescription != null)
            {
                object[] eventArgs ={ description, searchType, articles };
                InvokeDelegate(string.Format("BeforeGetArticlesByDescription (description = {0},searchType = {1},)", description, searchType), OnBeforeGetArticlesByDescription, eventArgs);

                // The as cast yields null if slot 2 holds something other than a DbArticle array,
                // so after a true result articles may be null.
                articles = eventArgs[2] as QUAVORIX.Core.DataClasses.DbArticle[];
                return true;
            }
            return false;
        }


        #region =============================================================================
        #endregion
        #region ================= ON CUSTOMIZE SQL OF EVENT ON CUSTOM ITEM SEARCH (_OldGET_Old ARTICLES BY DESCRIPTION SQL) ====
        #endregion

        public delegate void CustomizeGetArticlesByDescriptionSqlEvent(ref string sql);
        public event CustomizeGetArticlesByDescriptionSqlEvent OnCustomizeGetArticlesByDescriptionSql = null;
        /// <summary>
        /// Lets observers rewrite the SQL text used for the article description search. The current
        /// SQL goes in slot 0 and is read back from there. With no observer, sql is unchanged.
        /// </summary>
        internal void CustomizeGetArticlesByDescriptionSql(ref string sql)
        {
            if (this.OnCustomizeGetArticlesByDescriptionSql != null)
            {
                object[] eventArgs = new object[] { sql };
                // The label includes the full SQL text.
                InvokeDelegate(string.Format("CustomizeGetArticlesByDescriptionSql (sql = {0})", sql), OnCustomizeGetArticlesByDescriptionSql, eventArgs);

                // The as cast turns a non-string value in slot 0 into null, so the caller's sql
                // becomes null.
                sql = eventArgs[0] as string;
            }
        }


        #region =============================================================================
        #endregion
        #region ================================================== ON CUSTOM CUSTOMER SEARCH ====
        #endregion

        /// <summary>
        /// Notifies observers that a badge is about to be searched.
        /// </summary>
        /// <param name="badgeString">The card number which is being scanned or manually entered.</param>
        /// <param name="balanceOnCard">if set to <c>true</c> the explicit intent is to check the balance on the card.</param>
        /// <param name="customer">The customer which has been found.</param>
        /// <returns>False if no observer has processed the event, otherwise true</returns>
        /// <remarks>The member OnBeforeSearchCustomerByCardNum can be customized by an observer, the searched badge is referrenced from here to the observer, which doesn't need to and shouldn't modify this member,
        /// the observer can modify the customer record, assigning an actual customer record, which will be used as is, and for end.</remarks>
        public event BeforeSearchCustomerByCardNumEvent OnBeforeSearchCustomerByCardNum = null;
        /// <summary>
        /// Slot layout: 0 card number, 1 balance-check flag, 2 observed flag (starts false), 3
        /// customer, 4 suspended transaction bytes, 5 suspension shop id. All three out parameters
        /// are set to null or 0 before the check, so they hold values even when no observer runs.
        /// The result is taken only from slot 2. An observer can therefore supply a customer but
        /// leave the result false, in which case the caller still gets that customer.
        /// </summary>
        internal bool BeforeSearchCustomerByCardNum(string cardNum, bool balanceOnCard, out DbCustomer customer, out byte[] suspendedTransaction, out int suspensionShopID)
        {
            bool observed = false;
            customer = null;
            suspendedTransaction = null;
            suspensionShopID = 0;
            if (this.OnBeforeSearchCustomerByCardNum != null)
            {
                object[] eventArgs = new object[] { cardNum, balanceOnCard, false, null, null, suspensionShopID };
                InvokeDelegate(string.Format("BeforeSearchCustomerByCardNum (cardNum = {0})", cardNum), OnBeforeSearchCustomerByCardNum, eventArgs);

                observed = SafeConvert.ToBoolean(eventArgs[2]);
                customer = eventArgs[3] as DbCustomer;
                suspendedTransaction = eventArgs[4] as byte[];
                // Slot 5 starts as suspensionShopID, which is 0 at this point, and is read back
                // through SafeConvert.ToInt32.
                suspensionShopID = SafeConvert.ToInt32(eventArgs[5]);
            }
            return observed;
        }


        #region =============================================================================
        #endregion
        #region ======================================================== ON CUSTOMER NAME SEARCH ====
        #endregion

        public event BeforeSearchCustomerByDescriptionEvent OnBeforeSearchCustomerByDescription = null;
        /// <summary>
        /// Same shape as the card number search. Slot 2 is the observed flag and slot 3 the result
        /// array, which must be a DbCodeDescription array or customers ends up null. customers is
        /// null, not empty, when there is no observer.
        /// </summary>
        internal bool BeforeSearchCustomerByDescription(string description, bool includeNoManualInput, out DbCodeDescription[] customers)
        {
            bool observed = false;
            customers = null;
            if (this.OnBeforeSearchCustomerByDescription != null)
            {
                object[] eventArgs = new object[] { description, includeNoManualInput, false, null };
                InvokeDelegate(string.Format("BeforeSearchCustomerByDescription (description = '{0}')", description), OnBeforeSearchCustomerByDescription, eventArgs);

                observed = SafeConvert.ToBoolean(eventArgs[2]);
                customers = eventArgs[3] as DbCodeDescription[];
            }
            return observed;
        }


        #region =============================================================================
        #endregion
        #region ======================================================= ON TRANS NUM SEARCH ====
        #endregion

        /// <summary>
        /// part of the application state, gets called when we manually request the Tno, combined with the date.
        /// </summary>
        /// <param name="transNum">requested transaction number</param>
        /// <param name="transDate">transaction number associated date</param>
        /// <param name="shopCode">the shop code we are interested in</param>
        /// <param name="tillID">requested till id</param>
        public event ValidateRequestedTransNumMultishopEvent OnValidateRequestedTransNumMultishop = null;
        /// <summary>
        /// Unlike most hooks here, observed starts true, so with no observer the request counts as
        /// valid and all four refs stay unchanged. Observers can rewrite the number, date, shop
        /// code and till id, and can set slot 4 to false.
        /// </summary>
        internal bool ValidateRequestedTransNumMultishop(ref int transNum, ref DateTime transDate, ref string shopCode, ref int tillID)
        {
            bool observed = true;
            if (this.OnValidateRequestedTransNumMultishop != null)
            {
                object[] eventArgs ={ transNum, transDate, shopCode, tillID, observed };
                InvokeDelegate("ValidateRequestedTransNumMultishop", OnValidateRequestedTransNumMultishop, eventArgs);

                transNum = SafeConvert.ToInt32(eventArgs[0]);
                // Here DateTime.MinValue is passed as the second argument of SafeConvert.ToDate,
                // where BeforeChangeDateTime passes the caller's own date.
                transDate = SafeConvert.ToDate(eventArgs[1], DateTime.MinValue);
                shopCode = SafeConvert.ToString(eventArgs[2]);
                tillID = SafeConvert.ToInt32(eventArgs[3]);
                // A direct unboxing cast, unlike the SafeConvert reads above: slot 4 must still
                // hold a bool.
                observed = (bool)eventArgs[4];
            }

            return observed;
        }



        #region =============================================================================
        #endregion
        #region ========================================================== ON CLOSE SHIFT ====
        #endregion

        /// <summary>
        /// Observer signature taking a shift level and a by-shift flag and returning a bool.
        /// </summary>
        public delegate bool BeforeCloseShiftEvent(DbShift.ShiftLevel level, bool byShift);


        public event BeforeCloseTillEvent OnBeforeCloseTill = null;
        /// <summary>
        /// Slot layout: 0 shift level, 1 automatic, 2 background close, 3 observed, 4 processed,
        /// both flags starting false. The method returns the observed flag and reports processed
        /// separately through the out parameter. processed is cleared first so it is set on every
        /// path.
        /// </summary>
        public bool BeforeCloseTill(QUAVORIX.Core.DataClasses.DbShift.ShiftLevel shiftLevel, bool automatic, bool backgroundClose, out bool processed)
        {
            processed = false;
            bool observed = false;
            if (this.OnBeforeCloseTill != null)
            {
                object[] eventArgs =
                {
                    shiftLevel,
                    automatic,
                    backgroundClose,
                    false,
                    false
                };

                InvokeDelegate("BeforeCloseTill", OnBeforeCloseTill, eventArgs);

                observed = SafeConvert.ToBoolean(eventArgs[3]);
                processed = SafeConvert.ToBoolean(eventArgs[4]);
            }

            return observed;
        }



        /// <summary>
        /// replacedID starts as idSubsidy, so with no observer the same id comes back and
        /// abortOperation is false. With observers, the id comes from InvokeDelegate's return value
        /// and the abort flag from slot 1. Example: idSubsidy 7 and an observer returning 9 make
        /// the caller convert subsidy 9.
        /// </summary>
        public int BeforeConvertSubsidy(int idSubsidy, out bool abortOperation)
        {
            abortOperation = false;
            int replacedID = idSubsidy;
            if (this.OnBeforeConvertSubsidy != null)
            {
                object[] eventParams = new object[] { idSubsidy, false
                    };

                // The return value is converted with SafeConvert.ToInt32 and replaces the original
                // id even if the observer did not mean to change it.
                replacedID = SafeConvert.ToInt32(InvokeDelegate("BeforeConvertSubsidy", OnBeforeConvertSubsidy, eventParams));

                abortOperation = SafeConvert.ToBoolean(eventParams[1]);
            }

            return replacedID;
        }
        #region =============================================================================
        #endregion
        #region ==================================================== ON PANEL CLICK ====
        #endregion

        public event PanelClickEvent OnBeforePanelClick = null;
        /// <summary>
        /// Returns true only when an observer sets slot 1, which callers can take as a sign that
        /// the panel click was already dealt with; with no observer the result is false.
        /// </summary>
        internal bool BeforePanelClick(QUAVORIX.SharedData.PanelData panel)
        {
            bool observed = false;
            if (this.OnBeforePanelClick != null)
            {
                object[] eventArgs = new object[] { panel, false };
                InvokeDelegate("BeforePanelClick", OnBeforePanelClick, eventArgs);
                observed = SafeConvert.ToBoolean(eventArgs[1]);
            }
            return observed;
        }


        #region =============================================================================
        #endregion
        #region ==================================================== ON ARTICLE MENU CLICK ====
        #endregion

        /// <summary>
        /// Parameterless observer signature for article menu clicks.
        /// </summary>
        public delegate void ArticleMenuClickEvent();


        #region =============================================================================
        #endregion
        #region ==================================================== ON ARTICLE LIST SCROLL ====
        #endregion

        public event ListScrollEvent OnBeforeListScroll = null;

        /// <summary>
        /// Slot 1 carries the refresh request and slot 2 the observed flag, in that order. Both
        /// start false, and refreshTransaction is cleared before the check so it is set on every
        /// path.
        /// </summary>
        public bool BeforeListScroll(QUAVORIX.FrontEnd.UserInterface.Interfaces.ListBoxScrollDirection direction, out bool refreshTransaction)
        {
            bool observed = false;
            refreshTransaction = false;
            if (this.OnBeforeListScroll != null)
            {
                object[] eventArgs = new object[] { direction, false, false };
                InvokeDelegate("BeforeListScroll", OnBeforeListScroll, eventArgs );

                 refreshTransaction = SafeConvert.ToBoolean(eventArgs[1]);
                observed = SafeConvert.ToBoolean(eventArgs[2]);
            }
            return observed;
        }

        #region =============================================================================
        #endregion
        #region ======================================================== ON INFOPANEL ====
        #endregion

        public event EventHandler OnInfoPanelInitialized = null;

        /// <summary>
        /// Forwards the sender and EventArgs through the flagged InvokeDelegate overload; nothing
        /// is read back.
        /// </summary>
        public void InfoPanelInitialized(object sender, EventArgs e)
        {
            InvokeDelegate("OnInfoPanelInitialized", true, OnInfoPanelInitialized, new object[] { sender, e });
        }


        #region =============================================================================
        #endregion
        #region ====================================================== ON DRAWER OPEN ====
        #endregion

        public delegate bool ForceDrawerCloseEvent(int mSecOpen, out Boolean isClosed);
        public event ForceDrawerCloseEvent OnForceDrawerClose = null;
        /// <summary>
        /// executed becomes true as soon as an observer exists, whatever it did. isClosed is taken
        /// from slot 1, which starts false. The observers' own bool return value is not used.
        /// </summary>
        public bool ForceDrawerClose(int mSecOpen, out bool isClosed)
        {
            bool executed = false;
            isClosed = false;
            if (this.OnForceDrawerClose != null)
            {
                object[] eventParams = new object[] { mSecOpen, false };
                InvokeDelegate("OnForceDrawerClose", OnForceDrawerClose, eventParams);

                isClosed = SafeConvert.ToBoolean(eventParams[1]);
                executed = true;
            }

            return executed;
        }

        #region =============================================================================
        #endregion
        #region ============================================== ON CHANGE ITEM PRICE  (using stored function TYPE==1) ====
        #endregion

        public delegate void ForceMenuRecalculationEvent(ref bool isForced);
        public event ForceMenuRecalculationEvent OnForceMenuRecalculation = null;
        /// <summary>
        /// isForced is reset to false on entry, so the caller's incoming value never reaches
        /// observers. Without observers the method always reports false. With observers, the value
        /// they leave in slot 0 is the answer.
        /// </summary>
        public void ForceMenuRecalculation(ref bool isForced)
        {
            isForced = false;
            if (this.OnForceMenuRecalculation != null)
            {
                object[] eventParams = new object[] { isForced };
                InvokeDelegate("OnForceMenuRecalculation", OnForceMenuRecalculation, eventParams);

                isForced = SafeConvert.ToBoolean(eventParams[0]);
            }
        }

        #region =============================================================================
        #endregion
        #region ========================== ON CHANGE ITEM PRICE  (SET FROM OUTSIDE WITH C#, NO USE OF F STORED FUNCTION TYPE==2) ====
        #endregion

        public event ApproveArticlePricesEvent OnBeforeApproveArticlePrices = null;

        /// <summary>
        /// Returns true only when an observer sets slot 3. resumingOldPrice defaults to false and
        /// goes in only, as do the article and the old price array.
        /// </summary>
        public bool BeforeApproveArticlePrices(TransArticle ta, QUAVORIX.Core.DataClasses.DbNewPriceApproval[] oldPrices, bool resumingOldPrice = false)
        {
            bool observed = false;
            if (this.OnBeforeApproveArticlePrices != null)
            {
                object[] eventArgs = new object[] { ta, oldPrices, resumingOldPrice, false };
                InvokeDelegate("OnBeforeApproveArticlePrices", OnBeforeApproveArticlePrices, eventArgs);

                observed = SafeConvert.ToBoolean(eventArgs[3]);
            }
            return observed;
        }


        #region =============================================================================
        #endregion
        #region ========================== ON CHANGE PSWD ====
        #endregion

        public delegate void ValidatePasswordChangeEvent(int operatorID, string newPassword, ref bool isNewPasswordValid, ref DateTime? newPasswordExpiration);
        public event ValidatePasswordChangeEvent OnValidatePasswordChange = null;

        /// <summary>
        /// Unlike ForceMenuRecalculation, the caller's current validity flag and expiration are
        /// passed in as they are. With no observer, both refs come back unchanged.
        /// </summary>
        public void ValidatePasswordChange(int operatorID, string newPassword, ref bool isNewPasswordValid, ref DateTime? newPasswordExpiration)
        {
            if (this.OnValidatePasswordChange != null)
            {
                object[] eventParams = new object[] { operatorID, newPassword, isNewPasswordValid, newPasswordExpiration };
                InvokeDelegate("OnValidatePasswordChange", OnValidatePasswordChange, eventParams);

                isNewPasswordValid = SafeConvert.ToBoolean(eventParams[2]);
                // Read through SafeConvert.ToNullableDate, so the expiration is read as a nullable
                // date.
                newPasswordExpiration = SafeConvert.ToNullableDate(eventParams[3]);
            }
        }

        #region =============================================================================
        #endregion
        #region ====================================== ON CUSTOMIZE ARTICLE PRICE (SET FROM OUTSIDE WITH C#) ====
        #endregion

        /// <summary>
        /// Observer signature for choosing an article's unit price. The price array, default UOM
        /// factor and reference price level are inputs. The unit of measure, price level, unit
        /// price and price modification causal are ref results.
        /// </summary>
        public delegate void CustomizeArticleUnitPriceDelegate(QUAVORIX.Core.DataClasses.DbPrice[] prices, decimal defaultUOMFactor,
            ref DbUOMUnit usedUOM, int referencePricelevelId, ref int usedPricelevelId, ref decimal usedUnitPrice, ref PriceModificationCausalData usedCausal);

        /// <summary>
        /// Signature for supplying a fallback amount for compressed subsidy data; the out flag
        /// tells whether a custom fallback was used.
        /// </summary>
        public delegate decimal FallbackAmount(CompressedSubsidyData compressedSubsidy, decimal fallbackItemsVal, out bool customFallbackUsed);
        public event CustomizeArticleUnitPriceDelegate OnCustomizeArticleUnitPrice = null;

        /// <summary>
        /// Slots 2, 4, 5 and 6 are read back into the ref parameters, while slots 0, 1 and 3 go in
        /// only. The call goes through the flagged InvokeDelegate overload. With no observer, all
        /// four refs are left as passed.
        /// </summary>
        public void CustomizeArticleUnitPrice(QUAVORIX.Core.DataClasses.DbPrice[] prices, decimal defaultUOMFactor, ref QUAVORIX.Core.DataClasses.DbUOMUnit usedUOM,
            int referencePricelevelId, ref int usedPricelevelId, ref decimal usedUnitPrice, ref PriceModificationCausalData usedCausal)
        {
            if (this.OnCustomizeArticleUnitPrice != null)
            {
                object[] eventParams = new object[] { prices, defaultUOMFactor, usedUOM, referencePricelevelId, usedPricelevelId, usedUnitPrice, usedCausal };
                InvokeDelegate("OnCustomizeArticleUnitPrice", true, OnCustomizeArticleUnitPrice, eventParams);

                // The as casts make usedUOM or usedCausal null if an observer leaves a value of
                // another type in slot 2 or slot 6.
                usedUOM = eventParams[2] as QUAVORIX.Core.DataClasses.DbUOMUnit;
                usedPricelevelId = SafeConvert.ToInt32(eventParams[4]);
                usedUnitPrice = SafeConvert.ToDecimal(eventParams[5]);
                usedCausal = eventParams[6] as PriceModificationCausalData;
            }
        }

        #region =============================================================================
        #endregion
        #region =========================================================== ON PRINT ====
        #endregion

        public event GetStringInfoEvent OnAfterSerializeTransactionToPrinter = null;
        /// <summary>
        /// Lets observers rewrite the XML produced for the printer; the text is read back from slot
        /// 0 through SafeConvert.ToString.
        /// </summary>
        internal void AfterSerializeTransactionToPrinter(ref string xmlTransaction)
        {
            if (this.OnAfterSerializeTransactionToPrinter != null)
            {
                object[] eventArgs = new object[] { xmlTransaction };
                InvokeDelegate("OnAfterSerializeTransactionToPrinter", OnAfterSerializeTransactionToPrinter, eventArgs);

                xmlTransaction = SafeConvert.ToString(eventArgs[0]);
            }
        }

        /// <summary>
        /// Raised after the QUAVORIX transaction has been serialized to XML for printing
        /// </summary>
        public event AfterProcessPrintEvent OnAfterProcessPrint = null;
        /// <summary>
        /// The XML goes in slot 0 as input only, while observers may replace the print job in slot
        /// 1. With no observer, printJob is unchanged.
        /// </summary>
        internal void AfterProcessPrint(string xmlTransaction, ref string printJob)
        {
            if (this.OnAfterProcessPrint != null)
            {
                object[] eventArgs = new object[] { xmlTransaction, printJob };
                InvokeDelegate("OnAfterProcessPrint", OnAfterProcessPrint, eventArgs);

                printJob = SafeConvert.ToString(eventArgs[1]);
            }
        }


        #region =============================================================================
        #endregion
        #region =================================================== ON SNAPSHOT LOGIC ====
        #endregion


        public event BeforeDownloadSnapshot OnBeforeDownloadSnapshot = null;
        /// <summary>
        /// Slot layout: 0 download-from-file flag, 1 download-from-DB flag, 2 bitmaps checksum, 3
        /// observed flag that starts false. The three refs are read back, so observers can redirect
        /// the download or change the checksum.
        /// </summary>
        internal bool BeforeDownloadSnapshot(ref bool downloadFromFile, ref bool downloadFromDB, ref long bitmapsChecksum)
        {
            bool observed = false;
            if (this.OnBeforeDownloadSnapshot != null)
            {
                object[] eventArgs = new object[] { downloadFromFile, downloadFromDB, bitmapsChecksum, false };
                InvokeDelegate("BeforeDownloadSnapshot", OnBeforeDownloadSnapshot, eventArgs);

                downloadFromFile = SafeConvert.ToBoolean(eventArgs[0]);
                downloadFromDB = SafeConvert.ToBoolean(eventArgs[1]);
                bitmapsChecksum = SafeConvert.ToInt64(eventArgs[2]);
                observed = SafeConvert.ToBoolean(eventArgs[3]);
            }

            // The result is inverted: it is true when there is no observer or slot 3 stays false,
            // and false once an observer sets slot 3. Callers therefore get true by default.
            return !observed;
        }

        public event NotificationEvent OnAfterDownloadSnapshot = null;

        /// <summary>
        /// Notification with an empty argument array, so the observer delegate takes no parameters.
        /// </summary>
        internal void AfterDownloadSnapshot()
        {
            InvokeDelegate("OnAfterDownloadSnapshot", OnAfterDownloadSnapshot, new object[] { });
        }

        #region =============================================================================
        #endregion

        public event DrawerCountExtraChecksEvent OnDrawerCountExtraChecks = null;
        /// <summary>
        /// result starts true, so with no observer the drawer count passes these extra checks and
        /// currentDifference is unchanged. Observers can adjust the difference in slot 2 and fail
        /// the check by setting slot 3 to false.
        /// </summary>
        public bool DrawerCountExtraChecks(DbDrawerCountTolerance[] tolerances, DrawerContentsParameters parameters, ref decimal currentDifference)
        {
            bool result = true;
            if (this.OnDrawerCountExtraChecks != null)
            {
                object[] eventParams = new object[] { tolerances, parameters, currentDifference, result };
                InvokeDelegate("DrawerCountExtraChecks", OnDrawerCountExtraChecks, eventParams);

                currentDifference = SafeConvert.ToDecimal(eventParams[2]);
                result = SafeConvert.ToBoolean(eventParams[3]);
            }
            return result;
        }



        #region =============================================================================
        #endregion

        public event BeforeShowDrawerDifferencesEvent OnBeforeShowDrawerDifferences = null;
        /// <summary>
        /// Observers receive the tolerance check array, and any change must be made to its
        /// elements, because nothing is read back.
        /// </summary>
        public void BeforeShowDrawerDifferences(DrawerCountTolerance[] toleranceCheck)
        {
            object[] eventParams = new object[] { toleranceCheck };
            InvokeDelegate("OnBeforeShowDrawerDifferences", OnBeforeShowDrawerDifferences, eventParams);
        }

        public event BeforeSendCreditToDrinkDispenserEvent OnBeforeSendCreditToDrinkDispenser = null;
        /// <summary>
        /// valid starts false, so with no observer the send counts as invalid. Only an observer
        /// that sets slot 1 to true makes the method return true.
        /// </summary>
        public bool BeforeSendCreditToDrinkDispenser(Transaction transaction)
        {
            bool valid = false;
            if (OnBeforeSendCreditToDrinkDispenser != null)
            {
                object[] eventArgs = new object[] { transaction, false };
                InvokeDelegate("BeforeSendCreditToDrinkDispenser", OnBeforeSendCreditToDrinkDispenser, eventArgs);
                valid = SafeConvert.ToBoolean(eventArgs[1]);
            }
            return valid;
        }

        public event AfterSendCreditToDrinkDispenserEvent OnAfterSendCreditToDrinkDispenser = null;
        /// <summary>
        /// After-notification for the drink dispenser credit, raised only when an observer exists;
        /// nothing is read back.
        /// </summary>
        public void AfterSendCreditToDrinkDispenser(Transaction transaction)
        {
            if (OnAfterSendCreditToDrinkDispenser != null)
            {
                object[] eventArgs = new object[] { transaction };
                InvokeDelegate("AfterSendCreditToDrinkDispenser", OnAfterSendCreditToDrinkDispenser, eventArgs);
            }
        }

        public event AbortSendCreditToDrinkDispenserEvent OnAbortSendCreditToDrinkDispenser = null;
        /// <summary>
        /// Notification that the drink dispenser credit was aborted; the transaction is the only
        /// argument.
        /// </summary>
        public void AbortSendCreditToDrinkDispenser(Transaction transaction)
        {
            if (OnAbortSendCreditToDrinkDispenser != null)
            {
                object[] eventArgs = new object[] { transaction };
                InvokeDelegate("AbortSendCreditToDrinkDispenser", OnAbortSendCreditToDrinkDispenser, eventArgs);
            }
        }

        public event BeforeProcessTableEvent OnBeforeProcessTable = null;
        /// <summary>
        /// Slot 2 carries the ask-guests flag, seeded with the caller's value and read back, and
        /// slot 3 the result that starts false. With no observer, askGuests is unchanged and the
        /// method returns false.
        /// </summary>
        public bool BeforeProcessTable(QUAVORIX.Core.DataClasses.DbTable table, int billNum, ref bool askGuests)
        {
            bool ret = false;
            if (OnBeforeProcessTable != null)
            {
                object[] eventParams = new object[] { table, billNum, askGuests, ret };
                InvokeDelegate("OnBeforeProcessTable", OnBeforeProcessTable, eventParams);
                askGuests = SafeConvert.ToBoolean(eventParams[2]);
                ret = SafeConvert.ToBoolean(eventParams[3]);
            }
            return ret;
        }

        public event AfterMoveTableBillEvent OnAfterMoveTableBill = null;
        /// <summary>
        /// Notification after a table bill is moved, with both source and destination transactions.
        /// </summary>
        public void AfterMoveTableBill(Transaction sourceTransaction, Transaction destinationTransaction)
        {
            InvokeDelegate("OnAfterMoveTableBill", OnAfterMoveTableBill, new object[] { sourceTransaction, destinationTransaction });
        }

        /// <summary>
        /// Shared observer signature for the before and after split hooks; the ref flag is read
        /// back from the second slot.
        /// </summary>
        public delegate void NotifySplitSet(List<Transaction> splitSet, ref bool abortSplitOperation);

        public event NotifySplitSet OnBeforeSplitTransaction = null;
        /// <summary>
        /// There is no subscriber check before the call, and slot 1 is read back with a direct
        /// unboxing cast. The value left there must still be a bool, and the caller's
        /// abortSplitOperation is overwritten with it.
        /// </summary>
        public void BeforeSplitTransaction(List<Transaction> splitSet, ref bool abortSplitOperation)
        {
            object[] eventParams = new object[] { splitSet, abortSplitOperation };
            InvokeDelegate("OnBeforeSplitTransaction", OnBeforeSplitTransaction, eventParams);
            abortSplitOperation = (bool)eventParams[1];
        }

        public event NotifySplitSet OnAfterSplitTransaction = null;
        /// <summary>
        /// Mirrors BeforeSplitTransaction with the same delegate type. The flag passed in reports
        /// whether the split was aborted, and observers may change it.
        /// </summary>
        public void AfterSplitTransaction(List<Transaction> splitSet, ref bool abortedSplitOperation)
        {
            object[] eventParams = new object[] { splitSet, abortedSplitOperation };
            InvokeDelegate("OnAfterSplitTransaction", OnAfterSplitTransaction, eventParams);
            abortedSplitOperation = (bool)eventParams[1];
        }

        /// <summary>
        /// Signatures for the multi-split hooks: moving items between transactions by a
        /// numerator/denominator fraction, dividing or fractionating an item list, and moving a
        /// fixed amount.
        /// </summary>
        public delegate void NotifyMultiSplitMove(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsToMove, int numerator, int denominator);
        public delegate void NotifyMultiSplitDivideOrFractionate(List<TransItem> itemsList, int numerator, int denominator);
        public delegate void NotifyMultiSplitMoveAmount(List<TransItem> itemsList, decimal amountToMove);

        public event NotifyMultiSplitMove OnBeforeMultiSplitMoveItems = null;
        /// <summary>
        /// Pure notification before items are moved between transactions in a multi-split, passing
        /// the fraction as given.
        /// </summary>
        internal void BeforeMultiSplitMoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsToMove, int numerator, int denominator)
        {
            InvokeDelegate("OnBeforeMultiSplitMoveItems", OnBeforeMultiSplitMoveItems, new object[] { sourceTransaction, destinationTransaction, itemsToMove, numerator, denominator });
        }

        public event NotifyMultiSplitMove OnAfterMultiSplitMoveItems = null;
        /// <summary>
        /// The after-move delegate shares NotifyMultiSplitMove, so a fixed fraction of 1 over 1
        /// fills the numerator and denominator this method does not take.
        /// </summary>
        internal void AfterMultiSplitMoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList)
        {
            InvokeDelegate("OnAfterMultiSplitMoveItems", OnAfterMultiSplitMoveItems, new object[] { sourceTransaction, destinationTransaction, itemsList, 1, 1 });
        }

        public event NotifyMultiSplitDivideOrFractionate OnBeforeMultiSplitDivide = null;
        /// <summary>
        /// Divide is reported as a fraction with numerator 1 and numOfParts as denominator.
        /// Example: numOfParts 3 reaches observers as 1 and 3.
        /// </summary>
        internal void BeforeMultiSplitDivide(List<TransItem> itemsList, int numOfParts)
        {
            InvokeDelegate("OnBeforeMultiSplitDivide", OnBeforeMultiSplitDivide, new object[] { itemsList, 1, numOfParts });
        }

        public event NotifyMultiSplitDivideOrFractionate OnAfterMultiSplitDivide = null;
        /// <summary>
        /// Same 1 over numOfParts encoding as BeforeMultiSplitDivide, raised after the divide.
        /// </summary>
        internal void AfterMultiSplitDivide(List<TransItem> itemsList, int numOfParts)
        {
            InvokeDelegate("OnAfterMultiSplitDivide", OnAfterMultiSplitDivide, new object[] { itemsList, 1, numOfParts });
        }

        public event NotifyMultiSplitDivideOrFractionate OnBeforeMultiSplitFractionate = null;
        /// <summary>
        /// Fractionate passes the caller's numerator and denominator unchanged, using the same
        /// delegate type as divide.
        /// </summary>
        internal void BeforeMultiSplitFractionate(List<TransItem> itemsList, int numerator, int denominator)
        {
            InvokeDelegate("OnBeforeMultiSplitFractionate", OnBeforeMultiSplitFractionate, new object[] { itemsList, numerator, denominator });
        }

        public event NotifyMultiSplitDivideOrFractionate OnAfterMultiSplitFractionate = null;
        /// <summary>
        /// After-fractionate counterpart with the same arguments as the before hook.
        /// </summary>
        internal void AfterMultiSplitFractionate(List<TransItem> itemsList, int numerator, int denominator)
        {
            InvokeDelegate("OnAfterMultiSplitFractionate", OnAfterMultiSplitFractionate, new object[] { itemsList, numerator, denominator });
        }

        public event NotifyMultiSplitMoveAmount OnBeforeMultiSplitMoveAmount = null;
        /// <summary>
        /// Notification before a fixed amount is moved, passing the item list and the amount.
        /// </summary>
        internal void BeforeMultiSplitMoveAmount(List<TransItem> itemsList, decimal amountToMove)
        {
            InvokeDelegate("OnBeforeMultiSplitMoveAmount", OnBeforeMultiSplitMoveAmount, new object[] { itemsList, amountToMove });
        }

        public event NotifyMultiSplitMoveAmount OnAfterMultiSplitMoveAmount = null;
        /// <summary>
        /// After-notification with the same item list and amount as the before hook.
        /// </summary>
        internal void AfterMultiSplitMoveAmount(List<TransItem> itemsList, decimal amountToMove)
        {
            InvokeDelegate("OnAfterMultiSplitMoveAmount", OnAfterMultiSplitMoveAmount, new object[] { itemsList, amountToMove });
        }

        public event NotifyBeforeMultiSplitAddedCustomer OnBeforeMultiSplitAddedCustomer = null;
        /// <summary>
        /// Returns true only when an observer sets slot 3, which starts false. The customer and
        /// card info go in only.
        /// </summary>
        internal bool BeforeMultiSplitAddedCustomer(Transaction transaction, DbCustomer customer, QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo)
        {
            bool observed = false;
            if (this.OnBeforeMultiSplitAddedCustomer != null)
            {
                object[] eventArgs = new object[] { transaction, customer, cardInfo, false };
                InvokeDelegate("BeforeMultiSplitAddedCustomer", OnBeforeMultiSplitAddedCustomer, eventArgs);

                observed = SafeConvert.ToBoolean(eventArgs[3]);
            }

            return observed;
        }

        /// <summary>
        /// Observer signature deciding whether an item may take its new selection state; selectable
        /// is the ref result.
        /// </summary>
        public delegate void NotifyBeforeMultiSplitSelectItem(Transaction transaction, TransItem transItem, bool newSelectedValue, ref bool selectable);
        public event NotifyBeforeMultiSplitSelectItem OnBeforeMultiSplitSelectItem = null;
        /// <summary>
        /// The caller's selectable value is seeded into slot 3 and read back. With no observer it
        /// stays as passed.
        /// </summary>
        internal void BeforeMultiSplitSelectItem(Transaction transaction, TransItem transItem, bool newSelectedValue, ref bool selectable)
        {
            if (this.OnBeforeMultiSplitSelectItem != null)
            {
                object[] eventArgs = new object[] { transaction, transItem, newSelectedValue, selectable };
                InvokeDelegate("BeforeMultiSplitSelectItem", OnBeforeMultiSplitSelectItem, eventArgs);

                selectable = SafeConvert.ToBoolean(eventArgs[3]);
            }
        }

        public delegate void NotifyAfterMultiSplitAddedCustomer(Transaction transaction, DbCustomer customer, QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo);
        public event NotifyAfterMultiSplitAddedCustomer OnAfterMultiSplitAddedCustomer = null;
        /// <summary>
        /// Notification after a customer is added in a multi-split, with the transaction, customer
        /// and card info.
        /// </summary>
        internal void AfterMultiSplitAddedCustomer(Transaction transaction, DbCustomer customer, QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo cardInfo)
        {
            InvokeDelegate("OnAfterMultiSplitAddedCustomer", OnAfterMultiSplitAddedCustomer, new object[] { transaction, customer, cardInfo });
        }

        public delegate void NotifyAfterMultiSplitCreateTransaction(Transaction transaction);
        public event NotifyAfterMultiSplitCreateTransaction OnAfterMultiSplitCreateTransaction = null;
        /// <summary>
        /// Notification after a multi-split creates a transaction; the new transaction is the only
        /// argument.
        /// </summary>
        internal void AfterMultiSplitCreateTransaction(Transaction transaction)
        {
            InvokeDelegate("OnAfterMultiSplitCreateTransaction", OnAfterMultiSplitCreateTransaction, new object[] { transaction });
        }

        #region =============================================================================
        #endregion

        /// <summary>
        /// Subscription point for the BeforeProcessP2PAsyncMessageEvent hook; its argument list
        /// comes from that delegate type.
        /// </summary>
        public event BeforeProcessP2PAsyncMessageEvent OnBeforeProcessP2PAsyncMessage = null;
    }
}
