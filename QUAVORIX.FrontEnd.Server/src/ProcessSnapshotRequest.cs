using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A snapshot request together with the tables to copy for it.
    /// </summary>
    [Serializable]
    public class ProcessSnapshotRequest : SnapshotRequest
    {
        public List<RequestTableSnapshotData> Tables;

        public ProcessSnapshotRequest(SnapshotRequest request, List<RequestTableSnapshotData> tables)
            : base(request)
        {
            Tables = tables;
        }
    }
}
