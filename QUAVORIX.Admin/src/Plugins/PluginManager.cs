/*
 * Relays the admin program's events to plug-in handlers. Each On... event has a matching method
 * that passes its arguments to every subscriber, and many of these methods return results through
 * ref or out variables that handlers may set. Handlers run in the order of the event's invocation
 * list. ChangeEventInvocationOrder and MoveDelegateInEventInvocationList rearrange that list by
 * reading and rewriting the event's private field through reflection. Creating an instance also
 * hooks assembly resolution for the whole application domain, so libraries placed beside a plug-in
 * can be found while its types are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Xsl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using System.Windows.Forms;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin.Plugins
{
	/// <summary>
	/// Holds no state of its own beyond the event fields; the event fields are the invocation lists
	/// that the reordering methods read and replace.
	/// </summary>
	public class PluginManager
	{
		/// <summary>
		/// The handler is static and is added to the current domain, so it serves every assembly
		/// load in the process, not just this instance.
		/// </summary>
		public PluginManager()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		/// <summary>
		/// Returns null when nothing matches, which lets the runtime report the load as failed.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
		{
			// An exact FullName match is required, so a loaded assembly with the same simple name
			// but another version or key is not reused here.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.FullName == args.Name)
					return assembly;

			// A library of the plug-ins not loaded yet (they load in the folder's order, and an
			// assembly's types may be read as soon as it loads): the one beside the assembly asking.
			string beside = string.IsNullOrEmpty(args.RequestingAssembly?.Location) ? null
				: System.IO.Path.Combine(System.IO.Path.GetDirectoryName(args.RequestingAssembly.Location), new AssemblyName(args.Name).Name + ".dll");
			return beside != null && System.IO.File.Exists(beside) ? Assembly.LoadFile(beside) : null;
		}

		#region Delegate invokation managing

		/// <summary>
		/// Ensures that firstPlugin's handler for the named event runs before secondPlugin's
		/// handler. If either plugin is null, the method returns without doing anything.
		/// </summary>
		public void ChangeEventInvocationOrder(String eventName, IPlugin firstPlugin, IPlugin secondPlugin)
		{
			if (firstPlugin == null ||
				secondPlugin == null)
				return;

			// Check if the event is present in this class, otherwise raise an exception
			FieldInfo fieldInfo = GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
			// A field-like event keeps its delegate in a private instance field of the same name,
			// so eventName must be the event's name. On an instance of a derived type, GetType()
			// returns that derived type, and this lookup does not find private fields declared
			// here.
			if (fieldInfo == null)
				throw new ArgumentException("The event " + eventName + " is not present in PluginManager");

			// The lock covers only the read, reorder and write-back of the field inside these
			// reordering methods.
			lock (fieldInfo) // Lock the event

			{
				// Get current MulticastDelegate
				MulticastDelegate multiCastDelegate = (MulticastDelegate)fieldInfo.GetValue(this);
				// Get current delegates list
				Delegate[] delegatesList = multiCastDelegate?.GetInvocationList() ?? new Delegate[0];
				// Remove the entries, thus the event, from multicast delegate
				Delegate myMulticastDelegate = multiCastDelegate;
				for (int i = 0; i < delegatesList.Length; i++)
					myMulticastDelegate = Delegate.RemoveAll(myMulticastDelegate, delegatesList[i]);

				// Initialize a delegate list
				List<Delegate> newDelegatesList = new List<Delegate>(delegatesList);

				// Get plugins positions
				int firstPluginPos = -1;
				int secondPluginPos = -1;
				// Handlers are matched by reference equality of their target. If a plugin has
				// several handlers on the event, the last one wins because later matches overwrite
				// the position.
				for (int i = 0; i < newDelegatesList.Count; i++)
				{
					if (newDelegatesList[i].Target == firstPlugin)
						firstPluginPos = i;
					if (newDelegatesList[i].Target == secondPlugin)
						secondPluginPos = i;
				}

				// Check if plugins are managing the selected event
				if (firstPluginPos < 0)
					throw new ArgumentException("The class " + firstPlugin.GetType().FullName + " is not managing the event " + eventName);
				if (secondPluginPos < 0)
					throw new ArgumentException("The class " + secondPlugin.GetType().FullName + " is not managing the event " + eventName);
				// When the order is already correct, the method returns here and the field is left
				// untouched.
				if (firstPluginPos < secondPluginPos)
					// Relative position is already the correct one
					return;

				// Call the first plugin before the second one
				Delegate move = newDelegatesList[firstPluginPos];
				// Moves the first plugin's handler into the second plugin's slot, which shifts the
				// second plugin down by one. For example, with [A,B,C], first=C at 2 and second=A
				// at 0, removing C gives [A,B] and inserting at 0 gives [C,A,B].
				newDelegatesList.RemoveAt(firstPluginPos);
				newDelegatesList.Insert(secondPluginPos, move);

				// Re-assembly events delegates
				myMulticastDelegate = Delegate.Combine(newDelegatesList.ToArray());
				// Re-assign the event
				fieldInfo.SetValue(this, myMulticastDelegate);
			}
		}

		/// <summary>
		/// Int32.MaxValue stands for "after the last handler"; the callee clamps it to the list
		/// length.
		/// </summary>
		public void MoveDelegateToTopOrBottomOfEventInvocationList(String eventName, MethodInfo methodToMove, bool toTop)
		{
			if (toTop)
				MoveDelegateInEventInvocationList(eventName, methodToMove, 0);
			else
				MoveDelegateInEventInvocationList(eventName, methodToMove, Int32.MaxValue);
		}

		/// <summary>
		/// Moves the first handler whose method name matches methodToMove and whose target's
		/// runtime type full name equals methodToMove's declaring type to index pos. A target of a
		/// subclass therefore does not match a method declared on its base class.
		/// </summary>
		public void MoveDelegateInEventInvocationList(String eventName, MethodInfo /* of delegate */ methodToMove, int pos)
		{
			// Check if the event is present in this class, otherwise raise an exception
			FieldInfo fieldInfo = GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
			if (fieldInfo == null)
				throw new ArgumentException("The event " + eventName + " is not present in PluginManager");

			lock (fieldInfo) // Lock the event
			{
				// Get current MulticastDelegate
				var multiCastDelegate = (MulticastDelegate)fieldInfo.GetValue(this);
				// Get current delegates list
				Delegate[] delegatesList = multiCastDelegate?.GetInvocationList() ?? new Delegate[0];
				// Only the upper bound is clamped. A negative pos reaches List.Insert, which
				// throws ArgumentOutOfRangeException.
				if (pos > delegatesList.Length)
					pos = delegatesList.Length;

				// Initialize a delegate list
				List<Delegate> newDelegatesList = new List<Delegate>(delegatesList);
				// Check delegates list for the required delegate
				for (int i = 0; i < newDelegatesList.Count; i++)
				{
					// A matching handler that already sits at pos is skipped and the search
					// continues, so a later handler with the same method and target type can still
					// be moved.
					if (newDelegatesList[i].Method.Name == methodToMove.Name &&
						newDelegatesList[i].Target.GetType().FullName == methodToMove.DeclaringType.FullName &&
						pos != i) // Method and class found ?
					{
						// Move method to the required position
						Delegate move = newDelegatesList[i];
						newDelegatesList.RemoveAt(i);
						// Removing the handler shifts every later index down by one. For example,
						// with four handlers, pos=4 and i=1, removal leaves three handlers and pos
						// becomes 3, so the handler is appended at the end.
						if (pos > i)
							pos--; //compensate position because the old one was removed
						// After the adjustment, pos can equal the shortened count only when moving
						// to the bottom, which is why Add is used in that case.
						if (pos < newDelegatesList.Count)
							newDelegatesList.Insert(pos, move);
						else
							newDelegatesList.Add(move);
						// Only one handler is moved. Even when none matches, the list is
						// recombined and written back; an empty list combines to null.
						break;
					}
				}

				// Re-assembly events delegates
				Delegate myMulticastDelegate = Delegate.Combine(newDelegatesList.ToArray());
				// Re-assign the event
				fieldInfo.SetValue(this, myMulticastDelegate);
			}
		}

		#endregion

		#region General methods

		/// <summary>
		/// Builds one entry per registered plug-in: its first event catcher that implements
		/// IFiscalPlugin, or null if it has none. The validator receives this sequence together
		/// with the country, the signature-check setting, Globals.AV and the license type.
		/// </summary>
		public bool IsFiscalPluginVerified(DbSystemParameters.CountryCodes country)
		{
			return FiscalPluginValidator.IsFiscalPluginVerified(
				country,
				QUAVORIX.Admin.Components.Globals.PluginInfos.Select(keyValue => keyValue.Value.RegisteredEventCatchers.OfType<IFiscalPlugin>().FirstOrDefault()),
				Admin.SystemParameters.CheckSignaturePlugin,
				QUAVORIX.Admin.Components.Globals.AV,
				Admin.LicenseType);
		}

		public void SetCustomisedTableText(
			TableContainer.TextTypes customTextID,
			string tableTextDefinition,
			string sampleTableText)
		{
			// The check relies on the numeric order of the enum, so Custom1 through Custom5
			// inclusive must be consecutive values. The error message shows the numeric values.
			if (customTextID < TableContainer.TextTypes.Custom1 || customTextID > TableContainer.TextTypes.Custom5)
				throw new ArgumentException(string.Format("The specified custom table text ID ({0}) is not within the valid range ({1}-{2})", (int)customTextID, (int)TableContainer.TextTypes.Custom1, (int)TableContainer.TextTypes.Custom5));

			TableContainer.SetCustomTableTextDescription(customTextID, tableTextDefinition, sampleTableText);
		}

		#endregion

		#region Specific events: Definitions

		public event KeyboardDefinedEvent OnKeyboardDefined;
		/// <summary>
		/// Each event method follows the same pattern: with no subscriber, nothing runs; otherwise
		/// every handler in the invocation list receives the same arguments in order.
		/// </summary>
		public void KeyboardDefined(ParametersList keyParameters)
		{
			if (OnKeyboardDefined != null)
				OnKeyboardDefined(keyParameters);
		}

		public event EnhancedInfoDefinedEvent OnEnhancedInfoDefined;
		public void EnhancedInfoDefined(List<ImageComboBoxItem> Items)
		{
			if (OnEnhancedInfoDefined != null)
				OnEnhancedInfoDefined(Items);
		}

		public event EnhancedInfoSelectedEvent OnEnhancedInfoSelected;
        public event EnhancedDeviceAreaDefinedEvent OnEnhancedDeviceAreaDefined;
        public void EnhancedDeviceAreaDefined(List<ImageComboBoxItem> items)
        {
            OnEnhancedDeviceAreaDefined?.Invoke(items);
        }

		/// <summary>
		/// Items is passed by ref, so a handler may replace the list, and later handlers and the
		/// caller see the replacement.
		/// </summary>
		public void EnhancedInfoSelected(int selectedFunction, ref List<ImageComboBoxItem> items)
		{
            OnEnhancedInfoSelected?.Invoke(selectedFunction, ref items);
        }

		public event TableModifiedEvent OnDatabaseTableModified;
		public void DatabaseTableModified(string tableName)
		{
            OnDatabaseTableModified?.Invoke(tableName);
        }

		public event SimpleEvent OnPermissionsDefined;
		public void PermissionsDefined()
		{
            OnPermissionsDefined?.Invoke();
        }

		public event CustomerAnonymizingEvent OnBeforeAnonymizingCustomer;
		public void BeforeAnonymizingCustomer(DbCustomer originalCustomer, DbCustomer maskedCustomer)
		{
            OnBeforeAnonymizingCustomer?.Invoke(originalCustomer, maskedCustomer);
        }

		public event TransactionItemsDefinedEvent OnTransactionItemsDefined;
		public void TransactionItemsDefined(ListDictionary itemDescriptions)
		{
            OnTransactionItemsDefined?.Invoke(itemDescriptions);
        }

		public event SimpleEvent OnOperatorLogin;
		public void OperatorLogin()
		{
			if (OnOperatorLogin != null)
				OnOperatorLogin();
		}

        /// <summary>
        /// These delegate types are nested in PluginManager, unlike the other event types used
        /// here, and define the signatures for the till-task and plug-in-set wizard events below.
        /// </summary>
        public delegate void PluginSetWizardCustomizeExcelHeadersEvent(StringCollection headers);
		public delegate void PluginSetWizardSelectDataEvent(DataTable table, ref string sql);
		public delegate void PluginSetWizardSelectDataForExportEvent(bool includeTillsWithNoPluginSet, ref string sql);
		public delegate void TillTasksDefinitionEvent(HashSet<TillTask> schedulableTillTasks, HashSet<TillTask> eventDrivenTillTasks);

		#endregion

		#region Specific events: Call

		public event CheckCloseShopEvent OnCheckCloseShop;
		internal bool CheckCloseShop(DbShift[] openShifts, int[] freeTills, Dictionary<int, int> loggedOperators, out string reason)
		{
			// The out parameter must be assigned before returning, and it is passed to handlers by
			// ref, so it starts empty. With no subscriber, the result is false with an empty
			// reason.
			reason = "";
			bool doClose = false;
			// All handlers share the same doClose and reason variables. Each handler sees what the
			// previous one left, and the value after the last handler is what the caller receives.
			if (OnCheckCloseShop != null)
				OnCheckCloseShop(openShifts, freeTills, loggedOperators, ref doClose, ref reason);
			return doClose;
		}

		public event CheckCloseShiftEvent OnCheckCloseShift;
		internal bool CheckCloseShift(DbShift currentShift, DbShift[] openShifts, Dictionary<int, int> loggedOperators, out string reason)
		{
			reason = "";
			bool doClose = false;
			if (OnCheckCloseShift != null)
				OnCheckCloseShift(currentShift, openShifts, loggedOperators, ref doClose, ref reason);
			return doClose;
		}

		public event CheckDrawerCountEvent OnCheckDrawerCount;
		internal void CheckDrawerCount(Boolean initialDrawerCount,
			DbShift currentShift,
			DrawerCountResults previousRun,
			ref DrawerCountAction action,
			ref String customData)
		{
			// action and customData are the caller's variables. If no handler changes them, the
			// caller's values come back unchanged.
			if (OnCheckDrawerCount != null)
				OnCheckDrawerCount(initialDrawerCount, currentShift, previousRun, ref action, ref customData);
		}

		public event CustomizeDrawerResults OnCustomizeDrawerResults;
		internal void CustomizeDrawerResults(Boolean initialDrawerCount, DbShift currentShift, Boolean firstPass, ref DrawerCountResults results)
		{
			if (OnCustomizeDrawerResults != null)
				OnCustomizeDrawerResults(initialDrawerCount, currentShift, firstPass, ref results);
		}

		public event AfterWriteDrawerCountEvent OnAfterWriteDrawerCount;
		internal void AfterWriteDrawerCount(Form sender, bool initialDrawerCount, DbShift currentShift, DrawerCountResults processingResults)
		{
			if (OnAfterWriteDrawerCount != null)
				OnAfterWriteDrawerCount(sender, initialDrawerCount, currentShift, processingResults);
		}

		public event BeforeDrawerCountEvent OnBeforeDrawerCount;
		internal bool BeforeDrawerCount(DbShift currentShift)
		{
			// true means cancel. It starts false, so the drawer count goes ahead unless some
			// handler sets it; a later handler can set it back to false.
			bool cancel = false;
			if (OnBeforeDrawerCount != null)
				OnBeforeDrawerCount(currentShift, ref cancel);
			return cancel;
		}

		public event BeforeEditDrawerCountEvent OnBeforeEditDrawerCount;
		internal void BeforeEditDrawerCount(DbShift currentShift)
		{
			if (OnBeforeEditDrawerCount != null)
				OnBeforeEditDrawerCount(currentShift);
		}

		public event BeforeCopyTillConfigEvent OnBeforeCopyTillConfiguration;
		internal void BeforeCopyTillConfiguration(DbDataRecord destTillParams)
		{
			if (OnBeforeCopyTillConfiguration != null)
				OnBeforeCopyTillConfiguration(destTillParams);
		}

		public event ExportAdditionalDataEvent OnExportAdditionalData;
		internal void ExportAdditionalData(string path, byte[] snapshot, int shopId)
		{
			if (OnExportAdditionalData != null)
				OnExportAdditionalData(path, snapshot, shopId);
		}

		public event CheckPrintJobDataEvent OnCheckPrintJobData;
		internal bool CheckPrintJobData(DbDataRecord transaction, ref string jobData)
		{
			// With no subscriber, the method returns false, and jobData is returned exactly as the
			// caller passed it.
			bool visible = false;
			if (OnCheckPrintJobData != null)
				OnCheckPrintJobData(transaction, ref visible, ref jobData);
			return visible;
		}

		public event SetMenuVisibilityEvent OnSetMenuVisibility;
		internal void SetMenuVisibilitiy(MainForm mainForm)
		{
			if (OnSetMenuVisibility != null)
				OnSetMenuVisibility(mainForm);
		}

		public event QUAVORIX.Admin.Components.Globals.ModifyFillComboSQLEvent OnModifyFillComboSQL;
		internal void ModifyFillComboSQL(object sender, SqlParser sql)
		{
			if (OnModifyFillComboSQL != null)
			{
				OnModifyFillComboSQL(sender, sql);
			}
		}

		public event QUAVORIX.Admin.Components.Globals.FormBaseInitializedEvent OnFormBaseInitialized;
		internal void FormBaseInitialized(QUAVORIX.Admin.Components.FormBase form)
		{
			if (OnFormBaseInitialized != null)
			{
				OnFormBaseInitialized(form);
			}
		}

		public event QUAVORIX.Admin.Components.Globals.NonMDIFormInitializedEvent OnNonMDIFormInitialized;
		internal void NonMDIFormInitialized(Form form)
		{
			if (OnNonMDIFormInitialized != null)
			{
				OnNonMDIFormInitialized(form);
			}
		}


		public event BeforeShiftOpeningEvent OnBeforeShiftOpening;
		internal bool BeforeShiftOpening(DbShift[] openShifts, DbShift last24HourClosing, int operatorID, int tillID)
		{
			// Returns true only if the flag is still set after the last handler has run.
			bool cancel = false;
			if (OnBeforeShiftOpening != null)
				OnBeforeShiftOpening(openShifts, last24HourClosing, operatorID, tillID, ref cancel);
			return cancel;
		}

		public event AfterShiftOpeningEvent OnAfterShiftOpening;
		internal void AfterShiftOpening(DbShift openShift)
		{
			if (OnAfterShiftOpening != null)
				OnAfterShiftOpening(openShift);
		}


		public event BeforeDeleteTransactionEvent OnBeforeDeleteTransaction;
		internal bool BeforeDeleteTransaction(bool p2pAvailable, DbDataRecord record)
		{
			bool cancel = false;
			if (OnBeforeDeleteTransaction != null)
				OnBeforeDeleteTransaction(p2pAvailable, record, ref cancel);
			return cancel;
		}

        /// <summary>
        /// Reuses the transaction-deletion delegate type, so withdrawal handlers have the same
        /// signature and the same cancel convention.
        /// </summary>
        public event BeforeDeleteTransactionEvent OnBeforeDeleteWidthdrawal;
        internal bool BeforeDeleteWidthdrawal(bool p2pAvailable, DbDataRecord record)
        {
            bool cancel = false;
            if (OnBeforeDeleteWidthdrawal != null)
                OnBeforeDeleteWidthdrawal(p2pAvailable, record, ref cancel);
            return cancel;
        }

        public event AfterDeleteTransactionEvent OnAfterDeleteTransaction;
		internal void AfterDeleteTransaction(bool deletedOnTill, DbDataRecord record)
		{
			if (OnAfterDeleteTransaction != null)
				OnAfterDeleteTransaction(deletedOnTill, record);
		}


		public event BeforeRequestStornoTransactionEvent OnBeforeRequestStornoTransaction;
		internal bool BeforeRequestStornoTransaction(DbDataRecord record)
		{
			bool cancel = false;
			if (OnBeforeRequestStornoTransaction != null)
				OnBeforeRequestStornoTransaction(record, ref cancel);
			return cancel;
		}

		public event AfterRequestStornoTransactionEvent OnAfterRequestStornoTransaction;
		internal void AfterRequestStornoTransaction(DbDataRecord record)
		{
			if (OnAfterRequestStornoTransaction != null)
				OnAfterRequestStornoTransaction(record);
		}


		public event IniParameterEvent OnProcessUnknownIniParameter;
		/// <summary>
		/// This event is called if the INI parameter wasn't recognized by the built-ins
		/// </summary>
		public bool ProcessUnknownIniParameter(IniValue param)
		{
			// Returns whether any handler claimed the parameter; false means that no subscriber
			// marked it as handled.
			bool wasClaimed = false;
			if (OnProcessUnknownIniParameter != null)
				OnProcessUnknownIniParameter(param, ref wasClaimed);
			return wasClaimed;
		}

		public event StockConnectorUpdatedStockEvent OnAfterStockConnectorUpdate;
		public void AfterStockConnectorUpdate(Form ownerForm, int saleArticleID, int stockArticleID)
		{
			if (OnAfterStockConnectorUpdate != null)
				OnAfterStockConnectorUpdate(ownerForm, saleArticleID, stockArticleID);
		}

		#endregion

		#region Login events

		public event BeforeLoginEvent OnBeforeLogin;
		public void BeforeLogin(bool relogin, ref int operatorID)
		{
			// A handler may replace operatorID, and the caller then continues with the changed
			// value.
			if (OnBeforeLogin != null)
				OnBeforeLogin(relogin, ref operatorID);
		}

		public event AfterLoginEvent OnAfterLogin;
		public void AfterLogin(bool relogin, DbDataRecord loggedOperator, ref bool abortLogin)
		{
            // abortLogin belongs to the caller and keeps its incoming value unless a handler sets
            // it.
            OnAfterLogin?.Invoke(relogin, loggedOperator, ref abortLogin);
        }

		public event AfterPermissionsLoadedEvent OnAfterPermissionsLoaded;
		public void AfterPermissionsLoaded(int operatorID, DbPermissionProfile currentProfile, DbDataTable adminPermissions, DbDataTable tillPermissions)
		{
            OnAfterPermissionsLoaded?.Invoke(operatorID, currentProfile, adminPermissions, tillPermissions);
        }

		public event DownloadLocalDB OnDownloadLocalDB;
		public void DownloadLocalDB(List<String> queries)
		{
			if (OnDownloadLocalDB != null)
				OnDownloadLocalDB(queries);
		}

		public event ValidatePasswordChangeEvent OnValidatePasswordChange;
		public void ValidatePasswordChange(int operatorID, String newPassword, ref bool isNewPasswordValid, ref DateTime? newPasswordExpiration)
		{
			// Both results are the caller's variables. With no subscriber, the password validity
			// and expiration stay as the caller set them.
			if (OnValidatePasswordChange != null)
				OnValidatePasswordChange(operatorID, newPassword, ref isNewPasswordValid, ref newPasswordExpiration);
		}

		#endregion

		#region Till tasks

		public event TillTasksDefinitionEvent OnTillTasksDefined;
		public void TillTasksDefined(HashSet<TillTask> schedulableTillTasks, HashSet<TillTask> eventDrivenTillTasks)
		{
			// Both sets are passed by reference to the same objects, so tasks that handlers add or
			// remove are visible to the caller afterwards.
			OnTillTasksDefined?.Invoke(schedulableTillTasks, eventDrivenTillTasks);
		}

		#endregion

		#region XSLT Parameters

		public event BeforeTransformXmlEvent OnBeforeTransformXml;
		public void BeforeTransformXml(XsltArgumentList args)
		{
			if (OnBeforeTransformXml != null)
				OnBeforeTransformXml(args);
		}

		public event PluginSetWizardSelectDataEvent OnPluginSetWizardSelectData;
		/// <summary>
		/// sql is passed by ref, so handlers can rewrite the query in turn, each receiving the text
		/// left by the previous handler.
		/// </summary>
		public void PluginSetWizardSelectData(DataTable table, ref string sql)
		{
			OnPluginSetWizardSelectData?.Invoke(table, ref sql);
		}


		public event PluginSetWizardSelectDataForExportEvent OnPluginSetWizardSelectDataForExport;
		public void PluginSetWizardSelectDataForExport(bool includeTillsWithNoPluginSet, ref string sql)
		{
			OnPluginSetWizardSelectDataForExport?.Invoke(includeTillsWithNoPluginSet, ref sql);
		}

		public event PluginSetWizardCustomizeExcelHeadersEvent OnPluginSetWizardCustomizeExcelHeaders;
		public void PluginSetWizardCustomizeExcelHeaders(StringCollection headers)
		{
			OnPluginSetWizardCustomizeExcelHeaders?.Invoke(headers);
		}

		#endregion
	}
}
