/*
 * Polls an Updater on a System.Threading.Timer and downloads synchronously when it reports
 * updates. Start schedules a tick one second later, and that first tick resets the timer so later
 * ticks come every PollInterval. Stop suspends the timer. Subscribers to UpdateAvailable can set
 * abortDownload to skip the download.
 */
using System;
using System.Threading;

namespace QUAVORIX.Update.Components
{
	class Poller
	{
		private readonly Updater updater;
		private System.Threading.Timer pollTimer;
		private bool inside;
        private bool firstStart;

        public delegate void UpdateAvailableEvent (ref bool abortDownload, ref bool restartPoller);
        public event UpdateAvailableEvent UpdateAvailable;

        private void OnUpdateAvailable(ref bool abortDownload, ref bool restartPoller)
        {
            if (UpdateAvailable != null)
            {
                UpdateAvailable(ref abortDownload, ref restartPoller);
            }
        }

	    private int initialPollInterval = 15000;
	    /// <summary>
	    /// Both intervals are set and read in seconds but stored in milliseconds, so PollInterval =
	    /// 300 stores 300000. A zero in either makes Start return without scheduling anything.
	    /// </summary>
	    public int InitialPollInterval
	    {
            get { return initialPollInterval/1000; }
            set { initialPollInterval = value*1000; }
	    }

        private int pollInterval = 5*60*1000;
        public int PollInterval
		{
            get { return pollInterval/1000; }
            set { pollInterval = value*1000; }
		}

		public Poller(Updater upd)
		{
			updater = upd;
		}

		public void Start()
		{
			if (pollInterval == 0 || initialPollInterval == 0)
			{
				return;
			}

			if (pollTimer == null)
			{
				pollTimer = new System.Threading.Timer(RunTimer, null, 1000, initialPollInterval);
			}
			else
			{
				pollTimer.Change(1000, pollInterval);
			}
            firstStart = true;
		}

        public void Stop()
        {
            if (pollTimer != null)
            {
                // A due time of -1 disables the timer, and a later Start resumes it through
                // Change.
                pollTimer.Change(-1, initialPollInterval);
            }
        }

		private void RunTimer(object o)
		{
			// Skips any tick that arrives while a previous one is still checking or downloading,
			// so runs do not overlap.
			if (inside)
			{
				return;
			}
			try
			{
				inside = true;
                if (firstStart)
                {
                    pollTimer.Change(pollInterval, pollInterval);
                    firstStart = false;
                }
				if (updater.CheckForUpdates())
				{
					updater.Trace("New updates available");
                    bool abortDownload = false;
                    bool restartPoller = false;

                    OnUpdateAvailable(ref abortDownload, ref restartPoller);
					if (!abortDownload)
					{
						updater.DownloadNewVersionSync();
					}
				}
			}
			catch (Exception ex)
			{
				updater.Trace("Exception in Poller.RunTimer procedure: {0}", ex.Message);
			    // many errors may occur, but at least one of them is
				// There is a problem with a method called by our thread,
				// so we need to catch exception and carry on
			}
			finally
			{
				inside = false;
			}
		}
	}
}
