/*
 * Declares types nested in TransactionsForm: an enum of delete outcomes, a private void delegate
 * taking a job string, and an enum of node kinds; nothing here runs logic.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.Debug;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Runtime.CompilerServices;
using DevExpress.XtraGrid.Columns;

namespace QUAVORIX.Admin
{
	public partial class TransactionsForm : FormBase
	{
		#region Codice delle variabili

		/// <summary>
		/// Values start at 0, so an unassigned DeleteResult reads as OperationExecuted.
		/// </summary>
		public enum DeleteResult
		{
			OperationExecuted,
			OperationAborted,
			TillNotInNetwork,
			P2PNotPresent,
			Exception
		}

		private delegate void PrintReceiptDelegate(string job);
		public enum QUAVORIXNodes
		{
			/// <summary>
			/// Numbering starts at 1, so Articles is 2 through Taxes at 6, and the default value 0
			/// matches no member.
			/// </summary>
			Transaction = 1,
			Articles,
			Payments,
			Discounts,
			Promotions,
			Taxes
		}
		#endregion
	}
}
