/*
 * Declares the callback delegates, enums and result interface that the UI layer shares for
 * dialogs, tables, keypads, choice lists, messages and customer lookup. Most dialog callbacks
 * follow one of two shapes: a bool return with an out result, or an object return from a
 * parameters object. Enum aliases reuse existing values, so an aliased name compares equal to its
 * target.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public delegate void MoveTableBillDelegate(SelectTableResult source, SelectTableResult destination);
    public delegate void SelectTransactionsTableFromScreenCallback(bool forceAsync, bool onlyBookkeepingDate);
    public delegate void SetTableLockDelegate(SelectTableResult table, bool askDescription);
    public delegate void SelectTableFromScreenCallback(bool hideOperativeButtons, bool overviewOnly);
    public delegate SelectTableResult TablesFormCallback();
    /// <summary>
    /// Default arguments belong to the delegate type, so invoking with no arguments passes false
    /// for all three modes, whatever defaults the target method declares.
    /// </summary>
    public delegate bool MultiSplitFormCallback(bool moveTableBillMode = false, bool chooseCorrectTableMode = false, bool splitMealMode = false);
    public delegate bool MultiSplitMenuFormCallback(object[] parameters);
    public delegate bool SplitFormCallback();
    public delegate void JoinTablesDelegate(SelectTableResult source, SelectTableResult destination);
    public delegate bool CanOperatorWorkOnBillCallback(int tableID, DbOperator operatorDb, DbSuspendedTable suspendedTransaction);
    public delegate TableStatus CanOperatorWorkOnTableCallback(int tableID, DbOperator operatorDb, List<DbSuspendedTable> suspendedTransaction);
    public delegate PresenceOperation PresenceOperationCallback();
    public delegate bool CanOperatorChangeOwnershipOfOthersCallback();
    /// <summary>
    /// Same shape as IAlphaKeypadHandler.Handle, so that method can be assigned to this delegate
    /// directly.
    /// </summary>
    public delegate bool KeypadCallback(KeypadParameters p, out KeypadResult result);
    public delegate bool CustomerInputCallback(CustomerInputParameters p, out CustomerInputResult res);
    public delegate bool CustomerExtendedSearchCallback(CustomerExtendedSearchParameters p, out CustomerExtendedSearchResult res);
    public delegate bool IngredientsCallback(IngredientsParameters p, out IngredientsResult res);
    public delegate bool CustomerFiscalInfoInputCallback(CustomerFiscalInfoParameters parameters);
    public delegate object ChoiceGridCallback(ChoiceGridParameters p);
    public delegate object ChoiceListCallback(ChoiceListParameters p);
    /// <summary>
    /// Enum members without values number from 0 in order; all and none are lowercase aliases for
    /// All and None, so they share the values 1 and 0.
    /// </summary>
    public enum ChoiceListLineCellGrid { None, All, Right, Left, Top, Bottom, TopLeft, TopRight, TopLeftRight, TopBottom, LeftRight, BottomLeft, BottomRight, Medium, Font, Block, BottomAndRight, CELL_ROW, CellMarginHorizontal, Center, ClbCellLine, Empty, FullGrid, H12, H5, LeftBlock, LightGray, Medium_W64, Min, Resizable, Small_W32, TabElement, Type_generic_use, Type_name_string_customer_info, all = All, none = None }
    public delegate bool ChoiceListWithObjectResultCallback(ChoiceListParameters p, out ChoiceListResult result);
    public delegate ChoiceListParameters BeforeShowChoiceListCallback(ChoiceListParameters choiceListParameters);
    public delegate bool ShowSuggestedSaleFormCallback(List<QUAVORIX.Core.DataClasses.SuggestedSale.SuggestedSaleInfo> suggestedSaleInfoList, out List<QUAVORIX.Core.DataClasses.SuggestedSale.SuggestedSaleChoosedItem> choosedItems);
    public delegate object MessageBoxCallback(MessageBoxParameters p);
    /// <summary>
    /// flushKeyboardEvents defaults to false when a call through this delegate omits it.
    /// </summary>
    public delegate object WarningFormCallback(WarningFormParameters p, bool flushKeyboardEvents = false);
    public delegate string WarningFormCurrMessageCallback();
    public delegate object PauseFormCallback(string currentOperatorCode, string currentOperatorDescription);
    public delegate bool SearchCustomerCallback(string message, StringMatchingMode searchMode, out CardInfo info, out DbCustomer customer);
    public delegate void BeepCallback();
    public delegate bool ConfirmPreparationCallback(ConfirmPreparationParameters p);
    public delegate void DisplayCallback(string line1, string line2);
    public delegate void MoveClickCallback(decimal quantity);
    public delegate void ShowTransactionFormCallback(string transactionXmlFileName);
    /// <summary>
    /// Takes the message, two enable flags and the handlers for background and abort clicks, and
    /// returns a Form.
    /// </summary>
    public delegate Form CreateWaitForAuthorizationFormCallback(string message, bool enableBackground, bool enableAbort, EventHandler backgroundClicked, EventHandler abortClicked);
    public enum PresenceOperation { In, Out, Cancel }
    /// <summary>
    /// FreeTable equals Free (0), Operator equals OccupiedOperatorCanWork (1), and both LockedTable
    /// and Other equal OccupiedOperatorCannotWork (2). A switch therefore cannot list an alias
    /// alongside its target, because duplicate case values do not compile.
    /// </summary>
    public enum TableStatus { Free, OccupiedOperatorCanWork, OccupiedOperatorCannotWork, FreeBill, OtherLocked, NotPermitted, FreeTable = Free, LockedTable = OccupiedOperatorCannotWork, Operator = OccupiedOperatorCanWork, Other = OccupiedOperatorCannotWork }
    public enum ButtonIconTypes
    {
        Printer,
        Preview
    }
    /// <summary>
    /// AcceptObject returns a bool verdict on a candidate object, separate from setting
    /// ObjectResult; the ObjectResult property has the same shape as IAlphaKeypadForm's.
    /// </summary>
    public interface IObjectResult
    {
        bool AcceptObject(object o);
        object ObjectResult { get; set; }
    }
}
