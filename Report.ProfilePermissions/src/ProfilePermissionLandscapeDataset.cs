using System;
using System.Data;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// Data of the profiles report: table permissionList, one row per admin or till function with
    /// the permission of each of up to six profiles.
    /// </summary>
    public class ProfilePermissionLandscapeDataset : DataSet
    {
        public ProfilePermissionLandscapeDataset()
        {
            DataSetName = "ProfilePermissionLandscapeDataset";
            permissionList = new permissionListDataTable();
            Tables.Add(permissionList);
        }

        public permissionListDataTable permissionList { get; private set; }

        public class permissionListDataTable : DataTable, System.Collections.IEnumerable
        {
            public permissionListDataTable() : base("permissionList")
            {
                Columns.Add("itemType", typeof(string));
                Columns.Add("functionName", typeof(string));
                Columns.Add("description", typeof(string));
                Columns.Add("profilePermission1", typeof(string));
                Columns.Add("profilePermission2", typeof(string));
                Columns.Add("profilePermission3", typeof(string));
                Columns.Add("profilePermission4", typeof(string));
                Columns.Add("profilePermission5", typeof(string));
                Columns.Add("profilePermission6", typeof(string));
            }

            public permissionListRow this[int index]
            {
                get { return (permissionListRow)Rows[index]; }
            }

            public permissionListRow NewpermissionListRow()
            {
                return (permissionListRow)NewRow();
            }

            public void AddpermissionListRow(permissionListRow row)
            {
                Rows.Add(row);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(permissionListRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new permissionListRow(builder);
            }
        }

        public class permissionListRow : DataRow
        {
            internal permissionListRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string itemType
            {
                get { return (string)this["itemType"]; }
                set { this["itemType"] = value; }
            }

            public string functionName
            {
                get { return (string)this["functionName"]; }
                set { this["functionName"] = value; }
            }

            public string description
            {
                get { return (string)this["description"]; }
                set { this["description"] = value; }
            }

            public string profilePermission1
            {
                get { return (string)this["profilePermission1"]; }
                set { this["profilePermission1"] = value; }
            }

            public string profilePermission2
            {
                get { return (string)this["profilePermission2"]; }
                set { this["profilePermission2"] = value; }
            }

            public string profilePermission3
            {
                get { return (string)this["profilePermission3"]; }
                set { this["profilePermission3"] = value; }
            }

            public string profilePermission4
            {
                get { return (string)this["profilePermission4"]; }
                set { this["profilePermission4"] = value; }
            }

            public string profilePermission5
            {
                get { return (string)this["profilePermission5"]; }
                set { this["profilePermission5"] = value; }
            }

            public string profilePermission6
            {
                get { return (string)this["profilePermission6"]; }
                set { this["profilePermission6"] = value; }
            }
        }
    }
}
