/*
 * Maps a row of the taxfree_list_details table to public fields, each row pairing a
 * taxfree_list_id with an article_id.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("taxfree_list_details")]
  public class DbTaxfreeListDetail : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("taxfree_list_id")]
    public int TaxfreeListId;
    [DbField("article_id")]
    public int ArticleId;
  }
}
