using System;
using System.Data;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// Data of the operators report: operatorsGroup, one row per operator with its permission
    /// profile, and operators, one row per admin or till function permission of an operator
    /// (itemType ADMIN or TILL).
    /// </summary>
    public class OperatorPermissionsDataset : DataSet
    {
        public OperatorPermissionsDataset()
        {
            DataSetName = "OperatorPermissionsDataset";
            operators = new operatorsDataTable();
            Tables.Add(operators);
            operatorsGroup = new operatorsGroupDataTable();
            Tables.Add(operatorsGroup);
        }

        public operatorsDataTable operators { get; private set; }

        public operatorsGroupDataTable operatorsGroup { get; private set; }

        public class operatorsDataTable : DataTable, System.Collections.Generic.IEnumerable<operatorsRow>
        {
            public System.Collections.Generic.IEnumerator<operatorsRow> GetEnumerator()
            {
                foreach (operatorsRow row in Rows)
                {
                    yield return row;
                }
            }

            public operatorsDataTable() : base("operators")
            {
                Columns.Add("itemType", typeof(string));
                Columns.Add("operator_id", typeof(int));
                Columns.Add("operator_code", typeof(string));
                Columns.Add("operator_desc", typeof(string));
                Columns.Add("profile_id", typeof(int));
                Columns.Add("profile_code", typeof(string));
                Columns.Add("profile_desc", typeof(string));
                Columns.Add("function_name", typeof(string));
                Columns.Add("permission", typeof(int));
                Columns.Add("permission_desc", typeof(string));
                Columns.Add("function_desc", typeof(string));
            }

            public operatorsRow this[int index]
            {
                get { return (operatorsRow)Rows[index]; }
            }

            public operatorsRow NewoperatorsRow()
            {
                return (operatorsRow)NewRow();
            }

            public void AddoperatorsRow(operatorsRow row)
            {
                Rows.Add(row);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(operatorsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new operatorsRow(builder);
            }
        }

        public class operatorsRow : DataRow
        {
            internal operatorsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string itemType
            {
                get { return (string)this["itemType"]; }
                set { this["itemType"] = value; }
            }

            public int operator_id
            {
                get { return (int)this["operator_id"]; }
                set { this["operator_id"] = value; }
            }

            public string operator_code
            {
                get { return (string)this["operator_code"]; }
                set { this["operator_code"] = value; }
            }

            public string operator_desc
            {
                get { return (string)this["operator_desc"]; }
                set { this["operator_desc"] = value; }
            }

            public int profile_id
            {
                get { return (int)this["profile_id"]; }
                set { this["profile_id"] = value; }
            }

            public string profile_code
            {
                get { return (string)this["profile_code"]; }
                set { this["profile_code"] = value; }
            }

            public string profile_desc
            {
                get { return (string)this["profile_desc"]; }
                set { this["profile_desc"] = value; }
            }

            public string function_name
            {
                get { return (string)this["function_name"]; }
                set { this["function_name"] = value; }
            }

            public int permission
            {
                get { return (int)this["permission"]; }
                set { this["permission"] = value; }
            }

            public string permission_desc
            {
                get { return (string)this["permission_desc"]; }
                set { this["permission_desc"] = value; }
            }

            public string function_desc
            {
                get { return (string)this["function_desc"]; }
                set { this["function_desc"] = value; }
            }
        }

        public class operatorsGroupDataTable : DataTable, System.Collections.IEnumerable
        {
            public operatorsGroupDataTable() : base("operatorsGroup")
            {
                Columns.Add("operator_id", typeof(int));
                Columns.Add("operator_code", typeof(string));
                Columns.Add("operator_desc", typeof(string));
                Columns.Add("profile_id", typeof(int));
                Columns.Add("profile_code", typeof(string));
                Columns.Add("profile_desc", typeof(string));
            }

            public operatorsGroupRow this[int index]
            {
                get { return (operatorsGroupRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(operatorsGroupRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new operatorsGroupRow(builder);
            }
        }

        public class operatorsGroupRow : DataRow
        {
            internal operatorsGroupRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int operator_id
            {
                get { return (int)this["operator_id"]; }
                set { this["operator_id"] = value; }
            }

            public string operator_code
            {
                get { return (string)this["operator_code"]; }
                set { this["operator_code"] = value; }
            }

            public string operator_desc
            {
                get { return (string)this["operator_desc"]; }
                set { this["operator_desc"] = value; }
            }

            public int profile_id
            {
                get { return (int)this["profile_id"]; }
                set { this["profile_id"] = value; }
            }

            public string profile_code
            {
                get { return (string)this["profile_code"]; }
                set { this["profile_code"] = value; }
            }

            public string profile_desc
            {
                get { return (string)this["profile_desc"]; }
                set { this["profile_desc"] = value; }
            }
        }
    }
}
