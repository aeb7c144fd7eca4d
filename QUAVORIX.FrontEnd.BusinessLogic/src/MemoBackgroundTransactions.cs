/*
 * Wraps a list of background transactions in a public field that is null until assigned.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	internal class MemoBackgroundTransactions
	{
		public List<BackgroundTransaction> List;
	}
}
