/*
 * Subscribes to the point-of-sale plugin events and forwards each one to a list of Obrolix event
 * handlers. That list stays empty until OnDataAvailable builds the Library and creates the
 * customer and cart handlers, so earlier events run over no handlers and leave their ref arguments
 * as received. The OBROLIX ini timeout is used only when the Library is constructed, so it takes
 * effect only if the ini section is processed before data becomes available. Each forwarding
 * method decides how handler results map back onto the event's ref arguments.
 */
using Obrolix.Consumer;
using Plugin.Calrafen.TransactionExtension.FrontEnd;
using Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems;
using Plugin.Obrolix.FrontEnd.Handler;
using Plugin.Obrolix.FrontEnd.Handlers;
using Plugin.Obrolix.SharedClasses;
using Plugin.OrderAndDelivery.SharedClasses;
using Plugin.PointsManagement.FrontEnd;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;
using Trace = Valnotia.Diagnostic.Trace;

namespace Plugin.Obrolix.FrontEnd
{
	public class ObrolixFrontEndPlugin : IPlugin, IDeactivablePlugin
	{
		#region Private Fields

		/// <summary>
		/// Handlers in dispatch order; InitializeEventHandlers replaces the whole list.
		/// </summary>
		protected List<IEventsHandler> _eventHandlers = new List<IEventsHandler>();
		/// <summary>
		/// Created on the first OnDataAvailable and passed to every handler.
		/// </summary>
		private Library _library;

		private BLogic _bl;
		private PluginManager _pm;
		/// <summary>
		/// Read from the OBROLIX ini section; zero or unparsable leaves the timeout from the settings
		/// profile in force.
		/// </summary>
		private int _iniWsTimeout;

		#endregion Private Fields

		/// <summary>
		/// Name of plugin
		/// </summary>
		public string DeactivablePluginName { get { return "Obrolix";} }

		/// <summary>
		///  true when the plugin is forcibly disabled(such as shift just closed)
		/// </summary>
		public bool IsForciblyDisabled { get { return false; } }

		/// <summary>
		/// List of keys among plugin's functions. When plugin is disabled, these keys are greyed out
		/// </summary>
		public IEnumerable<KeyData> DisabledKeys { get { return new List<KeyData>(); } }

		#region Public Methods

		/// <summary>
		///  Registers the plugin to the BusinessLogic and to a PluginManager
		/// </summary>
		/// <param name="BL">Reference to the BusinessLogic</param>
		/// <param name="PM">Reference to the PluginManager </param>
		public void Register(BLogic BL, PluginManager PM)
		{
			_bl = BL ?? throw new NullReferenceException("The Business Logic is null. Unable to initialize the plugin");
			_pm = PM ?? throw new NullReferenceException("The Plugin Manager is null. Unable to initialize the plugin");
			// Subscribing here only wires the events; until OnDataAvailable runs, each of them
			// finds no handlers.
			_pm.OnBeforeCommitTransaction += _pm_OnBeforeCommitTransaction;
			_pm.OnBeforeDeleteItem += _pm_OnBeforeDeleteItem;
			_pm.OnBeforeDeleteModifyTransaction += _pm_OnBeforeDeleteModifyTransaction;
			_pm.OnBeforeKeyPress += _pm_OnBeforeKeyPress;
			_pm.OnBeforeProcessIniParameter += _pm_OnBeforeProcessIniParameter;
			_pm.OnAfterAddManualPromotion += _pm_OnAfterAddManualPromotion;
			_pm.OnAfterInitTransaction += _pm_OnAfterInitTransaction;
			_pm.OnAfterAddItem += _pm_OnAfterAddItem;
			_pm.OnAfterCalculateTransTotal += _pm_OnAfterCalculateTransTotal;
			_pm.OnAfterCloseTransaction += _pm_OnAfterCloseTransaction;
			_pm.OnAfterCustomerAdded += _pm_OnAfterCustomerAdded;
			_pm.OnAfterDeleteItem += _pm_OnAfterDeleteItem;
			_pm.OnAfterDeleteModifyTransaction += _pm_OnAfterDeleteModifyTransaction;
			_pm.OnAfterManualChangeItemQuantityOrPrice += _pm_OnAfterManualChangeItemQuantityOrPrice;
			_pm.OnAbortCloseTransaction += _pm_OnAbortCloseTransaction;
			_pm.OnAllowCloseTransaction += _pm_OnAllowCloseTransaction;
			_pm.OnBarcodeNotFound += _pm_OnBarcodeNotFound;
			_pm.OnDataAvailable += _pm_OnDataAvailable;
			_pm.OnPromoCheckWhoAndWhen += _pm_OnPromoCheckWhoAndWhen;
			_pm.OnSerializeToDbTransItemInElement += _pm_OnSerializeToDbTransItemInElement;

			// These are static events on PointsManagementPlugin, subscribed by type rather than
			// through an instance.
			PointsManagementPlugin.OnGetPointSumEvent += PointsManagementPlugin_OnGetPointSumEvent;
			PointsManagementPlugin.OnGetPointCampaignEvent += PointsManagementPlugin_OnGetPointCampaignEvent;
		}

