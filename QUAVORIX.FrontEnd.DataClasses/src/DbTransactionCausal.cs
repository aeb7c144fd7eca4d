/*
 * Declares a transaction causal from transaction_causals, with flags for whether a comment is
 * required and whether it is included in statistics.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("transaction_causals")]
    public class DbTransactionCausal : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("comment_required")]
        public bool CommentRequired;
        [DbField("in_statistics")]
        public bool InStatistics;
    }
}
