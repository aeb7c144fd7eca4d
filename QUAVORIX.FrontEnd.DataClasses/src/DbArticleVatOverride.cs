/*
 * Maps a row of article_vat_overrides, keyed by article and region, and copies its non-zero VAT
 * ids onto a DbArticle.
 */
using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [Serializable]
  [DbTable("article_vat_overrides")]
  public class DbArticleVatOverride : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("article_id", IsUniqueKeyMember = true)]
    public int ArticleID;
    [DbField("region_id", Nullable = false, NullValue = -1, IsUniqueKeyMember = true)]
    public int RegionID;    
    [DbField("country", Nullable = true, NullValue = -1)]
    public int CountryID;
    [DbField("state", Nullable = true, NullValue = -1)]
    public int State;
    [DbField("vat1_id", Nullable = true, NullValue = 0)]
    public int Vat1ID;
    [DbField("vat2_id", Nullable = true, NullValue = 0)]
    public int Vat2ID;
    [DbField("vat3_id", Nullable = true, NullValue = 0)]
    public int Vat3ID;
    [DbField("vat4_id", Nullable = true, NullValue = 0)]
    public int Vat4ID;

    /// <summary>
    /// Each of the four VAT ids is copied only when non-zero, so a null column (held as 0) leaves
    /// the article's own value in place, and a null article is ignored. Example: Vat1ID 5 with
    /// Vat2ID 0 changes only the article's Vat1ID, to 5.
    /// </summary>
    public void ApplyTo(DbArticle myArticle)
    {
      if (myArticle != null)
      {
        if (this.Vat1ID != 0)
        {
          myArticle.Vat1ID = this.Vat1ID;
        }
        if (this.Vat2ID != 0)
        {
          myArticle.Vat2ID = this.Vat2ID;
        }
        if (this.Vat3ID != 0)
        {
          myArticle.Vat3ID = this.Vat3ID;
        }
        if (this.Vat4ID != 0)
        {
          myArticle.Vat4ID = this.Vat4ID;
        }
      }
    }
  }
}
