/*
 * Handles one distribution group's media for each of the three query factories in
 * _mediaAttributes, and removes local files that no row references. Download turns each row into a
 * DistributionFile MediaParams and passes it to the injected file downloader. The local folder
 * comes from the repository, and the remote folder sits under the group file prefix. CleanUp
 * builds a DistrNode tree for each factory folder, marks nodes against that factory's rows and
 * deletes the unused ones. Owner folders are named by the owner ID padded to nine digits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistributionGroupItemType : DistributionGroupBase, IDistributionDownload, ITaskRunner {
        #region Nested Classes
        public class DownloadParams {
            #region Properties
            public ICancellationTokenManager Ctm { get; private set; }
            public string DistrGroupFilePrefix { get; private set; }
            public int DistributionGroupID { get; private set; }

            #endregion

            #region CTors

            /// <summary>
            /// Invoked for single distibution set
            /// </summary>
            public DownloadParams(ICancellationTokenManager ctm, string distrGroupFilePrefix, int distributionGroupID) {
                Ctm = ctm;
                DistrGroupFilePrefix = distrGroupFilePrefix;
                DistributionGroupID = distributionGroupID;
            }
            #endregion
        }
        #endregion

        IDistributionDownload _distributionItemFile;
        /// <summary>
        /// Factories are processed in this order for both download and cleanup, and each supplies
        /// its own table, path prefix and queries.
        /// </summary>
        List<IDistrGroupQueryFactory> _mediaAttributes = new List<IDistrGroupQueryFactory> { new DistrGroupQueryFactoryArticle(), new DistrGroupQueryFactoryMenu(), new DistrGroupQueryFactoryDistrGrp() };

        #region Ctors
        public DistributionGroupItemType(IDistributionGroupRepository repository, IDistributionDownload distributionItemFile) : base(repository) {
            _distributionItemFile = distributionItemFile;
        }
        #endregion

        #region IDistributionDownload
        public bool TryDownload<T>(T dp) {
            return TryExecute<DownloadParams, bool>(Download, dp as DownloadParams);
        }

        protected bool Download(DownloadParams dp) {
            bool result = true;
            if (dp == null) { throw new Exception("DistributionGrpItemType: DownloadParam null"); }

            Trace.Trc(String.Format($"## Distribution group, Download distribution groups {dp.DistributionGroupID}"));
            if (Repository == null) { throw new Exception("Download group repository is null during cleanup"); }
            // Checked before the loops, so a request made earlier returns false without querying.
            if (IsCancellationRequested(dp.Ctm)) { return false; }
            foreach (IDistrGroupQueryFactory maItem in _mediaAttributes) {
                // Null means the factory's table does not exist. The throw skips the remaining
                // factories, and TryExecute returns false.
                List<DbGroupContainer> lcm = Repository.GetDistrGroupMediaCollection(maItem, dp.DistributionGroupID)?.ToList();
                if (lcm == null ) { throw new Exception($"Unable to get data for distribution set with ID {dp.DistributionGroupID}"); }
                foreach (DbGroupContainer dbm in lcm) {
                    if (IsCancellationRequested(dp.Ctm)) { return false; }
                    // Stops with false once the repository reports neither Online nor
                    // ConnectSendActive.
                    if (!Repository.Online && !Repository.ConnectSendActive) { return false; }

                    if (dbm.OwnerId <= 0) { throw new Exception("Download group repository invalid ItemId "); }
                    string ownerCode = GetOwnerCode(dbm.OwnerId);

                    // Local directory
                    string prefix = Path.Combine(maItem.PathPrefix, ownerCode);
                    DistributionFile.DownloadParams.MediaParams mediaParams = new DistributionFile.DownloadParams.MediaParams(
                        dbm.OwnerId,
                        ownerCode,
                        Repository.GetDistributionSubdirectory(prefix),
                        Path.Combine(dp.DistrGroupFilePrefix, prefix),
                        dbm.AssignedFilename,
                        dbm.FileCRC,
                        dbm.FileSize);

                    DistributionFile.DownloadParams itemDP = new DistributionFile.DownloadParams(dp.Ctm, mediaParams);
                    // &= keeps downloading later rows after a file fails.
                    result &= this._distributionItemFile.TryDownload(itemDP);
                }
            }
            return result;
        }

        /// <summary>
        /// Must be TryExecute
        /// </summary>
        public bool TryCleanUp(ICancellationTokenManager ctm) => TryExecute<ICancellationTokenManager, bool>(CleanUp, ctm);

        protected bool CleanUp(ICancellationTokenManager ctm) {
            Trace.Trc("## Distribution group by ItemType, start cleanup");

            if (Repository == null) { throw new Exception("Download group repository is null during cleanup"); }
            if (!Repository.TableExists("distribution_groups")) { throw new Exception("## Missing tables for media distribution"); }

            foreach (IDistrGroupQueryFactory maItem in _mediaAttributes) {
                Trace.Trc("## Distribution group, start cleanup " + maItem.PathPrefix);
                if (IsCancellationRequested(ctm)) { return false; }
                // One root is built per factory folder, and IsRoot keeps CleanUp from deleting
                // that folder itself.
                IDistrNode rootNode = new DistrNodeFolder(Repository.GetDistributionSubdirectory(maItem.PathPrefix)) { IsRoot = true };
                if (Directory.Exists(rootNode.NodeName)) {
                    rootNode.LoadChilds();
                    // For DistrGroupQueryFactoryDistrGrp this returns the rows of every group, not
                    // one group's, so a file is kept if any group references it.
                    List<DbGroupContainer> lcm = Repository.GetMediaCollection(maItem)?.ToList();
                    if (lcm == null) { throw new Exception("Unable to load files from database"); }
                    // All rows are checked before any node is marked, so a bad owner stops cleanup
                    // of this factory and of the factories after it.
                    if (lcm.Any(x => x.OwnerId <= 0)) { throw new Exception("Download group repository invalid owwer for " + maItem.PathPrefix); }

                    // The node checks read only OwnerCode and AssignedFilename, so folders are
                    // left empty and CRC and size are set to 0.
                    List<DistributionFile.DownloadParams.MediaParams> lm = new List<DistributionFile.DownloadParams.MediaParams>(lcm.Select(item =>
                        new DistributionFile.DownloadParams.MediaParams(item.OwnerId, GetOwnerCode(item.OwnerId), "", "", item.AssignedFilename, 0, 0)));
                    // The root itself is never checked. Each owner folder filters the list to its
                    // own name, so a file is kept only under the matching owner folder.
                    foreach (DistrNode rn in rootNode.Childs) {
                        if (IsCancellationRequested(ctm)) { return false; }
                        rn.CheckIsUsed(lm);
                    }
                    Trace.Trc("## Distribution group, start delete unused " + maItem.PathPrefix + ", root: " + rootNode.NodeName);
                    rootNode.CleanUp();
                    Trace.Trc("## Distribution group, compl delete unused " + maItem.PathPrefix + ", root: " + rootNode.NodeName);
                } else {
                    Trace.Trc("## Distribution group, cleanup " + maItem.PathPrefix + ", folder does not exists");
                }
            }
            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Pads to nine digits, so 12 becomes 000000012 and 1234567890 stays at ten digits. Cleanup
        /// compares folder names with these codes, so both paths must use this format.
        /// </summary>
        protected string GetOwnerCode(int ownerId) {
            return string.Format("{0:000000000}", ownerId);
        }
        #endregion
    }
}
