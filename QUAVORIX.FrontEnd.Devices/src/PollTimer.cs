using System;
using System.Threading;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Devices
{
    /// <summary>
    /// Polls a device: once started, calls the callback after <c>dueTime</c> ms and then every
    /// <c>period</c> ms, counted from the end of the previous call, so calls never overlap. It is
    /// created stopped. An exception of the callback is logged and polling goes on.
    /// </summary>
    public class PollTimer : IDisposable
    {
        private readonly TimerCallback callback;
        private readonly object state;
        private readonly string name;
        private readonly int dueTime;
        private readonly int period;
        private readonly Timer timer;
        private readonly object locker = new object();
        private volatile bool active;
        private bool disposed;
        private volatile Thread pollingThread;

        public PollTimer(TimerCallback callback, object state, string name, int dueTime, int period)
        {
            this.callback = callback;
            this.state = state;
            this.name = name;
            this.dueTime = dueTime;
            this.period = period;
            StopDelay = 1000;
            timer = new Timer(Tick, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>Milliseconds Stop(true) waits for a call in progress to end.</summary>
        public int StopDelay { get; set; }

        /// <summary>True between Start and Stop.</summary>
        public bool Active
        {
            get { return active; }
        }

        public void Start()
        {
            lock (locker)
            {
                if (disposed || active)
                {
                    return;
                }
                active = true;
                timer.Change(dueTime, Timeout.Infinite);
            }
        }

        public bool Stop()
        {
            return Stop(false);
        }

        /// <summary>
        /// Stops polling; with <paramref name="wait"/> also waits up to StopDelay ms for a call in
        /// progress to end, and returns false when it has not.
        /// </summary>
        public bool Stop(bool wait)
        {
            lock (locker)
            {
                active = false;
                if (!disposed)
                {
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
            if (!wait || pollingThread == Thread.CurrentThread)
            {
                return true;
            }
            DateTime end = DateTime.Now.AddMilliseconds(StopDelay);
            while (pollingThread != null)
            {
                if (DateTime.Now > end)
                {
                    Trace.Trc("PollTimer {0}: poll still running after {1} ms", name, StopDelay);
                    return false;
                }
                Thread.Sleep(10);
            }
            return true;
        }

        private void Tick(object unused)
        {
            if (!active)
            {
                return;
            }
            pollingThread = Thread.CurrentThread;
            try
            {
                callback(state);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                pollingThread = null;
                lock (locker)
                {
                    if (active && !disposed)
                    {
                        timer.Change(period, Timeout.Infinite);
                    }
                }
            }
        }

        public void Dispose()
        {
            Stop(false);
            lock (locker)
            {
                disposed = true;
                timer.Dispose();
            }
        }
    }
}
