/*
 * Exception thrown when two transaction items can't be joined for printing; it keeps both items
 * and puts their descriptions in the message.
 */
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.PrintJoin
{
	public class NotJoinableException : ApplicationException
	{
		public TransItem A;
		public TransItem B;
		public NotJoinableException(BLogic bl, TransItem a, TransItem b, Exception exc = null)
			: base("Could not join for print '" + a.GetDescription(bl) + "' and '" + b.GetDescription(bl) + "'", exc)
		{
			A = a;
			B = b;
		}
	}
}
