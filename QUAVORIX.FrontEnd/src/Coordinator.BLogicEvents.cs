/*
 * Routes every business-logic event through one dispatcher, BLogicEvent, which takes an event code
 * and two untyped parameters and returns an untyped result. Before dispatching, it decides whether
 * to re-enter itself on the primary thread. Most events go back through a synchronous Invoke and
 * RefreshStatusBar through AsyncInvoke, while a fixed set of device and print events, plus some
 * events filtered by screen state, run on the calling thread. A large switch then maps each event
 * onto forms, information receivers, DM and BL calls, plugin hooks or application shutdown. Cases
 * write retVal, which stays null unless set, and share fields such as salesForm, infoReceivers,
 * standardFormsEnabled and workingMode.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.Drawing;
using QUAVORIX.DbHelper;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.Debug;
using QUAVORIX.Win32Api;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Update.Components;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace QUAVORIX.FrontEnd
{
	/// <summary>
	/// Central part of BLogic DLL that coordinates the BusinessLogic with Device Manager and Interface (terminal or standard)
	/// </summary>
	public partial class Coordinator : IMessageFilter
	{
		/// <summary>
		/// The central BLogicEvent
		/// </summary>
		private Object BLogicEvent(BLogic.BLogicEvents e, object param1, object param2)
		{
			// Answered before any marshalling, so the caller learns the state of its own thread
			// rather than of the primary thread.
			if (e == BLogic.BLogicEvents.IsInvokeRequired)
				return InvokeRequired;

			// Captured once, before any re-entry. The print-retry cases read it later to rethrow
			// errors to a caller on another thread instead of showing a question box there.
			bool isInvokeRequired = InvokeRequired;

			// Events in this list never switch threads: when InvokeRequired is true they still
			// fall through to the switch and run on the calling thread. Every other event enters
			// the block below when invoke is required, where it is either posted, filtered,
			// dropped or re-entered through Invoke.
			if (!(e==BLogic.BLogicEvents.SendDrinkDispensers
					|| e==BLogic.BLogicEvents.HasFiscalPrinter
					|| e==BLogic.BLogicEvents.HasPrinter
					|| e==BLogic.BLogicEvents.HasScale
					|| e==BLogic.BLogicEvents.PrintJob
					|| e==BLogic.BLogicEvents.PrintFiscalReceipt
					|| e==BLogic.BLogicEvents.PrintJournal
					|| e==BLogic.BLogicEvents.GetNumDrawers
					|| e==BLogic.BLogicEvents.OpenDrawer
					|| e==BLogic.BLogicEvents.IsDrawerOpen
					|| e==BLogic.BLogicEvents.EFTTerminalPresent
					|| e==BLogic.BLogicEvents.GetIniFileName
					|| e==BLogic.BLogicEvents.CanManageNotCollectedTotalAmount
					|| e==BLogic.BLogicEvents.CanManageFiscalInvoices
					|| e==BLogic.BLogicEvents.CanManageDirectInvoicePrinting
					|| e==BLogic.BLogicEvents.StorePrinterBitmaps
					|| e==BLogic.BLogicEvents.DisableCardReaders
					|| e==BLogic.BLogicEvents.EnableCardReaders
					|| e==BLogic.BLogicEvents.SendBarcodeCommand
					|| e==BLogic.BLogicEvents.PagerPrintNotification
					|| e==BLogic.BLogicEvents.PrintJobFiscal
					|| e==BLogic.BLogicEvents.IsPrinterEnabled
					) && isInvokeRequired)
				{
					// RefreshStatusBar is posted with AsyncInvoke and null is returned at once, so
					// the caller does not wait for the status bar to be rebuilt.
					if (e == BLogic.BLogicEvents.RefreshStatusBar)
					{
						AsyncInvoke(new BLogic.BLogicEvent(BLogicEvent), new object[] {e,param1,param2});
						return null;
					}
					
					// Clearing doInvoke does not drop the event. Execution skips the Invoke call
					// and continues into the switch on the calling thread.
					bool doInvoke = true;

					// A SuspendedTablesChanged without a forced refresh is only marshalled while
					// the tables screen or the table selection form is showing. A TableOrdering
					// till always marshals it. In the other cases the handler runs on the calling
					// thread, where the operator and permission setup in that case is skipped.
					if (e==BLogic.BLogicEvents.SuspendedTablesChanged && !SafeConvert.ToBoolean(param1))
					{
						if (!(this.showingTablesScreen || TableSelectionLogic.FormVisible))
							doInvoke=false;

						if (BL.DB.Till!=null
								&& BL.DB.Till.TillType==DbTill.Types.TableOrdering
								)
							doInvoke=true;
					}

					// Uses the same visibility and TableOrdering rule as SuspendedTablesChanged,
					// but applies it whatever param1 holds.
					if (e==BLogic.BLogicEvents.SuspendedTablesSynchronizationEnd)
					{
						if (!(this.showingTablesScreen || TableSelectionLogic.FormVisible))
							doInvoke=false;

						if (BL.DB.Till!=null
								&& BL.DB.Till.TillType==DbTill.Types.TableOrdering
								)
							doInvoke=true;
					}
					
					// A retrieved item that belongs to a transaction other than
					// BL.CurrentTransaction is handled on the calling thread. When param1 is not a
					// TransItem, item is null and the event is marshalled as usual.
					if (e==BLogic.BLogicEvents.ArticleRetrieved || e==BLogic.BLogicEvents.MenuRetrieved || e==BLogic.BLogicEvents.PaymentRetrieved)
					{
						TransItem item = param1 as TransItem;
						if (item!=null && BL.CurrentTransaction != item.OwnerTransaction)
							doInvoke=false;
					}
					
					// When raised off the primary thread, SetupDone is traced and discarded with a
					// null result, so SetPrintButtons in its case runs only for calls made on the
					// primary thread.
					if (e == BLogic.BLogicEvents.SetupDone)
					{
						Trace.Trc("Ignoring switching to primary thread for event: {0}", e);
						return null;
					}
				
					if (doInvoke)						
					{
						// UpdateScalePriceAndTare is traced through TrcFull and the other events
						// through Trc. RefreshP2PInfo is not traced, and it is neither marshalled
						// nor executed unless IsNetworkStatusChanged returns true.
						if (e == BLogic.BLogicEvents.UpdateScalePriceAndTare)
							Trace.TrcFull("Switching to primary thread for event: {0}", e);
						else if (e == BLogic.BLogicEvents.RefreshP2PInfo)
						{
							if( !IsNetworkStatusChanged() )
							{
								return null;
							}
						}
						else
							Trace.Trc("Switching to primary thread for event: {0}", e);

						// Re-enters this method with the same three arguments through the
						// synchronous Invoke and returns whatever that call returns, so the switch
						// below is skipped on this thread.
						return Invoke(new BLogic.BLogicEvent(BLogicEvent), new object[] {e,param1,param2});
					}
				}
			
			// Stays null for every case that does not assign it, which includes all the
			// command-only events.
			object retVal = null;
			
			switch (e)
			{
				case BLogic.BLogicEvents.InitializeOperatorDrawerCounter:
					// The catch covers only a failure to queue the work item. Exceptions thrown
					// later inside InitializeOperatorDrawerCounter happen on a pool thread and are
					// not caught here. param1 is passed as the work item state.
					try
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(InitializeOperatorDrawerCounter), param1);
					}
					catch(Exception ex)
					{
						Trace.LogException(ex);
					}
					break;
				case BLogic.BLogicEvents.Invoke:
					// param1 must be a Delegate and param2 an object[], or the casts throw. The
					// delegate's return value becomes the result.
					retVal = Invoke((Delegate)param1, (object[])param2);
					break;
				case BLogic.BLogicEvents.InvokeAsync:
					AsyncInvoke((Delegate)param1, (object[])param2);
					break;
				case BLogic.BLogicEvents.ReadConfiguration:
					// A failing RefreshConfiguration is only logged, so the rest of the
					// configuration handling still runs on whatever configuration is loaded.
					try
					{
						RefreshConfiguration();
					}
					catch(Exception ex)
					{
						Trace.LogException(ex);
					}

					// The messagingInitialized flag keeps repeated ReadConfiguration events from
					// attaching KeepOpenConnectionHandler to BL.MSP more than once.
					if (BL.MSP != null && !messagingInitialized)
					{
						BL.MSP.KeepOpenHandler += new KeepOpenConnectionNotification(KeepOpenConnectionHandler);
						messagingInitialized = true;
					}
					LogTerminalVersion();

					// The configuration is logged, and the till and version checks are made, only
					// while BL.DBM is online, not refreshing the local DB, and configurationLogged
					// is false.
					if(BL.DBM.Online && !BL.DBM.RefreshingLocalDB && !configurationLogged)
					{
						logoForm.DownloadBarVisible = false;
						BL.PM.DownloadBarVisibleChange(false);
						LogConfiguration();

						// A disabled till shows an error and asks BL to terminate with the
						// dashboard reason. The boxed false is returned at once, so the
						// CanKeepApplicationRunnig check and the application validation are
						// skipped.
						if(BL.DB.Till != null && !BL.DB.Till.Enabled)
						{
							BL.MsgError(Trl.T("Till {0} of Shop {1} is currently disabled",BL.DB.TillCode,BL.DBM.ShopCode));
							BL.TerminateProgram(BLogic.BLogicEvents.TerminateProgramByDashboard);
							return false;
						}

						if(BL.DBM.FrontEndServerVersion != null)
						{
							Trace.Log("FrontEnd Server version: {0}", BL.DBM.FrontEndServerVersion);

							string frontendVersion = Util.GetAssemblyCompleteVersion(Assembly.GetExecutingAssembly(), 4);
							Trace.Log("Frontend Version " + frontendVersion);
							if(BL.DBM.FrontEndServerVersion != frontendVersion)
							{
								MessageBoxParameters mbParam = new MessageBoxParameters (Trl.T("Server version ({0}) and FrontEnd version ({1})\nare different. Malfunctioning is possible.\nPlease contact support",BL.DBM.FrontEndServerVersion, frontendVersion),MessageBoxParameters.Icons.Information);
								// The message closes by itself after a timeout of 180; the
								// mismatch is also written to the log after it is shown.
								mbParam.AutoCloseTimeout = 180;
								MessageBoxHandler(mbParam);
								Trace.Log("**** VERSION MISMATCH. Server version: {0}, FrontEnd version: {1}", BL.DBM.FrontEndServerVersion, frontendVersion);
							}
						}
					}

					// When CanKeepApplicationRunnig returns false, BL is asked to terminate and
					// false is returned, so ValidateApplicationAsync is not queued.
					if (!CanKeepApplicationRunnig())
					{
						BL.TerminateProgram(BLogic.BLogicEvents.TerminateProgram);
						return false;
					}
					
					ThreadPool.QueueUserWorkItem(new WaitCallback(ValidateApplicationAsync), null);

					break;
				case BLogic.BLogicEvents.DownloadDistributionSets:
					// The expression reduces to "offline, or online and not refreshing the local
					// DB". The download is skipped only while BL.DBM is online and refreshing.
					if(BL.DBM.Online && !BL.DBM.RefreshingLocalDB || !BL.DBM.Online)
					{
						// Every needed distribution is marked not downloaded before the work item
						// starts, so DownloadDistributionSets processes all of them again. The
						// work item receives null as its state.
						foreach (DistributionDownload dd in DistributionsNeeded)
							dd.Downloaded = false;

						ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadDistributionSets));
					}
					break;
				case BLogic.BLogicEvents.LogConfiguration:
					LogConfiguration();
					LogTerminalVersion();
					break;
				case BLogic.BLogicEvents.OpenPopupLayer:
					retVal = OpenPopupLayer((PopupLayerParameters)param1);
					break;
				case BLogic.BLogicEvents.IsPopupLayerOpen:
					retVal = IsPopupLayerOpen((int)param1);
					break;
				case BLogic.BLogicEvents.CloseAllForms:
					CloseAllForms();
					break;
				case BLogic.BLogicEvents.CloseAllPopups:
					iPopupLayerForm.CloseAllPopups();
					break;
				case BLogic.BLogicEvents.ClosePopupLayer:
					iPopupLayerForm.CloseCurrentLayer();
					break;
				case BLogic.BLogicEvents.CloseTableScreen:
					TableSelectionLogic.CloseForm();
					break;
				case BLogic.BLogicEvents.RestrictedModeForLoggedOffApp:
					logoForm.EnableRestrictedMode(SafeConvert.ToBoolean(param1));
					break;
				case BLogic.BLogicEvents.GetMousePosition:
					UserInterfaceHelper.MousePosition = System.Windows.Forms.Control.MousePosition;
					break;
				case BLogic.BLogicEvents.Refresh:
					// In terminal mode only TerminalManager is refreshed. Otherwise the logo form
					// and, if it exists, the sales form repaint.
					if (terminalMode)
						TerminalManager.Refresh();
					else
					{
						_logoForm.Refresh();
						if (salesForm!=null)
							salesForm.Refresh();
					}
					break;
				case BLogic.BLogicEvents.InvalidateKeys:
					if (terminalMode)
						TerminalManager.Refresh();
					else
					{
						_logoForm.Invalidate();

						if (salesForm!=null)
							salesForm.InvalidateKeys(param1, param2);

						// Windows are matched by exact Name strings. A window named PopupLayerForm
						// is cast through WindowWrapper to PopupLayerForm so that its keys get the
						// same param1 and param2 invalidation as the sales form. Any other window
						// except the touch keyboard is simply invalidated.
						foreach (IWindow form in VisibleWindows)
						{
							if (form.Name == "PopupLayerForm") 
							{
								((PopupLayerForm)((WindowWrapper)form).Form).InvalidateKeys(param1, param2);
							}
							else if (form.Name != "TouchKeyboardForm") 
							{
								// Don't invalidate the touch keyboard, as it would destroy the properties
								// (layouts, current key set, triggerkeydefinition...)
								form.Invalidate();
							}
						}
					}
					break;
				case BLogic.BLogicEvents.DisableStandardForms:
					// With standardFormsEnabled false, the OperatorLogin and OperatorLogout cases
					// stop showing and hiding the sales and logo forms.
					standardFormsEnabled = false;
					this.logoForm.Hide();
					break;
				case BLogic.BLogicEvents.SetLayer:

					bool updateLayerHistory = true;
					// param1 is unboxed as an int, so it must be a boxed int. A null param2 leaves
					// history updating on; otherwise SafeConvert decides.
					int layer = (int)param1;
					if (param2 != null)
						updateLayerHistory = SafeConvert.ToBoolean(param2);

					if (salesForm != null)
					{
						if (updateLayerHistory)
						{
							// The layer being left is recorded before salesForm.Layer is
							// overwritten.
							BL.UpdateLayerHistory(salesForm.Layer);
						}

						salesForm.Layer = layer;

						IPosListBox lb = salesForm.GetCurrentLayerListBox();

						if (lb != null)
						{
							// Walks down from the selected item to the last sub-item at each
							// level. For example, a selected menu whose last sub-item has two
							// children ends on the second child, which is flagged mustBeVisible so
							// the ShowSelected refresh scrolls it into view.
							TransItem selectedItem = BL.CurrentTransaction == null ? null : BL.CurrentTransaction.GetSelected();
							while (selectedItem != null && selectedItem.SubItemsCount > 0)
								selectedItem = selectedItem[selectedItem.SubItemsCount - 1];
							if (selectedItem != null)
								selectedItem.mustBeVisible = true;
							ListboxItemsCreator.RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowSelected, BL.CurrentTransaction, false, BL.ShowCoursesList, BL.ShowSeatsList, BL.ShowCoursesList || BL.ShowSeatsList, lb);
						}

						// Returning to layer 0 also refreshes the payment details and sends the
						// Layer0 event to the information receivers.
						if (salesForm.Layer == 0)
						{
							RefreshPaymentDetails();
							InfoReceiversEvent(InformationEvents.Layer0, null);
						}
							
						// Read after the layer change, so the selling list area matches the new
						// layer.
						UserInterfaceHelper.SellingListArea = salesForm.GetSellingListArea();
					}
					break;
				case BLogic.BLogicEvents.GetLayer:
					if (salesForm != null)
						retVal=salesForm.Layer;
					else
						retVal = -1;
					break;
				case BLogic.BLogicEvents.RefreshStatusBar:
					Trace.TrcFull("BLogicEvent: refresh statusbar");
					// Each InterfaceInformation is sent even when it holds no data, such as the
					// Operator entry with no operator logged in, so receivers get an empty record
					// for that identifier.
					InterfaceInformation operatorInfo = new InterfaceInformation(InformationIdentifiers.Operator);
					if (BL.CurrentOperator != null)
					{
						operatorInfo.AddInformation("code", BL.CurrentOperator.Code);
						operatorInfo.AddInformation("description", BL.CurrentOperator.Description);
					}
					UpdateInfoReceivers(operatorInfo);

					InterfaceInformation ifiComputerName = new InterfaceInformation(InformationIdentifiers.ComputerName);
					string computerName = System.Environment.MachineName;
					string userDomain = System.Environment.GetEnvironmentVariable("USERDOMAIN");
					// The domain is prefixed only when USERDOMAIN is set and differs from the
					// machine name. For example, USERDOMAIN "SHOP" on machine "TILL01" gives
					// "SHOP\TILL01", while USERDOMAIN "TILL01" leaves "TILL01".
					if(!string.IsNullOrEmpty(userDomain) && userDomain != computerName)
						computerName = userDomain + @"\" + computerName;
					ifiComputerName.AddInformation("computername", computerName);
					UpdateInfoReceivers(ifiComputerName);

					// Software Versioning
					InterfaceInformation versionInfo = new InterfaceInformation(InformationIdentifiers.Version);
					Assembly assembly = Assembly.GetEntryAssembly();
					// The version is the ProductVersion of the entry assembly's file, or an empty
					// string when there is no entry assembly or it has no location.
					string productVersion = (assembly != null && assembly.Location != null) ? System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion : string.Empty;
					versionInfo.AddInformation("software-version", productVersion);
					UpdateInfoReceivers(versionInfo);

					if (salesForm!=null)
					{
						if (BL.CurrentTransaction!=null)
						{
							DbPricelevel pl = null;
							//Forced pricelevel
							if (BL.DB != null && BL.DB.Till != null && BL.DB.Till.ForcePricelevel && BL.DB.Till.DefaultPricelevelID != 0)
								pl = BL.DB.GetPricelevelByID(BL.DB.Till.DefaultPricelevelID);
							TransCustomer cust = BL.CurrentTransaction.Customer;
							TransTable table = BL.CurrentTransaction.Table;
							// The transaction records below are built only when at least one
							// receiver is registered, which avoids the article counts and database
							// lookups when nobody listens.
							if (infoReceivers.Count > 0)
							{
								InterfaceInformation transItemsCountInfo = new InterfaceInformation(InformationIdentifiers.TransactionCounter);
								transItemsCountInfo.AddInformation("count", BL.CurrentTransaction.GetArticlesNumber(BL), Trl.LocalFormat);
								transItemsCountInfo.AddInformation("count-text", BL.CurrentTransaction.GetArticlesNumberText(BL));
								UpdateInfoReceivers(transItemsCountInfo);

								InterfaceInformation courseInfo = new InterfaceInformation(InformationIdentifiers.Course);
								if (BL.CurrentTransaction.CurrentCourse != null)
								{
									courseInfo.AddInformation("course-order", BL.CurrentTransaction.CurrentCourse.CourseOrder);
									courseInfo.AddInformation("course-indicator", BL.CurrentTransaction.CurrentCourse.IndicatorText);
								}
								UpdateInfoReceivers(courseInfo);
							
								InterfaceInformation seatInfo = new InterfaceInformation(InformationIdentifiers.Seat);
								if (!String.IsNullOrWhiteSpace(BL.CurrentTransaction.CurrentSeatNumber))
						            seatInfo.AddInformation("seat-number", Trl.T("Seat:") + BL.CurrentTransaction.CurrentSeatNumber);
							    else
									seatInfo.AddInformation("seat-number", Trl.T("No seat."));
								UpdateInfoReceivers(seatInfo);

								InterfaceInformation tableInfo = new InterfaceInformation(InformationIdentifiers.Table);
								if (table!=null)
									tableInfo.AddInformation("description", BL.CurrentTransaction.Table.GetDescription(BL));
								UpdateInfoReceivers(tableInfo);

								InterfaceInformation guestsInfo = new InterfaceInformation(InformationIdentifiers.Guest);
								// With zero or fewer guests, the label is sent without a number.
								guestsInfo.AddInformation("guests-number", BL.CurrentTransaction.GuestsNum > 0 ? Trl.T("Guests: {0}",BL.CurrentTransaction.GuestsNum) : Trl.T("Guests: "));
								UpdateInfoReceivers(guestsInfo);
							
								InterfaceInformation pricelevelInfo = new InterfaceInformation(InformationIdentifiers.Pricelevel);									
								if (BL.CurrentTransaction.Pricelevel != null)
								{
									pricelevelInfo.AddInformation("code",BL.CurrentTransaction.Pricelevel.Code);
									pricelevelInfo.AddInformation("description",BL.CurrentTransaction.Pricelevel.Description);
									if (pl!=null)
									{
										pricelevelInfo.AddInformation("forced-code",pl.Code);
										pricelevelInfo.AddInformation("forced-description",pl.Description);
									}
								}
								UpdateInfoReceivers(pricelevelInfo);

								InterfaceInformation customerInfo = new InterfaceInformation(InformationIdentifiers.Customer);
								if(cust != null)
								{
									customerInfo.AddInformation("card-num", cust.Data.CardNum);
									customerInfo.AddInformation("description", cust.Data.Description);	
									// Credit cards that are not wildcards show the credit balance
									// and prepay cards show the prepay balance. Any other card
									// type sends no balance entry.
									if (cust.CardType == DbCustomer.Types.Credit && !cust.Data.IsWildcard)
										customerInfo.AddInformation("balance", cust.Data.CreditBalance.ToString(Trl.CurrencyFormatString,Trl.LocalFormat));
									else if (cust.CardType == DbCustomer.Types.Prepay)
										customerInfo.AddInformation("balance", cust.Data.PrepayBalance.ToString(Trl.CurrencyFormatString,Trl.LocalFormat));
									// A company ID of 0 means no company, so no lookup is made. A
									// lookup that returns null adds no company entries either.
									if (cust.Data.CompanyID != 0) 
									{
										DbCompany company = BL.DB.GetCompanyByID(cust.Data.CompanyID);
										if (company != null) 
										{
											customerInfo.AddInformation("company-code", company.Code);
											customerInfo.AddInformation("company-description", company.Description);
										
										}
									}
								
									customerInfo.AddInformation("address-street", cust.Data.Street);
									customerInfo.AddInformation("address-town", cust.Data.City);
									customerInfo.AddInformation("address-country", cust.Data.Country);
									customerInfo.AddInformation("address-zipcode", cust.Data.ZipCode);
									customerInfo.AddInformation("fiscal-vat-code", cust.Data.FiscalCode);
									customerInfo.AddInformation("fiscal-vat-number", cust.Data.VatNumber);
									customerInfo.AddInformation("address-header", Trl.T("Address"));
									customerInfo.AddInformation("fiscal-vat-code-header", Trl.T("Fiscal VAT code"));
									customerInfo.AddInformation("fiscal-vat-number-header", Trl.T("Fiscal VAT number"));
									customerInfo.AddInformation("company-header", Trl.T("Company"));
									customerInfo.AddInformation("balance-header", Trl.T("Balance"));
								}
								UpdateInfoReceivers(customerInfo);
							}
							// The VAT record is sent whether or not receivers are registered.
							// new-articles-vat-index is only added when a forced index above 0 is
							// set.
							InterfaceInformation vatInfo = new InterfaceInformation(InformationIdentifiers.VAT);							
							if (BL.CurrentTransaction != null)
							{
								vatInfo.AddInformation("trans-vat-index", BL.CurrentTransaction.VatIndex.ToString());
								int articlesVat = BL.CurrentTransaction.NewArticlesForcedVATIndex;
								if (articlesVat > 0)
									vatInfo.AddInformation("new-articles-vat-index", articlesVat.ToString());
							}
							UpdateInfoReceivers(vatInfo);
						}

						salesForm.Training = BL.Training;
						RefreshP2PInfo();
						// The sales form's RefreshingLocalDB flag follows
						// ServerCommunicationInProgress, not BL.DBM.RefreshingLocalDB, which
						// drives the download bar below.
						salesForm.RefreshingLocalDB = BL.DBM.ServerCommunicationInProgress;

						InterfaceInformation shopInfo = new InterfaceInformation(InformationIdentifiers.Shop);
						if (BL.DB.Shop != null)
						{
							shopInfo.AddInformation("code", BL.DB.Shop.Code);
							shopInfo.AddInformation("description", BL.DB.Shop.Description);
						}
						UpdateInfoReceivers(shopInfo);
						InterfaceInformation tillInfo = new InterfaceInformation(InformationIdentifiers.Till);
						if (BL.DB.Till != null)
						{
							tillInfo.AddInformation("code", BL.DB.Till.Code);
							tillInfo.AddInformation("description", BL.DB.Till.Description);
						}
						UpdateInfoReceivers(tillInfo);
					

						// When connect-and-send is inactive, an empty status is still sent, so any
						// previous status shown by receivers is replaced.
						if (BL.DBM.ConnectSendActive)
						{
							if (infoReceivers.Count > 0)
							{
								InterfaceInformation connectAndSend = new InterfaceInformation(InformationIdentifiers.ConnectSendStatus);
								connectAndSend.AddInformation("ConnectAndSend",BL.DBM.ConnectSendStatus);
								UpdateInfoReceivers(connectAndSend);
							}
						}
						else if (infoReceivers.Count > 0)
						{
							InterfaceInformation connectAndSend = new InterfaceInformation(InformationIdentifiers.ConnectSendStatus);
							connectAndSend.AddInformation("ConnectAndSend","");
							UpdateInfoReceivers(connectAndSend);
						}

						if (infoReceivers.Count > 0)
						{
							// Plugins add their own records to the list through
							// BL.PM.PluginInfoPanelRefresh, and each one is then forwarded like
							// the built-in records.
							List<InterfaceInformation> ifiInformations = new List<InterfaceInformation>();
							BL.PM.PluginInfoPanelRefresh(ifiInformations);
							foreach (InterfaceInformation ifi in ifiInformations)
								UpdateInfoReceivers(ifi);
						}
					}

					// In terminal mode the terminal version is logged on every status bar refresh.
					if (terminalMode)
						LogTerminalVersion();

					// Runs even without a sales form, keeping the logo form's download bar and the
					// plugins in step with BL.DBM.RefreshingLocalDB.
					logoForm.DownloadBarVisible = BL.DBM.RefreshingLocalDB;
					BL.PM.DownloadBarVisibleChange(BL.DBM.RefreshingLocalDB);
					break;

				case BLogic.BLogicEvents.RefreshP2PInfo:
					RefreshP2PInfo();
					break;
					
				case BLogic.BLogicEvents.ScreenRepaintDone:
					if (salesForm!=null)
					{
						// -1 means no valid total. It is used when the transaction has no
						// sub-items or its total is not valid, and the amount fields are then sent
						// as empty strings.
						decimal grossPrice = -1m;
						decimal netPrice = -1m;
		
						if (BL.CurrentTransaction != null)
						{
							if (BL.CurrentTransaction.SubItemsCount>0 && BL.CurrentTransaction.GetIsTotalValid(BL))
							{
								grossPrice = BL.CurrentTransaction.Total;
								// The net amount is the total minus the tax total. For example, a
								// total of 12.20 with a tax total of 2.20 gives 10.00.
								netPrice = grossPrice - Convert.ToDecimal(BL.CurrentTransaction.TaxTotal);
							}
							RefreshPaymentDetails();
						}

						if (infoReceivers.Count > 0)
						{
							InterfaceInformation totalInfo = new InterfaceInformation(InformationIdentifiers.Total);
							if (grossPrice == -1m)
								totalInfo.AddInformation("amount", "");
							else
								totalInfo.AddInformation("amount", grossPrice.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)); 
							UpdateInfoReceivers(totalInfo);

							// The Course record is sent empty on every repaint.
							InterfaceInformation courseInfo = new InterfaceInformation(InformationIdentifiers.Course);
							UpdateInfoReceivers(courseInfo);

							InterfaceInformation paymentsLastInfo = new InterfaceInformation(InformationIdentifiers.PaymentsLast);
							if (BL.CurrentTransaction != null) 
								paymentsLastInfo.AddInformation("amount", BL.CurrentTransaction.AmountToPay().ToString(Trl.CurrencyFormatString, Trl.LocalFormat));
							UpdateInfoReceivers(paymentsLastInfo);

							InterfaceInformation totalNoVatInfo= new InterfaceInformation(InformationIdentifiers.TotalNoVat);
							if (netPrice == -1m)
								totalNoVatInfo.AddInformation("amount-without-tax", "");
							else
								totalNoVatInfo.AddInformation("amount-without-tax", netPrice, Trl.LocalFormat); 
							UpdateInfoReceivers(totalNoVatInfo);
						}

						RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowSelected);
						// After the totals and the list box are refreshed, control continues into
						// the RefreshStatusBar case, so each repaint also rebuilds the whole
						// status bar. Without a sales form neither step happens.
						goto case BLogic.BLogicEvents.RefreshStatusBar;
					}
					break;

				case BLogic.BLogicEvents.AddArticleDone:
				{
					ListboxItemsCreator.ListScrollMode rsm = ListboxItemsCreator.ListScrollMode.ShowSelected;
					
					// Only the multi-split form is updated. When multiSplitForm is null, this
					// event does nothing.
					if (multiSplitForm!=null)
					{
						Transaction tr = param1 as Transaction;
						if (tr!=null)
						{
							string trKey;
							// Without an explicit key in param2, the key is found by searching
							// BL.MSM.Transactions for the entry whose value equals the
							// transaction. When no entry matches, the key is null and nothing is
							// refreshed.
							if (param2 == null)
								trKey = BL.MSM.Transactions.FirstOrDefault(t => Object.Equals(t.Value, tr)).Key;
							else
								trKey = param2.ToString();

							if (trKey != null) 
							{
								PosListBox scrollPosList = (PosListBox)multiSplitForm.GetTransactionListBox(trKey, out _);
								ListboxItemsCreator.RefreshListBox(rsm, tr, true, false, true, true, scrollPosList);
								ILabel guestsList = multiSplitForm.GetTransactionLblGuests(trKey);
								if( guestsList != null )
									guestsList.Text = tr.GuestsNum <= 0 ? "" : tr.GuestsNum.ToString();
								ILabel totalsList = multiSplitForm.GetTransactionLblTotal(trKey);
								if( totalsList != null )
									totalsList.Text = Trl.T("{0:N}",tr.Total);
							}
						}
						else
						{
							// When param1 is not a Transaction: null refreshes the form, using
							// param2 as the key when given. A string param1 with param2 a boxed
							// true removes that transaction's list; a string with anything else
							// selects its list box.
							if (param1==null)
								multiSplitForm.RefreshForm(param2 != null ? param2.ToString() : null);
							else if (param1 is string)
							{
								if (param2 is bool 
										&& Convert.ToBoolean(param2))
								{
									multiSplitForm.RemoveTransaction(param1.ToString());
								}
								else
								{
									multiSplitForm.SelectListBox(param1.ToString());
								}
							}
						}
					}
					break;
				}
				case BLogic.BLogicEvents.RefreshSplitWindows:
				{
					ListboxItemsCreator.ListScrollMode rsm = ListboxItemsCreator.ListScrollMode.ShowSelected;
					// A true param2 keeps the list from scrolling. A null param2 converts to false
					// and keeps ShowSelected.
					if (Convert.ToBoolean(param2))
						rsm = ListboxItemsCreator.ListScrollMode.NoScroll;
						
					// The local split form takes precedence over the remote one, and param1 picks
					// the source (Left) or destination (Right) transaction. Unlike the multi-split
					// form, a guest count of 0 is shown as "0" and only a negative count blanks
					// the label.
					if (splitForm!=null)
					{
						switch ((BLogic.RefreshSplitTransactionLists)param1)
						{						
							case BLogic.RefreshSplitTransactionLists.Left:
								RefreshListBox(rsm, BL.SM.SourceTransaction, splitForm.lbTrans1);
								if (BL.SM.SourceTransaction.GuestsNum >= 0)
									splitForm.lblGuests1.Text = Convert.ToString(BL.SM.SourceTransaction.GuestsNum);
								else
									splitForm.lblGuests1.Text = "";

								splitForm.lblTotal1.Text = Trl.T("{0:N}",BL.SM.SourceTransaction.Total);
								splitForm.lblItemQty1.Text = Trl.T("#: {0}",BL.SM.SourceTransaction.GetArticlesNumberText(BL));
								break;
							case BLogic.RefreshSplitTransactionLists.Right:
								RefreshListBox(rsm, BL.SM.DestinationTransaction, splitForm.lbTrans2);
								if (BL.SM.DestinationTransaction.GuestsNum >= 0)
									splitForm.lblGuests2.Text = Convert.ToString(BL.SM.DestinationTransaction.GuestsNum);
								else
									splitForm.lblGuests2.Text = "";

								splitForm.lblTotal2.Text = Trl.T("{0:N}",BL.SM.DestinationTransaction.Total);
								splitForm.lblItemQty2.Text = Trl.T("#: {0}",BL.SM.DestinationTransaction.GetArticlesNumberText(BL));
								break;
						}
					}
					else if (remoteSplitForm!=null)
					{
						switch ((BLogic.RefreshSplitTransactionLists)param1)
						{						
							case BLogic.RefreshSplitTransactionLists.Left:
								RefreshListBox(rsm, BL.SM.SourceTransaction, remoteSplitForm.lbTrans1);
								remoteSplitForm.SetLabels(true, BL.SM.SourceTransaction.GuestsNum, BL.SM.SourceTransaction.Total, BL.SM.SourceTransaction.GetArticlesNumberText(BL));
								break;
							case BLogic.RefreshSplitTransactionLists.Right:
								RefreshListBox(rsm, BL.SM.DestinationTransaction, remoteSplitForm.lbTrans2);
								remoteSplitForm.SetLabels(false, BL.SM.DestinationTransaction.GuestsNum, BL.SM.DestinationTransaction.Total, BL.SM.DestinationTransaction.GetArticlesNumberText(BL));
								break;
						}
					}
					break;
				}

				case BLogic.BLogicEvents.RefreshListBoxRequested:
					PosListBox posListBox = param1 as PosListBox;
					Transaction listTransaction = param2 as Transaction;

					// Nothing is refreshed unless param1 is a PosListBox and param2 a Transaction.
					if (posListBox != null && listTransaction != null)
						RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, listTransaction, posListBox);

					retVal = null;
					break;

				case BLogic.BLogicEvents.OperatorLogin:
					if (BL.CurrentOperator != null)
						Trace.Trc("BLogicEvent: login operator {0}-{1}", BL.CurrentOperator.Code, BL.CurrentOperator.Description);
					if(screenGrabber != null && BL.CurrentOperator != null)
						screenGrabber.ViewerWindowText = Trl.T("Till {0}-{1}, Operator {2}-{3}", BL.DB.Till.Code, BL.DB.Till.Description, BL.CurrentOperator.Code, BL.CurrentOperator.Description);
					// With standard forms enabled, every list box is cleared before the sales form
					// is shown, so the previous operator's items are not displayed. The logo and
					// fast-login forms are then hidden.
					if (standardFormsEnabled)
					{
						foreach (IPosListBox listBox in salesForm.GetListBoxes())
							listBox.Clear();						
						salesForm.Show();
						salesForm.Refresh();
						logoForm.Hide();
						if(fastLoginForm != null)
							fastLoginForm.Hide();
						TableSelectionLogic.ResetZoom();
					}

					// The operator's ID, or 0 without an operator, is passed as the Login event
					// data.
					int langID = BL.CurrentOperator == null ? 0 : BL.CurrentOperator.ID;
					InfoReceiversEvent(InformationEvents.Login, langID);
					ChangeOperator();

					// The hall is the current hall when one is set. Otherwise it is the first till
					// hall marked Default, and 0 when none is marked.
					int tillHallID = 0;
					if (BL.CurrentHall != null)
						tillHallID = BL.CurrentHall.ID;
					else
					{
						foreach (DbTillHalls th in BL.DB.GetTillHalls())
						{
							if (th.Used == DbTillHalls.TillHallsUsedTypes.Default)
							{
								tillHallID = th.HallID;
								break;
							}
						}
					}
					TableSelectionLogic.SetCurrentHall(tillHallID);

					// Printers, extra printers and drink dispensers are enabled before
					// DM.OperatorLogin receives the operator, and the inactivity timer is reset
					// last.
					DM.EnablePrinters();
					BL.DB.EnableExtraPrinters();
					BL.DDM.EnableAllDrinkDispensers();

					DM.OperatorLogin(BL.CurrentOperator);					
					ResetInactivity();
					break;

				case BLogic.BLogicEvents.OperatorLogout:
					Trace.Trc("BLogicEvent: logout");

					if (standardFormsEnabled)
					{
						if(screenGrabber != null)
							screenGrabber.ViewerWindowText = Trl.T("Till {0}-{1}", BL.DB.Till.Code, BL.DB.Till.Description);
                        if (terminalMode) {
                            if (salesForm != null)
                                salesForm.Hide();
                            terminalLogoForm.Show();
                        } else {
                            // TopMost is set around Show so the logo form comes in front of other
                            // windows without staying topmost afterwards.
                            _logoForm.TopMost = true;
                            logoForm.Show();
                            logoForm.Training = BL.Training;
                            _logoForm.TopMost = false;
                            if (salesForm != null)
                                salesForm.Hide();
                        }
					}

					// The fast-login form appears only when the till has a login mode other than
					// No, form borders are hidden, the logo form is the topmost window, and
					// SetupForm accepts the operators returned by GetFastLoginOperators.
					if (BL.DB.Till != null && BL.DB.Till.LoginMode != DbTill.LoginModes.No && !UserInterfaceHelper.ShowFormBorders &&
					    TopmostWindowName == "LogoForm")
						if (fastLoginForm != null && fastLoginForm.SetupForm(BL.DB.GetFastLoginOperators()))
							fastLoginForm.Show();

					InfoReceiversEvent(InformationEvents.Logout, null);
					
					// A waiter key that is still inserted after logout is reported again through
					// WaiterKeyChangedEvent with the same key number.
					if (DM.WaiterKey != null && DM.WaiterKey.KeyNumber != "")
						WaiterKeyChangedEvent(new WaiterKeyInfo(DM.WaiterKey.KeyNumber));
							
					Trace.Trc("BLogicEvent: end logout");

					break;

				case BLogic.BLogicEvents.GetCurrentWaiterKey:
					retVal = DM.CurrentWaiterKey;
					break;

				case BLogic.BLogicEvents.NewTransaction:
					SetPrintButtons();
					InfoReceiversEvent(InformationEvents.InitTransaction, null);
					InterfaceInformation lineDisplayInfo = new InterfaceInformation(InformationIdentifiers.LineDisplay);
					// A null text clears the line display receivers for the new transaction.
					lineDisplayInfo.AddInformation("text", null);
					UpdateInfoReceivers(lineDisplayInfo);

					UpdateSelectedItemInfoPanels(null, false);

					// The scale tare is reset and the scale disabled, so the new transaction
					// starts without a weight or tare.
					if (DM.Scale != null)
					{
						Trace.Trc("BLogicEvent: reset scale tare, tare=0");
						DM.Scale.ResetTare();
						DM.Scale.Disable();
					}
					break;

				case BLogic.BLogicEvents.RestartTerminal:
				case BLogic.BLogicEvents.RebootComputer:
				case BLogic.BLogicEvents.TerminateProgram:
				case BLogic.BLogicEvents.StopApp:
					// The shutdown steps run in a fixed order: the timer is stopped, devices and
					// helpers are released, the journal and activity log are written, the system
					// action runs if any, and the application exits.
					if (checkTimer != null)
					{
						checkTimer.Stop();
						checkTimer = null;
					}

					BL.Display.TillClosed(BL.DB.Till);

					Trace.Trc("Closing application");
					if(appUpdater != null) appUpdater.Dispose();
					if(screenGrabber != null)
						screenGrabber.Stop();
					try
					{
						DM.Dispose();
					}
					catch (Exception ex)
					{
						// An error while disposing DM is only logged for RebootComputer and
						// RestartTerminal. For TerminateProgram and StopApp it is rethrown, and
						// none of the later shutdown steps run.
						if (e == BLogic.BLogicEvents.RebootComputer || e == BLogic.BLogicEvents.RestartTerminal)
							Trace.LogException(ex);
						else
							throw;
					}
				 	Trace.Trc("GC.Collect");
					// Collecting and waiting for finalizers runs pending finalizers before the
					// journal entries and the exit.
					GC.Collect();
					Trace.Trc("GC.WaitForPendingFinalizers");
					GC.WaitForPendingFinalizers();

					BL.JM.JournalTime(BL);
					BL.JM.JournalTime(BL, "*****************************");
					BL.JM.JournalTime(BL);
					BL.JM.JournalTime(BL, Trl.TS("Program terminated"));
					BL.JM.JournalTime(BL);
					BL.JM.JournalTime(BL, "*****************************");
					BL.JM.JournalTime(BL);

					Trace.Trc("DeleteStartupCheckFile");
					BL.DeleteStartupCheckFile();

					if (BL.DB.Till != null)
					{
						DbActivityLog aLog = new DbActivityLog(BL.DB.Till.ID);
						aLog.SetDataFrontEndShutdown();
						BL.DB.InsertActivityLog(null, aLog);
					}

					// As written, RebootComputer calls Win32.Shutdown and RestartTerminal calls
					// Win32.Reboot. The other two events skip both calls.
					if (e == BLogic.BLogicEvents.RebootComputer)
					{
						Trace.Trc("System shutdown");
						Win32.Shutdown();
					}
					else if (e == BLogic.BLogicEvents.RestartTerminal)
					{
						Trace.Trc("System reboot");
						Win32.Reboot();
					}

					if (terminalMode)
						TerminalManager.Close();

					KeyboardHookHandler.UnHookKeyboard();
					Trace.Flush();

					ApplicationEx.Exit();
					break;

				case BLogic.BLogicEvents.EnableScale:
					WeightInfo wi = (WeightInfo)param1;
					Trace.Trc("BLogicEvent: enable scale, tare={0}, price={1:N}", wi.Tare*1000,wi.KgPrice);
					if (DM.Scale != null)
					{
						// The tare is left as it is when the article carries a barcode tare and
						// DM.ScaleWithBarcodeTare is true; the price per kilo is always set. The
						// tare is multiplied by 1000 only for the trace. Without a scale, retVal
						// stays null.
						if (!(wi.BarcodeTare && DM.ScaleWithBarcodeTare))
							DM.Scale.Tare = wi.Tare;
						DM.Scale.KgPrice = wi.KgPrice;
						retVal = DM.Scale.Enable(wi.ArticleDescription);
					}
					break;

				case BLogic.BLogicEvents.DisableScale:
					Trace.Trc("BLogicEvent: disable scale");
					if (DM.Scale != null)
					{
						DM.Scale.Disable();
						// Disabling the scale also clears DM.ScaleBarcodeTareSet, so the next
						// EnableScale sets the tare normally.
						DM.ScaleBarcodeTareSet = false;
					}
					break;

				case BLogic.BLogicEvents.ScaleResetTare:
					Trace.Trc("BLogicEvent: scale reset tare");
					if (DM.Scale != null)
						DM.Scale.ResetTare();
					break;

				case BLogic.BLogicEvents.SendBarcodeCommand:
					BarcodeReaderCommand brc = (BarcodeReaderCommand)param1;
					Trace.Trc("BLogicEvent: BarcodeCommand {0}", brc);
					retVal = DM.SendCommandToBarcodeReaders(brc);
					break;

				case BLogic.BLogicEvents.EjectCard:
					// A null param1 ejects every card; otherwise only the given CardInfo. Readers
					// are re-enabled only when the result, unboxed as a bool, is true and param2
					// is not true.
					retVal = param1 == null ? DM.EjectCards() : DM.EjectCard((CardInfo)param1);
					bool ejectNoEnable = SafeConvert.ToBoolean(param2);
					
					if((bool)retVal && !ejectNoEnable)
					{
						DM.EnableReaders();
					}
					break;

				case BLogic.BLogicEvents.WriteCard:
					DM.WriteCard((CardInfo)param1);
					break;

				case BLogic.BLogicEvents.EnableNoteAcceptor:					
					// Both parameters are unboxed, so param1 must be a boxed int and param2 a
					// boxed decimal. A boxed double amount would throw.
					DM.EnableNoteAcceptors((int)param1, (decimal)param2);
					break;

				case BLogic.BLogicEvents.DisableNoteAcceptors:
					DM.DisableNoteAcceptors();
					break;

				case BLogic.BLogicEvents.StackNote:
					retVal = DM.StackNote((NoteInfo)param1);
					break;

				case BLogic.BLogicEvents.EjectNote:
					retVal = DM.EjectNote((NoteInfo)param1);
					break;

				case BLogic.BLogicEvents.GetDrinkDispensersStatus:
					retVal = DM.GetAvailableDrinkDispensers();
					break;

				case BLogic.BLogicEvents.EnableDrinkDispensers:
					DM.EnableDrinkDispensers();
					break;

				case BLogic.BLogicEvents.SendDrinkDispensers:					
					DrinkDispenserCredit d = (DrinkDispenserCredit)param1;
					Trace.Trc("Sending credit to the drink dispenser (qty {0})", d.Quantity);
					DM.SendDrinkDispenserCredit(d);					
					break;

				case BLogic.BLogicEvents.SetupDone:
					SetPrintButtons();
					break;

				case BLogic.BLogicEvents.HasFiscalPrinter:		
					// Besides reporting whether a fiscal printer exists, this copies a non-null
					// printer serial number into BL.FiscalPrinterSerialNumber when the two differ.
					retVal = DM.FiscalPrinter != null;
					if (DM.FiscalPrinter != null) 
					{
						if (DM.FiscalPrinter.SerialNumber != null) 
						{
							if (BL.FiscalPrinterSerialNumber != DM.FiscalPrinter.SerialNumber) 
							{
								BL.FiscalPrinterSerialNumber = DM.FiscalPrinter.SerialNumber;
							}
						}
					}
					break;

				case BLogic.BLogicEvents.GetPrinterReturnTransactionsDigits:
					if (DM.FiscalPrinter == null)
						retVal = 0;
					else
						retVal = DM.FiscalPrinter.ReturnTransactionsDigits;
					break;

				case BLogic.BLogicEvents.CanManageNotCollectedTotalAmount:
					// The capability checks report false when there is no fiscal printer. Direct
					// invoice printing also requires fiscal invoice support.
					retVal = DM.FiscalPrinter != null && DM.FiscalPrinter.ManageNotCollectedPayHigherTotal;
					break;

				case BLogic.BLogicEvents.CanManageFiscalInvoices:
					retVal = DM.FiscalPrinter != null && DM.FiscalPrinter.ManagesFiscalInvoices;
					break;
				
				case BLogic.BLogicEvents.CanManageDirectInvoicePrinting:
					retVal = DM.FiscalPrinter != null && DM.FiscalPrinter.ManagesFiscalInvoices && DM.FiscalPrinter.ManagesDirectInvoices;
					break;

				case BLogic.BLogicEvents.IsPrinterEnabled:
					retVal = DM.Printer != null?DM.Printer.IsEnabled:false;
					break;
				case BLogic.BLogicEvents.HasPrinter:
					retVal = DM.Printer != null;
					break;

				case BLogic.BLogicEvents.HasSlipPrinter:
					retVal = DM.SlipPrinter != null;
					break;

				case BLogic.BLogicEvents.HasTicketPrinter:
					retVal = DM.TicketPrinter != null;
					break;

				case BLogic.BLogicEvents.HasScale:
					retVal = DM.Scale != null;
					break;

				case BLogic.BLogicEvents.IsScaleBarcodeTareSet:
					retVal = DM.ScaleBarcodeTareSet;
					break;

				case BLogic.BLogicEvents.HasPagerDevice:
					retVal = DM.PagerDevice != null;
					break;

				case BLogic.BLogicEvents.PrintStateChanged:
					SetPrintButtonsByKey();
					break;

				case BLogic.BLogicEvents.IsPrinterSelected:
					retVal = IsPrinterSelected((DbPayment.PrintoutType)param1);
					break;

				case BLogic.BLogicEvents.StorePrinterBitmaps:
					retVal = DM.StorePrinterBitmaps((Bitmap[])param1);
					break;

				case BLogic.BLogicEvents.PrintJob:
					DM.PrintJob((string)param1, (string)param2, false);
					break;

				case BLogic.BLogicEvents.PrintJobFiscal:
					DM.PrintJob((string)param1, (string)param2, true);
					break;

				case BLogic.BLogicEvents.PrintFiscal:
				{
					// param2 must be an object array holding the fiscal code at index 0 and the
					// tax string at index 1.
					object[] fiscalCodeAndTax = (object[]) param2;
					bool printSuccessful = false;
					// The loop ends only after a print succeeds or the user enters a fiscal bill
					// number above 0. Answering no to the question leaves the inner loop, and the
					// print is attempted again. A keypad cancel or a number of 0 or less asks the
					// question again.
					while (!printSuccessful)
					{
						try
						{
							retVal = DM.PrintFiscalJob((string)param1, (string)fiscalCodeAndTax[0], (string)fiscalCodeAndTax[1]);
							printSuccessful = true;
						}
						catch(Exception ex)
						{
							if (isInvokeRequired)
								throw;

							Trace.LogException(ex,false);

							bool userChoice = false;
							while (!userChoice)
							{
								if (BL.MsgQuestion(Trl.T("WARNING!!!\n" 
									+ "There was an error while printing the bill."+ 
									"\nDid the printer generate a fiscal bill including the fiscal serial number ?"), Int32.MaxValue))
								{
									KeypadResult res;
									KeypadParameters kp = new KeypadParameters(Trl.T("Fiscal bill number"),20);
									kp.Decimals = 0;
									if (BL.NumericKeypad(kp, out res))
									{
										retVal = res.IntValue;
										if (res.IntValue > 0)
										{
											userChoice = true;
											printSuccessful = true;
										}
										else
											continue;
									}else{
										continue;
									}
								}
								else
								{
									userChoice = true;
								}
							}
						}
					}
					break;
				}


				case BLogic.BLogicEvents.PrinterPreview:
					retVal = PrinterPreviewHandler((PrinterPreviewParameters)param1);
					break;

				case BLogic.BLogicEvents.PrintBill:
					// A null or empty bill text prints nothing. PrintBill waits for
					// PrintSyncronous, PrintBillAsync calls Print, and an error in either is only
					// logged.
					if (DM.Printer != null && param1 != null  && param1.ToString()!="")
					{
						try
						{
							DM.Printer.PrintSyncronous(param1.ToString());
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, "Error during the print bill sync", false);
						}
					}
					break;
				case BLogic.BLogicEvents.PrintBillAsync:
					if (DM.Printer != null && param1 != null  && param1.ToString()!="")
					{
						try
						{
							DM.Printer.Print(param1.ToString());
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, "Error during the print bill", false);
						}
					}
					break;

				case BLogic.BLogicEvents.PrintInvoiceReceipt:
					retVal = false;
					if (DM.SlipPrinter != null)
					{
						SlipPrinterPrinterData spppd = (SlipPrinterPrinterData)param1;
						// Empty slip data counts as success, and nothing is printed.
						if (spppd.Data == "")
						{
							retVal = true;
						}
						else
						{
							bool printSuccessful = false;
							while (!printSuccessful)
							{
								try
								{
									retVal = DM.SlipPrinter.Print(spppd);
									printSuccessful = true;
								}
								catch(Exception ex)
								{
									// The error is rethrown when a fiscal printer is present that
									// manages neither fiscal nor direct invoices. Otherwise a yes
									// answer returns true, and a no answer retries the print.
									if ( isInvokeRequired
											|| DM.FiscalPrinter != null && !DM.FiscalPrinter.ManagesFiscalInvoices && !DM.FiscalPrinter.ManagesDirectInvoices)
										throw;

									Trace.LogException(ex,false);
									if (BL.MsgQuestion(Trl.T("WARNING!!!\n" 
										+ "There was an error while printing the invoice-receipt."+ 
										"\nDid the printer generate the invoice-receipt correctly ?"), Int32.MaxValue))
									{
										printSuccessful = true;
										retVal = true;
									}
								}
							}
						}
					}
					break;

				case BLogic.BLogicEvents.PrintTicket:
					// A null or empty text returns false without printing.
					if (param1 != null  && param1.ToString()!="")
						retVal = DM.TicketPrinter.Print((string) param1);
					else
						retVal = false;
					break;

				case BLogic.BLogicEvents.PagerPrintNotification:
					// A notification is sent only when a pager device exists and param1 converts
					// to a pager number above 0.
					if (DM != null && DM.PagerDevice != null && param1 != null && SafeConvert.ToInt32(param1) > 0)
						retVal = DM.PagerDevice.SendNotificationToPager(SafeConvert.ToInt32(param1), SafeConvert.ToInt32(param2));
					else
						retVal = false;
					break;

				case BLogic.BLogicEvents.SwedishFiscalUnitWriteTransaction:		
					SwedishFiscalUnitTransactionData sfutdWrite = (SwedishFiscalUnitTransactionData)param1;
					// Without the fiscal unit, the user is shown an error and false is returned.
					if(DM.SwedishFiscalUnit == null)
					{
						retVal = false;
						BL.MsgError(Trl.T("Fiscal unit is not present, printout not possible"));
					}
					else
						retVal = DM.SwedishFiscalUnit.WriteTransaction(sfutdWrite);
					break;

				case BLogic.BLogicEvents.SwedishFiscalUnitGetMerchantAndUnitCode:		
					SwedishFiscalUnitTransactionData sfutdCode = (SwedishFiscalUnitTransactionData)param1;
					if(DM.SwedishFiscalUnit == null)
					{
						retVal = false;
						BL.MsgError(Trl.T("Fiscal unit is not present, unable to get Merchant and Unit Code"));
					}
					else
						retVal = DM.SwedishFiscalUnit.GetMerchantAndUnitCode(sfutdCode);
					break;
				
				case BLogic.BLogicEvents.PrintFiscalReceipt:
					// param1 is invoice number; param2 is fiscalDocument
					if (!String.IsNullOrEmpty(param1 as string))
					{
						bool printSuccessful = false;
						while (!printSuccessful)
						{
							try
							{
								retVal = DM.FiscalPrinter.PrintFiscal((string)param1, (string)param2);
								printSuccessful = true;
							}
							catch(Exception ex)
							{
								if (isInvokeRequired)
									throw;

								Trace.LogException(ex,false);

								bool userChoice = false;
								while (!userChoice)
								{
									if (BL.MsgQuestion(Trl.T("WARNING!!!\n" 
										+ "There was an error while printing the bill."+ 
										"\nDid the printer generate a fiscal bill including the fiscal serial number ?"), Int32.MaxValue))
									{
										KeypadResult res;
										KeypadParameters kp = new KeypadParameters(Trl.T("Fiscal bill number"),20);
										kp.Decimals = 0;
										if (BL.NumericKeypad(kp, out res))
										{
											retVal = res.IntValue;
											if (res.IntValue > 0)
											{
												userChoice = true;
												printSuccessful = true;
											}
											else
												continue;
										}else{
											continue;
										}
									}
									else
									{
										userChoice = true;
									}
								}
							}
						}
					}
					else
						retVal = 0;
					break;


				case BLogic.BLogicEvents.FiscalMemoryEOD:
					retVal = DM.FiscalPrinter.EndOfDayClosing();
					break;

				case BLogic.BLogicEvents.FiscalMemoryPrintByDate:
					DM.PrintEJByDate((FiscalPrinterPrintByDateData) param1);
					break;

				case BLogic.BLogicEvents.FiscalMemoryPrintByClosureNumber:
					DM.PrintEJByClosureNumber((FiscalPrinterPrintByNumData) param1);
					break;

				case BLogic.BLogicEvents.FiscalReportPrintByDate:
					DM.PrintFiscalReportByDate((FiscalPrinterPrintByDateData) param1);
					break;

				case BLogic.BLogicEvents.FiscalReportPrintByClosureNumber:
					DM.PrintFiscalReportByClosureNum((FiscalPrinterPrintByNumData) param1);
					break;
				
				case BLogic.BLogicEvents.SetInvoiceNumber:
					retVal = DM.FiscalPrinter.SetInvoiceNumber((string) param1);
					break;

				case BLogic.BLogicEvents.PrintJournal:
					retVal = DM.JournalPrinter.Print((string) param1);
					break;

				case BLogic.BLogicEvents.GetNumDrawers:
					retVal = DM.NumDrawers;
					break;

				case BLogic.BLogicEvents.OpenDrawer:
					DM.OpenDrawer((int)param1);
					break;

				case BLogic.BLogicEvents.IsDrawerOpen:
					retVal = DM.IsDrawerOpen();
					break;
				case BLogic.BLogicEvents.GiveCashbackInChangeOnDrawer:
					// The change amount is converted with Convert.ToDecimal, so any convertible
					// numeric or string value is accepted.
					retVal = DM.GiveCashChange(Convert.ToDecimal(param1));
					break;

				case BLogic.BLogicEvents.GetReportParameters:
					ReportInputParameters rip = (ReportInputParameters)param1;
					if (terminalMode)
					{
						// Terminal mode uses the remote parameter form. The standard form is
						// followed by SafeDoEvents with 10 and 1 after it is disposed.
						using (RemoteReportParamsForm f = new RemoteReportParamsForm())
						{
							retVal = f.ProcessParameters(rip);
						}
					}
					else
					{
						using (ReportParamsForm f = new ReportParamsForm())
						{
							retVal = f.ProcessParameters(rip);
						}
						SafeDoEvents(10, 1);
					}
					break;

				case BLogic.BLogicEvents.GetNumericInputViaDatePrompt:
					// Uses the same terminal and standard split, and the same SafeDoEvents call
					// after the standard form.
					PromptDateParameters pdp = (PromptDateParameters)param1;
					if (terminalMode)
					{
						using (RemoteDatePromptForm f = new RemoteDatePromptForm())
						{
							retVal = f.RequestDate(pdp);
						}
					}
					else
					{
						using (DatePromptForm f = new DatePromptForm())
						{
							retVal = f.RequestDate(pdp);
						}
						SafeDoEvents(10, 1);
					}
					break;

				case BLogic.BLogicEvents.EFTGetTerminalsList:
					retVal = DM.GetEFTTerminals();
					break;

				case BLogic.BLogicEvents.EFTTerminalPresent:
					retVal = DM.EFTTerminalPresent;
					break;

				case BLogic.BLogicEvents.EFTLoginToTerminal:
					DM.EFTLogin(Convert.ToString(param1));
					break;

				case BLogic.BLogicEvents.EFTLogoutFromTerminal:
					DM.EFTLogout((bool) param1);
					break;

				case BLogic.BLogicEvents.EFTEODClosure:
					DM.EFTEndOfDay();
					break;

				case BLogic.BLogicEvents.EFTInit:				
					DM.EFTInitTerminal();
					break;

				case BLogic.BLogicEvents.EFTSale:										
					// When a EFT transaction is stared notify plugins
					BL.PM.BeforeCreditCardOperation ((CreditCardAuthorization) param1, false);
					retVal = DM.EFTAuthorization((CreditCardAuthorization) param1, false);
					// When a EFT transaction is done, give plugins possibility to manage result
					BL.PM.AfterCreditCardOperation((CreditCardAuthorization) param1, (CreditCardAuthorization.AuthorizationResult) retVal, false);
					break;

				case BLogic.BLogicEvents.EFTCancel:
					// When a EFT transaction is stared notify plugins
					BL.PM.BeforeCreditCardOperation((CreditCardAuthorization) param1, true);
					retVal = DM.EFTAuthorization((CreditCardAuthorization) param1, true);
					// When a EFT transaction is done, give plugins possibility to manage result
					BL.PM.AfterCreditCardOperation((CreditCardAuthorization) param1, (CreditCardAuthorization.AuthorizationResult) retVal, true);
					break;

				case BLogic.BLogicEvents.EFTAbortTransaction:
					retVal = DM.AbortEFTAuthorization();
					break;

				case BLogic.BLogicEvents.EFTCommit:
					retVal = DM.CommitEFTAuthorization((CreditCardAuthorization) param1);
					break;

				case BLogic.BLogicEvents.EFTRollback:
					retVal = DM.RollbackEFTAuthorization((CreditCardAuthorization) param1);
					break;

				case BLogic.BLogicEvents.EFTSupportsCashback:
					retVal = DM.EFTCashbackSupported();
					break;

				case BLogic.BLogicEvents.CanAcceptNotes:
					retVal = DM.NoteAcceptorPresent;
					break;

				case BLogic.BLogicEvents.CanReturnCoins:
					retVal = DM.CoinDispenserPresent;
					break;

				case BLogic.BLogicEvents.SetDrawerContents:
					DrawerContentsHandler((DrawerContentsParameters) param1);
					break;

				case BLogic.BLogicEvents.CheckCustomerAge:
					DateTime customerBirthDate;
					// The birth date from the handler is stored on the current transaction
					// whatever the age check returns.
					retVal = CheckCustomerAgeHandler((int)param1, out customerBirthDate);
					BL.CurrentTransaction.CurrentCustomerBirthDate = customerBirthDate;
					break;

				case BLogic.BLogicEvents.IsAKeypadFormVisible:
					retVal = false;

					foreach (IWindow form in VisibleWindows)
					{
						// Keypads are recognised only by the window names NumericKeypadForm and
						// AlphaKeypadForm.
						if (form.Name == "NumericKeypadForm" || form.Name == "AlphaKeypadForm")
						{
							retVal = true;
							break;
						}
					}
					break;
				case BLogic.BLogicEvents.DoInterfaceEvents:
					// Always returns true. param1 must be a boxed int and is passed to
					// SafeDoEvents.
					retVal = true;
					SafeDoEvents((int)param1, 1);
					break;

				case BLogic.BLogicEvents.RemoveWaiterKey:
					// Removal is the same call as reinsertion, with an empty expected key number.
					RemoveOrReinsertWaiterKey((string)param1, "");
					break;

				case BLogic.BLogicEvents.ReinsertWaiterKey:
					ReinsertWaiterKeyParameters rwkp = (ReinsertWaiterKeyParameters)param1;
					RemoveOrReinsertWaiterKey(rwkp.Message, rwkp.ExpectedKeyNum);
					break;

				case BLogic.BLogicEvents.SuspendedTablesChanged:					
					retVal = true;
					bool forceSelectedBillRefresh = true;
					// The result is always true. A null param1 forces the selected bill to
					// refresh; otherwise it is converted with Convert.ToBoolean.
					if (param1 != null)
						forceSelectedBillRefresh = Convert.ToBoolean(param1);

					// Nothing is refreshed on portrait templates, or when
					// BL.PM.SuspendedTablesChanged returns true.
					if (!UserInterfaceHelper.IsPortraitTemplate && !BL.PM.SuspendedTablesChanged())
					{
						// The operator and the eight table permissions are pushed to the table
						// selection only on the primary thread.
						if (BL.CurrentOperator != null && !isInvokeRequired)
						{
							TableSelectionLogic.SetCurrentOperator(BL.CurrentOperator);
							TableSelectionLogic.SetCurrentButtonsPermissions(BL.CheckPermission("MoveTableBill", true),
								BL.CheckPermission("AddTableBill", true),
								BL.CheckPermission("JoinTables", true),
								BL.CheckPermission("AssignOperator", true),
								BL.CheckPermission("AssignGroup", true),
								BL.CheckPermission("LockTable", true),
								BL.CheckPermission("LockTableWithText", true),
								BL.CheckPermission("TransferTableOwnership", true));
						}

						DbSuspendedTable[] sts;
						// The table screen is refreshed only outside terminal mode, while
						// CheckToBePreparedTables runs in both modes when
						// KeySuspendedTransactionsByTablePresent is set. If the suspended tables
						// cannot be read, the whole refresh is skipped and a trace is written.
						if (BL.DB.Suspensions.GetSuspendedTables(true, out sts))
						{
							if (!terminalMode)
							{
								TableSelectionLogic.RefreshSuspendedTables(sts, forceSelectedBillRefresh);
							}
                            
							if(BL.DB.KeySuspendedTransactionsByTablePresent)
							{
								BL.CheckToBePreparedTables(sts);
							}
							
						}else
						{
							Trace.Trc("Coordinator, SuspendedTablesChanged: Cannot retrieve local suspended tables. Refresh aborted");
						}
					}
					break;

				case BLogic.BLogicEvents.CheckScaleDll:
					CheckScaleDll(true);
					break;

				case BLogic.BLogicEvents.GetIniFileName:
					retVal = iniFileName;
					break;

				case BLogic.BLogicEvents.RegisterExtraControl:
					// param1 must not be null, because its type name is traced first. IDisplay is
					// checked before IPosListBox, so an object implementing both is only added as
					// a display.
					Trace.Trc("BLogicEvent: RegisterExtraControl {0}", param1.GetType().Name );
					if (param1 is IDisplay)
						DM.AddDisplay((IDisplay)param1);
					else if (param1 is IPosListBox)
					{
						additionalListBoxes.Add((IPosListBox)param1);
						// A newly registered list box is filled with the current transaction at
						// once, if one exists.
						if (BL.CurrentTransaction != null)
							RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowSelected, BL.CurrentTransaction, (IPosListBox)param1);
					}
					break;
				case BLogic.BLogicEvents.UnregisterExtraControl:
					Trace.Trc("BLogicEvent: UnregisterExtraControl {0}", param1.GetType().Name );
					if (param1 is IDisplay)
						DM.RemoveDisplay((IDisplay)param1);
					else if (param1 is IPosListBox)
						additionalListBoxes.Remove((IPosListBox)param1);
					break;

				case BLogic.BLogicEvents.RegisterOperatorDisplay:
					Trace.Trc("BLogicEvent: RegisterOperatorDisplay {0}", param1.GetType().Name );
					if (param1 is IDisplay)
						DM.AddUserDisplay((IDisplay)param1);
					break;

				case BLogic.BLogicEvents.UnRegisterOperatorDisplay:
					Trace.Trc("BLogicEvent: UnRegisterOperatorDisplay {0}", param1.GetType().Name );
					if (param1 is IDisplay)
						DM.RemoveUserDisplay((IDisplay)param1);
					break;

				case BLogic.BLogicEvents.RegisterInformationReceiver:
					Trace.Trc("BLogicEvent: RegisterInformationReceiver {0}", param1.GetType().Name );
					if (param1 is  IInformationReceiver)
						infoReceivers.Add((IInformationReceiver)param1);
					break;

				case BLogic.BLogicEvents.UnregisterInformationReceiver:
					Trace.Trc("BLogicEvent: UnregisterInformationReceiver {0}", param1.GetType().Name );
					if (param1 is  IInformationReceiver)
						infoReceivers.Remove((IInformationReceiver)param1);
					break;

				case BLogic.BLogicEvents.IsPrinterOutOfPaper:
					if (DM.Printer != null)
						retVal = DM.Printer.NearPaperEnd;
					else
						retVal = false;
					break;

				case BLogic.BLogicEvents.IsPrinterReady:
					if (DM.Printer != null)
						retVal = DM.Printer.IsReady;
					else
						retVal = false;
					break;

				case BLogic.BLogicEvents.GetStatusTicketPrinter:
					// Without a ticket printer, the result stays null.
					if (DM.TicketPrinter != null)
						retVal = DM.TicketPrinter.GetStatus();
					break;

				case BLogic.BLogicEvents.ChangeOperatorLanguage:
					ChangeOperatorLanguage(Convert.ToInt32(param1), false);
					break;
				
				case BLogic.BLogicEvents.FiscalPrinterManagesDeleteMode:
					// Unlike the capability checks above, these report true when no fiscal printer
					// is present.
					retVal = DM.FiscalPrinter == null || DM.FiscalPrinter.ManagesDeleteMode((DeleteOperationsFiscalManagement)param1);
					break;

				case BLogic.BLogicEvents.FiscalPrinterManagesFunction:
					retVal = DM.FiscalPrinter == null || DM.FiscalPrinter.ManagesFunction((QUAVORIXFunctionsFiscalManagement)param1);
					break;

				case BLogic.BLogicEvents.ForceClosing:
				case BLogic.BLogicEvents.OperatorLogoutByDashBoard:
					// The operator is logged out before the closing with the ID from param1 is
					// forced.
					BL.OperatorLogout();
					int closingId = Convert.ToInt32(param1);
					BL.ForceClosingByClosingID(closingId);
					break;

				case BLogic.BLogicEvents.TerminateProgramByDashboard:
					BL.TerminateProgram(BLogic.BLogicEvents.TerminateProgramByDashboard);
					break;
				
				case BLogic.BLogicEvents.GetAppUpdater:
					retVal = appUpdater;
					break;

				case BLogic.BLogicEvents.NotifyDownLoadCompleteEvent:
					UpdateResult result = (UpdateResult)param1;
					appUpdater_DownloadComplete(result);
					break;

				case BLogic.BLogicEvents.CloseAllMOT:
					iPopupLayerForm.ClearAllLayers();
					break;
				
				case BLogic.BLogicEvents.ArticleRetrieved:
					TransArticle ta = (TransArticle)param1;
					// The image is fetched once and sent with the group sale event, which is
					// always raised.
					byte[] imageData = BL.DB.GetArticleImageByArticleID(ta.Data.ID);
					this.InfoReceiversEvent(InformationEvents.ArticleGroupSale, ta.Data.GroupAID, imageData);

					// The ArticleSale event is skipped when the article belongs to a menu, or when
					// its owner is a TransArticle that belongs to one.
					bool otherConditions = ta.BelongsToMenu ? true :false;
					if(!otherConditions && ta.Owner !=null)
						if(ta.Owner.ItemType==TransItem.ItemTypes.TransArticle)
							otherConditions = ((TransArticle)ta.Owner).BelongsToMenu ? true :false;

					if (!otherConditions)
						this.InfoReceiversEvent(InformationEvents.ArticleSale, ta.Data.ID, imageData);
					break;

				case BLogic.BLogicEvents.MenuRetrieved:
					TransMenu tm = (TransMenu)param1;
					imageData=BL.DB.GetMenuImageByMenuID(tm.Data.ID);
					this.InfoReceiversEvent(InformationEvents.MenuSale, tm.Data.ID, imageData);
					break;

				case BLogic.BLogicEvents.PaymentRetrieved:
					TransPayment tp = (TransPayment)param1;
					this.InfoReceiversEvent(InformationEvents.PaymentAdd, tp.Data.ID);
					break;
				case BLogic.BLogicEvents.ForceTableScreenRepaint:
					TableSelectionLogic.ForceRepaint();
					break;
				case BLogic.BLogicEvents.EnableWLAN:
					retVal = DM.EnableWLAN();
					break;
				case BLogic.BLogicEvents.DisableWLAN:
					retVal = DM.DisableWLAN();
					break;
				case BLogic.BLogicEvents.INFOPANELREFRESH:
				case BLogic.BLogicEvents.SetPosInfoPanelChanging:
					// Both events use the same handler; param1 must be a PosInfoPanel and param2 a
					// boxed int.
					InfoPanelDistributionSetNeeded((PosInfoPanel)param1, (int)param2);
					break;
				case BLogic.BLogicEvents.AskToRebootForNewPackage:
					DownloadDistributionSets(null);
					break;
				case BLogic.BLogicEvents.SuspendedTablesSynchronizationEnd:
					retVal = true;
					BL.PM.SuspendedTablesSynchronizationEnd();
					break;
				case BLogic.BLogicEvents.GetLogoForm:
					if (terminalMode)
						retVal = terminalLogoForm;
					else
						retVal = _logoForm;
					break;
				case BLogic.BLogicEvents.SendLineDisplayInfo:
					InterfaceInformation iifi = new InterfaceInformation((InformationIdentifiers)param1);
					iifi.AddInformation("text", (string) param2);
					UpdateInfoReceivers(iifi);
					break;
				case BLogic.BLogicEvents.BeginTransactionBatch:
					RefreshSplitInfo();
					break;
				case BLogic.BLogicEvents.DisableCardReaders:
					// Without param1, Int32.MaxValue is passed to DM as the reader and the trace
					// names no reader. The same rule applies to EnableCardReaders.
					int disableReader = param1 != null ? Convert.ToInt32(param1) : Int32.MaxValue;
					if (param1 != null)
						Trace.Trc("Disable polling card reader {0}", disableReader);
					else
						Trace.Trc("Disable polling card readers");
					retVal = DM.DisableCardReaders(disableReader);
					break;
				case BLogic.BLogicEvents.EnableCardReaders:
					int enableReader = param1 != null ? Convert.ToInt32(param1) : Int32.MaxValue;
					if (param1 != null)
						Trace.Trc("Enable polling card reader {0}", enableReader);
					else
						Trace.Trc("Enable polling card readers");
					retVal = DM.EnableCardReaders(enableReader);
					break;
				case BLogic.BLogicEvents.UpdateScalePriceAndTare:
					InterfaceInformation ii = (InterfaceInformation)param1;
					// Only records with the ScalePriceAndTare identifier are forwarded; null or
					// other records are ignored.
					if(ii != null && ii.Identifier == InformationIdentifiers.ScalePriceAndTare)
						UpdateInfoReceivers(ii);
					break;
				case BLogic.BLogicEvents.SelectedTransItemChanged:
					TransItem ti = param1 as TransItem;
					// param2 must be a boxed bool, while a param1 that is not a TransItem is
					// passed as null.
					bool visibile = (bool)param2;
					UpdateSelectedItemInfoPanels(ti, visibile);
					break;
				case BLogic.BLogicEvents.OpenCustomerFiscalInfoSearchForm:
					using (CustomerFiscalInfoSearchForm cfisf = new CustomerFiscalInfoSearchForm())
					{
						cfisf.Setup(BL);
						// The chosen customer is returned only when the dialog ends with OK;
						// otherwise the result stays null.
						if (cfisf.ShowDialog() == DialogResult.OK)
							retVal = cfisf.Customer;
					}
					break;
				case BLogic.BLogicEvents.FiscalDepositOrWithdrawCash:
					string str = param1 as string;
					DM.FiscalPrinter.FiscalDepositOrWithdrawCash(str);
					break;
				case BLogic.BLogicEvents.BeginReport:
					if (param1 != null && param1.ToString().ToLower() == "zm")
						retVal = false;
					else
						retVal = false;
					break;
				case BLogic.BLogicEvents.ChangeAbcOnArea:
				{
					// The area's current value is added or replaced before it is applied. For
					// example, abc 2 on area 5 leaves CurrentAbc[5] equal to 2 and then calls
					// ChangeAbcOnArea(2, 5).
					int abc = SafeConvert.ToInt32(param1);
					int area = SafeConvert.ToInt32(param2);
					if (BL.DB.CurrentAbc.ContainsKey(area))
						BL.DB.CurrentAbc[area] = abc;
					else
						BL.DB.CurrentAbc.Add(area, abc);
					ChangeAbcOnArea(abc, area);
					break;
				}
				case BLogic.BLogicEvents.ReverseAbcOnAllAreas:
				{
					// Each overridden area that has a default gets its default applied. The
					// dictionary is then cleared, which also drops overrides for areas without a
					// default; those are not reapplied.
					foreach (var kvp in BL.DB.CurrentAbc)
					{
						int area = kvp.Key;
						int abcDef;
						if (BL.DB.DefaultAbc.TryGetValue(area, out abcDef))
							ChangeAbcOnArea(abcDef, area);
					}
					BL.DB.CurrentAbc.Clear();
					break;
				}
				case BLogic.BLogicEvents.DefaultAbcAppliedToAllAreas:
				{
					// Each area with a default is applied, using its current override when one
					// exists and the default otherwise.
					foreach (var kvp in BL.DB.DefaultAbc)
					{
						int area = kvp.Key;
						int abcCurrent;
						if (!BL.DB.CurrentAbc.TryGetValue(area, out abcCurrent))
							abcCurrent = kvp.Value;

						ChangeAbcOnArea(abcCurrent, area);
					}
					break;
				}
				case BLogic.BLogicEvents.SetCurrentHallDone:
					if (BL.CurrentHall != null)
					{
						Trace.TrcFull("BLogicEvent: set current hall '{0}'", BL.CurrentHall.ID);
						TableSelectionLogic.SetCurrentHall(BL.CurrentHall.ID);
					}
					break;
				case BLogic.BLogicEvents.EFTExecuteCommand:
					retVal = DM.EFTExecuteCommand(param1, param2);
					break;
				case BLogic.BLogicEvents.GetLogConfiguration:
					retVal = GetLogConfiguration();
					break;
				case BLogic.BLogicEvents.RefreshKeyboardKeys:
					RefreshKeyboardKeys();
					break;
				case BLogic.BLogicEvents.ShowNF525InformationForm:
					using (NF525InfoForm infoForm = new NF525InfoForm(BL))
					{
						infoForm.ShowDialog();
					}
					break;
				case BLogic.BLogicEvents.PressChangeOperator:
					ChangeOperator();
					break;
				
				case BLogic.BLogicEvents.WorkingModeEvent:
					// Works as both setter and getter. A WorkingModes value replaces the stored
					// mode, any other param1 leaves it unchanged, and the stored mode is always
					// returned.
					if (param1 is WorkingModes)
					{
						this.workingMode = (WorkingModes)param1;
						retVal = this.workingMode;
					}
					else
						retVal = this.workingMode;
					
					break;
				default:
					break;
			}
			// Returned to the original caller, or through Invoke when this call was re-entered on
			// the primary thread.
			return retVal;
		}
	}
}
