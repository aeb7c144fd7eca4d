namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
	/// <summary>
	/// This interface defines a (Distribution) Downloader.
	/// </summary>
	public interface IDistributionDownload : ITaskRunner
	{
		/// <summary>
		/// Attempts a download for the given item and reports success as a boolean rather than
		/// throwing.
		/// </summary>
		bool TryDownload<T>(T t);
		/// <summary>
		/// Cleans up downloaded data, taking the cancellation manager so the cleanup can observe a
		/// pending cancel.
		/// </summary>
		bool TryCleanUp(ICancellationTokenManager ctm);
	}
}
