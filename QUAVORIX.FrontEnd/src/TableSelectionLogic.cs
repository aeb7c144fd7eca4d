/*
 * Keeps the state behind the table selection screen: which hall data, tables, operators and joins
 * are loaded, which multi-step operation is in progress, and which tables a given mode shows.
 * InitializeTablesForm must run first. It creates the form once, stores the table, hall and icon
 * arrays and builds one TableDisplayStructure per table. SelectTable then opens the form, and the
 * form calls back into SelectTableBill, TableHidden, GetTableText and GetTableBorderColor to
 * decide what each panel shows. Move, join, assign, transfer and reservation flows set
 * CurrentMode, act through the injected delegates and return the mode to Normal.
 */
using System.Windows;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd
{
  using Colors = System.Windows.Media.Colors;
  using Color = System.Windows.Media.Color;
  using TableTextTypes = QUAVORIX.Core.DataClasses.DbTableText.TableTextTypes;
  using QUAVORIX.FrontEnd.SharedClasses;
  using System.Windows.Media.Imaging;
  using QUAVORIX.FrontEnd.BusinessLogic.Plugins;

  public static class TableSelectionLogic
  {
    /// <summary>
    /// Returns true when the user confirmed a choice; the chosen operator comes back through the
    /// out parameter.
    /// </summary>
    internal delegate bool ChooseOperatorFromListDelegate(string title, DbOperator[] operators, out DbOperator selectedOperator);
    internal delegate bool ChooseOperatorsFromListDelegate(string title, DbOperator[] operators, bool multiSelect, out DbOperator[] selectedOperators);
    /// <summary>
    /// Raised after operators or table groups were chosen for a bill; ids holds operator IDs or
    /// table group IDs, depending on assignmentType.
    /// </summary>
    internal delegate void AssignedVisibilityDelegate(SelectTableResult tableBill, TableSelectionLogic.AssignVisibilityTypes assignmentType, int[] ids);
    internal delegate void TransferredTableOwnershipDelegate(SelectTableResult tableBill, DbOperator destinationOperator);
    internal delegate void RefreshTableStructureEvent(TableDisplayDataContainer tableStructure);

    public enum AssignVisibilityTypes
    {
      AssignOperators,
      AssignTableGroups
    }

    /// <summary>
    /// Snapshot of suspended bills that arrived while a non-Normal mode was active. Only the latest
    /// snapshot is kept, and the CurrentMode setter applies it when the mode returns to Normal.
    /// </summary>
    private static DbSuspendedTable[] postponedSuspendedTables;
    /// <summary>
    /// Set by SelectTable; while true, TableHidden shows every table and bases the status only on
    /// whether bills exist.
    /// </summary>
    internal static bool OverviewMode;
    private static ITableSelectionForm form;
    internal static DbOperator[] Operators;
    internal static DbTableGroup[] TableGroups;
    /// <summary>
    /// Each entry names a master table and the IDs joined to it. RefreshSuspendedTables,
    /// IsTableJoined and PerformJoinTables read it.
    /// </summary>
    public static System.Collections.Generic.List<TableJoin> JoinedTablesList;

    internal static ChooseOperatorFromListDelegate ChooseOperatorFromList;
    internal static ChooseOperatorsFromListDelegate ChooseOperatorsFromList;
    internal static CanOperatorWorkOnTableCallback CanOperatorWorkOnTable;
    internal static CanOperatorChangeOwnershipOfOthersCallback CanOperatorChangeTableOwnership;
    internal static CanOperatorWorkOnBillCallback CanOperatorWorkOnBill;
    internal static MessageBoxCallback MessageBox;
    internal static MoveTableBillDelegate MoveTableBill;
    internal static JoinTablesDelegate JoinTables;
    internal static SetTableLockDelegate SetTableReservation;
    internal static TransferredTableOwnershipDelegate TransferredTableOwnership;
    internal static AssignedVisibilityDelegate AssignedVisibility;
    internal static ChoiceListCallback ChoiceList;

    internal static RefreshTableStructureEvent OnRefreshTableStructure;
    internal static CustomiseTablePanelEvent OnCustomiseTablePanel;
    internal static CustomiseTablePanelEvent OnOverrideTablePanelVisibility;
    internal static TablesFormTableClickEvent OnTablesFormTableClick;
    internal static TablesFormCreatedEvent OnTablesFormCreated;

    public enum SelectionModes
    {
      Normal,
      AssignTableToOperator,
      AssignTableToTableGroup,
      TransferTableOwnership,
      AddTableBill,
      SelectMoveSourceBill,
      SelectMoveDestinationBill,
      SelectJoinSourceTable,
      SelectJoinDestinationTable,
      ReserveTable,
      ReserveTableAskDescription
    }

    private static SelectionModes currentMode = SelectionModes.Normal;
    /// <summary>
    /// Changing the mode updates the prompt text and the hall button visibility. It needs the form
    /// to exist, because form is used without a null check. Setting the value the mode already has
    /// does nothing at all.
    /// </summary>
    public static SelectionModes CurrentMode
    {
      get
      {
        return currentMode;
      }
      set
      {
        if (value != currentMode)
        {
          // Worked out before currentMode changes, because it must know the old mode. It is true
          // only when leaving a non-Normal mode for Normal while a postponed snapshot is waiting.
          bool refreshPostponed = currentMode != SelectionModes.Normal 
						  && value == SelectionModes.Normal && postponedSuspendedTables != null;
          currentMode = value;
          if (CurrentMode == SelectionModes.Normal)
          {
            form.SetText("");
          }
          else if (CurrentMode == SelectionModes.AssignTableToOperator || CurrentMode == SelectionModes.AssignTableToTableGroup)
          {
            form.SetText(Trl.T("Please select table to give authorizations to work on"));
          }
          else if (CurrentMode == SelectionModes.TransferTableOwnership)
          {
            form.SetText(Trl.T("Please select table for ownership transfer"));
          }
          else if (CurrentMode == SelectionModes.AddTableBill)
          {
            form.SetText(Trl.T("Select table where to add a new bill"));
          }
          else if (CurrentMode == SelectionModes.SelectMoveSourceBill)
          {
            form.SetText(Trl.T("Select source table bill for bill moving"));
          }
          else if (CurrentMode == SelectionModes.SelectMoveDestinationBill)
          {
            form.SetText(Trl.T("Select destination table bill for bill moving"));
          }
          else if (CurrentMode == SelectionModes.SelectJoinSourceTable)
          {
            form.SetText(Trl.T("Select first table for join"));
          }
          else if (CurrentMode == SelectionModes.SelectJoinDestinationTable)
          {
            form.SetText(Trl.T("Select second table for join"));
          }
          else if (CurrentMode == SelectionModes.ReserveTable || CurrentMode == SelectionModes.ReserveTableAskDescription)
          {
            form.SetText(Trl.T("Select a table/bill to reserve"));
          }
          // Hall switching is hidden in join and reservation modes, so the second table has to be
          // picked in the hall already shown.
          bool hideHallButtons
              = CurrentMode == SelectionModes.SelectJoinSourceTable ||
                  CurrentMode == SelectionModes.SelectJoinDestinationTable ||
                  CurrentMode == SelectionModes.ReserveTable || CurrentMode == SelectionModes.ReserveTableAskDescription;
          form.SetHallButtonsVisible(!hideHallButtons);
          // This runs after currentMode is Normal, so RefreshSuspendedTables takes its apply
          // branch instead of postponing the snapshot again.
          if (refreshPostponed)
          {
            TableSelectionLogic.RefreshSuspendedTables(postponedSuspendedTables, true);
            postponedSuspendedTables = null;
          }
        }
      }
    }

    /// <summary>
    /// Has no effect until the form exists; the value is not remembered for a form created later.
    /// </summary>
    internal static bool Online
    {
      set
      {
        if (form != null)
        {
          form.Online = value;
        }
      }
    }

    internal static bool P2POnline
    {
      set
      {
        if (form != null)
        {
          form.P2POnline = value;
        }
      }
    }

    /// <summary>
    /// Linear search over Operators, which must be set; returns null when no operator has the ID.
    /// </summary>
    internal static DbOperator GetOperatorByID(int operatorID)
    {
      for(int i = 0; i < Operators.Length; i++)
      {
        if(Operators[i].ID == operatorID)
        {
          return Operators[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Table panels keyed by an int; RefreshSuspendedTables walks all of them to reassign bills and
    /// join masters.
    /// </summary>
    internal static readonly System.Collections.Generic.Dictionary<int, ITablePanel> AllTablePanels
         = new System.Collections.Generic.Dictionary<int, ITablePanel>();
    /// <summary>
    /// The image cache stands in a class of its own, so the table logic loads without WPF (under
    /// Mono) until a table image is asked for.
    /// </summary>
    private static class TableImages
    {
      internal static readonly System.Collections.Generic.Dictionary<int, BitmapSource> Cache = new System.Collections.Generic.Dictionary<int, BitmapSource>();
    }
    private static DbTableIcon[] tableIcons;

    /// <summary>
    /// Holds one table's record together with its own graphic elements and texts, taken from the
    /// full arrays passed in.
    /// </summary>
    public class TableDisplayStructure
    {
      /// <summary>
      /// Grows a rectangle to enclose every element. With no elements it stays at
      /// (10000,10000,0,0). Example: an element at X=50, W=20 gives X=50, Width=20; a second at
      /// X=30, W=10 moves X to 30 and widens to 70-30=40.
      /// </summary>
      public Rect Bounds
      {
        get
        {
          Rect bounds = new Rect(10000, 10000, 0, 0);
          foreach (var elem in this.TableElements)
          {
            if (elem.X < bounds.X)
            {
              // While the width is still 0, the rectangle has no right edge to keep, so only X
              // moves.
              if (bounds.Width > 0)
                bounds.Width = bounds.Right - elem.X;
              bounds.X = elem.X;
            }
            if (elem.Y < bounds.Y)
            {
              if (bounds.Height > 0)
                bounds.Height = bounds.Bottom - elem.Y;
              bounds.Y = elem.Y;
            }
            if ((elem.X + elem.Width) > bounds.Right)
              bounds.Width = elem.X + elem.Width - bounds.X;
            if ((elem.Y + elem.Height) > bounds.Bottom)
              bounds.Height = elem.Y + elem.Height - bounds.Y;
          }
          return bounds;
        }
      }
      public readonly System.Collections.Generic.List<TableElement> TableElements;
      public readonly System.Collections.Generic.List<DbTableText> TableTexts;
      public readonly DbTable TableData;

      /// <summary>
      /// Scans the whole element and text arrays for each table, keeping the entries whose TableID
      /// equals this table's ID. A table with no matches gets empty lists.
      /// </summary>
      public TableDisplayStructure(DbTable tableData, DbTableElement[] allTableElements, DbTableText[] allTableTexts)
      {
        this.TableData = tableData;
        this.TableElements = new System.Collections.Generic.List<TableElement>();
        this.TableTexts = new System.Collections.Generic.List<DbTableText>();
        foreach (var tableElement in allTableElements)
        {
          if (tableElement.TableID == tableData.ID)
          {
            TableElement newElement = new TableElement(tableElement);
            this.TableElements.Add(newElement);
          }
        }
        foreach (var tableText in allTableTexts)
        {
          if (tableText.TableID == tableData.ID)
          {
            this.TableTexts.Add(tableText);
          }
        }
      }

      public class TableElement
      {
        private readonly DbTableElement data;

        public TableElement(DbTableElement elementData)
        {
          this.data = elementData;
        }

        public int X { get { return data.X; } }
        public int Y { get { return data.Y; } }
        public int Width { get { return data.Width; } }
        public int Height { get { return data.Height; } }
        public int ImageID { get { return data.IconID; } }
      }
    }

    private static DbTable[] tablesData;
    private static DbHall[] hallsData;

    /// <summary>
    /// Caches the image on first request. A transparent icon goes through MakeTransparent and falls
    /// back to the plain image if that throws. An ID with no icon caches an empty BitmapImage, so
    /// later misses skip the scan. tableIcons must already be set by InitializeTablesForm.
    /// </summary>
    internal static BitmapSource GetImageByID(int imageID)
    {
      BitmapSource source;
      if(!TableImages.Cache.TryGetValue(imageID, out source))
      {
        for(int i = 0; i < tableIcons.Length; i++)
        {
          if(tableIcons[i].ID == imageID)
          {
            BitmapImage bi = new BitmapImage();
            UIUtilities.LoadFromMemory(bi, tableIcons[i].BitmapFile);
            if (tableIcons[i].Transparent)
            {
              try
              {
                source = UIUtilities.MakeTransparent(bi);
              } 
              catch(System.Exception ex)
              {
                Trace.LogException(ex);
                source = bi;
              }
            }
            else
            {
              source = bi;
            }
            break;
          }
        }
        if(source == null)
        {
          source = new BitmapImage();
        }
        TableImages.Cache.Add(imageID, source);
      }
      return source;
    }

    /// <summary>
    /// Returns null both before InitializeTablesForm has stored tables and when no table has the
    /// ID.
    /// </summary>
    private static DbTable GetTableByID(int tableID)
    {
      if (tablesData == null) { return null; }
      foreach (var table in tablesData)
      {
        if (table.ID == tableID) { return table; }
      }
      return null;
    }

    private static DbHall GetHallByID(int hallID)
    {
      if (hallsData == null) { return null; }
      foreach (var hall in hallsData)
      {
        if (hall.ID == hallID) { return hall; }
      }
      return null;
    }

    /// <summary>
    /// The form is created, sized to the application area and given its original texts only once.
    /// Translation, data replacement and rebuilding halls and tables happen on every call.
    /// </summary>
    public static void InitializeTablesForm(DbTill till, DbHall[] hallsTable, DbTable[] tablesTable, DbTableElement[] tableElementsTable,
      DbTableText[] tableTextsTable, DbTableIcon[] tableIconsTable, DbDecorativeElement[] decorativeElementsTable, int currentHallID)
    {
      if (form == null)
      {
        form = TableSelectionWpfForm.CreateForm(till.TablesFormUI);

        form.Bounds = UserInterfaceHelper.ApplicationArea;
        form.StoreOriginalFormTexts();
      }
      form.TranslateForm();
      TableSelectionLogic.tableIcons = tableIconsTable;
      TableSelectionLogic.tablesData = tablesTable;
      TableSelectionLogic.hallsData = hallsTable;
      var tds = new System.Collections.Generic.List<TableDisplayStructure>();
      // Cleared because the icon set may have changed, and cached images are keyed only by icon
      // ID.
      TableImages.Cache.Clear();
      foreach (var table in tablesTable)
      {
        TableDisplayStructure tableStructure = new TableDisplayStructure(table, tableElementsTable, tableTextsTable);
        tds.Add(tableStructure);
      }
      form.CreateHallsAndTables(hallsTable, decorativeElementsTable, tds);
      // A form that is already visible keeps the hall it shows; currentHallID applies only while
      // it is hidden.
      if (!form.Visible)
        form.SetCurrentHall(currentHallID);
    }

    internal static bool IsTableSelectionFormAvailable()
    {
      return form != null;
    }

    internal static void CustomiseTableColor(TableDisplayDataContainer tmpCont, ref System.Drawing.Color overriddenColor)
    {
    }

    internal static void CloseForm()
    {
      if (form != null)
      {
        form.Hide();
        TableBillSelectionForm.CloseForm();
      }
    }

    internal static void SetCurrentHall(int hallID)
    {
      if (form != null)
      {
        form.SetCurrentHall(hallID);
      }
    }

    private static DbOperator currentOperator;

    /// <summary>
    /// Panels are refreshed only when the operator ID changes, because visibility and colours
    /// depend on the current operator.
    /// </summary>
    internal static void SetCurrentOperator(DbOperator operatorDb)
    {
      if (currentOperator == null || operatorDb.ID != currentOperator.ID)
      {
        currentOperator = operatorDb;
        RefreshTablesColorAndVisibility();
      }
    }

    public static void SetCurrentButtonsPermissions(bool permMoveTableBill, bool permAddTableBill, bool permJoinTables, 
      bool permAssignOperator, bool permAssignGroup, bool permLockTable, bool permLockTableWithText, bool permTransferTableOwnership)
    {
      if (form != null)
      {
        form.SetButtonsPermissions(permMoveTableBill, permAddTableBill, permJoinTables,
          permAssignOperator, permAssignGroup, permLockTable, permLockTableWithText, permTransferTableOwnership);
      }
    }

    internal static bool FormVisible
    {
      get
      {
        return(form != null && form.Visible);
      }
    }

    /// <summary>
    /// True after the last RefreshSuspendedTables call got past its checks, including calls whose
    /// snapshot was postponed; false when it returned early or the form was hidden without
    /// refreshAlways.
    /// </summary>
    internal static bool LastSuspensionRefreshed;

    /// <summary>
    /// Does nothing without a form or when called on a background thread. While another mode is
    /// active the snapshot is only stored, so the choices the user is making don't change under
    /// them. Otherwise each panel's bill list is refilled and its join master recomputed.
    /// </summary>
    internal static void RefreshSuspendedTables(DbSuspendedTable[] suspendedTables, bool refreshAlways)
    {
      LastSuspensionRefreshed = false;
      if (form == null || System.Threading.Thread.CurrentThread.IsBackground) { return; }
      if (refreshAlways || form.Visible)
      {
        LastSuspensionRefreshed = true;
        if (CurrentMode != SelectionModes.Normal)
        {
          Trace.Log("Posponed tables refresh because another operation is in progress");
          TableSelectionLogic.postponedSuspendedTables = suspendedTables;
        }
        else
        {
          System.Collections.Generic.List<DbSuspendedTable> tableSuspensions;
          foreach (var tablePanel in AllTablePanels.Values)
          {
            TableDisplayDataContainer tis = (TableDisplayDataContainer)tablePanel.TableData;
            tableSuspensions = tis.SuspendedData;
            // The panel's own list is emptied and refilled in place, so anything holding that list
            // sees the new bills.
            tableSuspensions.Clear();

            foreach (var susTable in suspendedTables)
            {
              if (susTable.TableID == tis.TableData.ID)
              {
                tableSuspensions.Add(susTable);
              }
            }
            // Reset to 0 first, so a table no longer joined loses its master. If several joins
            // list the table, the last one wins.
            tis.JoinMasterTableID = 0;
            foreach (TableJoin join in TableSelectionLogic.JoinedTablesList)
            {
              if (System.Array.IndexOf<int>(join.JoinedTableIDs, tis.TableData.ID) >= 0)
              {
                tis.JoinMasterTableID = join.MasterTableID;
              }
            }
            if (OnRefreshTableStructure != null) { OnRefreshTableStructure(tis); }
          }
        }
        // Runs in both branches, so the form redraws even when the new bill data was postponed.
        form.RefreshAllSuspendedTables();
      }
    }

    internal static void ForceRepaint()
    {
    }

    /// <summary>
    /// Returns null in overview mode, when the dialog closes without a choice, or when showing the
    /// form throws. The exception is logged, not rethrown.
    /// </summary>
    public static SelectTableResult SelectTable(bool hideOperativeButtons, bool forceBillOneSelection, bool overviewOnly)
    {
      if (form == null)
        throw new System.InvalidOperationException("Tables form not available");
      if (UserInterfaceHelper.ShowFormBorders)
      {
        form.Left = UserInterfaceHelper.ApplicationArea.X;
        form.Top = UserInterfaceHelper.ApplicationArea.Y;
      }
      // Going through the setter also clears the prompt and applies any postponed bill snapshot
      // before the form appears.
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
      OverviewMode = overviewOnly;
      if (overviewOnly)
        hideOperativeButtons = true;
      form.ShowHideOperativeButtons(hideOperativeButtons);
      TableSelectionLogic.forceBill1Selection = forceBillOneSelection;
      SelectTableResult selectedTable = null;
      try
      {
        // Overview opens the form without blocking and returns at once; otherwise the form runs
        // modally and ChosenTable, cleared beforehand, carries the result.
        if (overviewOnly)
          form.Show();
        else
        {
          form.ChosenTable = null;
          form.Visible = false;
          form.ShowDialog();
          selectedTable = form.ChosenTable;
        }
      }
      catch (System.Exception ex)
      {
        Trace.LogException(ex);
      }
      return selectedTable;
    }

    private static SelectTableResult tableMoveJoinSource = null;
    private static bool forceBill1Selection;

    /// <summary>
    /// Returns 1 without asking when bill 1 is forced or the table has at most one bill. Returns -1
    /// when a mode that needs an existing bill finds none. Otherwise it returns the bill-selection
    /// result.
    /// </summary>
    internal static int SelectTableBill(TableDisplayDataContainer table)
    {
      if (!forceBill1Selection && table.BillsCount > 1)
      {
        // Source-move, transfer and assign modes act only on bills that already exist.
        bool suspendedOnly = CurrentMode == SelectionModes.SelectMoveSourceBill || CurrentMode == SelectionModes.TransferTableOwnership
                    || CurrentMode == SelectionModes.AssignTableToTableGroup || CurrentMode == SelectionModes.AssignTableToOperator;
        // Both move modes and both assign modes leave locked bills out of the list.
        bool discardLocked = CurrentMode == SelectionModes.SelectMoveSourceBill || CurrentMode == SelectionModes.SelectMoveDestinationBill
                    || CurrentMode == SelectionModes.AssignTableToOperator || CurrentMode == SelectionModes.AssignTableToTableGroup;
        bool operatorCheck = (CurrentMode == SelectionModes.SelectMoveSourceBill || CurrentMode == SelectionModes.SelectMoveDestinationBill
                    || CurrentMode == SelectionModes.TransferTableOwnership);
        // Reservation hides every occupied bill, transfer hides occupied bills owned by others,
        // and moving hides only reserved ones.
        TableBillSelectionForm.HideOccupiedBillsModes hideModeOccupiedBills = TableBillSelectionForm.HideOccupiedBillsModes.NoHide;
        if (CurrentMode == SelectionModes.ReserveTable || CurrentMode == SelectionModes.ReserveTableAskDescription)
          hideModeOccupiedBills = TableBillSelectionForm.HideOccupiedBillsModes.HideAllOccupied;
        else if (CurrentMode == SelectionModes.TransferTableOwnership)
          hideModeOccupiedBills = TableBillSelectionForm.HideOccupiedBillsModes.HideOccupiedNotOwned;
        else if (CurrentMode == SelectionModes.SelectMoveSourceBill || CurrentMode == SelectionModes.SelectMoveDestinationBill)
          hideModeOccupiedBills = TableBillSelectionForm.HideOccupiedBillsModes.HideOnlyReserved;
        // This check sits inside the multi-bill branch; a single-bill table returned 1 above
        // without it.
        if (table.SuspendedData.Count == 0)
        {
          if (CurrentMode == SelectionModes.AssignTableToTableGroup || CurrentMode == SelectionModes.AssignTableToOperator
                        || CurrentMode == SelectionModes.TransferTableOwnership || CurrentMode == SelectionModes.SelectMoveSourceBill)
          {
            MessageBox.Invoke(new MessageBoxParameters(Trl.T("No transaction currently suspended on table"), MessageBoxParameters.Icons.Exclamation));
            return -1;
          }
        }
        // The hall's colours and monitor flag go to the bill form so its bill entries use the same
        // colours as the hall view.
        DbHall hall = TableSelectionLogic.GetHallByID(table.TableData.HallID);
        return TableBillSelectionForm.SelectBill(table, table.SuspendedData, currentOperator, suspendedOnly, discardLocked, operatorCheck, hideModeOccupiedBills,
            hall.FreeTableColor, hall.OccupiedTableColor, hall.OtherTableColor, hall.NotServedTableColor, hall.LockedTableColor, hall.ShowMonitorMessages);
      }
      return 1;
    }

    internal static void RetranslateForm()
    {
      if (form != null)
      {
        form.RetranslateForm();
      }
    }

    internal static void ResetZoom()
    {
      if (form != null)
      {
        form.ResetZoom();
      }
    }

    /// <summary>
    /// Returns an empty string when the type does not apply, for example a per-bill field on a
    /// table with zero or several bills. Sums such as subtotal and guests cover every bill.
    /// </summary>
    internal static string GetTableText(DbTableText.TableTextTypes textType, TableDisplayDataContainer table)
    {
      string tableText = "";
      switch (textType)
      {
        case TableTextTypes.TableNumber:
          tableText = table.TableData.Code;
          break;
        case TableTextTypes.Description:
          // A temporary description replaces the stored one only when the table has exactly one
          // bill.
          if (table.SuspendedData.Count == 1 && table.SuspendedData[0].TemporaryDescription != null)
          {
            tableText = table.SuspendedData[0].TemporaryDescription;
          }
          else
          {
            tableText = table.TableData.Description;
          }
          break;
        case TableTextTypes.OpenedBills:
          if (table.SuspendedData.Count > 0)
          {
            tableText = Trl.T("Bills:{0}", table.SuspendedData.Count);
          }
          break;
        case TableTextTypes.CurrentOperatorCode:
        case TableTextTypes.CurrentOperatorCodeDescription:
          // Operator text needs exactly one bill and an operator found in Operators; otherwise it
          // stays empty.
          if (table.SuspendedData.Count == 1)
          {
            DbOperator op = TableSelectionLogic.GetOperatorByID(table.SuspendedData[0].CreationOperatorID);
            if (op != null)
            {
              if (textType == TableTextTypes.CurrentOperatorCode)
              {
                tableText = Trl.T("Op:{0}", op.Code);
              }
              else
              {
                tableText = Trl.T("Op:{0} {1}", op.Code, op.Description);
              }
            }
          }
          break;
        case TableTextTypes.SubtotalRounded:
        case TableTextTypes.Subtotal:
          // Adds up Subtotal across all bills. The rounded type formats with N0, so no decimals;
          // the other uses the default N precision.
          if (table.SuspendedData.Count > 0)
          {
            decimal subtotal = 0m;
            foreach (var susp in table.SuspendedData)
            {
              subtotal += susp.Subtotal;
            }
            if (textType == TableTextTypes.SubtotalRounded)
            {
              tableText = Trl.T("Sub:{0:N0}", subtotal);
            }
            else
            {
              tableText = Trl.T("Sub:{0:N}", subtotal);
            }
          }
          break;
        case TableTextTypes.SubtotalRoundedAfterPromo:
        case TableTextTypes.SubtotalAfterPromo:
          if (table.SuspendedData.Count > 0)
          {
            decimal subtotal = 0m;
            foreach (var susp in table.SuspendedData)
            {
              subtotal += susp.PromotedSubtotal;
            }
            if (textType == TableTextTypes.SubtotalRoundedAfterPromo)
            {
              tableText = Trl.T("Sub:{0:N0}", subtotal);
            }
            else
            {
              tableText = Trl.T("Sub:{0:N}", subtotal);
            }
          }
          break;
        case TableTextTypes.CustomerName:
          if (table.SuspendedData.Count == 1 && table.SuspendedData[0].CustomerInformation != null)
          {
            tableText = Trl.T("Cust:{0}", table.SuspendedData[0].CustomerInformation.Description);
          }
          break;
        case TableTextTypes.CreationTableDate:
          if (table.SuspendedData.Count == 1)
          {
            tableText = Trl.T("Open:{0:d}", table.SuspendedData[0].CreationTimestamp);
          }
          break;
        case TableTextTypes.CreationTableTime:
          if (table.SuspendedData.Count == 1)
          {
            tableText = Trl.T("Open:{0:t}", table.SuspendedData[0].CreationTimestamp);
          }
          break;
        case TableTextTypes.NumGuests:
          if (table.SuspendedData.Count > 0)
          {
            int guests = 0;
            foreach (var susp in table.SuspendedData)
            {
              // Zero or negative guest counts are skipped; bills with 2, -1 and 3 guests show 5.
              if (susp.GuestsNum > 0) guests += susp.GuestsNum;
            }
            tableText = Trl.T("G:{0}", guests);
          }
          break;
      }
      return tableText;
    }

    /// <summary>
    /// A free table gets a transparent fill and shows its border only if the hall asks for
    /// free-table borders. An operator-owned table is drawn as locked, not served or occupied. Any
    /// other status uses the hall's colour for other tables. The fill, when enabled, uses the same
    /// colour at alpha 64.
    /// </summary>
    internal static void GetTableBorderColor(DbHall hall, TableDisplayDataContainer table, out Color strokeColor, out Color fillColor)
    {
      TableStatus status = CanOperatorWorkOnTable(table.TableData.ID, currentOperator, table.SuspendedData);
      if(status == TableStatus.Free)
      {
        if (hall.ShowFreetableBorders)
          strokeColor = GetColor(0xff, hall.FreeTableColor);
        else
          strokeColor = System.Windows.Media.Colors.Transparent;
        fillColor = Colors.Transparent;
        return;
      }
      int color;
      if (status == TableStatus.Operator)
      {
        // Stays true when no bill has articles, including when there are no bills, so such a table
        // is drawn as locked.
        bool onlyLocked = true;
        foreach (var bill in table.SuspendedData)
        {
          if (bill.ArticlesCount > 0){ onlyLocked = false; break; }
        }
        if (onlyLocked) { color = hall.LockedTableColor; }
        else if (table.IsTableNotServed()) { color = hall.NotServedTableColor; }
        else { color = hall.OccupiedTableColor; }
      }
      else
      {
        color = hall.OtherTableColor;
      }
      strokeColor = GetColor(0xff, color);
      if (hall.FillOccupiedTable)
      {
        fillColor = GetColor(64, color);
      }
      else
      {
        fillColor = Colors.Transparent;
      }
    }

    /// <summary>
    /// Unpacks a 0xRRGGBB integer with the given alpha; 0x336699 gives R=0x33, G=0x66, B=0x99, and
    /// bits above the low 24 are ignored.
    /// </summary>
    private static Color GetColor(byte a, int color)
    {
      return Color.FromArgb(a, (byte)((color & 0xff0000) >> 0x10), (byte)((color & 0xff00) >> 8), (byte)(color & 0xff));
    }

    private static void RefreshTablesColorAndVisibility()
    {
      if (form != null)
      {
        form.RefreshTablesVisibility();
      }
    }

    internal static bool TableHidden(ITablePanel tablePanel)
    {
			TableStatus dummy;
			return TableHidden(TableSelectionInterface.GetTableData(tablePanel), out dummy);
    }

		/// <summary>
		/// Also reports the table status through the out parameter. In Normal mode no table is
		/// hidden; each other mode hides tables the pending operation cannot use.
		/// </summary>
		internal static bool TableHidden(TableDisplayDataContainer tableStructure, out TableStatus tableStatus)
    {
      if (OverviewMode)
      {
        tableStatus = tableStructure.SuspendedData != null && tableStructure.SuspendedData.Count > 0 ? TableStatus.Operator : TableStatus.Free;
        return false;
      }
      tableStatus = CanOperatorWorkOnTable(tableStructure.TableData.ID, currentOperator, tableStructure.SuspendedData);
      if (CurrentMode == SelectionModes.SelectMoveSourceBill || CurrentMode == SelectionModes.SelectMoveDestinationBill)
      {
        if (CurrentMode == SelectionModes.SelectMoveSourceBill)
        {
          // A move source must belong to the current operator and hold at least one bill with
          // articles.
          if(tableStatus != TableStatus.Operator || IsTableOnlyLocked(tableStructure))
          {
            return true;
          }
        }
        else
        {
          if(CurrentMode == SelectionModes.SelectMoveDestinationBill && tableStatus == TableStatus.Other)
          {
            return true;
          }
          else if (tableStructure.ClosingToBeConfirmed() && tableStructure.BillsCount == 1)
          {
            return true;
          }
        }
      }
      else if (CurrentMode == SelectionModes.SelectJoinSourceTable || CurrentMode == SelectionModes.SelectJoinDestinationTable)
      {
        if (tableStatus == TableStatus.Other)
        {
          return true;
        }
        else if(tableStructure.BillsCount > 1)
        {
          return true;
        }
        else if (tableStructure.ClosingToBeConfirmed())
        {
          return true;
        }
      }
      else if (CurrentMode == SelectionModes.AddTableBill)
      {
        // A table that is a join master or member cannot take an extra bill.
        if (IsTableJoined(tableStructure.TableData.ID))
        {
          return true;
        }
      }
      else if (CurrentMode == SelectionModes.AssignTableToOperator || CurrentMode == SelectionModes.AssignTableToTableGroup)
      {
        if (tableStructure.ClosingToBeConfirmed() && tableStructure.BillsCount == 1)
        {
          return true;
        }
      }
      else if (CurrentMode == SelectionModes.TransferTableOwnership)
      {
        // Shown if at least one bill was created by the current operator, or if the operator may
        // change others' ownership. A null bill list hides the table.
        if (tableStructure.SuspendedData != null)
        {
          bool canChangeOwnershipOfOthers = CanOperatorChangeTableOwnership();
          bool found = false;
          foreach (var bill in tableStructure.SuspendedData)
          {
            if (bill.CreationOperatorID == currentOperator.ID || canChangeOwnershipOfOthers)
            {
              found = true;
              break;
            }
          }
          return !found;
        }
        else
        {
          return true;
        }
      }
      else if (CurrentMode == SelectionModes.ReserveTable || CurrentMode == SelectionModes.ReserveTableAskDescription)
      {
        if (tableStatus == TableStatus.Free)
        {
          return false;
        }
        else if (tableStatus == TableStatus.Operator && tableStructure.BillsCount > 1)
        {
          // Shown only if some bill slot is not yet used by a bill: 3 bills with 2 suspended stays
          // visible, 2 with 2 is hidden.
          if(tableStructure.BillsCount > tableStructure.SuspendedData.Count)
            return false;
          else
            return true;
        }
        else
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Returns true for an empty bill list as well.
    /// </summary>
    private static bool IsTableOnlyLocked(TableDisplayDataContainer tableStructure)
    {
      foreach (DbSuspendedTable bill in tableStructure.SuspendedData) { if (bill.ArticlesCount > 0) { return false; } }
      return true;
    }

    /// <summary>
    /// Matches a table that is either a join master or one of the joined IDs; a null join list
    /// means nothing is joined.
    /// </summary>
    private static bool IsTableJoined(int tableID)
    {
      if (TableSelectionLogic.JoinedTablesList != null)
      {
        foreach (var join in TableSelectionLogic.JoinedTablesList)
        {
          if(join.MasterTableID == tableID || System.Array.IndexOf<int>(join.JoinedTableIDs, tableID) >= 0)
          {
            return true;
          }
        }
      }
      return false;
    }

    internal static void ResetTableMoveJoinSource()
    {
      tableMoveJoinSource = null;
    }

    /// <summary>
    /// Asks for several operators and passes their IDs to AssignedVisibility if it is set. The mode
    /// returns to Normal and visibility refreshes even if the choice was cancelled.
    /// </summary>
    internal static void AssignTableToOperators(SelectTableResult tabRes)
    {
      DbTable tab = GetTableByID(tabRes.TableID);
      DbOperator[] selectedOperators;
      if (ChooseOperatorsFromList(Trl.T("Choose operator(s) to authorize\nto work on table - bill\n{0} {1}", tab.Code, tabRes.BillNumber), Operators, true, out selectedOperators))
      {
        int[] idOperators = new int[selectedOperators.Length];
        for (int i = 0; i < selectedOperators.Length; ++i)
        {
          idOperators[i] = selectedOperators[i].ID;
        }
        if (AssignedVisibility != null)
        {
          AssignedVisibility(tabRes, AssignVisibilityTypes.AssignOperators, idOperators);
        }
      }
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }

    /// <summary>
    /// Offers every table group except the table's own and passes the chosen group IDs to
    /// AssignedVisibility.
    /// </summary>
    internal static void AssignTableToTableGroup(SelectTableResult tabRes)
    {
      DbTable tab = GetTableByID(tabRes.TableID);
      ChoiceListParameters choiceParams = new ChoiceListParameters(
        Trl.T("Choose group(s) to authorize\nto work on table - bill\n{0} {1}", tab.Code, tabRes.BillNumber), false);
      choiceParams.MultiSelect = true;
      choiceParams.HeightPercent = 2.0f * 100.0f;
      foreach (var group in TableGroups)
      {
        if (group.ID != tab.TableGroupId)
        {
          choiceParams.AddItem(string.Format("{0} {1}", group.Code, group.Description), group.ID);
        }
      }

      var choiceResult = ChoiceList(choiceParams);
      // Only an object array counts as a confirmed choice; its items are the group IDs added
      // above, so the cast to int holds.
      if (choiceResult is object[])
      {
        object[] selItems = choiceResult as object[];
        int[] idGroups = new int[selItems.Length];
        for (int i = 0; i < selItems.Length; ++i)
        {
          idGroups[i] = (int)(selItems[i]);
        }
        if (AssignedVisibility != null)
        {
          AssignedVisibility(tabRes, AssignVisibilityTypes.AssignTableGroups, idGroups);
        }
      }
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }

    internal static void TransferTableOwnership(SelectTableResult tabRes)
    {
      DbTable tab = GetTableByID(tabRes.TableID);
      DbOperator destinationOperator;
      // A transfer happens only if the choice was confirmed and an operator was returned; either
      // way the mode ends in Normal.
      if (ChooseOperatorFromList(Trl.T("Choose operator for transfer of\ntable - bill\n{0} {1}", tab.Code, tabRes.BillNumber), Operators, out destinationOperator) && destinationOperator != null)
      {
        if (TransferredTableOwnership != null)
        {
          TransferredTableOwnership(tabRes, destinationOperator);
        }
      }
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }

    /// <summary>
    /// Keeps the source for PerformMoveBill and switches the mode; refreshing visibility applies
    /// the destination hiding rules at once.
    /// </summary>
    internal static void SetBillMoveSource(SelectTableResult source)
    {
      tableMoveJoinSource = source;
      CurrentMode = SelectionModes.SelectMoveDestinationBill;
      Trace.Trc("Move bill: selected source: TableID={0}, Bill={1}", source.TableID, source.BillNumber);
      if (form != null)
      {
        form.RefreshTablesVisibility();
      }
    }

    /// <summary>
    /// Needs SetBillMoveSource first. Another bill of the same table is a valid destination; only
    /// the identical table and bill is refused. The source is cleared and the mode ends in Normal
    /// in both cases.
    /// </summary>
    internal static void PerformMoveBill(SelectTableResult destination)
    {
      if (destination.TableID == tableMoveJoinSource.TableID && destination.BillNumber == tableMoveJoinSource.BillNumber)
      {
        MessageBox(new MessageBoxParameters(Trl.T("Source and destination bill are the same"), MessageBoxParameters.Icons.Exclamation));
      }
      else
      {
        Trace.Trc("Move bill: selected source: TableID={0}, Bill={1} / selected destination: TableID={2}, Bill={3}", 
             tableMoveJoinSource.TableID, tableMoveJoinSource.BillNumber, destination.TableID, destination.BillNumber);
        MoveTableBill(tableMoveJoinSource, destination);
      }
      tableMoveJoinSource = null;
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }

    /// <summary>
    /// Stores the first table for PerformJoinTables; the move and join flows share
    /// tableMoveJoinSource.
    /// </summary>
    internal static void SetTableJoinSource(SelectTableResult source)
    {
      tableMoveJoinSource = source;
      CurrentMode = SelectionModes.SelectJoinDestinationTable;
      form.RefreshTablesVisibility();
    }

    /// <summary>
    /// The table whose Code does not compare greater under AlphanumComparer becomes master. Tables
    /// already joined with the other one are read from the join list before JoinTables runs. After
    /// the selected pair is joined, each of them is joined to the master on bill 1.
    /// </summary>
    internal static void PerformJoinTables(SelectTableResult destination)
    {
      if (destination.TableID == tableMoveJoinSource.TableID)
      {
        MessageBox(new MessageBoxParameters(Trl.T("Tables to be joined are the same"), MessageBoxParameters.Icons.Exclamation));
      }
      else
      {
        DbTable table1 = GetTableByID(tableMoveJoinSource.TableID);
        DbTable table2 = GetTableByID(destination.TableID);
        DbTable master;
        DbTable slave;
        if (AlphanumComparer.Instance.Compare(table1.Code, table2.Code) > 0)
        {
          master = table2;
          slave = table1;
        }
        else
        {
          master = table1;
          slave = table2;
        }
        System.Collections.Generic.List<DbTable> alreadyJoinedTables = new System.Collections.Generic.List<DbTable>();
        if (IsTableJoined(slave.ID))
        {
          foreach (TableJoin join in TableSelectionLogic.JoinedTablesList)
          {
            // If the slave is itself a master, all its members follow; if it is only a member,
            // just its master is added.
            if (join.MasterTableID == slave.ID)
            {
              foreach (int i in join.JoinedTableIDs)
              {
                alreadyJoinedTables.Add(GetTableByID(i));
              }
            }
            else if (System.Array.IndexOf<int>(join.JoinedTableIDs, slave.ID) >= 0)
            {
              alreadyJoinedTables.Add(GetTableByID(join.MasterTableID));
            }
          }
        }
        // The pair is passed as the user picked it, not in master and slave order; master decides
        // only the follow-up joins below.
        JoinTables(tableMoveJoinSource, destination);
        foreach (DbTable alreadyJoinedTable in alreadyJoinedTables)
        {
          SelectTableResult masterTable = new SelectTableResult();
          masterTable.TableID = master.ID;
          masterTable.BillNumber = 1;
          SelectTableResult slaveTable = new SelectTableResult();
          slaveTable.TableID = alreadyJoinedTable.ID;
          slaveTable.BillNumber = 1;
          JoinTables(masterTable, slaveTable);
        }
      }
      tableMoveJoinSource = null;
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }

    /// <summary>
    /// Passes the table and the ask-description flag to SetTableReservation, then returns to Normal
    /// mode and refreshes visibility.
    /// </summary>
    internal static void DoSetTableReservation(SelectTableResult table, bool askDescription)
    {
      SetTableReservation(table, askDescription);
      CurrentMode = SelectionModes.Normal;
      form.SetHiglightedButton(null);
      form.RefreshTablesVisibility();
    }
  }
}
