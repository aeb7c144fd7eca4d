/*
 * Edits a weekly activity schedule: a header with a code and a multilingual description, plus grid
 * rows giving activity, start and end time, price level and day of week. The designer wires
 * PerformValidation to run before both insert and update, and it returns false when any slots
 * overlap, flagging the grid and showing the clashing activity codes.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Plugin.ProfitCenters.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.ProfitCenters.Admin
{
	// Used for weekly activities scheduling
	public partial class ActivitySchedulingForm : FormBase
	{
		private DbMultiLanguageEdit dbMultiLanguageEdit1;

		private QUAVORIXLabelControl lblDescription;

		private QUAVORIXLabelControl lblCode;

		private DbTextEdit edCode;

		private DbGrid GrdScheduling;

		private GridView vwScheduling;

		private PanelControl pnlGrid;

		public ActivitySchedulingForm()
		{
			InitializeComponent();

			// Replaces the designer's placeholder day list with the Days values; skipped if the
			// column is absent.
			GrdScheduling.DbColumns["DAY_OF_WEEK"]?.FillListBox<Days>();
		}

		// Verifies that there are no overlapping time periods in the same day of the week
		private bool PerformValidation()
		{
			List<List<DbScheduleBase>> overlappingSlots = GrdScheduling.GetRecords<DbActivitySlot>().GetOverlappingSlots(true);

			// Null or an empty list both mean no overlaps.
			bool isValid = overlappingSlots == null || overlappingSlots.Count == 0;
			if (!isValid)
			{
				StringBuilder errMessage = new StringBuilder();
				foreach (List<DbScheduleBase> overlap in overlappingSlots)
				{
					foreach (DbActivitySlot slot in overlap)
					{
						// Activities missing from the cache add no code. Each code is followed by
						// a space, which the "{0}are" format relies on.
						DbActivity slotActivity = ProfitCenterPlugin.DbCache.GetItemById<DbActivity>(slot.ActivityId);
						if (slotActivity != null)
							errMessage.Append(slotActivity.Code).Append(" ");
					}
				}

				// Focuses the first slot of the first overlap group; SetColumnError below marks
				// that focused row.
				vwScheduling.FocusedRowHandle = vwScheduling.GetRowHandle(overlappingSlots[0][0]);
				GridColumn[] gridCols = { vwScheduling.Columns["TIME_FROM"], vwScheduling.Columns["TIME_TO"], vwScheduling.Columns["DAY_OF_WEEK"] };
				foreach (GridColumn gridCol in gridCols)
				{
					vwScheduling.SetColumnError(gridCol, Trl.T("Overlapping intervals"));
				}

				QUAVORIXMessageBox.Show(Trl.T("Invalid schedule: slots of activities {0}are overlapped", errMessage));
			}

			return isValid;
		}

		private void ActivitySchedulingForm_Deactivate(object sender, EventArgs e)
		{
			ProfitCenterPlugin.DbCache.Clear();
		}
	}

	public static class Extensions
	{
		public static int GetRowHandle(this GridView myGridView, DbScheduleBase scheduleRecord)
		{
			// Linear scan by ID from row 0; a row with no DataRow converts to ID 0. Returns -1
			// when nothing matches.
			int rowHandle = -1;
			while (++rowHandle < myGridView.RowCount)
			{
				DataRow rowRecord = myGridView.GetDataRow(rowHandle);
				if (scheduleRecord.ID == Convert.ToInt32(rowRecord?["ID"]))
					break;
			}

			if (rowHandle >= myGridView.RowCount)
				return -1;

			return rowHandle;
		}
	}
}
