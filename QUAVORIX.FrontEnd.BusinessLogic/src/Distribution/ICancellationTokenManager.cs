using System.Threading;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	/// <summary>
	/// This interface defines a (Distribution File Download) CancellationTokenManger.
	/// </summary>
	public interface ICancellationTokenManager
	{
		/// <summary>
		/// Gets the cancellation token.
		/// </summary>
		/// <value>
		/// The token.
		/// </value>
		CancellationToken Token { get; }
		/// <summary>
		/// Gets a value indicating whether [cancellation requested].
		/// </summary>
		/// <value>
		///   <c>true</c> if [cancellation requested]; otherwise, <c>false</c>.
		/// </value>
		bool CancellationRequested { get; }
		/// <summary>
		/// Cancels this instance.
		/// </summary>
		void Cancel();
	}
}
