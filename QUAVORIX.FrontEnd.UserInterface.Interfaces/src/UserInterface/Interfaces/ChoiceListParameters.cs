/*
 * Collects the settings and items for a choice list. Four parallel lists (Lines, IDs, Selectables,
 * Selected) are created by the constructor, and each AddItem call appends one entry to every one
 * of them, so index i refers to the same item in all four. CellLines, Header and ListFont stay
 * null until the caller sets them. SetHeaderSortable works on the first entry of CellLines and
 * does nothing until that list has at least one line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public class ChoiceListParameters
    {
        /// <summary>
        /// Print and PrintButton share Printer's value, and MagnifierPlus shares Preview's, so an
        /// enum value cannot tell these aliases apart.
        /// </summary>
        public enum ButtonIconTypes
        {
            Printer,
            Preview,
            Report,
            Print = Printer,
            PrintButton = Printer,
            MagnifierPlus = Preview
        }
        /// <summary>
        /// itemPrinted is passed by reference so the handler can report back whether it printed the
        /// selected item.
        /// </summary>
        public delegate void ListPrintDelegate(object selectedItem, ref bool itemPrinted);

        /// <summary>
        /// Static, so one value is shared by every instance, unlike the per-instance
        /// AutoCloseTimeout.
        /// </summary>
        public static int MaximumOpenTime = int.MaxValue;
        public int AutoCloseTimeout = int.MaxValue;
        public bool CloseOnClick;
        public string Context = string.Empty;
        public InfoTypesHandler CloseEventObjectTypes = new InfoTypesHandler();
        public int Width = int.MaxValue;
        public int Height = int.MaxValue;
        public int ScrollButtonsPercentWidth = int.MaxValue;
        public bool ShowLast;
        public bool MultiSelect;
        public bool SelectAllEnabled;
        public const string StrikeoutLine = "*StrikeoutLine*";
        public const string DotStrikeoutLine = "*DotStrikeoutLine*";
        public bool Printable;
        public bool PrintCaption;
        public StringCollection Lines;
        public ArrayList IDs;
        public List<bool> Selectables;
        public List<bool> Selected;
        public List<ChoiceListLine> CellLines;
        public ChoiceListLine Header;
        public Font ListFont;
        public string Message;
        public float HeightPercent;
        public ButtonIconTypes PrintButtonIcon;
        public bool ItemWasPrinted;
        public ListPrintDelegate ItemPrintHandler;
        public EventHandler ListPrintHandler;
        public bool UseExtendedList;

        #region constructors

        /// <summary>
        /// HeightPercent starts at 120. CellLines, Header and ListFont are left null, so code that
        /// reads them must check for null first.
        /// </summary>
        public ChoiceListParameters(string message, bool closeOnClick = true)
        {
            Lines = new StringCollection();
            IDs = new ArrayList();
            Selectables = new List<bool>();
            Selected = new List<bool>();
            Message = message;
            CloseOnClick = closeOnClick;
            MultiSelect = false;
            ShowLast = false;
            Printable = false;
            SelectAllEnabled = false;
            HeightPercent = 120;
            ItemWasPrinted = false;
            UseExtendedList = false;
        }

        /// <summary>
        /// Passing null replaces the string.Empty default with null. The trace line is written only
        /// for a non-empty context.
        /// </summary>
        public ChoiceListParameters(string message, bool closeOnClick, string context)
            : this(message, closeOnClick)
        {
            Context = context;
            if (!string.IsNullOrEmpty(Context))
                Trace.Trc("ChoiceListParameters with Context={0} created", Context);
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// The header is taken as CellLines[0], not the Header field. A negative iCell sets the
        /// flag on every header cell. An index past the last cell is ignored. Any exception is
        /// logged and not rethrown, so a failure leaves the flags partly set.
        /// </summary>
        public void SetHeaderSortable(bool sortableHeader, int iCell = -1)
        {
            try
            {
                const int iHeader = 0;
                if ((CellLines != null) && (CellLines.Count > iHeader))
                {
                    ChoiceListLine header = CellLines[iHeader];
                    if (iCell < 0)
                    {
                        foreach (ChoiceListLineCell chcel in header.Cells)
                        {
                            chcel.SortableHeader = sortableHeader;
                        }
                    }
                    else if ((iCell >= 0) && (iCell < header.Cells.Count))
                    {
                        header.Cells[iCell].SortableHeader = sortableHeader;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        public void AddItem(string message, object id)
        {
            AddItem(message, id, true);
        }

        /// <summary>
        /// The item gets a null id and, through the overload chain, is selectable and not selected.
        /// </summary>
        public void AddItem(string message)
        {
            AddItem(message, null);
        }

        public void AddItem(string message, object id, bool isSelectable)
        {
            AddItem(message, id, isSelectable, false);
        }

        /// <summary>
        /// All four lists are appended in one step so they keep the same length. Code that adds to
        /// one of them directly must add to the other three as well.
        /// </summary>
        public void AddItem(string message, object id, bool isSelectable, bool selected)
        {
            Lines.Add(message);
            IDs.Add(id);
            Selectables.Add(isSelectable);
            Selected.Add(selected);
        }

        #endregion methods
    }
}
