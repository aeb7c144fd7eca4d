using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using Xunit;

namespace QUAVORIX.Tests.Till
{
	public class ZDebugTests : IClassFixture<CoordinatorFixture>
	{
		private readonly CoordinatorFixture _till;
		public ZDebugTests(CoordinatorFixture till) { _till = till; }

		[Fact]
		public void Debug()
		{
			_till.Press(_till.WaitFor(() => _till.Button("Login", "LogoForm"), "login button"));
			Form keypad = null;
			foreach (string code in new[] { "1", "1234" })
			{
				Form previous = keypad;
				keypad = _till.WaitFor(() => _till.OpenForm("NumericKeypadForm") is Form f && f != previous ? f : null, "keypad for " + code);
				foreach (char digit in code)
					_till.Press(_till.Button(digit.ToString(), "NumericKeypadForm"));
				_till.Press((IButtonControl)keypad.GetType().GetField("btnEnter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keypad));
			}
			_till.WaitFor(() => _till.BL.CurrentOperator, "operator logged in");
			System.Threading.Thread.Sleep(3000);
			string r = _till.OnUi(() =>
			{
				var bl = _till.BL;
				bl.ProcessKey(new KeyData(KeyData.KeyArticle, 1) { ArticleCode = "1" });
				bl.ProcessKey(new KeyData(KeyData.KeyTotal));
				var tr = bl.CurrentTransaction;
				string pre = "items=" + tr.GetTransactionItems<TransArticle>(false).Count() + " topay=" + tr.AmountToPay() + " beforeAdd=" + bl.PM.BeforeAddPayment(bl.DB.GetPaymentByID(1))
					+ " subs=" + typeof(BLogic).GetMethod("CheckSubsidyAmounts", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(bl, new object[] { tr })
					+ " vdiff=" + typeof(Transaction).GetMethod("CheckVoucherDifference", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(tr, new object[] { bl, false }) + " ";
				var m = typeof(Transaction).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).First(x => x.Name == "InternalAddPayment" && x.GetParameters()[2].ParameterType.Name == "LocalDBClassBase");
				object res = m.Invoke(tr, new object[] { bl, 1, null, tr.GetDecimalBuffer(), null });
				var t = res.GetType();
				return pre + "ok=" + t.GetProperty("IsSuccessful").GetValue(res) + " msg=" + t.GetProperty("ResultMessage").GetValue(res) + " type=" + t.GetProperty("MessageType").GetValue(res);
			});
			Assert.True(false, r + "\n" + string.Join("\n", _till.Messages));
		}
	}
}
