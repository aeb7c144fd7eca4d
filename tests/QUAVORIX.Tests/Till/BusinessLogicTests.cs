using System;
using QUAVORIX.FrontEnd.DataClasses;
using Xunit;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till's business logic (128) as the program assembles and starts it (TillFixture), driven
	/// through its key processing and public methods as the till's forms call them.
	/// </summary>
	public class BusinessLogicTests : IClassFixture<TillFixture>
	{
		private readonly TillFixture _till;

		public BusinessLogicTests(TillFixture till)
		{
			_till = till;
		}

		[Fact]
		public void LoginRefusedWithWrongCode()
		{
			_till.UI.Messages.Clear();
			_till.UI.KeypadAnswers.Enqueue("1");
			_till.UI.KeypadAnswers.Enqueue("9999");
			_till.BL.OperatorLogin();
			Assert.Null(_till.BL.CurrentOperator);
			Assert.Contains("Invalid usercode or password", _till.UI.Messages);
		}
	}
}
