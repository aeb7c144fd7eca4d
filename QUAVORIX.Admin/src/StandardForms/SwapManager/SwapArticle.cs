/*
 * Reads article swap rows through Globals queries built by interpolating values from the given
 * record: one specific pair, one-sided swaps pointing at an article, and every swap in which an
 * article takes either side.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.StandardForms.SwapManager
{
    public class SwapArticle : ISwapItem
    {
        public SwapArticle()
        {
        }

        public DbDataRecord GetRecord(DbDataRecord record)
        {
            return Globals.SelectRecord($@"SELECT * FROM article_swaps WHERE article_id = {record["ARTICLE_ID"]} AND swap_article_id ={ record["SWAP_ARTICLE_ID"]}");
        }

        /// <summary>
        /// Keeps only rows for which no other row swaps the same two article ids the other way
        /// round.
        /// </summary>
        internal DbDataTable GetOrphans(DbDataRecord record)
        {
            return Globals.SelectTable($@"SELECT * FROM article_swaps WHERE swap_article_id = {record.ID} AND " +
                "NOT EXISTS (SELECT * FROM article_swaps t2 WHERE article_swaps.article_id = t2.swap_article_id AND article_swaps.swap_article_id = t2.article_id)");
        }

        public DbDataTable GetDisabled(DbDataRecord record)
        {
            return Globals.SelectTable($@"SELECT * FROM article_swaps WHERE article_id={record["ID"]} OR swap_article_id = {record["ID"]}");
        }
    }
}
