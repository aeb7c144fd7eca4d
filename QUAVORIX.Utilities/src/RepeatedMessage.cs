/*
 * Shows a warning text again and again on a timer, through a single process-wide instance. The
 * first StartRepeatedMessage call creates the instance and its timer. Later calls only append
 * their message to the shared text, so their callbacks and timings are ignored until
 * DisposeRepeatedMessage stops the timer and clears the instance.
 */
using System;
using System.Threading;

namespace QUAVORIX.Utilities
{
	public class RepeatedMessage
	{
		private static object _instanceLocker;

		private static object _timerLocker;

		private static RepeatedMessage _instance;

		private static string _fullmessage;

		private System.Threading.Timer _repeatMessageTimer;

		static RepeatedMessage()
		{
			RepeatedMessage._instanceLocker = new object();
			RepeatedMessage._timerLocker = new object();
			RepeatedMessage._instance = null;
			RepeatedMessage._fullmessage = null;
		}

		private RepeatedMessage(Action<string> warningInformationMethod, Action warningCloseMethod, int timerStartSeconds, int timerPeriodSeconds, int messagePersistanceMilliseconds)
		{
			// Each tick shows the accumulated text, waits messagePersistanceMilliseconds, then
			// always calls the close action. TryEnter drops a tick that arrives while a previous
			// one is still showing. With the defaults, the first showing is at 10 s and it repeats
			// every 30 s, each lasting 3.5 s.
			this._repeatMessageTimer = new System.Threading.Timer((object s) => {
				if (Monitor.TryEnter(RepeatedMessage._timerLocker))
				{
					try
					{
						warningInformationMethod(RepeatedMessage._fullmessage);
						Thread.Sleep(messagePersistanceMilliseconds);
					}
					finally
					{
						warningCloseMethod();
						Monitor.Exit(RepeatedMessage._timerLocker);
					}
				}
			}, null, timerStartSeconds * 1000, timerPeriodSeconds * 1000);
		}

		public static void DisposeRepeatedMessage()
		{
			lock (RepeatedMessage._instanceLocker)
			{
				if (RepeatedMessage._instance != null)
				{
					RepeatedMessage._instance.ReleaseResources();
					RepeatedMessage._instance = null;
				}
			}
		}

		private void ReleaseResources()
		{
			// Monitor locks are re-entrant, so this lock nested inside DisposeRepeatedMessage's
			// lock does not deadlock.
			lock (RepeatedMessage._instanceLocker)
			{
				if (this._repeatMessageTimer != null)
				{
					this._repeatMessageTimer.Dispose();
					this._repeatMessageTimer = null;
				}
			}
		}

		public static void StartRepeatedMessage(string message, Action<string> showMessageMethod, Action<string> warningInformationMethod, Action warningCloseMethod, int timerStartSeconds = 10, int timerPeriodSeconds = 30, int messagePersistanceMilliseconds = 3500)
		{
			lock (RepeatedMessage._instanceLocker)
			{
				// The immediate display runs on every call, even when the repeating timer already
				// exists.
				if (showMessageMethod != null)
				{
					showMessageMethod(message);
				}
				if (RepeatedMessage._instance == null)
				{
					// A fresh start replaces any text left over from before a dispose.
					RepeatedMessage._fullmessage = message;
					RepeatedMessage._instance = new RepeatedMessage(warningInformationMethod, warningCloseMethod, timerStartSeconds, timerPeriodSeconds, messagePersistanceMilliseconds);
				}
				else
				{
					// Appended messages are joined by newlines, so "A" followed by "B" repeats as
					// "A\nB".
					RepeatedMessage._fullmessage = RepeatedMessage._fullmessage + "\n" + message;
				}
			}
		}
	}
}
