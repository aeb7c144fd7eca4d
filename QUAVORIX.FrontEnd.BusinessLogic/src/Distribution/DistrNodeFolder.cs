/*
 * A folder node in the cleanup tree, whose own name is taken as the owner code. CheckIsUsed keeps
 * only the rows with that code, checks every child against them, and marks the folder used if any
 * child is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistrNodeFolder : DistrNode {
        #region Properties
        public string OwnerCode { get; protected set; }

        #endregion
        #region Ctors
        public DistrNodeFolder(string node) : base(node) {
            DirectoryInfo di = new DirectoryInfo(node);
            OwnerCode = di.Name;
        }
        #endregion

        #region Public Methods
        public override void CheckIsUsed(List<DistributionFile.DownloadParams.MediaParams> fileCollection) {
            List<DistributionFile.DownloadParams.MediaParams> lm = fileCollection.Where(x => x.OwnerCode == this.OwnerCode).ToList();
            foreach (DistrNode dn in Childs) { dn.CheckIsUsed(lm); }
            IsUsed = Childs.Any(x => x.IsUsed);
        }
        public override bool CanDelete() {
            // True for an empty folder too, since All over no children is true.
            return Childs.All(x => !x.IsUsed);
        }

        public override void Delete() {
            if (DeleteAllowedByPath) {
                Trace.Trc($"## Distribution , delete " + NodeName);
                try {
                    // This delete is not recursive, so it fails if anything remains, for example a
                    // file whose deletion failed, and that error is logged.
                    Directory.Delete(NodeName);
                } catch (Exception ex) {
                    Trace.LogException(ex, "Distribution media, error deleting folder " + NodeName, false);
                }
            } else {
                Trace.Trc($"## Distribution , try to delete " + NodeName + " !!");
            }
        }
        #endregion Public Methods
    }
}
