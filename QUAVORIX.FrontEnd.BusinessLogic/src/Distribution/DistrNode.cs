/*
 * Models a folder tree on disk so unused distribution files can be removed. LoadChilds builds the
 * tree from a directory, the subclasses' CheckIsUsed marks nodes against the expected files, and
 * CleanUp deletes unused nodes bottom-up. Each Delete first checks DeleteAllowedByPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    [System.Diagnostics.DebuggerDisplay("nodeName = {NodeName}, count = {Childs.Count}")]
    public abstract class DistrNode : IDistrNode {

        #region Properties
        public string NodeName { get; set; }
        public bool IsUsed { get; set; }
        public bool IsRoot { get; set; }
        public List<IDistrNode> Childs { get; set; }
        protected List<string> _deletableFolders = new List<string> { "medias", "articles", "menus" };
        #endregion

        #region Ctors
        public DistrNode() {
            IsUsed = true;
            IsRoot = false;
            Childs = new List<IDistrNode>();
        }
        public DistrNode(string nodeName) : this() {
            NodeName = nodeName;
        }
        #endregion

        #region Abstract Methods
        public abstract void CheckIsUsed(List<DistributionFile.DownloadParams.MediaParams> fileCollection);
        public abstract bool CanDelete();
        public abstract void Delete();
        #endregion

        #region Public Methods
        protected bool DeleteAllowedByPath {
            get {
                // Lists directory names in lower case from the drive root down. A folder node
                // starts at its parent, so C:\data\Medias\000000012 gives c:\, data, medias and
                // may be deleted, while C:\data\Medias gives c:\, data and may not.
                List<string> func(DirectoryInfo di) {
                    List<string> rl = new List<string>();
                    if (di.Parent != null) { rl = func(di.Parent); }
                    rl.Add(di.Name.ToLower());
                    return rl;
                }

                FileInfo fi = new FileInfo(NodeName);
                List<string> folderList = func(new DirectoryInfo(fi.DirectoryName));
                return _deletableFolders.Any(x => folderList.Contains(x));
            }
        }

        /// <summary>
        /// Subfolders, each fully loaded, are added before files, and a second call appends
        /// duplicates.
        /// </summary>
        public void LoadChilds() {

            foreach (string s in Directory.GetDirectories(NodeName).ToList()) {
                IDistrNode dnd = new DistrNodeFolder(s);
                dnd.LoadChilds();
                Childs.Add(dnd);
            }
            foreach (string f in Directory.GetFiles(NodeName).ToList()) {
                IDistrNode file = new DistrNodeFile(f);
                Childs.Add(file);
            }
        }
        /// <summary>
        /// Children are cleaned first, so a folder is emptied before its own Delete runs. The root
        /// is never deleted, and a child that is not a DistrNode makes the cast throw.
        /// </summary>
        public void CleanUp() {
            foreach (IDistrNode dn in Childs) { ((DistrNode)dn).CleanUp(); }
            if (!IsRoot && CanDelete()) { Delete(); }
        }
        #endregion
    }
}
