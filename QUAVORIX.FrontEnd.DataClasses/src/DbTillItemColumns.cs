/*
 * Adds the till id to the column layout of an item type.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
  public class DbTillItemColumns : DbItemColumns
  {
      [DbField("till_id")]
      public int TillID;
  }
}