		/// <summary>
		/// The first handler that reports Handled sets proceed to its Result and stops the loop; if
		/// none does, proceed is unchanged.
		/// </summary>
		private void _pm_OnAllowCloseTransaction(Transaction transaction, ref bool proceed)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				EventsResult eventsResult = _eventHandlers[i].OnAllowCloseTransaction(transaction);

				if (eventsResult.Handled)
				{
					proceed = eventsResult.Result;
					break;
				}
			}
		}

		private void _pm_OnBeforeProcessIniParameter(IniValue param, ref bool processed)
		{
			// Reports the parameter as processed only for the OBROLIX section, so other plugins still
			// see their own sections.
			processed = ProcessObrolixConfiguration(param);
		}

		/// <summary>
		/// Any exception while reading the section is traced and reported as not processed.
		/// </summary>
		private bool ProcessObrolixConfiguration(IniValue param)
		{
			try
			{
				if (param.Name != "OBROLIX")
				{
					return false;
				}

				var strWsTimeout = param.Peek("TIMEOUT", string.Empty);
				_iniWsTimeout = SafeConvert.ToInt32(strWsTimeout,iv: 0);


				return true;
			}
			catch (Exception exc)
			{
				Trace.TrcException(exc);
				return false;
			}
		}

		/// <summary>
		/// Recalculates the totals and refreshes the transaction items so a manually added
		/// promotion is reflected at once.
		/// </summary>
		private void _pm_OnAfterAddManualPromotion(TransManualPromotion transProm)
		{
			_bl.CurrentTransaction.CalculateTransTotal(_bl);
			_bl.RefreshTransactionItems(false);
		}

		private void _pm_OnAfterInitTransaction()
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterInitTransaction();
			}
		}

		/// <summary>
		/// subtotal is not passed to the handlers and stays unchanged.
		/// </summary>
		private void _pm_OnAfterCalculateTransTotal(Transaction transaction, ref decimal subtotal)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterCalculateTransTotal(transaction);
			}
		}

		/// <summary>
		/// Each handler called writes result through its out argument. The returned value therefore
		/// comes from the handler that reported Handled, or from the last handler when none did,
		/// and is 0 with no handlers. processed takes the Handled handler's Result.
		/// </summary>
		private int PointsManagementPlugin_OnGetPointCampaignEvent(DbCustomer data, int campaignID, ref bool processed, Transaction transaction = null)
		{
			int result = 0;

            for (var i = 0; i < _eventHandlers.Count; i++)
            {
				EventsResult eventsResult = _eventHandlers[i].OnGetPointCampaignEvent(out result);

				if (eventsResult.Handled)
				{
					processed = eventsResult.Result;
					break;
				}
            }

			return result;
		}

		/// <summary>
		/// Follows the same rules as the campaign query: the last handler called supplies the value
		/// and a Handled handler sets processed.
		/// </summary>
		private int PointsManagementPlugin_OnGetPointSumEvent(DbCustomer data, ref bool processed, Transaction transaction = null)
		{
			int result = 0;

			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				EventsResult eventsResult = _eventHandlers[i].OnGetPointSumEvent(out result);

				if (eventsResult.Handled)
				{
					processed = eventsResult.Result;
					break;
				}
			}
				
			return result;
		}

		/// <summary>
		/// Every handler is called even after one reports Handled. processed becomes true if any
		/// did, and articleCode is left as received.
		/// </summary>
		private void _pm_OnBarcodeNotFound(BarcodeInfo info, ref string articleCode, ref bool processed)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				var result = _eventHandlers[i].OnBarcodeNotFound(info);

				if (result.Handled)
				{
					processed = true;
				}
			}
		}

		private void _pm_OnAfterCloseTransaction(Transaction transaction)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterCloseTransaction(transaction);
			}
		}

		/// <summary>
		/// The first handler that handled the item with a true Result aborts the deletion. A
		/// handled false Result lets later handlers still be asked.
		/// </summary>
		private void _pm_OnBeforeDeleteItem(TransItem item, ref bool abortOperation)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				EventsResult eventsResult = _eventHandlers[i].OnBeforeDeleteItem(item);

				if (eventsResult.Handled && eventsResult.Result)
				{
					abortOperation = true;
					break;
				}
			}
		}

		private void _pm_OnAfterDeleteItem(TransItem item)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterDeleteItem(item);
			}
		}

		private void _pm_OnAfterManualChangeItemQuantityOrPrice(TransItem item)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterManualChangeItemQuantityOrPrice(item);
			}
		}

		private void _pm_OnAfterAddItem(TransItem item)
		{

			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterAddItem(item);
			}
		}

		private void _pm_OnAbortCloseTransaction(Transaction transaction, BLogic.CloseTransactionStatus status)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAbortCloseTransaction(transaction, status);
			}
		}

		/// <summary>
		/// Adds the Obrolix promotion code to a discount item's serialized element when the
		/// discount carries one; other items get no extra field.
		/// </summary>
		private void _pm_OnSerializeToDbTransItemInElement(XmlStringWriter writer, TransItem item)
		{
			if(item is TransDiscount discount &&  !string.IsNullOrEmpty(discount.ObrolixPromotionCode()))
			{
				writer.WriteField("obrolix_promotion_code", discount.ObrolixPromotionCode());
			}
		}

		private void _pm_OnPromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnPromoCheckWhoAndWhen(transaction, singleItemOnly, suggestedSale, validPromotions);
			}
		}

		/// <summary>
		/// The first handler that handled the key with a true Result marks it processed, and later
		/// handlers no longer see it.
		/// </summary>
		private void _pm_OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				EventsResult eventsResult = _eventHandlers[i].OnBeforeKeyPress(key);

				if (eventsResult.Handled && eventsResult.Result)
				{
					processed = true;
					break;
				}
			}
		}

		/// <summary>
		/// Handlers are only notified; abortOperation stays as the caller passed it.
		/// </summary>
		private void _pm_OnBeforeDeleteModifyTransaction(
			Transaction transaction,
			TransactionResumeData.DeleteTypes deleteType,
			bool interactive,
			ref bool abortOperation)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnBeforeDeleteModifyTransaction(transaction, deleteType, interactive);
			}
		}

		private void _pm_OnAfterDeleteModifyTransaction(
			Transaction transaction,
			TransactionResumeData.DeleteTypes deleteType,
            bool interactive)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnAfterDeleteModifyTransaction(transaction, deleteType, interactive);
			}
		}

		/// <summary>
		/// Handlers are only notified; proceed stays as the caller passed it.
		/// </summary>
		private void _pm_OnBeforeCommitTransaction(Transaction transaction, ref bool proceed)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				_eventHandlers[i].OnBeforeCommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Builds the Library and handlers only once; later calls do nothing. Errors from Library
		/// construction, such as a missing settings table or profile, propagate out of this event.
		/// </summary>
		private void _pm_OnDataAvailable()
		{
			if (_library == null)
			{
				_library = new Library(_bl, _iniWsTimeout);

				if (_library == null)
				{
					Trace.Trc(nameof(_pm_OnDataAvailable), "Unable to instantiate library");
					throw new NullReferenceException("Unable to instantiate library");
				}

				InitializeEventHandlers();
			}
		}

		/// <summary>
		/// The list order is the dispatch order: the customer handler sees each event before the
		/// cart handler, which matters for events that stop at the first Handled result.
		/// </summary>
		protected void InitializeEventHandlers()
		{
			_eventHandlers = new List<IEventsHandler>()
			{
				new Handler.CustomerEventHandler(_library),
				new Handler.CartEventHandler(_library)
            };
		}

		/// <summary>
		/// The customer is removed when the first handler that handled it reports a false Result. A
		/// true Result lets later handlers still check the customer.
		/// </summary>
		private void _pm_OnAfterCustomerAdded(TransCustomer customer, ref bool removeCustomer)
		{
			for (var i = 0; i < _eventHandlers.Count; i++)
			{
				EventsResult eventsResult = _eventHandlers[i].OnAfterCustomerAdded(customer);

				if (eventsResult.Handled && !eventsResult.Result)
				{
					removeCustomer = true;
					break;
				}
			}
		}
		#endregion Public Methods

	}
}
