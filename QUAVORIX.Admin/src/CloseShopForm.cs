/*
 * Shows the admin shop's tills with the operator logged on each, lists the shop's open shifts, and
 * closes either the focused shift or all of them. LoadShiftData calls DisplayActiveTills first,
 * which asks every till in parallel for its current operator and fills loggedOperators and
 * freeTills. It then calls SelectOpenShifts, which fills openShifts from the tills' shift reports,
 * and builds the shifts grid from that list. Every close goes through CloseShift, which runs the
 * Admin.PM and last-primary checks against those three fields and then uses SendCloseRequest to
 * pick a till with SelectTillToUse and send it a synchronous close-shift XML message. Both close
 * paths reload through OnShown(null) before the checks, so the shared fields describe the tills as
 * they are at that moment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Xml;

using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Most members are protected and the main steps are virtual, so a derived form can override how
  /// tills are queried, how a till is chosen and which checks run, while the private handlers keep
  /// the order of calls.
  /// </summary>
  public class CloseShopForm : GenericAdminForm
  {
    /// <summary>
    /// Maps a logged operator ID to the till ID where that operator is logged; refilled by
    /// DisplayActiveTills.
    /// </summary>
    protected readonly Dictionary<int, int> loggedOperators = new Dictionary<int, int>();
    /// <summary>
    /// Till IDs that answered with no operator logged.
    /// </summary>
    protected readonly List<int> freeTills = new List<int>();

    /// <summary>
    /// Replaced with a new list on each SelectOpenShifts call.
    /// </summary>
    protected List<DbShift> openShifts;

    public CloseShopForm()
    {
      InitializeComponent();
    }

    #region Event handlers
    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Builds a CODE, DESCRIPTION and OPERATOR table from Admin.MS.ActiveQueues, keeps only the
    /// queues whose ShopID is the admin shop, and binds the table to grdActiveTills. The same pass
    /// rebuilds freeTills and loggedOperators.
    /// </summary>
    protected virtual void DisplayActiveTills()
    {
      DataTable tillsTable = new DataTable();
      tillsTable.Columns.Add("CODE", typeof(string));
      tillsTable.Columns.Add("DESCRIPTION", typeof(string));
      tillsTable.Columns.Add("OPERATOR", typeof(string));

      // Both fields are emptied before the loop, so a till that answered on an earlier load but
      // not on this one keeps no entry.
      loggedOperators.Clear();
      freeTills.Clear();

      ConcurrentBag<int> parallelFreeTills = new ConcurrentBag<int>();
      ConcurrentDictionary<int, int> parallelLoggedOperators = new ConcurrentDictionary<int, int>();
      // Tills are queried in parallel, so each waits up to 10000 ms without the waits adding up.
      // Writes to tillsTable are under a lock, and results go into concurrent collections that are
      // copied into the plain fields after the loop.
      Parallel.ForEach(Admin.MS.ActiveQueues, queue =>
      {
        if (queue.ShopID == Admin.AdminShop.ID)
        {
          DataRow row;
          // The row is added before the operator query, so a till that does not answer still gets
          // a row.
          lock (tillsTable)
          {
            row = tillsTable.NewRow();
            row["CODE"] = queue.TillCode;
            row["DESCRIPTION"] = queue.TillDescription;
            tillsTable.Rows.Add(row);
          }

          string currentOperatorMsg;
          if (Admin.MS.SendSynchronousMessage("<current-operator />", out currentOperatorMsg, queue.DestinationIpAddress, 10000, false))
          {
            XmlDocument doc = new XmlDocument();
            // A reply that is not XML, lacks operator-id or holds a non-numeric ID throws inside
            // the loop body. Parallel.ForEach then rethrows after the loop as an
            // AggregateException, and the two cleared fields stay empty.
            doc.LoadXml(currentOperatorMsg);
            string sOperatorID = doc.SelectSingleNode("*/operator-id").InnerText;

            int operatorID = Convert.ToInt32(sOperatorID);
            // Operator ID 0 means nobody is logged on, and the till counts as free.
            if (operatorID != 0)
            {
              // The operator lookup runs outside the lock, so slow database reads for different
              // tills can overlap. Only the row write is serialized.
              DbOperator currentOperator = Admin.LocalDB.SelectObject<DbOperator>(operatorID);
              lock (tillsTable)
              {
                row["OPERATOR"] = currentOperator == null
                  ? Trl.T("No description available") + " - ID " + operatorID
                  : String.Format("{0} {1}", currentOperator.Code, currentOperator.Description);
              }
              // If one operator is reported on several tills, the till written last wins.
              parallelLoggedOperators[operatorID] = queue.TillID;
            }
            else
            {
              parallelFreeTills.Add(queue.TillID);
            }
          }
          else
          {
            // A till that does not answer is put in neither freeTills nor loggedOperators.
            lock (tillsTable)
            {
              row["OPERATOR"] = Trl.T("Not available");
            }
          }
        }
      });
      // The bag's enumeration order is not the order of ActiveQueues. SelectTillToUse takes
      // freeTills[0], so the free till it picks can change from one load to the next.
      freeTills.AddRange(parallelFreeTills.ToArray());
      // By this point the parallel loop has finished and nothing else writes the dictionary, so
      // each TryGetValue finds its key. Add cannot hit a duplicate, because loggedOperators was
      // cleared and the source keys are unique.
      foreach (int key in parallelLoggedOperators.Keys)
      {
        int value;
        parallelLoggedOperators.TryGetValue(key, out value);
        loggedOperators.Add(key, value);
      }

      // Binding a new table replaces the previous load's rows. The names used in the caption lines
      // below must match the columns added to tillsTable.
      grdActiveTills.DataSource = tillsTable;

      vwActiveTills.Columns["CODE"].Caption = Trl.T("Code");
      vwActiveTills.Columns["DESCRIPTION"].Caption = Trl.T("Description");
      vwActiveTills.Columns["OPERATOR"].Caption = Trl.T("Logged operator");

      vwActiveTills.BestFitColumns();
    }

    /// <summary>
    /// Rebuilds both grids. The till query runs first because the close checks later rely on
    /// freeTills and loggedOperators.
    /// </summary>
    protected virtual void LoadShiftData(DbShift shiftToFilter)
    {
      // The try/finally puts the cursor back even when a till query or a database lookup throws
      // partway through.
      try
      {
        Cursor = Cursors.WaitCursor;

        DisplayActiveTills();

        // The shop ID is passed to the shift query as well, and the loop below filters on it
        // again.
        SelectOpenShifts(shiftToFilter, Admin.AdminShop.ID);

        DataTable shiftsTable = new DataTable();
        shiftsTable.Columns.Add("OPENING_DATE", typeof(DateTime));
        shiftsTable.Columns.Add("LEVEL", typeof(string));
        shiftsTable.Columns.Add("TILL", typeof(string));
        shiftsTable.Columns.Add("OPERATOR", typeof(string));
        // The hidden SHIFT column carries the DbShift object itself. FocusedShiftChanged and
        // CloseShift_Click read it back from the focused row.
        shiftsTable.Columns.Add("SHIFT", typeof(DbShift));
        foreach (DbShift shift in openShifts)
        {
          // Rows are kept only for the admin shop.
          if (shift.ShopID == Admin.AdminShop.ID)
          {
            DataRow row = shiftsTable.NewRow();
            row["OPENING_DATE"] = shift.OpeningDate;
            row["SHIFT"] = shift;
            row["LEVEL"] = shift.Level == DbShift.ShiftLevel.Primary ? Trl.T("Primary") : Trl.T("Secondary");
            // An OperatorID of 0 leaves the OPERATOR cell empty. The TILL cell below is handled
            // the same way for a TillID of 0.
            if (shift.OperatorID != 0)
            {
              DbOperator op = Admin.LocalDB.SelectObject<DbOperator>(shift.OperatorID);
              if (op == null)
              {
                row["OPERATOR"] = Trl.T("No description available") + " - ID " + shift.OperatorID;
              }
              else
              {
                row["OPERATOR"] = String.Format("{0} {1}", op.Code, op.Description);
              }
            }

            if (shift.TillID != 0)
            {
              DbTill till = Admin.LocalDB.SelectObject<DbTill>(shift.TillID);
              if (till == null)
              {
                row["TILL"] = Trl.T("No description available") + " - ID " + shift.TillID;
              }
              else
              {
                row["TILL"] = String.Format("{0} {1}", till.Code, till.Description);
              }
            }

            shiftsTable.Rows.Add(row);
          }
        }
        grdOpenShifts.DataSource = shiftsTable;

        vwOpenShifts.Columns["OPENING_DATE"].Caption = Trl.T("Opening date");
        // "G" is the general date and long time pattern of the current culture.
        vwOpenShifts.Columns["OPENING_DATE"].DisplayFormat.FormatString = "G";
        vwOpenShifts.Columns["LEVEL"].Caption = Trl.T("Level");
        vwOpenShifts.Columns["TILL"].Caption = Trl.T("Till");
        vwOpenShifts.Columns["OPERATOR"].Caption = Trl.T("Operator");
        vwOpenShifts.Columns["SHIFT"].Visible = false;
        vwOpenShifts.BestFitColumns();

        // Clears any "Closing ..." text left by ShowShiftInfo during an earlier close.
        bsiStatus.Caption = "";

        // Only disables the close-all button; nothing in this form enables it again.
        if (openShifts.Count == 0)
        {
          btnCloseShop.Enabled = false;
        }

        // Setting the shift list as the grid data source is followed by this call, so the close
        // buttons reflect the first row straight away.
        if (vwOpenShifts.RowCount > 0)
        {
          FocusedShiftChanged(0);
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Also called directly through OnShown to reload, with ClosedShiftEventArgs naming a shift to
    /// leave out.
    /// </summary>
    private void CloseShopForm_Shown(object sender, EventArgs e)
    {
      // Skipping the load in design mode keeps the designer from querying tills and the database.
      if (!DesignMode)
      {
        DbShift shiftToFilter = null;

        // Any other argument, including null from the reload calls, loads with no shift filtered
        // out.
        if (e != null && e is ClosedShiftEventArgs)
        {
          shiftToFilter = ((ClosedShiftEventArgs)e).ClosedShift;
        }
        LoadShiftData(shiftToFilter);
      }
    }

    /// <summary>
    /// Builds status text such as "Closing primary shift for operator 12 Anna on till 3 Front",
    /// leaving out the operator or till part when its ID is 0. The translated pieces are joined
    /// with spaces.
    /// </summary>
    protected virtual void ShowShiftInfo(DbShift shift)
    {
      if (shift == null)
      {
        bsiStatus.Caption = "";
        return;
      }
      string info = Trl.T("Closing {0} shift", shift.Level == DbShift.ShiftLevel.Primary ? Trl.T("primary") : Trl.T("secondary"));
      if (shift.OperatorID != 0)
      {
        DbOperator oper = Admin.LocalDB.SelectObject<DbOperator>(shift.OperatorID);
        info += " " + Trl.T("for operator {0}", oper == null
          ? Trl.T("No description available") + " - ID " + shift.OperatorID
          : String.Format("{0} {1}", oper.Code, oper.Description));
      }
      if (shift.TillID != 0)
      {
        DbTill till = Admin.LocalDB.SelectObject<DbTill>(shift.TillID);
        info += " " + Trl.T("on till {0}", till == null
          ? Trl.T("No description available") + " - ID " + shift.TillID
          : String.Format("{0} {1}", till.Code, till.Description));
      }

      bsiStatus.Caption = info;
      // The close that follows is a synchronous send on the UI thread. Refreshing here makes the
      // caption paint before that call blocks.
      bsiStatus.Refresh();
    }

    /// <summary>
    /// Keeps only shifts whose Open flag is set and assigns a new list, so a list taken from
    /// openShifts earlier is left as it was.
    /// </summary>
    protected virtual void SelectOpenShifts(DbShift shiftToFilter, int? shopFilter)
    {
      openShifts = new List<DbShift>();

      DbShift ignoredShift;
      IEnumerable<DbShift> arrShift = Admin.GetAllShiftsFromTills(null, shopFilter, false, out ignoredShift);

      foreach (DbShift shift in arrShift)
      {
        // A shift equal to shiftToFilter is dropped even if it is still reported open; a null
        // filter drops nothing.
        if (shift.Open && !shift.Equals(shiftToFilter))
        {
          openShifts.Add(shift);
        }
      }
    }

    /// <summary>
    /// Closes every open shift of the shop. Secondaries go first, each failure is collected into
    /// one message, and the form closes once a final reload finds no open shift.
    /// </summary>
    private void btnCloseShop_Click(object sender, EventArgs e)
    {
      try
      {
        String reason;
        bool hasSecondaryClosingError = false;

        Cursor = Cursors.WaitCursor;

        // Raising Shown with null reloads tills and shifts through LoadShiftData, so the checks
        // below use current openShifts, freeTills and loggedOperators and not what was on screen.
        OnShown(null);

        // A true result from CheckCloseShop means the request is refused, with reason as optional
        // explanation.
        if (Admin.PM.CheckCloseShop(openShifts.ToArray(), freeTills.ToArray(), loggedOperators, out reason))
        {
          String msg = Trl.T("The close shop request was aborted.");
          if (!String.IsNullOrEmpty(reason))
          {
            msg += "\n" + Trl.T("Reason: ") + reason;
          }
          QUAVORIXMessageBox.Show(this, msg, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        // A single question covers all tills. Answering No closes the whole form instead of only
        // cancelling the request.
        if (loggedOperators.Count > 0)
        {
          if (QUAVORIXMessageBox.Show(this,
            Trl.T("There are still operators logged on some tills.\nDo you want to proceed and force the logout of those operators ?"), Trl.T("Warning"),
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
          {
            Close();
            return;
          }
        }

        // The collected text is shown only if open shifts remain after the final reload. When a
        // secondary fails, primaries are not attempted, so the text lists only the secondary
        // failures.
        String errors = Trl.T("It was not possible to close some shifts:\n");
        // close secondary shifts
        foreach (DbShift shift in openShifts)
        {
          // Secondary shifts are closed first, and primary shifts only if every secondary closed
          // without error.
          if (shift.Level == DbShift.ShiftLevel.Secondary)
          {
            ShowShiftInfo(shift);
            // Passing forceLogout true skips the per-shift CheckLoggedOperator prompt.
            if (!CloseShift(shift, true, out reason))
            {
              hasSecondaryClosingError = true;
              errors += ExtendShiftClosingErrorMessage(shift, reason);
            }
          }
        }
        if (!hasSecondaryClosingError)
        {
          // close primary shifts if no error with secondary
          openShifts.RemoveAll(s => s.Level == DbShift.ShiftLevel.Secondary);
          // Shifts of any level other than primary or secondary stay in the list and are not
          // closed, so the count after the reload stays above zero.
          foreach (DbShift shift in openShifts)
          {
            if (shift.Level == DbShift.ShiftLevel.Primary)
            {
              ShowShiftInfo(shift);
              if (!CloseShift(shift, true, out reason))
              {
                errors += ExtendShiftClosingErrorMessage(shift, reason);
              }
            }
          }
        }

        OnShown(null);

        // openShifts here comes from the reload above, so this counts shifts still reported open
        // after the closes.
        if (openShifts.Count == 0)
        {
          QUAVORIXMessageBox.Show(this, Trl.T("All open shifts have been closed"), Trl.T("Infomation"), MessageBoxButtons.OK, MessageBoxIcon.Information);
          Close();
        }
        else
        {
          QUAVORIXMessageBox.Show(this, errors, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Returns one newline-terminated line per failed shift; missing till or operator records show
    /// a placeholder text.
    /// </summary>
    private string ExtendShiftClosingErrorMessage(DbShift shift, string reason)
    {
      // A null shift adds nothing to the error text.
      if (shift == null)
      {
        return string.Empty;
      }
      String level = shift.Level == DbShift.ShiftLevel.Primary ? Trl.T("Primary") : Trl.T("Secondary");
      DbTill till = Admin.LocalDB.SelectObject<DbTill>(shift.TillID);
      String tillDescr = Trl.T("No description available");
      if (till != null)
      {
        tillDescr = String.Format("{0} {1}", till.Code, till.Description);
      }
      DbOperator op = Admin.LocalDB.SelectObject<DbOperator>(shift.OperatorID);
      String opDescr = Trl.T("No description available");
      if (op != null)
      {
        opDescr = String.Format("{0} {1}", op.Code, op.Description);
      }
      // Produces a line such as "Level: Secondary - Till: 02 Bar - Operator: 7 Luca - Opening
      // date: <date> - Error: <reason>". The date uses its default ToString in the current
      // culture.
      return String.Format(Trl.T("Level") + ": {0} - " + Trl.T("Till") + ": {1} - " + Trl.T("Operator") + ": {2} - " +
                      Trl.T("Opening date") + ": {3} - " + Trl.T("Error") + ": {4}\n", level, tillDescr, opDescr, shift.OpeningDate, reason);
    }

    /// <summary>
    /// Picks the till that will receive the close request, in this order: the shift's own till, the
    /// till where the shift's operator is logged, the first free till, then the till of any logged
    /// operator. Returns 0 when none applies, and the caller then gives up.
    /// </summary>
    protected virtual int SelectTillToUse(DbShift shift)
    {
      int tillID = 0;
      // The shift's own till is returned even when no active queue has that ID. SendCloseRequest
      // then sends to its default queue.
      if (shift.TillID != 0)
      {
        tillID = shift.TillID;
      }
      else if (shift.OperatorID != 0)
      {
        // find a free till or one with this operator
        if (loggedOperators.ContainsKey(shift.OperatorID))
        {
          tillID = loggedOperators[shift.OperatorID];
        }
        else
        {
          if (freeTills.Count > 0)
          {
            tillID = freeTills[0];
          }
          else
          {
            // Any till with an operator logged on it is used as a last resort; dictionary order
            // decides which one.
            Dictionary<int, int>.Enumerator enumerator = loggedOperators.GetEnumerator();
            // On an empty dictionary MoveNext returns false, so the result stays 0.
            if (enumerator.MoveNext())
            {
              tillID = enumerator.Current.Value;
            }
          }
        }
      }
      return tillID;
    }

    /// <summary>
    /// Returns true only when the chosen till answers with an executed value that parses as true.
    /// reason is filled only from the till's error-message element, and only on failure.
    /// </summary>
    private bool SendCloseRequest(DbShift shift, out string reason)
    {
      reason = "";
      // This queue is only a default for when no active queue has the chosen till ID.
      MessageQueueManager queue = Admin.MS.ActiveQueues[0];
      int tillToUse = SelectTillToUse(shift);
      if (tillToUse == 0)
      {
        Trace.Trc("It is not possible to close shift for operator {0} because no till can process the request", shift.OperatorID);
        return false;
      }

      Trace.Trc("Sending close request for {0} to till {1}", shift, tillToUse);

      // loop through the queues to find our closing one
      foreach (MessageQueueManager q in Admin.MS.ActiveQueues)
      {
        if (q.TillID == tillToUse)
        {
          queue = q;
          break;
        }
      }

      // till-id carries the shift's own TillID, not tillToUse. For example, a shift with TillID 0
      // whose operator 7 is logged on till 3 is sent to till 3's queue with till-id 0. tillToUse
      // decides only where the message goes.
      string sMessage = String.Format("<close-shift>" +
                                                   "\n <till-id>{0}</till-id>" +
                                                   "\n <operator-id>{1}</operator-id>" +
                                                   "\n <shift-level>{2}</shift-level>" +
                                                   "\n <opening-date>{3}</opening-date>" +
                                                   "\n <language>{4}</language>" +
                                                   "\n <shop-id>{5}</shop-id>" +
                                                   "\n</close-shift>",
          shift.TillID,
          shift.OperatorID,
          shift.Level,
          System.Xml.XmlConvert.ToString(shift.OpeningDate, "yyyyMMddTHHmmss"),
          Trl.CurrentLanguageID,
        shift.ShopID);

      string sResponse;
      // A 60000 ms timeout, longer than the 10000 ms used to query the current operator, because
      // the till does the close before answering.
      if (Admin.MS.SendSynchronousMessage(sMessage, out sResponse, queue.DestinationIpAddress, 60000, false))
      {
        // An empty reply fails with an empty reason, and CloseShift then puts a generic message in
        // its place.
        if (String.IsNullOrEmpty(sResponse))
        {
          return false;
        }
        else
        {
          XmlDocument doc = new XmlDocument();
          doc.LoadXml(sResponse);
          XmlNode root = doc.DocumentElement;
          if (root == null)
          {
            return false;
          }

          // The executed element must hold text that Convert.ToBoolean accepts, such as "true" or
          // "false".
          bool ok = Convert.ToBoolean(root.SelectSingleNode("executed").InnerText);
          Trace.Trc("Till {0} answer to close shift request is {1}", tillToUse, ok);
          if (!ok)
          {
            // get special information - only if failed !
            XmlNode node = root.SelectSingleNode("error-message");
            if (node != null)
            {
              reason = node.InnerText;
              Trace.Trc("Till {0} failed to close the shift. Reason is '{1}'", tillToUse, reason);
            }
          }
          return ok;
        }
      }
      // A send that fails or times out returns false with an empty reason.
      return false;
    }

    private void vwOpenShifts_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      FocusedShiftChanged(e.FocusedRowHandle);
    }

    /// <summary>
    /// Handles below zero, including the no-row case, disable both buttons. A row whose SHIFT cell
    /// holds no DbShift leaves both buttons as they were.
    /// </summary>
    protected virtual void FocusedShiftChanged(int rowHandle)
    {
      if (rowHandle >= 0)
      {
        // The permission is read as an int, and any nonzero value allows closing primary shifts.
        bool canCloseShiftL1 = Admin.GetPermission("admin_permissions", "AllowPrimaryShiftClosing") != 0;

        DbShift shift = vwOpenShifts.GetRowCellValue(rowHandle, "SHIFT") as DbShift;
        if (shift != null)
        {
          if (shift.Level == DbShift.ShiftLevel.Primary)
          {
            btnClosePrimary.Enabled = canCloseShiftL1;
            btnCloseSecondary.Enabled = false;
          }
          else if (shift.Level == DbShift.ShiftLevel.Secondary)
          {
            btnClosePrimary.Enabled = false;
            btnCloseSecondary.Enabled = true;
          }
          else // custom shift
          {
            btnClosePrimary.Enabled = false;
            btnCloseSecondary.Enabled = false;
          }
        }

      }
      else
      {
        btnClosePrimary.Enabled = false;
        btnCloseSecondary.Enabled = false;
      }
    }

    private void CloseShift_Click(object sender, EventArgs e)
    {
      try
      {
        String reason;
        Cursor = Cursors.WaitCursor;

        // Both close buttons share this handler, and the sender decides which level is expected.
        DbShift.ShiftLevel level = sender == btnClosePrimary ? DbShift.ShiftLevel.Primary : DbShift.ShiftLevel.Secondary;

        DbShift shift = vwOpenShifts.GetFocusedRowCellValue("SHIFT") as DbShift;
        // The focused shift must match the button's level; otherwise it counts as no selection.
        if (shift == null || shift.Level != level)
        {
          QUAVORIXMessageBox.Show(this, Trl.T("No shift is selected"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        // The reload comes after the selection check, but the shift object read before it is the
        // one that gets closed. Only the fields used by the checks are refreshed.
        OnShown(null);

        ShowShiftInfo(shift);

        // forceLogout false lets CheckLoggedOperator ask about an operator on this one shift.
        if (!CloseShift(shift, false, out reason))
        {
          QUAVORIXMessageBox.Show(this, reason, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        // Reloading with ClosedShiftEventArgs passes the shift just closed as a filter, so it is
        // left out of the reloaded list even if a till still reports it open.
        OnShown(new ClosedShiftEventArgs(shift));
      }
      finally
      {
        // Clears the status caption on every exit, including errors and the no-selection return.
        bsiStatus.Caption = "";
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Runs the steps in a fixed order: the Admin.PM check, the last-primary check for primaries,
    /// the optional logged-operator prompt, and finally the request to a till. The first step that
    /// fails sets reason and stops the rest.
    /// </summary>
    private bool CloseShift(DbShift shift, bool forceLogout, out string reason)
    {
      reason = "";

      // check requirements
      String stransError;
      // As with CheckCloseShop, a true result means the close is refused.
      if (Admin.PM.CheckCloseShift(shift, openShifts.ToArray(), loggedOperators, out stransError))
      {
        reason = Trl.T("The shift close request was aborted.");
        if (!String.IsNullOrEmpty(stransError))
        {
          reason += "\n" + Trl.T("Reason: ") + stransError;
        }
        return false;
      }

      // Only primary shifts go through CheckLastPrimary. Secondaries skip it.
      if (shift.Level == DbShift.ShiftLevel.Primary && !CheckLastPrimary(shift))
      {
        reason = Trl.T("It is not possible to close the last primary\nshift because there are still secondary shifts open.");
        return false;
      }

      // Only the single-shift buttons pass forceLogout false; the close-all path has already asked
      // about logged operators once for all tills.
      if (!forceLogout && !CheckLoggedOperator(shift))
      {
        // When the user declines, CheckLoggedOperator has already closed the form, and true is
        // returned so no error message is added.
        return true; // user aborted, return true (only the close shop request will be aborted)
      }

      if (!SendCloseRequest(shift, out reason))
      {
        if (string.IsNullOrEmpty(reason))
        {
          reason = Trl.T("It was not possible to close the shift");
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// Warns when the shift's closing type conflicts with a logged operator. Answering No closes
    /// the whole form and returns false.
    /// </summary>
    protected virtual bool CheckLoggedOperator(DbShift shift)
    {
      // Closing types other than the four tested here never raise a warning, and the method
      // returns true.
      String strLoggedError = "";
      // 1. closing of the operator's shift
      if (shift.Type == DbShift.ClosingType.ForceOperatorShiftClose)
      {
        if (loggedOperators.ContainsKey(shift.OperatorID))
        {
          strLoggedError = Trl.T("The operator is still logged on a till.");
        }
      }
      else if (shift.Type == DbShift.ClosingType.TillShiftClose || shift.Type == DbShift.ClosingType.ForceTillShiftClose)
      {
        // ContainsValue scans the tills where operators are logged, so any operator on the shift's
        // till triggers the warning.
        if (loggedOperators.ContainsValue(shift.TillID))
        {
          strLoggedError = Trl.T("The till has still an operator logged on it.");
        }
      }
      else if (shift.Type == DbShift.ClosingType.OperatorShiftClose)
      {
        // For an operator close, the warning applies only when the operator is logged on this
        // shift's own till.
        if (loggedOperators.ContainsKey(shift.OperatorID) && loggedOperators[shift.OperatorID] == shift.TillID)
        {
          strLoggedError = Trl.T("The operator is still logged on the till.");
        }
      }
      if (strLoggedError != "")
      {
        strLoggedError += "\n" + Trl.T("Do you want to proceed anyway ?");
        if (QUAVORIXMessageBox.Show(this, strLoggedError, Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
        {
          Close();
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Returns false only when no other open primary shift exists and more than one shift is open.
    /// For example, with {P1, S1} open, closing P1 gives false; with {P1, P2, S1} it gives true;
    /// with only {P1} it gives true. The count includes currentShift itself.
    /// </summary>
    private bool CheckLastPrimary(DbShift currentShift)
    {
      // The current shift is skipped by Equals, so what counts as the same shift depends on
      // DbShift's equality.
      bool hasPrimaryShift = false;
      for (int i = 0; i < openShifts.Count; i++)
      {
        if (!openShifts[i].Equals(currentShift) && openShifts[i].Level == DbShift.ShiftLevel.Primary)
        {
          hasPrimaryShift = true;
          break;
        }
      }
      if (!hasPrimaryShift && openShifts.Count > 1)
      {
        return false;
      }
      return true;
    }
    #endregion

    /// <summary>
    /// Translates the designer captions at Load, before Shown runs LoadShiftData and sets the grid
    /// captions with Trl.T.
    /// </summary>
    private void CloseShopForm_Load(object sender, EventArgs e)
    {
      Globals.TranslateForm(this);
    }

    #region Designer
    private System.ComponentModel.IContainer components;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwActiveTills;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repONOFFCombo;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repNetwork;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repNetworkOracle;
    /// <summary>
    /// Its hidden SHIFT column is the only place a grid row keeps the DbShift it shows.
    /// </summary>
    protected DevExpress.XtraGrid.Views.Grid.GridView vwOpenShifts;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
    protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
    protected DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
    protected DevExpress.XtraEditors.SimpleButton btnCloseShop;
    protected DevExpress.XtraEditors.SimpleButton btnClosePrimary;
    protected DevExpress.XtraEditors.SimpleButton btnCancel;
    protected DevExpress.XtraEditors.SimpleButton btnCloseSecondary;
    protected QUAVORIXGridControl grdActiveTills;
    protected QUAVORIXGridControl grdOpenShifts;
    private DevExpress.XtraBars.BarManager barManager;
    private DevExpress.XtraBars.Bar sbStatus;
    protected DevExpress.XtraBars.BarStaticItem bsiStatus;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;

    /// <summary>
    /// Disposes the designer container when disposing, then lets the base form release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the grids, buttons and status bar. It wires btnCancel to
    /// btnClose_Click, both single-shift buttons to CloseShift_Click, the shifts view's
    /// FocusedRowChanged, and the form's Load and Shown events, which the handlers above depend on.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloseShopForm));
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnCloseShop = new DevExpress.XtraEditors.SimpleButton();
      this.grdActiveTills = new QUAVORIXGridControl();
      this.vwActiveTills = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.repONOFFCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.repNetwork = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.repNetworkOracle = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.grdOpenShifts = new QUAVORIXGridControl();
      this.vwOpenShifts = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.repositoryItemImageComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.btnClosePrimary = new DevExpress.XtraEditors.SimpleButton();
      this.btnCloseSecondary = new DevExpress.XtraEditors.SimpleButton();
      this.barManager = new DevExpress.XtraBars.BarManager();
      this.sbStatus = new DevExpress.XtraBars.Bar();
      this.bsiStatus = new DevExpress.XtraBars.BarStaticItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      ((System.ComponentModel.ISupportInitialize)(this.grdActiveTills)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwActiveTills)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repONOFFCombo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repNetwork)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repNetworkOracle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdOpenShifts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwOpenShifts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(413, 448);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(110, 32);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // btnCloseShop
      // 
      this.btnCloseShop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnCloseShop.Appearance.Options.UseTextOptions = true;
      this.btnCloseShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.btnCloseShop.Location = new System.Drawing.Point(245, 448);
      this.btnCloseShop.Name = "btnCloseShop";
      this.btnCloseShop.Size = new System.Drawing.Size(110, 32);
      this.btnCloseShop.TabIndex = 4;
      this.btnCloseShop.Text = "Close all tills";
      this.btnCloseShop.Click += new System.EventHandler(this.btnCloseShop_Click);
      // 
      // grdActiveTills
      // 
      this.grdActiveTills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.grdActiveTills.Location = new System.Drawing.Point(12, 12);
      this.grdActiveTills.MainView = this.vwActiveTills;
      this.grdActiveTills.Name = "grdActiveTills";
      this.grdActiveTills.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repONOFFCombo,
            this.repNetwork,
            this.repNetworkOracle});
      this.grdActiveTills.Size = new System.Drawing.Size(511, 203);
      this.grdActiveTills.TabIndex = 0;
      this.grdActiveTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwActiveTills});
      // 
      // vwActiveTills
      // 
      this.vwActiveTills.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      this.vwActiveTills.GridControl = this.grdActiveTills;
      this.vwActiveTills.Name = "vwActiveTills";
      this.vwActiveTills.OptionsBehavior.Editable = false;
      this.vwActiveTills.OptionsDetail.EnableDetailToolTip = true;
      this.vwActiveTills.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.vwActiveTills.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.vwActiveTills.OptionsSelection.EnableAppearanceHideSelection = false;
      this.vwActiveTills.OptionsSelection.UseIndicatorForSelection = false;
      this.vwActiveTills.OptionsView.EnableAppearanceEvenRow = true;
      this.vwActiveTills.OptionsView.EnableAppearanceOddRow = true;
      this.vwActiveTills.OptionsView.ShowGroupPanel = false;
      // 
      // repONOFFCombo
      // 
      this.repONOFFCombo.AllowFocused = false;
      this.repONOFFCombo.AutoHeight = false;
      this.repONOFFCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repONOFFCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", resources.GetObject("repONOFFCombo.Items"), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
      this.repONOFFCombo.Name = "repONOFFCombo";
      // 
      // repNetwork
      // 
      this.repNetwork.AllowFocused = false;
      this.repNetwork.AutoHeight = false;
      this.repNetwork.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repNetwork.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                        1,
                        0,
                        0,
                        0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
                        2,
                        0,
                        0,
                        0}), 7)});
      this.repNetwork.Name = "repNetwork";
      // 
      // repNetworkOracle
      // 
      this.repNetworkOracle.AllowFocused = false;
      this.repNetworkOracle.AutoHeight = false;
      this.repNetworkOracle.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repNetworkOracle.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                        1,
                        0,
                        0,
                        0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
      this.repNetworkOracle.Name = "repNetworkOracle";
      // 
      // grdOpenShifts
      // 
      this.grdOpenShifts.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.grdOpenShifts.Location = new System.Drawing.Point(12, 228);
      this.grdOpenShifts.MainView = this.vwOpenShifts;
      this.grdOpenShifts.Name = "grdOpenShifts";
      this.grdOpenShifts.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2,
            this.repositoryItemImageComboBox3});
      this.grdOpenShifts.Size = new System.Drawing.Size(511, 208);
      this.grdOpenShifts.TabIndex = 1;
      this.grdOpenShifts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwOpenShifts});
      // 
      // vwOpenShifts
      // 
      this.vwOpenShifts.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      this.vwOpenShifts.GridControl = this.grdOpenShifts;
      this.vwOpenShifts.Name = "vwOpenShifts";
      this.vwOpenShifts.OptionsBehavior.Editable = false;
      this.vwOpenShifts.OptionsDetail.EnableDetailToolTip = true;
      this.vwOpenShifts.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.vwOpenShifts.OptionsSelection.EnableAppearanceHideSelection = false;
      this.vwOpenShifts.OptionsSelection.UseIndicatorForSelection = false;
      this.vwOpenShifts.OptionsView.EnableAppearanceEvenRow = true;
      this.vwOpenShifts.OptionsView.EnableAppearanceOddRow = true;
      this.vwOpenShifts.OptionsView.ShowGroupPanel = false;
      this.vwOpenShifts.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwOpenShifts_FocusedRowChanged);
      // 
      // repositoryItemImageComboBox1
      // 
      this.repositoryItemImageComboBox1.AllowFocused = false;
      this.repositoryItemImageComboBox1.AutoHeight = false;
      this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", resources.GetObject("repositoryItemImageComboBox1.Items"), 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ON", "ON", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OFF", "OFF", 1)});
      this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
      // 
      // repositoryItemImageComboBox2
      // 
      this.repositoryItemImageComboBox2.AllowFocused = false;
      this.repositoryItemImageComboBox2.AutoHeight = false;
      this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", 1, 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                        1,
                        0,
                        0,
                        0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", new decimal(new int[] {
                        2,
                        0,
                        0,
                        0}), 7)});
      this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
      // 
      // repositoryItemImageComboBox3
      // 
      this.repositoryItemImageComboBox3.AllowFocused = false;
      this.repositoryItemImageComboBox3.AutoHeight = false;
      this.repositoryItemImageComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemImageComboBox3.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("OK", new decimal(new int[] {
                        0,
                        0,
                        0,
                        0}), 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 hr.", new decimal(new int[] {
                        1,
                        0,
                        0,
                        0}), 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("> 1 day", 2, 7)});
      this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
      // 
      // gridColumn1
      // 
      this.gridColumn1.Caption = "gridColumn1";
      this.gridColumn1.DisplayFormat.FormatString = "d";
      this.gridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.gridColumn1.Name = "gridColumn1";
      this.gridColumn1.Visible = true;
      this.gridColumn1.VisibleIndex = 0;
      // 
      // btnClosePrimary
      // 
      this.btnClosePrimary.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.btnClosePrimary.Appearance.Options.UseTextOptions = true;
      this.btnClosePrimary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.btnClosePrimary.Location = new System.Drawing.Point(12, 448);
      this.btnClosePrimary.Name = "btnClosePrimary";
      this.btnClosePrimary.Size = new System.Drawing.Size(110, 32);
      this.btnClosePrimary.TabIndex = 2;
      this.btnClosePrimary.Text = "Close primary shift";
      this.btnClosePrimary.Click += new System.EventHandler(this.CloseShift_Click);
      // 
      // btnCloseSecondary
      // 
      this.btnCloseSecondary.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.btnCloseSecondary.Appearance.Options.UseTextOptions = true;
      this.btnCloseSecondary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.btnCloseSecondary.Location = new System.Drawing.Point(129, 448);
      this.btnCloseSecondary.Name = "btnCloseSecondary";
      this.btnCloseSecondary.Size = new System.Drawing.Size(110, 32);
      this.btnCloseSecondary.TabIndex = 3;
      this.btnCloseSecondary.Text = "Close secondary shift";
      this.btnCloseSecondary.Click += new System.EventHandler(this.CloseShift_Click);
      // 
      // barManager
      // 
      this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.sbStatus});
      this.barManager.DockControls.Add(this.barDockControlTop);
      this.barManager.DockControls.Add(this.barDockControlBottom);
      this.barManager.DockControls.Add(this.barDockControlLeft);
      this.barManager.DockControls.Add(this.barDockControlRight);
      this.barManager.Form = this;
      this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bsiStatus});
      this.barManager.MaxItemId = 1;
      this.barManager.StatusBar = this.sbStatus;
      // 
      // sbStatus
      // 
      this.sbStatus.BarName = "Status bar";
      this.sbStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
      this.sbStatus.DockCol = 0;
      this.sbStatus.DockRow = 0;
      this.sbStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
      this.sbStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiStatus)});
      this.sbStatus.OptionsBar.AllowQuickCustomization = false;
      this.sbStatus.OptionsBar.DrawDragBorder = false;
      this.sbStatus.OptionsBar.UseWholeRow = true;
      this.sbStatus.Text = "Shift information";
      // 
      // bsiStatus
      // 
      this.bsiStatus.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.bsiStatus.Caption = "Shift information";
      this.bsiStatus.Id = 0;
      this.bsiStatus.Name = "bsiStatus";
      this.bsiStatus.TextAlignment = System.Drawing.StringAlignment.Near;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Size = new System.Drawing.Size(535, 0);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 485);
      this.barDockControlBottom.Size = new System.Drawing.Size(535, 25);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 485);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(535, 0);
      this.barDockControlRight.Size = new System.Drawing.Size(0, 485);
      // 
      // CloseShopForm
      // 
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(535, 510);
      this.Controls.Add(this.btnCloseSecondary);
      this.Controls.Add(this.btnClosePrimary);
      this.Controls.Add(this.grdOpenShifts);
      this.Controls.Add(this.grdActiveTills);
      this.Controls.Add(this.btnCloseShop);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.FormAvailability = FormAvailabilityOptions.Online;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MenuText = "Close shop";
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(495, 468);
      this.Name = "CloseShopForm";
      this.RelativeItemTypeName = "";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Management";
      this.RibbonPageName = "Tasks";
      this.ShowInTaskbar = false;
      this.Text = "Close shop";
      this.Load += new System.EventHandler(this.CloseShopForm_Load);
      this.Shown += new System.EventHandler(this.CloseShopForm_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.grdActiveTills)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwActiveTills)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repONOFFCombo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repNetwork)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repNetworkOracle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdOpenShifts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwOpenShifts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
