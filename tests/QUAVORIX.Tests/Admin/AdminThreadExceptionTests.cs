// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Debug.Delegates;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// An error a form lets through reaches the Admin's thread exception handler; under Mono the
	/// handler gets no sender (no thread): the error is still traced (and shown), and the handler
	/// does not fail itself.
	/// </summary>
	public class AdminThreadExceptionTests
	{
		[Fact]
		public void AnErrorWithoutSenderIsTraced()
		{
			Exception logged = null;
			EventHandler<ExceptionLoggedEventArgs> caught = (sender, e) => logged = e.Exception;
			Trace.ExceptionLogged += caught;
			try
			{
				var error = new InvalidOperationException("a form's error");
				new Admin.Admin(false).OnThreadException(null, new ThreadExceptionEventArgs(error));
				Assert.Same(error, logged);
			}
			finally
			{
				Trace.ExceptionLogged -= caught;
			}
		}
	}
}
#endif
