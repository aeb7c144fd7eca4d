/*
 * Maps custextsearch_fieldstoshow rows through DbTable and DbField attributes. Each row sets one
 * column's visibility, search mode, search group name and ID, and whether searching it is
 * mandatory.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
  [DbTable("custextsearch_fieldstoshow")]
  public class DbCustExtSearchFieldToShow : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("field_identifier")]
    public string FieldIdentifier;
    [DbField("field_description")]
    public string FieldDescription;
    [DbField("show_field")]
    public bool ShowField;
    [DbField("search_field")]
    public string SearchField;
    [DbField("search_field_name")]
    public string SearchFieldName;
    [DbField("search_field_name_id")]
    public int SearchFieldNameID;
    [DbField("mandatory_search")]
    public bool MandatorySearch;
  }
}
