/*
 * Adds the till template id to the column layout of an item type.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses 
{
  public class DbTillTemplateItemColumns : DbItemColumns
  {
    [DbField("till_template_id")]
    public Int32 TillTemplateID;
  }
}
