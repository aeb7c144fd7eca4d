/*
 * Sync result: the server's key lists grouped by outcome, plus TotalSent, counted locally after
 * success, and Error, whose non-empty value marks failure; the one-argument constructor builds
 * such a failure result.
 */
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMRespContent
    {
        public STMRespContent()
        {

        }
        public STMRespContent(string error)
        {
            Error = error;
        }
        public List<PK> created { get; set; }
        public List<PK> deleted { get; set; }
        public List<PK> updated { get; set; }
        public List<PK> notupdated { get; set; }
        public List<PK> unchanged { get; set; }
        public int TotalSent { get; set; }
        public string Error { get; set; }
    }
}
