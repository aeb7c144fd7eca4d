/*
 * Runs the per-group download for every distribution group returned by GetDistributionGroups. Each
 * group ID is handed, with the shared cancellation manager and file prefix, to the injected
 * item-type downloader. Cleanup is not done per group; it is passed once to that same downloader.
 * Both entry points go through TryExecute, so exceptions end as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistributionGroupItemDsGr : DistributionGroupBase, IDistributionDownload, ITaskRunner {
        #region Nested Classes
        public class DownloadParams {
            #region Properties
            public ICancellationTokenManager Ctm { get; private set; }
            public string DistrGroupFilePrefix { get; private set; }

            #endregion

            #region CTors
            public DownloadParams(ICancellationTokenManager ctm, string distrGroupFilePrefix) {
                Ctm = ctm;
                DistrGroupFilePrefix = distrGroupFilePrefix;
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// Receives one DistributionGroupItemType.DownloadParams per group.
        /// </summary>
        IDistributionDownload _distributionGrpItemType;

        #region Ctors
        public DistributionGroupItemDsGr(IDistributionGroupRepository repository, IDistributionDownload distributionGrpItemType) : base(repository) {
            _distributionGrpItemType = distributionGrpItemType;
        }
        #endregion

        #region IDistributionDownload
        public bool TryDownload<T>(T dp) {
            return TryExecute<DownloadParams, bool>(Download, dp as DownloadParams);
        }

        protected bool Download(DownloadParams dp) {
            bool result = true;
            if (dp == null) { throw new Exception("DistributionGrpItemDsGr: DownloadParam null"); }
            if (Repository == null) { throw new Exception("Download group repository is null during download"); }

            // A null list throws, which TryExecute turns into false, while an empty list downloads
            // nothing and returns true.
            List<QUAVORIX.Core.DataClasses.DbDistributionGroup> ldg = Repository.GetDistributionGroups()?.ToList();
            if (ldg == null) { throw new Exception("Download group distributionGroups is null during download"); }

            Trace.Trc($"## Distribution group, Download {ldg.Count()} distribution groups");
            foreach (QUAVORIX.Core.DataClasses.DbDistributionGroup dg in ldg) {
                // Cancellation returns false at once, even when earlier groups succeeded.
                if (IsCancellationRequested(dp.Ctm)) { return false; }

                DistributionGroupItemType.DownloadParams itemTypeDP = new DistributionGroupItemType.DownloadParams(dp.Ctm, dp.DistrGroupFilePrefix, dg.ID);
                // &= does not short-circuit, so later groups still download after one fails. For
                // example, results true, false, true give false.
                result &= _distributionGrpItemType.TryDownload(itemTypeDP);
            }


            return result;
        }
        /// <summary>
        /// Must be TryExecute
        /// </summary>
        public bool TryCleanUp(ICancellationTokenManager ctm) => TryExecute<ICancellationTokenManager, bool>(CleanUp, ctm);

        /// <summary>
        /// Forwards to the injected downloader's TryCleanUp once, covering all groups together.
        /// </summary>
        protected bool CleanUp(ICancellationTokenManager ctm) => _distributionGrpItemType.TryCleanUp(ctm);
        #endregion
    }
}
