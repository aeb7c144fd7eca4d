/*
 * Static entry point for table panels that forwards availability and the panel map to
 * TableSelectionLogic. It adds two helpers: one resolves a panel's data to its join master's data,
 * and one sets panel text with a null guard.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd
{
	public static class TableSelectionInterface
	{
		public static bool IsTableSelectionFormAvailable()
		{
			return TableSelectionLogic.IsTableSelectionFormAvailable();
		}

		public static Dictionary<int, ITablePanel> AllTablePanels
		{
			get { return TableSelectionLogic.AllTablePanels; }
		}

		public static TableDisplayDataContainer GetTableData(ITablePanel tablePanel)
		{
			// The cast throws if the panel's data is not a TableDisplayDataContainer.
			TableDisplayDataContainer table = (TableDisplayDataContainer)tablePanel.TableData;
			ITablePanel masterPanel;
			// If this table is part of a joined table, it will have a value different from zero 
			if ((table.JoinMasterTableID != 0) &&
				AllTablePanels.TryGetValue(table.JoinMasterTableID, out masterPanel))
			{
				table = (TableDisplayDataContainer)masterPanel.TableData;
			}
			return table;
		}

		public static bool SetPanelText(ITablePanel tablePanel, DbTableText.TableTextTypes textType, string textToDisplay)
		{
			// A null panel returns false instead of throwing. Otherwise the panel's own UpdateText
			// result is returned, with the text type passed as its int value.
			if (tablePanel == null)
				return false;
			else
				return tablePanel.UpdateText((int)textType, textToDisplay);
		}
	}
}
