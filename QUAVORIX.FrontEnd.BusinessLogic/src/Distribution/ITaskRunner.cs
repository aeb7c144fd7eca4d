using System.Threading.Tasks;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	/// <summary>
	/// This interface defines a TaskRunner.
	/// </summary>
	public interface ITaskRunner
	{
		/// <summary>
		/// Registers a task together with the cancellation manager that can stop it.
		/// </summary>
		void AddRunningTask(Task task, ICancellationTokenManager ctm);
		/// <summary>
		/// Aborts the registered tasks, waiting at most the given number of milliseconds.
		/// </summary>
		void AbortRunningTaskes(int millisecondsTimeout);
		/// <summary>
		/// Reports whether cancellation was requested through the given manager.
		/// </summary>
		bool IsCancellationRequested(ICancellationTokenManager ctm);
	}
}
