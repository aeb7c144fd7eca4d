/*
 * A file node in the cleanup tree counts as used when its file name matches an AssignedFilename in
 * the list its folder hands down. When unused and below an allowed folder, it deletes the file and
 * logs any error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistrNodeFile : DistrNode {

        #region Ctors
        public DistrNodeFile(string node) : base(node) { }
        #endregion

        #region Public Methods
        public override void CheckIsUsed(List<DistributionFile.DownloadParams.MediaParams> fileCollection) {
            IsUsed = fileCollection.Any(x => x.AssignedFilename == rp(this.NodeName));
        }
        public override bool CanDelete() {
            return !IsUsed;
        }

        public override void Delete() {
            if (DeleteAllowedByPath) {
                Trace.Trc($"## Distribution media, delete " + NodeName);
                try {
                    File.Delete(NodeName);
                } catch (Exception ex) {
                    Trace.LogException(ex, "Distribution media, error deleting folder " + NodeName, false);
                }
            }
        }
        #endregion Public Methods
        /// <summary>
        /// Keeps only the file name, so the comparison ignores directories and is case-sensitive.
        /// </summary>
        internal static string rp(string s) => new FileInfo(s).Name;
    }
}
