/*
 * Describes a table layout as an ordered list of FieldStructure columns plus named unique keys,
 * each a list of column names. Columns are found by name without case through a linear scan, and
 * the name indexer throws DbFieldNotFoundException instead of returning null. Copy clones each
 * column and rebuilds each unique key, so the copy's lists can be changed on their own.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.SharedData.DbData.Exceptions;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable()]
    public class TableStructure
    {
        private readonly List<FieldStructure> fields;
        public string TableName;
        public string ForeignKeyField;
        /// <summary>
        /// A public field that can be replaced; Copy and IsPartOfKey read it and need it not null.
        /// </summary>
        public List<UniqueKey> UniqueKeys;
        public bool DisableInsert;

        public TableStructure()
        {
            fields = new List<FieldStructure>();
            UniqueKeys = new List<UniqueKey>();
        }

        public TableStructure Copy()
        {
            var ret = new TableStructure { TableName = TableName, ForeignKeyField = ForeignKeyField, DisableInsert = DisableInsert };
            foreach (var field in fields)
                ret.AddField(field.Copy());
            foreach (var key in UniqueKeys)
            {
                var uk = new UniqueKey(key.ConstraintName);
                // Column names are strings, so adding them to a new UniqueKey gives an independent
                // list.
                foreach (var s in key)
                    uk.Add(s);
                ret.UniqueKeys.Add(uk);
            }

            return ret;
        }

        public FieldStructure this[string fieldName]
        {
            get
            {
                var index = IndexOf(fieldName);
                if (index >= 0)
                    return fields[index];
                // A missing name throws; IndexOf gives -1 instead.
                throw new DbFieldNotFoundException(fieldName, TableName);
            }
        }

        public FieldStructure this[int fieldIndex]
        {
            get { return fields[fieldIndex]; }
        }

        public int IndexOf(string fieldName)
        {
            for (var i = 0; i < FieldCount; i++)
                if (this[i].Name.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public int FieldCount { get { return fields.Count; } }

        public void AddField(FieldStructure field)
        {
            fields.Add(field);
        }

        public bool IsPartOfKey(string fieldName)
        {
            foreach (UniqueKey key in UniqueKeys)
                foreach (string s in key)
                    if (s.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                        return true;
            return false;
        }
    }

    [Serializable()]
    public class UniqueKey : List<string>
    {
        public string ConstraintName;

        public UniqueKey(string constraintName)
        {
            ConstraintName = constraintName;
        }

        /// <summary>
        /// A key made this way gets an empty constraint name.
        /// </summary>
        public UniqueKey() : this("")
        {
        }
    }
}
