/*
 * Entry point for a distribution group run. Download checks the repository and the
 * distribution_groups table, reads the group file prefix from the system parameters and starts the
 * per-group downloader. It then raises DownloadCompleteEvent with Succeess, Cancel or Fail.
 * TryCleanUp forwards to that downloader's cleanup and does not raise the event.
 */
using System;
using System.Threading.Tasks;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistributionGroupManager : DistributionGroupBase, IDistributionDownload, ITaskRunner {
        public delegate void DownloadCompleteDelegate(TaskResult taskResult);
        public event DownloadCompleteDelegate DownloadCompleteEvent;

        IDistributionDownload _distributionGrpItemDsGr;

        #region Ctors
        public DistributionGroupManager(IDistributionGroupRepository repository, IDistributionDownload distributionGrpItemDsGr) : base(repository) {
            _distributionGrpItemDsGr = distributionGrpItemDsGr;
        }
#endregion

#region IDistributionDownload
        /// <summary>
        /// The argument must be an ICancellationTokenManager; anything else arrives as null.
        /// </summary>
        public bool TryDownload<T>(T ctm) {
            return TryExecute<ICancellationTokenManager, bool>(Download, ctm as ICancellationTokenManager);
        }

        protected bool Download(ICancellationTokenManager ctm) {
            TaskResult taskResult;
            bool result = false;
            try {
                Trace.Trc("## Distribution group, starting download");
                if (Repository == null) { throw new Exception("Download group repository is null during download"); }
                if (!Repository.TableExists("distribution_groups")) { throw new Exception("## Missing tables for media distribution"); }

                QUAVORIX.Core.DataClasses.DbSystemParameters sp = Repository.GetSystemParameters();
                // A missing prefix throws before any download starts, and the finally block still
                // reports Fail.
                if (string.IsNullOrEmpty(sp.DistributionGroupFilePrefix)) { throw new Exception("Distribution group file prefix not defined"); }
                DistributionGroupItemDsGr.DownloadParams itemDb = new DistributionGroupItemDsGr.DownloadParams(ctm, sp.DistributionGroupFilePrefix);
                result = _distributionGrpItemDsGr.TryDownload(itemDb);

                Trace.Trc("## Distribution group, download completed");
            } finally {
                // If an exception escapes, result is still false here, so the event reports Fail
                // while the exception travels on to TryExecute, which returns false.
                taskResult = TaskResult.Fail;
                if (!result) {
                    taskResult = TaskResult.Fail;
                } else if (ctm.CancellationRequested) {
                    taskResult = TaskResult.Cancel;
                } else if (result) {
                    taskResult = TaskResult.Succeess;
                }
                // The event runs on a separate task, so handlers may run after Download has
                // returned, and their exceptions do not reach this method.
                Task.Factory.StartNew(() => { DownloadCompleteEvent?.Invoke(taskResult); });
            }
            return result;
        }

        public bool TryCleanUp(ICancellationTokenManager ctm) => TryExecute < ICancellationTokenManager, bool>(_distributionGrpItemDsGr.TryCleanUp, ctm);
        #endregion
    }
}
