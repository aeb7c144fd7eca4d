/*
 * Reprints an invoice for a transaction chosen through a country-built filter that keeps only
 * invoiced transactions. PrintInvoice gets true here, where F32 passes false. It returns the
 * chosen transaction number through its first out parameter, and that number goes into the
 * PrintDuplicate audit entry. The function needs ReprintTransaction and passes function number 33
 * to the base.
 */
using System;
using System.Runtime.InteropServices;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
	internal class F33RePrintInvoiceByTransNum : F3xBase
	{
		#region Constructor

		internal F33RePrintInvoiceByTransNum(BLogic bl, int templateId) : base(bl, 33, templateId) { }

		#endregion Constructor

		#region Override Members

		protected override string _functionTillPermission
		{
			get
			{
				return "ReprintTransaction";
			}
		}

		/// <summary>
		/// Only invoiced transactions can be picked, and they are printed as storno. The chosen
		/// number is audited on success.
		/// </summary>
		protected override bool ExecuteFunction(ref Transaction transaction)
		{
            ITransactionFilter filter = _bl.MC.BuildTransactionFilter(_bl);
            Func<TransactionListElement, bool> filterMethod = filter.FilterDelegateInvoiced;

			// transNum is read only after a true result, and the second out value is discarded.
			bool result = PrintInvoice(true, filter, filterMethod, _functionParameter, out var transNum, out _);
			if(result)
			{
				_bl.AuditLogManager.Log(null, transNum, System.DateTime.Now, LogActivityType.FrontEnd, LogActivity.PrintDuplicate,
					"Invoice reprinted by transaction number (F33)", _bl.CurrentOperator?.ID, _bl.GetProductVersion());
			}
			return result;
		}

		protected override bool _logFunction { get { return true; } }

		#endregion Override Members
	}
}
