/*
 * Tracks running tasks together with their cancellation managers so they can be cancelled and
 * awaited as a group. AddRunningTask registers a pair, and a continuation drops it when its task
 * ends. AbortRunningTaskes cancels every registered manager, then waits up to a timeout for the
 * tasks to end. One lock object guards the list in all three places that touch it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class TaskRunner : ITaskRunner
    {
        #region Fields
        private object _syncObj = new object();
        private List<RunningTaskContainer> _runningTasks = new List<RunningTaskContainer>();
        #endregion


        #region Methods
        public void AddRunningTask(Task task, ICancellationTokenManager ctm)
        {
            lock (_syncObj)
            {
                var runningTask = new RunningTaskContainer(task, ctm);
                _runningTasks.Add(runningTask);

                // The continuation takes the same lock, so it cannot remove the entry before this
                // Add has finished.
                task.ContinueWith(x =>
                {
                    lock (_syncObj)
                    {
                        _runningTasks.Remove(runningTask);
                    }
                });
            }
        }

        public void AbortRunningTaskes(int millisecondsTimeout)
        {
            lock (_syncObj)
            {
                Trace.Trc($"## Distribution manager, aborting {_runningTasks.Count} running task");

                // The managers are copied to a list before cancelling, and each must be a
                // CancellationTokenManager or the cast throws.
                foreach (var x in _runningTasks.Select(x => x.Ctm).ToList())
                {
                    ((CancellationTokenManager)x).Cancel();
                }

                // The wait returns when all tasks have ended, in any state, or the timeout passes.
                // The lock is held for the whole wait, so completing tasks cannot remove themselves
                // until it returns.
                Task.WhenAll(_runningTasks.Select(x => x.Task).ToArray())
                    .ContinueWith(_ => { }, TaskScheduler.Default)
                    .Wait(millisecondsTimeout);
            }
        }

        /// <summary>
        /// A null manager counts as not cancelled.
        /// </summary>
        public bool IsCancellationRequested(ICancellationTokenManager ctm)
        {
            return ctm != null && ctm.CancellationRequested;
        }
        #endregion

        internal class RunningTaskContainer
        {
            public Task Task;
            public ICancellationTokenManager Ctm;

            public RunningTaskContainer(Task task, ICancellationTokenManager ctm)
            {
                Task = task;
                Ctm = ctm;
            }
        }

    }
}
