using System;

namespace QUAVORIX.Core.DataClasses
{
	[DbTable("sysparam_rounded_payments")]
	public class DbSysParamRoundedPayments : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("payment_id")]
		public int PaymentID;
	}
}
