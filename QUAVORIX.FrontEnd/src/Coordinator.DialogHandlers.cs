/*
 * Dialog and printing handlers for the Coordinator, plus a few nested helper types. Most handlers
 * pick between a local Windows Forms dialog, owned by OwnerForm, and a remote terminal form,
 * depending on terminalMode. The choice-grid, message-box and warning handlers first check whether
 * the application is closing, then re-enter themselves on the UI thread through Invoke when called
 * from another thread, returning what the UI-thread call returns. Print handlers build a tagged
 * markup string (BR, CENTER, BOLD and similar) and hand it to BL.PrintBill or DM.Printer.Print.
 * Table, permission and journal requests are forwarded to BL members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.Core.DataClasses;
using UI = QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using T = QUAVORIX.FrontEnd.UserInterface.Interfaces;
using TS = QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface;


namespace QUAVORIX.FrontEnd
{
	/// <summary>
	/// Represents the main class of the foreground logic.
	/// </summary>
	public partial class Coordinator: IMessageFilter
	{
		/// <summary>
		/// Shows the choice list (ticket printer to be started)
		/// </summary>
		/// <param name="param">The parameters</param>
		void ChoiceListPrint(T.ChoiceListParameters param)
		{
			// The whole list is built into one tagged string and printed with a single
			// BL.PrintBill call at the end.
			StringBuilder txt = new StringBuilder();

			if (param.PrintCaption)
			{
				// A caption longer than 20 characters is printed bold, a shorter one in the larger
				// style; either way three line breaks follow it.
				if (param.Message.Length > 20)
					txt.Append("<BOLD><CENTER>" + param.Message + "</CENTER></BOLD><BR>");
				else
					txt.Append("<BIG><CENTER>" + param.Message + "</CENTER></BIG><BR>");
				txt.Append("<BR><BR>");
			}

			// More than 25 entries in either list asks for confirmation first; a false answer
			// returns before anything is printed, while 25 or fewer prints without asking.
			int maxItems = 25;
			if ((param.Lines != null && param.Lines.Count > maxItems) || (param.CellLines != null && param.CellLines.Count > maxItems))
			{
				if (BL.MsgQuestion(Trl.T("The list to be printed contains many items.\nDo you want to print it anyway ?")) == false)
				{
					return;
				}
			}

			// Plain Lines win: CellLines are used only when Lines is null or empty, and with both
			// empty only the caption (if any) is printed.
			if (param.Lines != null && param.Lines.Count > 0)
			{
				for (int i = 0; i < param.Lines.Count; i++)
				{
					// Either strikeout marker is turned into a row of asterisks followed by an
					// extra blank line instead of being printed as text.
					if (param.Lines[i] == "*StrikeoutLine*" || param.Lines[i] == "*DotStrikeoutLine*")
						txt.Append("*****************************<BR><BR>");
					else
						txt.Append(param.Lines[i] + "<BR>");
				}
			}
			else if (param.CellLines != null)
			{
				for (int i = 0; i < param.CellLines.Count; i++)
				{
					T.ChoiceListLine line = param.CellLines[i];
					
					for (int j = 0; j < line.Cells.Count; j++)
					{
						// Each cell gets its share of an 80-character line minus the 2-character
						// gap added after it; for example WidthPercent 25 gives 80*25/100 = 20,
						// minus 2 = 18, and the gap brings it back to 20.
						int colLen = 80 * line.Cells[j].WidthPercent / 100;
						colLen -= 2;
						// Text shorter than the column is padded: any of the three right
						// alignments pads on the left, every other alignment pads on the right.
						if (line.Cells[j].Text.Length < colLen)
						{
							if (line.Cells[j].Alignment == System.Drawing.ContentAlignment.TopRight ||
								 line.Cells[j].Alignment == System.Drawing.ContentAlignment.MiddleRight ||
								 line.Cells[j].Alignment == System.Drawing.ContentAlignment.BottomRight)
								txt.Append(line.Cells[j].Text.PadLeft(colLen));
							else
								txt.Append(line.Cells[j].Text.PadRight(colLen));
						}
						else
						{
							// Text as long as the column or longer is cut to exactly colLen
							// characters.
							txt.Append(line.Cells[j].Text.Substring(0, colLen));
						}
						txt.Append("  ");
					}
					
					txt.Append("<BR>");

					// A 40-dash separator goes between rows but not after the last one.
					if (i != param.CellLines.Count - 1)
					{
						txt.Append('-', 40);
						txt.Append("<BR>");
					}
				}

			}
			BL.PrintBill(txt.ToString(), true);
		}

		/// <summary>
		/// Shows the confirm preparation form
		/// </summary>
		/// <param name="param">The parameters</param>
		bool ConfirmPreparationHandler(T.ConfirmPreparationParameters param)
		{
			// Returns true only when the dialog closes with OK; both the local and the remote form
			// send their print button to the same mini-order printing method.
			bool val;
			if (!terminalMode)
			{
				using (ConfirmPreparationForm f = new ConfirmPreparationForm())
				{
					f.SetupForm(param);
					f.OnPrintButtonPress += new ConfirmPreparationForm.PrintButtonPressDelegate(confirmPreparationForm_OnPrintButtonPress);
					val = f.ShowDialog(OwnerForm) == DialogResult.OK;
				}
			}
			else
			{
				using (FrontEnd.TerminalServer.RemoteConfirmPreparationForm f = new FrontEnd.TerminalServer.RemoteConfirmPreparationForm())
				{
					// In terminal mode the list font and HeightPercent are overwritten on param
					// before SetupForm, so the form is set up with these fixed values.
					param.ListFont = new Font("Courier New", 7);
					param.HeightPercent = 110;
					f.SetupForm(param);
					f.OnPrintButtonPress += new FrontEnd.TerminalServer.RemoteConfirmPreparationForm.PrintButtonPressDelegate(confirmPreparationForm_OnPrintButtonPress);
					// The remote dialog is shown without an owner, and TerminalManager.Refresh
					// runs after it closes and before the result is turned into a bool.
					DialogResult res = f.ShowDialog();
					TerminalManager.Refresh();
					val = res == DialogResult.OK;
				}
			}
			return val;
		}

		/// <summary>
		/// Print mini-order (print button pressed in confirm preparation form)
		/// </summary>
		/// <param name="param">The param.</param>
		void confirmPreparationForm_OnPrintButtonPress(T.ConfirmPreparationParameters param)
		{
			// Without a printer the button press does nothing and gives no message.
			if (DM.Printer != null)
			{
				StringBuilder txt = new StringBuilder();
				// Each line of the message becomes its own centred high line, so a multi-line
				// message keeps its breaks.
				string[] lines = param.Message.Split(new char[] { '\n' });
				for (int i = 0; i < lines.Length; i++)
				{
					txt.Append("<HIGH><CENTER>" + lines[i] + "</CENTER></HIGH><BR>");
				}
				txt.Append("<BR><BR>");

				for (int i = 0; i < param.CellLines.Count; i++)
				{
					T.ChoiceListLine line = param.CellLines[i];
					for (int j = 0; j < line.Cells.Count; j++)
					{
						// Columns here share a 40-character line with no gap between cells; for
						// example WidthPercent 30 gives 30*40/100 = 12 characters, and 2 gives
						// 0.8, truncated to 0.
						int colLen = (int)decimal.Truncate((decimal)line.Cells[j].WidthPercent * 40 / 100);
						// A cell whose width truncates to 0 is left out completely; others are cut
						// or right-padded to exactly colLen characters.
						if (colLen >= 1)
						{
							String s = line.Cells[j].Text;
							if (s.Length > colLen)
								s = s.Substring(0, colLen);
							else
								s = s.PadRight(colLen, ' ');
							txt.Append(s);
						}
					}

					txt.Append("<BR>");

					// Only the first row is followed by a dashed line, so it reads as a header
					// above the rest.
					if (i == 0)
					{
						txt.Append(new String('-', 40) + "<BR>");
					}
				}
				// Four trailing line breaks are added to the end of the print.
				txt.Append("<BR><BR><BR><BR>");
				DM.Printer.Print(txt.ToString());
			}
		}

		/// <summary>
		/// Handles the request to verify if an operator can work on a table.
		/// </summary>
		/// <param name="tableID">The table ID.</param>
		/// <param name="operatorDb">The operator code.</param>
		/// <param name="suspendedTransaction">The current transaction </param>
		/// <returns>True if the operator can work on the table</returns>
		T.TableStatus CanOperatorWorkOnTableHandler(int tableID, DbOperator operatorDb, List<DbSuspendedTable> suspendedTransaction)
		{
			return BL.DB.Suspensions.CanOperatorWorkOnTableBills(tableID, operatorDb, suspendedTransaction);
		}

		/// <summary>
		/// Unlike the table-level check above, this one checks a single suspended transaction and
		/// returns a bool, passing false as the last argument.
		/// </summary>
		bool CanOperatorWorkOnBillHandler(int tableID, DbOperator operatorDb, DbSuspendedTable suspendedTransaction)
		{
			return BL.DB.Suspensions.CanOperatorWorkOnTable(tableID, operatorDb, suspendedTransaction, false);
		}

		bool CanOperatorChangeTableOwnershipHandler()
		{
			// The result is inverted: ownership of others' tables can be changed only when the
			// "BlockTransferTableOwnershipOfOthers" check returns false.
			return !BL.CheckPermission("BlockTransferTableOwnershipOfOthers", true);
		}

		/// <summary>
		/// Shows the choice grid
		/// </summary>
		/// <param name="param">The parameters</param>
		/// <returns>The itemID of the selected choice</returns>
		object ChoiceGridHandler(T.ChoiceGridParameters param)
		{
			object result = null;
			// While the application is closing, no grid is shown and null is returned.
			if (BL.CloseApplicationInProgress)
			{
				return result;
			}
			// Called from a background thread, the handler logs the message text (or "Empty" when
			// param is null) and runs itself again on the UI thread through Invoke, which blocks
			// until the grid closes and returns its result.
			if (InvokeRequired)
			{
                string text = "Empty";
                if (param != null)
                {
                    text = param.Message;
                }
                Trace.Trc("Message box '{0}' invoked by background thread", new object[]
                {
                    text
                });
                return Invoke(new T.ChoiceGridCallback(ChoiceGridHandler), new object[]
                {
                    param
                });
            }
            if (terminalMode)
            {
                using (FrontEnd.TerminalServer.RemoteChoiceGridForm f = new FrontEnd.TerminalServer.RemoteChoiceGridForm())
                {
                    f.SetupForm(param);
                    // Only OK yields a selection; any other close leaves the result null.
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        result = f.SelectedItemID;
                    }
                }
            }
            else
            {
                using (UI.ChoiceGridForm f = new UI.ChoiceGridForm())
                {
                    f.SetupForm(param);
                    if (f.ShowDialog(OwnerForm) == DialogResult.OK)
                    {
                        result = f.SelectedItemID;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the printer preview.
        /// </summary>
        /// <param name="param">The parameters</param>
        /// <returns>True to force print, false otherwise</returns>
        bool PrinterPreviewHandler(T.PrinterPreviewParameters param)
        {
            // Terminal mode shows no preview and always answers true, so the caller prints.
            if (terminalMode)
            {
                return true;
            }
            bool result = false;
            using (UI.PrinterPreviewForm f = new UI.PrinterPreviewForm())
            {
                f.SetupForm(param);
                try
                {
                    // Partial barcode decoding is turned off while the preview is open; the
                    // finally block turns it back on even if showing the dialog throws.
                    BL.CoordinEvent(BLogic.BLogicEvents.OperationForUserManagement, Devices.SharedInterfaces.BarcodeReaderCommand.DisablePartialDecoding);
                    // Only the Ignore result means force printing; OK, Cancel or any other result
                    // returns false.
                    if (f.ShowDialog(OwnerForm) == DialogResult.Ignore)
                    {
                        result = true;
                    }
                }
                finally
                {
                    BL.CoordinEvent(BLogic.BLogicEvents.OperationForUserManagement, Devices.SharedInterfaces.BarcodeReaderCommand.EnablePartialDecoding);
                }
            }
            return result;
        }

        /// <summary>
        /// Journals the given line
        /// </summary>
        /// <param name="line">The line</param>
        /// <param name="writeTime">Writes the current time in the line</param>
        void JournalHandler(string line, bool writeTime)
        {
            BL.JM.Journal(BL, line, writeTime);
        }

        /// <summary>
        /// Shows the pause form.
        /// </summary>
        /// <param name="currentOperatorCode">The current operator code</param>
        /// <param name="currentOperatorDescription">The description of the current operator code</param>
        object PauseFormHandler(string currentOperatorCode, string currentOperatorDescription)
        {
            // The local pause form also gets touchForm; the remote one only gets the operator code
            // and description.
            if (terminalMode)
            {
                return TerminalServer.RemotePauseForm.ShowPause(currentOperatorCode, currentOperatorDescription);
            }
            else
            {
				return PauseForm.ShowPause(currentOperatorCode, currentOperatorDescription, touchForm);
            }
        }

		T.PresenceOperation PresenceOperationHandler()
		{
			// The presence dialog is owned by _logoForm.OwnerForm rather than the OwnerForm used
			// by the other dialogs.
			return InOutOperationForm.GetPresenceOperation(_logoForm.OwnerForm);
		}

		/// <summary>
		/// Shows a message box
		/// </summary>
		/// <param name="param">The parameters</param>
		/// <returning>The key of the button pressed</returning>
		object MessageBoxHandler(T.MessageBoxParameters param)
		{
			// During shutdown the handler returns true instead of a button key, and no box is
			// shown.
			if (BL.CloseApplicationInProgress)
			{
				return true;
			}
			// Off the UI thread the call is marshalled through Invoke like the grid handler, so
			// the caller gets back whatever the UI-thread call returns.
			if (InvokeRequired)
			{
                string text = "Empty";
                if (param != null)
                {
                    text = param.Message;
                }
                Trace.Trc("Message box '{0}' invoked by background thread", new object[]
                {
                    text
                });
                return Invoke(new T.MessageBoxCallback(MessageBoxHandler), new object[]
                {
                    param
                });
            }
            // In both modes a non-null ObjectResult from the form is returned in preference to the
            // key of the pressed button.
            if (terminalMode)
            {
                using (RemoteMessageBoxForm f = new RemoteMessageBoxForm())
                {
                    f.SetupForm(param);
                    f.ShowDialog();

                    if (f.ObjectResult != null)
                    {
                        return f.ObjectResult;
                    }

                    return f.ButtonPressed;
                }
            }
            else
            {
                using (UI.MessageBoxForm f = new UI.MessageBoxForm())
                {
                    bool neverQuit;
                    // In local mode only, when BL.PM.ShowingMessage returns true, no form is shown
                    // and true is returned; the neverQuit output is not used here.
                    if (BL.PM.ShowingMessage(param, out neverQuit))
                    {
                        return true;
                    }
                    f.SetupForm(param);
                    f.ShowDialog(OwnerForm);

                    if (f.ObjectResult != null)
                    {
                        return f.ObjectResult;
                    }

                    return f.ButtonPressed;
                }
            }
        }

		/// <summary>
		/// Shows the drawer contents form.
		/// </summary>
		void DrawerContentsHandler(T.DrawerContentsParameters param)
		{
			// Write activity for Show Drawer Contents Form
			DbActivityLog activityLog = new DbActivityLog(BL.DB.Till.ID, BL.CurrentOperator);
			// An activity-log row is written before the form opens and another after it closes,
			// both with the till ID and current operator.
			activityLog.ActivityType = DbActivityLog.ActivityTypes.ShowForm;
			activityLog.Notes1 = "Show drawer contents form";
			BL.DB.InsertActivityLog(null, activityLog);


            bool ret = false;
            if(terminalMode)
            {
                using (TerminalServer.RemoteDrawerContentsForm f = new TerminalServer.RemoteDrawerContentsForm())
                {
                    f.SetupForm(BL, param);
                    f.ShowDialog();
                }
            }
            else
            {
                using (UI.DrawerContentsForm f = new UI.DrawerContentsForm())
                {
                    f.SetupForm(BL, param);
                    // Only the local form is passed to BL.PM.CustomiseForm before it is shown, and
                    // only the local branch calls SafeDoEvents afterwards.
                    BL.PM.CustomiseForm(f);
                    f.ShowDialog(OwnerForm);
                }
                SafeDoEvents(5, 1);
            }

			// Write activity for Drawer Contents Form closed
			activityLog = new DbActivityLog(BL.DB.Till.ID, BL.CurrentOperator);
			activityLog.ActivityType = DbActivityLog.ActivityTypes.ShowForm;
			activityLog.Notes1 = "Drawer contents form closed";
			activityLog.Notes2 = ret ? "Drawer count saved" : "";
			BL.DB.InsertActivityLog(null, activityLog);
		}

		/// <summary>
		/// Checks the age of the customer
		/// </summary>
		/// <param name="minCustomerAge">The min customer age</param>
		/// <param name="customerBirthDate">The customer birth date</param>
		/// <returns>Ok = true Ok limited = null Error = false</returns>
		bool? CheckCustomerAgeHandler(int minCustomerAge, out DateTime customerBirthDate)
		{
			// Starts as false (refused) and the birth date as DateTime.MinValue; the terminal
			// branch never changes the birth date.
			bool? retVal = false;
			customerBirthDate = DateTime.MinValue;
			if (terminalMode)
			{
				// The terminal question shows today's date moved back by the minimum age; for
				// example a limit of 18 shows the date 18 years before today, and only a yes
				// answer returns true.
				if (BL.MsgQuestion(Trl.T("This article can be sold only to customers\nolder than {0} years.\nBirth date: {1}.\nIs customer age correct?", minCustomerAge, DateTime.Today.AddYears(-minCustomerAge).ToString("d", Trl.LocalFormat))))
					retVal = true;
			}
			else
			{
				using (ConfirmAgeForm f = new ConfirmAgeForm())
				{
					f.Setup(minCustomerAge);
					DialogResult result = f.ShowDialog(OwnerForm);
					// The birth date is read from the form's ObjectResult, cast to DateTime,
					// before the dialog result is checked.
					customerBirthDate = (DateTime)f.ObjectResult;
					// OK maps to true and Abort to null (limited); any other result keeps false.
					if (result == DialogResult.OK)
					{
						retVal = true;
					}
					else if(result == DialogResult.Abort)
					{
						retVal = null;
					}
				}
				SafeDoEvents(5, 1);
			}
			return retVal;
		}

		/// <summary>
		/// Shows the warning form.
		/// </summary>
		/// <param name="param">The parameters</param>
		/// <returns>The ObjectResult of the form</returns>
		object WarningFormHandler(T.WarningFormParameters param, bool flushKeyboardEvents = false)
		{
			// As with the message box, shutdown short-circuits to true without showing anything.
			if (BL.CloseApplicationInProgress)
			{
				return true;
			}
			if (InvokeRequired)
			{
                string text = "Empty";
                if (param != null)
                {
                    text = param.Message;
                }
                Trace.Trc("Message box '{0}' invoked by background thread", new object[]
                {
                    text
                });
                // Both arguments are passed on, so the UI-thread call keeps the keyboard-flush
                // request.
                return Invoke(new T.WarningFormCallback(WarningFormHandler), new object[]
                {
                    param,
                    flushKeyboardEvents
                });
            }
            if (flushKeyboardEvents)
            {
                // Key and mouse messages already queued are dropped, so they cannot answer the
                // warning about to be shown.
                discardKeyMouseEvents = true;
                Application.DoEvents();
                discardKeyMouseEvents = false;
            }
            object result = null;
            // param null means close the current non-modal warning; a non-null param with
            // ModalForm shows a new dialog and waits.
            bool modalForm = param != null && param.ModalForm;
            if (terminalMode)
            {
                // For non-modal use, an already visible window named "WarningForm" is reused, so a
                // new message replaces the old text instead of opening a second warning.
                TerminalServer.RemoteWarningForm f = null;
                if (!modalForm)
                {
                    foreach (T.IWindow w in VisibleWindows)
                    {
                        if (w.Name == "WarningForm")
                        {
                            f = (w as TerminalServer.RemoteWarningForm);
                            break;
                        }
                    }
                }
                // A modal warning is shown, its ObjectResult read, then closed; a non-modal one is
                // shown and the handler returns null at once.
                if (param != null)
                {
                    if (f == null)
                    {
                        f = new TerminalServer.RemoteWarningForm();
                    }
                    f.SetupForm(param);
                    if (param.ModalForm)
                    {
                        f.ShowDialog();
                        result = f.ObjectResult;
                        f.Close();
                    }
                    else
                    {
                        f.Show();
                    }
                }
                else if (f != null)
                {
                    f.Close();
                }
                // The terminal display is refreshed after every call in terminal mode, even when
                // nothing was shown or closed.
                TerminalManager.Refresh();
            }
            else
            {
                UI.WarningForm warningForm = null;
                bool refreshVisibleForms = false;
                if (!modalForm)
                {
                    foreach (T.IWindow window in VisibleWindows)
                    {
                        if (window.Name == "WarningForm")
                        {
                            // Local entries in VisibleWindows are WindowWrapper instances, so the
                            // real form is taken from the wrapper.
                            warningForm = (((WindowWrapper)window).Form as UI.WarningForm);
                            break;
                        }
                    }
                }
                if (param != null)
                {
                    if (warningForm == null)
                    {
                        warningForm = new UI.WarningForm();
                    }
                    warningForm.SetupForm(param);
                    if (param.ModalForm)
                    {
                        warningForm.ShowDialog(OwnerForm);
                        result = warningForm.ObjectResult;
                        warningForm.Close();
                    }
                    else
                    {
                        warningForm.Show();
                    }
                    // Local visible forms are refreshed only when a warning was shown or closed; a
                    // close request with no open warning changes nothing.
                    refreshVisibleForms = true;
                }
                else if (warningForm != null)
                {
                    warningForm.Close();
                    refreshVisibleForms = true;
                }
                if (refreshVisibleForms)
                {
                    UserInterfaceHelper.RefreshVisibleForms();
                }
            }
            return result;
        }

        /// <summary>
        /// Handles a request by the device manager.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The result of the request</returns>
        object DevManagerActionEvent(Devices.DevManager.ActionRequests request, object parameter)
        {
            // Only QueueJobName, SystemCurrency and, in terminal mode, SendToTerminalSync return a
            // value; print requests, asynchronous sends and unknown requests all return null.
            switch (request)
            {
                case Devices.DevManager.ActionRequests.QueueJobName:
                    // The print job name is built from the till code and shop code.
                    return Trl.TS("QUAVORIX FrontEnd from till {0}, shop {1}", new object[]
                    {
                        BL.DB.TillCode,
                        BL.DBM.ShopCode
                    });
                case Devices.DevManager.ActionRequests.SystemCurrency:
                    return BL.DB.SystemParameters.SystemCurrency;
                case Devices.DevManager.ActionRequests.PrintOnPrinter:
                    // The printer and journal requests pass the same text collection with the flag
                    // false and true respectively.
                    BL.PrintTextFile((StringCollection)parameter, false);
                    break;
                case Devices.DevManager.ActionRequests.PrintBill:
                    BL.PrintBill((string)parameter, true);
                    break;
                case Devices.DevManager.ActionRequests.PrintOnJournal:
                    BL.PrintTextFile((StringCollection)parameter, true);
                    break;
                case Devices.DevManager.ActionRequests.SendToTerminal:
                    // Outside terminal mode both send requests are ignored.
                    if (terminalMode)
                    {
                        TerminalManager.SendMessage((string)parameter, true);
                    }
                    break;
                case Devices.DevManager.ActionRequests.SendToTerminalSync:
                    if (terminalMode)
                    {
                        // The synchronous send expects parameter to be an object array holding two
                        // strings and an int, in that order.
                        object[] param = (object[])parameter;
                        return TerminalManager.SendMessageSync((string)param[0], (string)param[1], (int)param[2]);
                    }
                    break;
            }
            return null;
        }

        string WarningFormCurrTextHandler()
        {
            // Returns the text of the first visible window named "WarningForm", whether remote or
            // a wrapped local form, and an empty string when none is open.
            foreach (T.IWindow w in VisibleWindows)
            {
                if (w.Name == "WarningForm")
                {
                    if (w is TerminalServer.RemoteWarningForm)
                    {
                        return (w as TerminalServer.RemoteWarningForm).CurrentMessage;
                    }
                    return ((UI.WarningForm)((WindowWrapper)w).Form).CurrentMessage;
                }
            }
            return "";
        }

        /// <summary>
        /// Shows the numeric keypad.
        /// </summary>
        /// <param name="param">The parameters</param>
        /// <returns>True if the keypad was closed with OK, false otherwise</returns>
        bool NumericKeypadHandler(T.KeypadParameters param, out T.KeypadResult result)
        {
            // The form's string and object results are copied even on cancel, but result is
            // replaced by null unless the dialog closed with OK.
            result = new T.KeypadResult();
            DialogResult dr;
            if (terminalMode)
            {
                using (FrontEnd.Terminal.RemoteNumericKeypadForm f = new FrontEnd.Terminal.RemoteNumericKeypadForm())
                {
                    f.SetupForm(param);
                    dr = f.ShowDialog();
                    result.StringValue = f.StringResult;
                    result.ObjectValue = f.ObjectResult;
                }
            }
            else
            {
                using (UI.NumericKeypadForm f = new UI.NumericKeypadForm())
                {
                    f.SetupForm(param);
                    dr = f.ShowDialog(OwnerForm);
                    result.StringValue = f.StringResult;
                    result.ObjectValue = f.ObjectResult;
                }
            }
            if (dr == DialogResult.OK)
            {
                // Both numeric views are parsed with NumberStyles.Any and the local format, and a
                // failed parse gives 0; for example "12.5" in a culture using a dot for decimals
                // gives DecimalValue 12.5 but IntValue 0, because the int parse fails on a
                // non-zero fraction.
                if (!decimal.TryParse(result.StringValue, NumberStyles.Any, Trl.LocalFormat, out result.DecimalValue))
                {
                    result.DecimalValue = 0;
                }
                if (!int.TryParse(result.StringValue, NumberStyles.Any, Trl.LocalFormat, out result.IntValue))
                {
                    result.IntValue = 0;
                }
            }
            else
            {
                result = null;
            }
            return dr == DialogResult.OK;
        }

        /// <summary>
        /// Shows the alpha keypad.
        /// </summary>
        bool AlphaKeypadHandler(T.KeypadParameters param, out T.KeypadResult result)
        {
            // "CH" is the country code used when system parameters are not loaded.
            string code = "CH";
            if (BL.DB.SystemParameters != null)
            {
                code = BL.DB.SystemParameters.Country.ToString();
            }
            result = null;
            FrontEnd.SharedClasses.IAlphaKeypadForm f = null;
            if (terminalMode)
            {
                DbSystemParameters.CountryCodes countryCode;
                // The country code string is parsed case-insensitively into the enum that picks
                // the remote keypad; a code that is not in the enum makes Enum.Parse throw before
                // any form is created.
                countryCode = (DbSystemParameters.CountryCodes)Enum.Parse(typeof(DbSystemParameters.CountryCodes), code, true); 
                try
                {
                    f = BL.AlphaKeypadFactory.CreateRemoteAlphaKeypadForm(countryCode);
                    f.SetupForm(param);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        result = new T.KeypadResult();
                        result.StringValue = f.StringResult;
                        result.ObjectValue = f.ObjectResult;
                    }
                }
                finally
                {
                    if (f != null)
                    {
                        f.Dispose();
                    }
                }
            }
            else
            {
                // The local keyboard layout is loaded from the database once and cached on BL.DB,
                // so later calls reuse it.
                if (BL.DB.AlphanumericKeyboardLayout == null)
                {
                    BL.DB.AlphanumericKeyboardLayout = BL.DB.GetKeyboardLayout(code);
                }
                try
                {
                    // In both branches the keypad form is disposed in finally, after its results
                    // have been copied.
                    f = BL.AlphaKeypadFactory.CreateAlphaKeypadForm(BL.DB.AlphanumericKeyboardLayout);
                    f.SetupForm(param);
                    if (f.ShowDialog(OwnerForm) == DialogResult.OK)
                    {
                        result = new T.KeypadResult();
                        result.StringValue = f.StringResult;
                        result.ObjectValue = f.ObjectResult;
                    }
                }
                finally
                {
                    if (f != null)
                    {
                        f.Dispose();
                    }
                }
            }
            // result is non-null only after an OK close, and then both numeric views are parsed
            // the same way as in the numeric keypad.
            if (result != null)
            {
                if (!decimal.TryParse(result.StringValue, NumberStyles.Any, Trl.LocalFormat, out result.DecimalValue))
                {
                    result.DecimalValue = 0;
                }
                if (!int.TryParse(result.StringValue, NumberStyles.Any, Trl.LocalFormat, out result.IntValue))
                {
                    result.IntValue = 0;
                }
            }

            return result != null;
        }

        /// <summary>
        /// Shows the customer selection or edit form
        /// </summary>
        /// <param name="param">The parameters</param>
        /// <param name="res">The result</param>
        /// <returns>True if the keypad was closed with OK, false otherwise</returns>
        public bool CustomerInputHandler(T.CustomerInputParameters param, out T.CustomerInputResult res)
        {
            bool ret;
            if (terminalMode)
            {
                // Customer input is not offered in terminal mode: false is returned and res is
                // null, with no message.
                res = null;
                ret = false;
            }
            else
            {
                ret = CustomerInputForm.InputCustomer(BL, param, out res);
            }

            return ret;
        }

        /// <summary>
        /// Shows the customer fiscal informations form
        /// </summary>
        /// <param name="param">The parameters</param>
        /// <returns>True if the keypad was closed with OK, false otherwise</returns>
        public bool CustomerFiscalInfoInputHandler(T.CustomerFiscalInfoParameters param)
        {
            // Terminal mode shows an error and returns false.
            bool ret = !terminalMode;
            if (!ret)
            {
                BL.MsgError(Trl.T("Customer fiscal informations input is not supported by DroidPos/PocketPos"));
            }
            else
            {
                // FR, IT and PT all go through CustomerFiscalInfoFRForm; for any other country no
                // form is shown and true is returned.
                switch (BL.DB.SystemParameters.Country)
                {
                    case DbSystemParameters.CountryCodes.FR:
                        ret = CustomerFiscalInfoFRForm.InputData(BL, param);
                    break;
                    case DbSystemParameters.CountryCodes.IT:
                        ret = CustomerFiscalInfoFRForm.InputData(BL, param);
                    break;
                    case DbSystemParameters.CountryCodes.PT:
                        ret = CustomerFiscalInfoFRForm.InputData(BL, param);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Moves a bill to another table
        /// </summary>
        /// <param name="source">The source table and bill</param>
        /// <param name="destination">The destination table</param>
        void MoveTableBillHandler(T.SelectTableResult source, T.SelectTableResult destination)
        {
            BL.MoveTableBill(source, destination);
        }

        /// <summary>
        /// Joins two tables
        /// </summary>
        /// <param name="source">The source table and bill</param>
        /// <param name="destination">The destination table</param>
        void JoinTablesHandler(T.SelectTableResult source, T.SelectTableResult destination)
        {
            BL.JoinTables(source, destination);
        }

        /// <summary>
        /// Sets the table reservation
        /// </summary>
        /// <param name="table">The table</param>
        /// <param name="askDescription">Asks for a reservation description</param>
        void SetTableReservationHandler(T.SelectTableResult table, bool askDescription)
        {
            BL.SetTableReservation(table, askDescription);
        }

        /// <summary>
        /// The table-form hooks here pass their arguments, including out parameters, straight
        /// through to BL.PM.
        /// </summary>
        void TablesCustomiseTablePanel(object sender)
        {
            BL.PM.CustomiseTablePanel(sender);
        }

        void TablesOverrideTablePanelVisibility(object sender)
        {
            BL.PM.OverrideTablePanelVisibility(sender);
        }

        void TablesFormTableClick(object sender, out bool skipStandardOperation, out bool forceFormClosing)
        {
            BL.PM.TablesFormTableClick(sender, out skipStandardOperation, out forceFormClosing);
        }

        void TablesFormCreated(System.Windows.Forms.Form tablesForm)
        {
            BL.PM.TablesFormCreated(tablesForm);
        }

        void TablesFormRefreshTableStructure(TS.TableDisplayDataContainer tableStructure)
        {
            BL.PM.RefreshTableStructure(tableStructure);
        }

        #region Helper classes

        /// <summary>
        /// Represents an item in the distribution waiting list of the download dialog
        /// </summary>
        class DistributionDownloadPanel
        {
            /// <summary>
            /// PanelLink is fixed at construction; Contains in the list class compares this
            /// reference.
            /// </summary>
            public readonly PosInfoPanel PanelLink;
            bool activated;

            public bool Activated
            {
                get
                {
                    // A missing, disposing or parentless panel, or one with FunctionCode 0, always
                    // counts as activated, whatever flag was stored.
                    if (PanelLink == null || PanelLink.Disposing || PanelLink.Parent == null || PanelLink.FunctionCode == 0)
                    {
                        return true;
                    }
                    return activated;
                }
                set
                {
                    activated = true;
                }
            }

            public DistributionDownloadPanel(PosInfoPanel panel)
            {
                PanelLink = panel;
            }
        }

        /// <summary>
        /// Represents the list of items in the distribution waiting list of the download dialog
        /// </summary>
        class DistributionDownloadPanelList : List<DistributionDownloadPanel>
        {
            /// <summary>
            /// A panel is added only once: the check compares PanelLink references, so a second add
            /// of the same panel does nothing.
            /// </summary>
            public void AddPanel(PosInfoPanel panel)
            {
                if (!Contains(panel))
                {
                    Add(new DistributionDownloadPanel(panel));
                }
            }

            /// <summary>
            /// This overload takes a PosInfoPanel and scans entries by PanelLink, unlike the
            /// inherited Contains that compares DistributionDownloadPanel entries.
            /// </summary>
            public bool Contains(PosInfoPanel panel)
            {
                foreach (DistributionDownloadPanel d in this)
                {
                    if (d.PanelLink == panel)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        class DistributionDownload
        {
            /// <summary>
            /// The panel list is created with the object and is readonly, so it is never null and
            /// only its contents change.
            /// </summary>
            public readonly DistributionDownloadPanelList AssociatedPanels = new DistributionDownloadPanelList();
            public int SetID;
            public bool FadingDisabled;
            public bool Downloaded;
        }

        class AssemblyListEntry
        {
            /// <summary>
            /// All three fields are readonly and set only in the constructor, so an entry cannot
            /// change after creation.
            /// </summary>
            public readonly string Name;
            public readonly string Version;
            public readonly DateTime BuildDate;

            public AssemblyListEntry(string name, string version, DateTime buildDate)
            {
                Name = name;
                Version = version;
                BuildDate = buildDate;
            }
        }

        /// <summary>
        /// Adapts a Windows Forms Form to IWindow so local forms can sit in VisibleWindows next to
        /// remote windows and be found by Name.
        /// </summary>
        class WindowWrapper: T.IWindow
        {
            public readonly Form Form;
            
            public WindowWrapper(Form form)
            {
                Form = form;
            }

            #region IWindow Members

            public void Close()
            {
                Form.Close();
            }

            public void Dispose()
            {
                Form.Dispose();
            }

            public void Invalidate()
            {
                Form.Invalidate();
            }

            public bool IsModal
            {
                get { return Form.Modal; }
            }

            public string Name
            {
                get { return Form.Name; }
            }

            public void Show()
            {
                Form.Show();
            }

            public DialogResult ShowDialog()
            {
                // ShowDialog always uses OwnerForm as owner; since this nested class has no
                // Coordinator instance, OwnerForm must be a static member.
                return Form.ShowDialog(OwnerForm);
            }

            #endregion
        }

        enum CheckConventionResult
        {
            OK, ErrorTerminate, ErrorContinue
        }

        delegate void DisplayHandlerDelegate(string line1, string line2);
        delegate void SimpleDelegate();
        delegate void SelectTableFromScreenEvent(bool forceAsync, bool hideOperativeButtons, bool overviewOnly);
        delegate void SelectTransactionsTableFromScreenDelegate(bool forceAsync, bool onlyBookkeepingDate);

        #endregion
    }
}
