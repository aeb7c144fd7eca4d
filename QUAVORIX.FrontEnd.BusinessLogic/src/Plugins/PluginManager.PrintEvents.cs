/*
 * Lets plugins hook into many business-logic steps, such as peer messages, print jobs, drawer
 * counts, item joins for print, voids, swaps and credit card selection, by raising plugin events
 * and reading their answers back. Most wrappers first check whether the event has subscribers,
 * then pack the inputs and default result slots into an object array or an args object and pass it
 * to InvokeDelegate. Afterwards they read the possibly changed values from fixed slot positions or
 * args properties and map them onto return values, ref or out parameters. The meaning of a true
 * result differs from wrapper to wrapper, so each caller must follow its own method's convention.
 * A few events keep no subscriber list here and forward add and remove to _pluginEventManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public partial class PluginManager
    {
		#region +++++ BeforeProcessP2PAsyncMessage +++++

	    /// <summary>
	    /// Raises OnBeforeProcessP2PAsyncMessage with slots { sourceIpAddress, message, handled },
	    /// where handled starts as false. A handler may rewrite slot 1 to replace the incoming
	    /// message through the ref parameter, and set slot 2 to true to make the caller skip its
	    /// standard processing. With no subscribers the message is untouched and false is returned.
	    /// </summary>
	    internal bool BeforeProcessP2PAsyncMessage(string sourceIpAddress, ref string message)
	    {
	        var customMessageHandled = false;

            if (OnBeforeProcessP2PAsyncMessage != null)
			{
			    // The original text is kept only so a change made by a plugin can be detected and
			    // traced.
			    var backupMessage = message;

			    var response = new object[] { sourceIpAddress, message, false };
			    InvokeDelegate("OnBeforeProcessP2PAsyncMessage", OnBeforeProcessP2PAsyncMessage, response);

			    // The message is always written back from slot 1, even when unchanged. Slot 2 goes
			    // through SafeConvert, so any value a handler leaves there is read as a boolean.
			    message = SafeConvert.ToString(response[1]);
			    customMessageHandled = SafeConvert.ToBoolean(response[2]);

			    if (message != backupMessage)
			    {
			        Trace.TrcFull("PLUGIN: OnBeforeProcessP2PAsyncMessage changed the original incoming message");
			    }

			    if (customMessageHandled)
			    {
			        Trace.Trc("PLUGIN: OnBeforeProcessP2PAsyncMessage forced standard processing to be skipped");
			    }
			}

			return customMessageHandled;
		}

		#endregion

        #region +++++ OnBeforeDespoolingPrintJobs +++++

        public event BeforeDespoolingPrintJobsEvent OnBeforeDespoolingPrintJobs;

        /// <summary>
        /// Raises OnBeforeDespoolingPrintJobs with { PrintJobsList, false }. The result is
        /// inverted: slot 1 set to true by a handler makes this return false. With no subscribers,
        /// or with slot 1 left false, it returns true. The list travels by reference inside the
        /// array, so a handler can change its contents directly.
        /// </summary>
        public bool BeforeDespoolingPrintJobs(List<PrintJob> PrintJobsList)
        {
            bool forceStandardProcessing = false;

            if (OnBeforeDespoolingPrintJobs != null)
            {
                object[] response = new object[2] { PrintJobsList, false };
                InvokeDelegate("OnBeforeDespoolingPrintJobs", OnBeforeDespoolingPrintJobs, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[1]);
            }

            return !forceStandardProcessing;
        }

        #endregion

        #region +++++ Task scheduling +++++

        /// <summary>
        /// Signature for plugin code run by a scheduled till task. ProcessCustomSchedulableTillTask
        /// raises it with the task as its only argument.
        /// </summary>
        public delegate void CustomSchedulableTillTask(DbSchedulableTillTask tillTask);
        public event CustomSchedulableTillTask OnCustomSchedulableTillTask;

        public void ProcessCustomSchedulableTillTask(DbSchedulableTillTask tillTask)
        {
            // No subscriber check is made here, unlike most wrappers in this class, so handling of
            // an event with no subscribers is left to InvokeDelegate. Nothing is read back.
            InvokeDelegate("OnCustomSchedulableTillTask", OnCustomSchedulableTillTask, tillTask);
        }

        public delegate void CustomEventDrivenTillTask(DbEventDrivenTillTask.TillEvent currentEvent, DbEventDrivenTillTask tillTask);
        public event CustomEventDrivenTillTask OnCustomEventDrivenTillTask;

        /// <summary>
        /// Passes the triggering till event and the task together as one array, with no subscriber
        /// check and nothing read back.
        /// </summary>
        public void ProcessCustomEventDrivenTillTask(DbEventDrivenTillTask.TillEvent currentEvent, DbEventDrivenTillTask tillTask)
        {
            object[] response = new object[2] { currentEvent, tillTask };
            InvokeDelegate("OnCustomEventDrivenTillTask", OnCustomEventDrivenTillTask, response);
        }
        #endregion

        #region +++++ OnBeforeEnterDrawerCount +++++


        public event EnterDrawerCountDelegate OnBeforeEnterDrawerCount;

        /// <summary>
        /// Raises OnBeforeEnterDrawerCount with { drawerContentsParameters, false } and returns
        /// slot 1 as read by SafeConvert. True means the plugin asks for the standard drawer count
        /// entry to be replaced. With no subscribers it returns false.
        /// </summary>
        public bool BeforeEnterDrawerCount(DrawerContentsParameters drawerContentsParameters)
        {
            bool forceStandardProcessing = false;
            if (OnBeforeEnterDrawerCount != null)
            {
                object[] response = new object[2] { drawerContentsParameters, false };
                InvokeDelegate("OnBeforeEnterDrawerCount", OnBeforeEnterDrawerCount, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[1]);
            }
            return forceStandardProcessing;
        }

        #endregion

        #region +++++ OnBeforeTransformXml +++++

        public event BeforeTransformXmlEvent OnBeforeTransformXml;

        /// <summary>
        /// Hands the XSLT argument list to plugins before a transformation, so they can add
        /// parameters or extension objects to the same list instance. It makes no subscriber check
        /// and reads nothing back.
        /// </summary>
        internal void BeforeTransformXml(XsltArgumentList args)
        {
            InvokeDelegate("BeforeTransformXml", OnBeforeTransformXml, args);
        }

        #endregion

        #region +++++ OnGetTransactionPayments +++++

        public event GetTransactionPaymentsEvent OnGetTransactionPayments;

        /// <summary>
        /// Passes the transaction and the payments list. Results can only come back through changes
        /// handlers make to the payments ArrayList itself, because no slot is read afterwards.
        /// </summary>
        internal void GetTransactionPayments(Transaction transaction, ArrayList payments)
        {
            object[] args = { transaction, payments };
            InvokeDelegate("OnGetTransactionPayments", OnGetTransactionPayments, args);
        }

        #endregion

        #region +++++ OnUpdateInfoReceivers +++++

        public event UpdateInfoReceiversEvent OnUpdateInfoReceivers;

        /// <summary>
        /// Same pattern as BeforeEnterDrawerCount, but it calls the InvokeDelegate overload that
        /// takes an extra true argument. The meaning of that flag is set by InvokeDelegate. Slot 1
        /// starts as false and is returned.
        /// </summary>
        public bool UpdateInfoReceivers(InterfaceInformation information)
        {
            bool forceStandardProcessing = false;
            if (OnUpdateInfoReceivers != null)
            {
                object[] response = new object[2] { information, forceStandardProcessing };
                InvokeDelegate("OnUpdateInfoReceivers", true, OnUpdateInfoReceivers, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[1]);
            }
            return forceStandardProcessing;
        }
        #endregion

        #region +++++ Transaction item serialization +++++

        public event SerializeAddtionalTransItemEvent OnSerializeToPrinterAdditionalTransItemInElement;
        /// <summary>
        /// The four serialization hooks below all pass the writer and the item as separate
        /// arguments. A plugin writes extra XML through the writer, either inside the item's
        /// element or outside it, and either for the printer or for the database, as each event
        /// name says. The caller chooses the point at which each hook is called, and that point
        /// decides where the output lands.
        /// </summary>
        internal void SerializeToPrinterAdditionalTransItemInElement(XmlStringWriter writer, AdditionalTransItem item)
        {
            InvokeDelegate("OnSerializeToPrinterAdditionalTransItemInElement", OnSerializeToPrinterAdditionalTransItemInElement, writer, item);
        }
        public event SerializeAddtionalTransItemEvent OnSerializeToPrinterAdditionalTransItemOutOfElement;
        internal void SerializeToPrinterAdditionalTransItemOutOfElement(XmlStringWriter writer, AdditionalTransItem item)
        {
            InvokeDelegate("OnSerializeToPrinterAdditionalTransItemOutOfElement", OnSerializeToPrinterAdditionalTransItemOutOfElement, writer, item);
        }

        public event SerializeAddtionalTransItemEvent OnSerializeToDbAdditionalTransItemInElement;
        internal void SerializeToDbAdditionalTransItemInElement(XmlStringWriter writer, AdditionalTransItem item)
        {
            InvokeDelegate("OnSerializeToDbAdditionalTransItemInElement", OnSerializeToDbAdditionalTransItemInElement, writer, item);
        }
        public event SerializeAddtionalTransItemEvent OnSerializeToDbAdditionalTransItemOutOfElement;
        internal void SerializeToDbAdditionalTransItemOutOfElement(XmlStringWriter writer, AdditionalTransItem item)
        {
            InvokeDelegate("OnSerializeToDbAdditionalTransItemOutOfElement", OnSerializeToDbAdditionalTransItemOutOfElement, writer, item);
        }
        #endregion

        /// <summary>
        /// There is no backing field here; subscriptions live in _pluginEventManager, so this class
        /// can neither raise nor null-check this event itself.
        /// </summary>
        public event EventHandler<PluginEventArgs> OnDisabledKeysChange
        {
            add { _pluginEventManager.OnDisabledKeysChange += value; }
            remove { _pluginEventManager.OnDisabledKeysChange -= value; }
        }

        public event BeforeOpenPopupLayerEvent OnBeforeOpenPopupLayer;

        /// <summary>
        /// Raises OnBeforeOpenPopupLayer with { layerParameters, false } and returns slot 1. A
        /// handler may also change the layerParameters object it receives.
        /// </summary>
        public bool BeforeOpenPopupLayer(PopupLayerParameters layerParameters)
        {
            bool forceStandardProcessing = false;
            if (OnBeforeOpenPopupLayer != null)
            {
                object[] response = new object[2] { layerParameters, forceStandardProcessing };
                InvokeDelegate("OnBeforeOpenPopupLayer", OnBeforeOpenPopupLayer, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[1]);
            }
            return forceStandardProcessing;
        }

        #region +++++ OnCompletingPresenceControlOperation +++++

        /// <summary>
        /// abort is passed by ref, so a handler that sets it to true asks for the presence control
        /// operation to be stopped. The previous operation is passed so it can be compared with the
        /// current one.
        /// </summary>
        public delegate void CompletingPresenceControlOperation(DbPresenceOperation operation, DbPresenceOperation lastOperation, ref bool abort);

        public event CompletingPresenceControlOperation OnCompletingPresenceControlOperation;

        public void CompletePresenceControlOperation(DbPresenceOperation operation, DbPresenceOperation lastOperation, ref bool abort)
        {
            // The caller's current abort value is placed in slot 2. abort is then overwritten from
            // slot 2 after the call, so a handler can clear an abort as well as set one.
            var args = new object[] { operation, lastOperation, abort };
            InvokeDelegate("OnCompletingPresenceControlOperation", OnCompletingPresenceControlOperation, args);
            abort = SafeConvert.ToBoolean(args[2]);
        }
        #endregion

        #region +++++ OnBeforePrintClosingShift +++++

        public event BeforePrintClosingShiftEvent OnBeforePrintClosingShift;

        /// <summary>
        /// Starts from true, so with no subscribers the caller goes on with standard printing. With
        /// subscribers the result is the return value of InvokeDelegate and not an array slot.
        /// </summary>
        internal bool BeforePrintClosingShift(string reportData, DbReportTemplate template)
        {
            bool forceStandardProcessing = true;

            if (OnBeforePrintClosingShift != null)
            {
                object[] response = new object[2] { reportData, template };
                // The value is cast directly rather than passed through SafeConvert, so the
                // invocation must return a real boolean here.
                forceStandardProcessing = (bool)InvokeDelegate("OnBeforePrintClosingShift", OnBeforePrintClosingShift, response);
                reportData = (string)response[0];
                template = (DbReportTemplate)response[1];
            }
            return forceStandardProcessing;
        }
        #endregion
        #region +++++ OnResetPrepaymentCardBalanceBeforeCreatePayment +++++

        public event ResetPrepaymentCardBalanceBeforeCreatePaymentEvent OnResetPrepaymentCardBalanceBeforeCreatePayment;

        /// <summary>
        /// Returns true (perform the standard action) when there are no subscribers. Otherwise the
        /// return value of InvokeDelegate decides, and amount and paymentID are taken back from
        /// slots 1 and 2 through direct casts. This means a handler must leave a decimal and an int
        /// there, or the unboxing throws.
        /// </summary>
        internal bool ResetPrepaymentCardBalanceBeforeCreatePayment(TransCustomer customer, ref decimal amount, ref int paymentID)
        {
            bool performAction = true;

            if (OnResetPrepaymentCardBalanceBeforeCreatePayment != null)
            {
                var response = new object[] { customer, amount, paymentID };
                var forceStandardProcessing = InvokeDelegate("ResetPrepaymentCardBalanceBeforeCreatePayment", OnResetPrepaymentCardBalanceBeforeCreatePayment, response);
                amount = (decimal)response[1];
                paymentID = (int)response[2];
                performAction = (bool)forceStandardProcessing;
            }
            return performAction;
        }
        #endregion
        #region +++++ OnBeforeRemoveTagsFromXml +++++

        public event BeforeRemoveTagsFromXmlEvent OnBeforeRemoveTagsFromXml;

        /// <summary>
        /// Passes the list of tag names to be filtered out of the XML, so plugins can add or remove
        /// entries in that same list instance before the tags are stripped.
        /// </summary>
        public void BeforeRemoveTagsFromXml(List<string> filteredTags)
        {
            InvokeDelegate("OnBeforeRemoveTagsFromXml", OnBeforeRemoveTagsFromXml, filteredTags);
        }
        #endregion

		#region +++++ OnBeforePrintOnPrinter +++++

        public event BeforePrintOnPrinterEvent OnBeforePrintOnPrinter;

        /// <summary>
        /// Lets plugins redirect, rewrite or cancel a print job, but only within the permissions
        /// that BL.MC grants for the system country. Each of the three outputs (printer, job data,
        /// abort flag) is accepted only if its own permission is set. A change that is not allowed
        /// is logged and dropped, and the caller's original value stays in place.
        /// </summary>
        public void BeforePrintOnPrinter(ref DbSharedPrinter printer, ref string jobData, bool isSlip, ref bool abortPrint)
        {
            bool canOverridePrinter;
            bool canModifyJobData;
            bool canOverrideAbortPrint;

            // When registration on this event is not allowed at all, handlers are never invoked
            // and every ref parameter keeps the caller's value.
            if (!BL.MC.IsAllowedRegistrationOnEventBeforePrintOnPrinter(out canOverridePrinter, out canModifyJobData, out canOverrideAbortPrint))
            {
                Trace.Trc(string.Format("PM - BeforePrintOnPrinter aborted: Country {0}", BL.DB.SystemParameters.Country));
                return;
            }

			if (OnBeforePrintOnPrinter != null)
			{
                var response = new object[] { printer, jobData, isSlip, abortPrint };
				InvokeDelegate("OnBeforePrintOnPrinter", OnBeforePrintOnPrinter, response);

                // A cast with as, so if slot 0 no longer holds a DbSharedPrinter, newPrinter is
                // null. That counts as a change, and is then either rejected or accepted as a null
                // printer.
                var newPrinter = response[0] as DbSharedPrinter;
                // Reference comparison, so an equal but different printer object still counts as
                // an override.
                if (!canOverridePrinter && newPrinter != printer)
                {
                    Trace.Log(string.Format("Country {0}: Plugins cannot override printers, so modifications have been discarded", BL.DB.SystemParameters.Country));
                }
                else
                {
                    printer = newPrinter;
                }

                if (!canModifyJobData && string.Compare(jobData, (string)response[1]) != 0)
                {
			        // At full trace level both the original and the modified job texts are logged
			        // in full, so they can be compared. At any other level only a short notice is
			        // written.
			        Trace.Log(Trace.Configuration.Level == Trace.TraceLevel.Full
			                      ? string.Format("Country {0}: Plugins cannot modify print jobs, so \r\n* Original print job: begin ********************************\r\n{1}\r\n* Original print job: end ********************************\r\nwill be used instead of modified version\r\n* Modified print job: begin ********************************\r\n{2}\r\n* Modified print job: end ********************************", BL.DB.SystemParameters.Country, jobData, response[1])
			                      : string.Format("Country {0}: Plugins cannot modify print jobs, so modifications have been discarded", BL.DB.SystemParameters.Country));
                }
                else
                {
                    jobData = SafeConvert.ToString(response[1]);
                }

                // Read through SafeConvert, so a slot a handler left empty or non-boolean still
                // yields a boolean.
                bool newAbortPrint = SafeConvert.ToBoolean(response[3]);
                if (!canOverrideAbortPrint && abortPrint != newAbortPrint)
                {
                    Trace.Log(string.Format("Country {0}: Plugins cannot override abort print, so modifications have been discarded", BL.DB.SystemParameters.Country));
                    // This return skips the final assignment, so a disallowed change to the abort
                    // flag leaves the caller's abortPrint untouched. The printer and job data
                    // decisions above have already been applied by this point.
                    return;
                }

                abortPrint = newAbortPrint;
			}
		}
        #endregion

        #region +++++ OnBeforePrintPhysically +++++

        public event BeforePrintPhysicallyEvent OnBeforePrintPhysically;

        /// <summary>
        /// Both out values are false when there are no subscribers. Otherwise handlers fill Printed
        /// and PreventPaperPrint on a typed args object that is passed with this as the sender.
        /// </summary>
        public void BeforePrintPhysically(Transaction transaction, BLogic.PrintTypeEnum printType, out bool printed, out bool preventPaperPrint)
        {
            printed = false;
            preventPaperPrint = false;

            if (OnBeforePrintPhysically != null)
            {
                var args = new BeforePrintPhysicallyArgs
                    {
                        Transaction = transaction,
                        PrintType = printType,
                        Printed = false,
                        PreventPaperPrint = false
                    };
                InvokeDelegate("OnBeforePrintPhysically", OnBeforePrintPhysically, this, args);

                //Check whether to enforce paper print in case of prevention
                var fiscalizingPlugin = ActivePlugins.Select(x => x.Interface).OfType<IFiscalPrintFrontEndPlugin>().FirstOrDefault();
                var ensurePaperPrint = false;
                if (fiscalizingPlugin != null)
                {
                    ensurePaperPrint = fiscalizingPlugin.ForcePaperPrintWhenPrevented(transaction, printType);
                }

                // A paper print can be prevented only if a handler asked for it and the first
                // active IFiscalPrintFrontEndPlugin, if any, does not force paper. For example, if
                // PreventPaperPrint is true but the fiscal plugin returns true, the result is
                // false. If no fiscal plugin is active, the handler's request is kept.
                preventPaperPrint = !ensurePaperPrint && args.PreventPaperPrint;
                // Printed is taken from the handler without reference to the fiscal plugin check.
                printed = args.Printed;
            }
        }

        #endregion

        #region +++++ OnBeforeSelectContainerArticle +++++

        public event BeforeSelectContainerArticleEvent OnBeforeSelectContainerArticle;

        /// <summary>
        /// With no subscribers all ref parameters keep the caller's values. With subscribers, all
        /// three outputs are overwritten from the array.
        /// </summary>
        public void BeforeSelectContainerArticle(List<DbArticle> containerArticles, ref decimal tare, ref bool cancelOperation, ref DbArticle selectedContainerArticle)
        {
            if (OnBeforeSelectContainerArticle != null)
            {
                // Handlers always see cancel as false and no selected article, whatever the caller
                // passed in. Only tare is passed through with its current value.
                object[] args = { containerArticles, tare, false, null };
                InvokeDelegate("OnBeforeSelectContainerArticle", OnBeforeSelectContainerArticle, args);
                tare = SafeConvert.ToDecimal(args[1]);
                cancelOperation = SafeConvert.ToBoolean(args[2]);
                // A direct cast, so a handler must leave either null or a DbArticle in slot 3.
                // Null leaves the caller with no selected container article.
                selectedContainerArticle = (DbArticle)args[3];
            }
        }
        #endregion

        #region +++++ OnBeforeLoadAbc +++++

        /// <summary>
        /// Subscriptions are forwarded to _pluginEventManager, like OnDisabledKeysChange, and
        /// nothing in this class raises the event.
        /// </summary>
        public event EventHandler<BeforeLoadAbcArgs> OnBeforeLoadAbc
        {
            add { _pluginEventManager.OnBeforeLoadAbc += value; }
            remove { _pluginEventManager.OnBeforeLoadAbc -= value; }
        }

        #endregion

        #region +++++ OnBeforeGetBarcodeData +++++


        public event BeforeGetBarcodeDataEvent OnBeforeGetBarcodeData;

        /// <summary>
        /// Slots are { barcode, data, forceStandardProcessing }. A handler may supply the barcode
        /// data in slot 1 and set slot 2 to tell the caller to use it in place of its own lookup.
        /// barcodeData is null whenever there are no subscribers.
        /// </summary>
        public bool BeforeGetBarcodeData(string barcode, out DbBarcode barcodeData)
        {
            var forceStandardProcessing = false;
            barcodeData = null;

            if (OnBeforeGetBarcodeData != null)
            {
                var response = new object[] {barcode, null, false};
                InvokeDelegate("OnBeforeGetBarcodeData", OnBeforeGetBarcodeData, response);
                // A direct cast, so a handler must leave null or a DbBarcode in slot 1.
                barcodeData = (DbBarcode) response[1];
                forceStandardProcessing = SafeConvert.ToBoolean(response[2]);
            }

            return forceStandardProcessing;
        }
        #endregion

        #region +++++ OnBeforeGetArticleData +++++


        public event BeforeGetArticleDataEvent OnBeforeGetArticleData;

        /// <summary>
        /// Works like BeforeGetBarcodeData, but with article ID and code as inputs. The article
        /// goes in slot 2 and the flag in slot 3.
        /// </summary>
        public bool BeforeGetArticleData(int articleID, string articleCode, out DbArticle articleData)
        {
            var forceStandardProcessing = false;
            articleData = null;

            if (OnBeforeGetArticleData != null)
            {
                var response = new object[] {articleID, articleCode, null, false};
                InvokeDelegate("OnBeforeGetArticleData", OnBeforeGetArticleData, response);
                articleData = (DbArticle) response[2];
                forceStandardProcessing = SafeConvert.ToBoolean(response[3]);
            }

            return forceStandardProcessing;
        }
        #endregion

        #region +++++ OnLogCustomConfigurationData +++++


        public event LogCustomConfigurationDataEvent OnLogCustomConfigurationData;

        /// <summary>
        /// customData is always a fresh, non-null list, even with no subscribers. Handlers add
        /// their entries to that same list instance, which sits in slot 0, and the list is never
        /// replaced from the array.
        /// </summary>
        public void LogCustomConfigurationData(out List<XmlConfigurationLog.ConfigurationLogData> customData)
        {
            customData = new List<XmlConfigurationLog.ConfigurationLogData>();

            if (OnLogCustomConfigurationData != null)
            {
                var response = new object[] {customData};
                InvokeDelegate("OnLogCustomConfigurationData", OnLogCustomConfigurationData, response);
            }
        }
        #endregion

        #region +++++ OnCanOperatorWorkOnTable +++++

        public event CanOperatorWorkOnTableEvent OnCanOperatorWorkOnTable;

        /// <summary>
        /// Slots are { table, operator, suspended transaction, showMessages, canWork, force }.
        /// canWorkOnTable defaults to true, so with no subscribers the operator is allowed and
        /// false (no override) is returned. The call uses the InvokeDelegate overload with the
        /// extra true argument.
        /// </summary>
        public bool CanOperatorWorkOnTable(DbTable table, DbOperator operatorDb, DbSuspendedTable suspendedTransaction, bool showMessages, out bool canWorkOnTable)
        {
            var forceStandardProcessing = false;
            canWorkOnTable = true;

            if (OnCanOperatorWorkOnTable != null)
            {
                var response = new object[] { table, operatorDb, suspendedTransaction, showMessages, true, false };
                InvokeDelegate("OnCanOperatorWorkOnTable", true, OnCanOperatorWorkOnTable, response);
                canWorkOnTable = SafeConvert.ToBoolean(response[4]);
                forceStandardProcessing = SafeConvert.ToBoolean(response[5]);
            }

            return forceStandardProcessing;
        }
        #endregion

        #region +++++ OnAfterPrintTransaction +++++

        public delegate void AfterPrintTransactionEvent(Transaction transaction, PrinterManagerBase.PrintType printType, string printJob);

        public event AfterPrintTransactionEvent OnAfterPrintTransaction;

        /// <summary>
        /// A notification after printing. It passes the transaction, the print type and the final
        /// print job text, and reads nothing back.
        /// </summary>
        public void AfterPrintTransaction(Transaction transaction, PrinterManagerBase.PrintType printType, string printJob)
        {
            if (OnAfterPrintTransaction != null)
            {
                var args = new object[] {transaction, printType, printJob};
                InvokeDelegate("OnAfterPrintTransaction", OnAfterPrintTransaction, args);
            }
        }
        #endregion

        #region +++++ OnRequestTransNum +++++

        /// <summary>
        /// The three ref parameters carry the chosen transaction number, split number and date back
        /// to the caller. tillID is also ref, so it can be changed. The remaining flags only
        /// describe the request and are passed by value.
        /// </summary>
        public delegate bool OnRequestTransNumEvent(
            // TransNum, SplitNum, TransDate
            ref int transNum, ref int splitNum, ref DateTime transDate,
            // filter rules. The list is meant to get extended in future.
            ref int tillID, bool filterOperator,
            // more parameters would require a review of the plugin type
            // 0..n is supported so if more params are nedded, nest a new
            // structure in the first one.
            bool hideDivideInto, bool evaluateItemPrinting, bool getStornoTransactions
            );

        public event OnRequestTransNumEvent OnRequestTransNum;

        internal bool RequestTransNum(
            ref int transNum, ref int splitNum, ref DateTime transDate,
            // filter rules. The list is meant to get extended in future.
            ref int tillID, bool filterOperator,
            // more parameters would require a review of the plugin type
            // 0..n is supported so if more params are nedded, nest a new
            // structure in the first one.
            bool hideDivideInto, bool evaluateItemPrinting, bool getStornoTransactions
            )
        {
            // Returns false when there are no subscribers. In that case none of the ref values are
            // touched.
            bool success = false;
            if (OnRequestTransNum != null)
            {
                object[] args = {
                                transNum, splitNum, transDate,
                                tillID, filterOperator,
                                hideDivideInto, evaluateItemPrinting, getStornoTransactions
                            };

                // The success value is the return value of InvokeDelegate, passed through
                // SafeConvert, rather than an array slot. The event name passed here carries an
                // Event suffix that the field name does not have.
                success = SafeConvert.ToBoolean(InvokeDelegate("OnRequestTransNumEvent", true, OnRequestTransNum, args));
                // Only the ref parameters (transNum, splitNum, transDate, tillID) reach the
                // caller. The by-value flags read back in the lines after them change local copies
                // only.
                transNum = SafeConvert.ToInt32(args[0]);
                splitNum = SafeConvert.ToInt32(args[1]);
                transDate = SafeConvert.ToDate(args[2]);
                tillID = SafeConvert.ToInt32(args[3]);
                filterOperator = SafeConvert.ToBoolean(args[4]);
                hideDivideInto = SafeConvert.ToBoolean(args[5]);
                evaluateItemPrinting = SafeConvert.ToBoolean(args[6]);
                getStornoTransactions = SafeConvert.ToBoolean(args[7]);
            }

            return success;
        }
        #endregion

        #region +++++ OnBeforeMediaDistributionDownloadEvent +++++


        public event BeforeMediaDistributionDownloadEvent OnBeforeMediaDistributionDownloadEvent;

        /// <summary>
        /// The only slot carries the result. It starts as false and is returned after handlers run,
        /// so true means a plugin asks for the standard media distribution download to be replaced.
        /// </summary>
        public bool BeforeMediaDistributionDownload()
        {
            bool forceStandardProcessing = false;
            if (OnBeforeMediaDistributionDownloadEvent != null)
            {
                object[] response = new object[1] { false };
                InvokeDelegate("OnBeforeMediaDistributionDownloadEvent", OnBeforeMediaDistributionDownloadEvent, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[0]);
            }

            return forceStandardProcessing;
        }
        #endregion

        #region +++++ OnMediaDistributionDownloadCompletedEvent +++++

        public delegate void MediaDistributionDownloadCompletedEvent(int downloadResult);

        public event MediaDistributionDownloadCompletedEvent OnMediaDistributionDownloadCompletedEvent;

        /// <summary>
        /// Passes the download result code to plugins as a notification. Nothing is read back.
        /// </summary>
        public void MediaDistributionDownloadCompleted(int downloadResult)
        {
            if (OnMediaDistributionDownloadCompletedEvent != null)
            {
                object[] response = new object[1] { downloadResult };
                InvokeDelegate("OnMediaDistributionDownloadCompletedEvent", OnMediaDistributionDownloadCompletedEvent, response);
            }
        }
        #endregion

        #region +++++ OnBeforeChooseCreditCardIssuer +++++

        public event EventHandler<BeforeChooseCreditCardIssuerArgs> OnBeforeChooseCreditCardIssuer;

        /// <summary>
        /// The args object is always built and returned, even with no subscribers. Handlers raised
        /// with a null sender change its properties in place, and the caller reads their choice
        /// from the returned object.
        /// </summary>
        public BeforeChooseCreditCardIssuerArgs BeforeChooseCreditCardIssuer(decimal amount, bool forceShow, CreditCardAuthorization manualAuthorization, Transactions.Payments.PaymentInputContext inputContext)
        {
            var eventArgs = new BeforeChooseCreditCardIssuerArgs() { Amount = amount, ForceShow = forceShow, ManualAuthorization = manualAuthorization, InputContext = inputContext };
            if (OnBeforeChooseCreditCardIssuer != null)
            {
                InvokeDelegate("OnBeforeChooseCreditCardIssuer", OnBeforeChooseCreditCardIssuer, null, eventArgs);
            }

            return eventArgs;
        }
        #endregion

        #region +++++ OnAfterReprintTransaction +++++

        public event AfterReprintTransactionEvent OnAfterReprintTransaction;

        /// <summary>
        /// Notifies plugins after a reprint with the reprinted transaction. Nothing is read back.
        /// </summary>
        internal void AfterReprintTransaction(Transaction reprintTransaction)
        {
            if (OnAfterReprintTransaction != null)
            {
                InvokeDelegate("AfterReprintTransaction", OnAfterReprintTransaction, reprintTransaction);
            }
        }

        #endregion

        #region +++++ OnPrepareTransactionOnProductionCenters +++++

        public event PrepareTransactionOnProductionCentersEvent OnPrepareTransactionOnProductionCenters;

        internal void PrepareTransactionOnProductionCenters(Transaction transaction, Transaction emptyTransaction)
        {
            if (OnPrepareTransactionOnProductionCenters != null)
            {
                // Plugins receive the result of transaction.GetACopy(BL, true, false), not the
                // transaction instance itself, along with emptyTransaction. Any changes they make
                // to be used afterwards must therefore go into emptyTransaction.
                InvokeDelegate("OnPrepareTransactionOnProductionCenters", OnPrepareTransactionOnProductionCenters, transaction.GetACopy(BL, true, false), emptyTransaction);
            }
        }

        #endregion

        #region +++++ OnBeforeOpenDrawer +++++

        public event BeforeOpenDrawerEvent OnBeforeOpenDrawer;

        /// <summary>
        /// The single slot starts as false and is returned. True means a plugin takes over opening
        /// the drawer.
        /// </summary>
        public bool BeforeOpenDrawer()
        {
            bool forceStandardProcessing = false;
            if (OnBeforeOpenDrawer != null)
            {
                object[] response = new object[1] { false };
                InvokeDelegate("BeforeOpenDrawer", OnBeforeOpenDrawer, response);
                forceStandardProcessing = SafeConvert.ToBoolean(response[0]);
            }

            return forceStandardProcessing;
        }
        #endregion

        #region +++++ OnBeforeCreatePrinterManagerEvent +++++

        public event EventHandler<BeforeCreatePrinterManagerArgs> OnBeforeCreatePrinterManagerEvent;

        /// <summary>
        /// Looks for a plugin of CustomPrinterManager type, and, if found, creates a custom PrinterManager accordingly
        /// </summary>
        /// <param name="BL">The front end business logic</param>
        /// <param name="country">The client country</param>
        /// <returns>An IPrinterManager01 if a PrinterManagerPlugin is found, null otherwise</returns>
        internal IPrinterManager01 InstantiateCustomPrinterManager(BLogic BL, DbSystemParameters.CountryCodes country)
        {
            IPrinterManager01 foundPrinterManager = null;
            if (OnBeforeCreatePrinterManagerEvent != null)
            {
                var eventArgs = new BeforeCreatePrinterManagerArgs { BL = BL, Country = country };
                var response = new object[] { null, eventArgs };
                // Slot 0 stands for the sender and is null. Slot 1 carries the args object that a
                // handler fills with its printer manager.
                InvokeDelegate("OnBeforeCreatePrinterManagerEvent", OnBeforeCreatePrinterManagerEvent, response);

                //The response will be the event args modified accordingly
                foundPrinterManager = ((BeforeCreatePrinterManagerArgs)response[1]).PrinterManager;
            }

            // Null means no plugin supplied a manager, either because there are no subscribers or
            // because a handler left PrinterManager unset, so the caller falls back to its
            // default.
            return foundPrinterManager;
        }
        #endregion

        #region +++++ OnBeforeCreateKeyFunctionalityManager +++++

        public event EventHandler<BeforeCreateKeyFunctionalityManagerArgs> OnBeforeCreateKeyFunctionalityManager;

        /// <summary>
        /// Looks for a plugin of CustomKeyFunctionalityManager type, and, if found, creates a custom KeyFunctionalityManager accordingly
        /// </summary>
        /// <param name="BL">The front end business logic</param>
        /// <param name="country">The client country</param>
        /// <returns>An IKeyfunctionalityManager if a KeyFunctionalityManager is found, null otherwise</returns>
        internal IKeyFunctionalityManager InstantiateCustomKeyFunctionalityManager(BLogic BL, DbSystemParameters.CountryCodes country)
        {
            IKeyFunctionalityManager foundKeyFunctionalityManager = null;
            if (OnBeforeCreateKeyFunctionalityManager != null)
            {
                var eventArgs = new BeforeCreateKeyFunctionalityManagerArgs { BL = BL, Country = country };
                var response = new object[] { null, eventArgs };
                // Same exchange as the printer manager hook: a null sender in slot 0 and the args
                // object in slot 1, whose KeyFunctionalityManager property is read afterwards.
                InvokeDelegate("OnBeforeCreateKeyFunctionalityManager", OnBeforeCreateKeyFunctionalityManager, response);

                //The response will be the event args modified accordingly
                foundKeyFunctionalityManager = ((BeforeCreateKeyFunctionalityManagerArgs) response[1]).KeyFunctionalityManager;
            }

            return foundKeyFunctionalityManager;
        }
        #endregion

        #region +++++ OnBeforeIsPrintJoinable +++++

        public event IsPrintJoinableDelegate OnBeforeIsPrintJoinable;

        /// <summary>
        /// Called in the middle of verification of whether two TransItems should be joined or not
        /// </summary>
        /// <param name="a">First item under exam</param>
        /// <param name="b">Second item under exam</param>
        /// <returns>If null is returned, standard evaluation will be used to determine whether the first TransItem
        /// is joinable with the second, otherwise the return value of the callback will be respected</returns>
        internal bool? BeforeIsPrintJoinable(TransItem a, TransItem b)
        {
            // Null is the marker for using the standard evaluation. It stays null unless a handler
            // stores true or false in slot 2.
            bool? isJoinable = null;

            if (OnBeforeIsPrintJoinable != null)
            {
                var response = new object[] { a, b, isJoinable };
                InvokeDelegate("BeforeIsPrintJoinable", OnBeforeIsPrintJoinable, response);

                // A nullable cast, so a null slot stays null. Any value other than a bool or null
                // would throw here.
                isJoinable = (bool?)response[2];
            }

            return isJoinable;
        }
        #endregion

        #region +++++ OnBeforeJoinForPrint +++++

        public event JoinForPrintDelegate OnBeforeJoinForPrint;

        /// <summary>
        /// Called in the middle of merging of A item into B item, after that A item and B item have the same
        /// VAT, price, ModifierExtKey, ArticleAgeClass etc; but before A item is appended in B item's subitems.
        /// </summary>
        /// <param name="a">The item to be merged into the destination</param>
        /// <param name="b">The destination item</param>
        /// <returns>Whether the plugin has performed the join</returns>
        internal bool PerformCustomJoinForPrint(TransItem a, TransItem b)
        {
            // Returns false when there are no subscribers, so the caller carries out its own join.
            bool success = false;

            if (OnBeforeJoinForPrint != null)
            {
                // The copy of a travels in slot 2 next to a itself, so a handler can change a
                // while still seeing its state from before the join.
                var original = a.GetACopy(BL, true, false, true);
                var response = new object[] { a, b, original, success };
                InvokeDelegate("PerformCustomJoinForPrint", OnBeforeJoinForPrint, response);
                // A direct cast, so slot 3 must hold a bool when handlers return. It starts as
                // false.
                success = (bool) response[3];
            }

            return success;
        }
        #endregion

        #region +++++ OnBeforeJoinSubitemsForPrint +++++

        public event JoinSubItemsForPrintDelegate OnBeforeJoinSubitemsForPrint;

		/// <summary>
		/// Called in the middle of merging of A item into B item, after that A item and B item have the same
		/// VAT, price, ModifierExtKey, ArticleAgeClass etc; but before A item is appended in B item's subitems.
        /// </summary>
        /// <param name="a">The item to be merged into the destination</param>
        /// <param name="b">The destination item</param>
        /// <returns>Whether the plugin has performed the join of the subitems</returns>
		internal bool PerformCustomJoinSubitemsForPrint(TransItem a, TransItem b)
		{
			// Same exchange as PerformCustomJoinForPrint: a, b, a copy of a taken before any
			// handler runs, and a success flag in slot 3 that must still hold a bool after the
			// call.
			bool success = false;

			if (OnBeforeJoinSubitemsForPrint != null)
			{
				var original = a.GetACopy(BL, true, false, true);
				var response = new object[] { a, b, original, success };
				InvokeDelegate("PerformCustomJoinSubitemsForPrint", OnBeforeJoinSubitemsForPrint, response);
			    success = (bool) response[3];
			}

			return success;
		}
		#endregion

        #region +++++ OnBeforeChooseCreditCardTerminal +++++

        public event EventHandler<BeforeChooseCreditCardTerminalArgs> OnBeforeChooseCreditCardTerminal;

        /// <summary>
        /// Handlers receive the terminals array through the args object and may replace it with a
        /// new array. The ref parameter is updated only when there are subscribers.
        /// </summary>
        internal void BeforeChooseCreditCardTerminal(TransPayment payment, CreditCardAuthorization auth, ref string[] terminals)
        {
            var eventArgs = new BeforeChooseCreditCardTerminalArgs{Payment = payment, Authorization= auth, Terminals = terminals};
            if (OnBeforeChooseCreditCardTerminal != null)
            {
                InvokeDelegate("OnBeforeChooseCreditCardTerminal", OnBeforeChooseCreditCardTerminal, null, eventArgs);
                terminals = eventArgs.Terminals;
            }
        }
        #endregion

        #region +++++ OnBeforeVoidItem +++++

        public event EventHandler<BeforeVoidItemArgs> OnBeforeVoidItem;

        internal BeforeVoidItemArgs BeforeVoidItem(Transaction transaction, TransItem item)
        {
            // PreventVoid starts as false and the args object is always returned. The caller
            // checks it after handlers, raised with a null sender, have had a chance to set it.
            var ret = new BeforeVoidItemArgs { Transaction = transaction, Item = item, PreventVoid = false };
            if (OnBeforeVoidItem != null)
            {
		        object sender = null;
                InvokeDelegate("OnBeforeVoidItem", OnBeforeVoidItem, sender, ret);
            }

            return ret;
        }
        #endregion

        #region +++++ OnAfterVoidItem +++++

        public event EventHandler<AfterVoidItemArgs> OnAfterVoidItem;

        internal AfterVoidItemArgs AfterVoidItem(Transaction transaction, TransItem item)
        {
            // A notification after a void, using the same pattern. The args object is returned so
            // the caller can read any properties handlers changed.
            var ret = new AfterVoidItemArgs { Transaction = transaction, Item = item };
            if (OnAfterVoidItem != null)
            {
                object sender = null;
                InvokeDelegate("OnAfterVoidItem", OnAfterVoidItem, sender, ret);
            }

            return ret;
        }
        #endregion

		#region +++++ OnBeforeSwapItem +++++

        public event EventHandler<BeforeSwapItemArgs> OnBeforeSwapItem;

        internal BeforeSwapItemArgs BeforeSwapItem(TransItem item, IEnumerable<int> swappingSubset)
        {
            // Handlers see the item and the candidate swap subset, and may set PreventSwap. The
            // args object is returned whether or not there are subscribers.
            var ret = new BeforeSwapItemArgs { Item = item, PreventSwap = false, SwappingSubset = swappingSubset };
            if (OnBeforeSwapItem != null)
            {
                object sender = null;
                InvokeDelegate("OnBeforeSwapItem", OnBeforeSwapItem, sender, ret);
            }

            return ret;
        }
        #endregion

        #region OnAfterSwap

        public event EventHandler<AfterSwapItemArgs> OnAfterSwapItem;

        internal AfterSwapItemArgs AfterSwapItem(TransItem original, TransItem replacing)
        {
	        // The args object carries both the original item and the item that replaced it, and is
	        // returned to the caller once any handlers have run.
	        var args = new AfterSwapItemArgs {  OriginalItem = original,  ReplacingItem = replacing };

			if (OnAfterSwapItem != null)
            {
                object sender = null;
                InvokeDelegate("OnAfterSwapItem", OnAfterSwapItem, sender, args);
            }

            return args;
        }

        #endregion

        #region OnBeforeMultiSplitExecuteFractionate

        public event EventHandler<BeforeMultiSplitExecuteFractionateEventArg> OnBeforeMultiSplitExecuteFractionate;

        #endregion
    }
}
