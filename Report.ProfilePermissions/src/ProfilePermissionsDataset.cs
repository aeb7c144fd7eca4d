using System;
using System.Data;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// The permission profiles chosen on the form: table profiles (id, description), in the order
    /// of their report columns.
    /// </summary>
    public class ProfilePermissionsDataset : DataSet
    {
        public ProfilePermissionsDataset()
        {
            DataSetName = "ProfilePermissionsDataset";
            profiles = new profilesDataTable();
            Tables.Add(profiles);
        }

        public profilesDataTable profiles { get; private set; }

        public class profilesDataTable : DataTable, System.Collections.Generic.IEnumerable<profilesRow>
        {
            public System.Collections.Generic.IEnumerator<profilesRow> GetEnumerator()
            {
                foreach (profilesRow row in Rows)
                {
                    yield return row;
                }
            }

            public profilesDataTable() : base("profiles")
            {
                Columns.Add("id", typeof(int));
                Columns.Add("description", typeof(string));
            }

            public profilesRow this[int index]
            {
                get { return (profilesRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(profilesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new profilesRow(builder);
            }
        }

        public class profilesRow : DataRow
        {
            internal profilesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int id
            {
                get { return (int)this["id"]; }
                set { this["id"] = value; }
            }

            public string description
            {
                get { return (string)this["description"]; }
                set { this["description"] = value; }
            }
        }
    }
}
