using System.Data;

namespace Report.SimpleList
{
    /// <summary>
    /// Data of the groups list: table groups_data, one row per article group.
    /// </summary>
    public class GroupsDataSet : DataSet
    {
        public GroupsDataSet()
        {
            DataSetName = "GroupsDataSet";
            Tables.Add("groups_data");
        }
    }
}
