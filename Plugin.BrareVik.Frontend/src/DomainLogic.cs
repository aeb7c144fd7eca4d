using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Provides basic methods to acccess the database
    /// </summary>
	internal class DomainLogic : IDomainLogic
	{
		private BLogic BL;
        private GenericDbCommand cmd;

		public DomainLogic(BLogic BL, GenericDbCommand cmd)
		{
			this.BL = BL;
            this.cmd = cmd;
		}

        /// <summary>
        /// Executes the given SQL Script
        /// </summary>
        /// <param name="sql">The SQL</param>
        /// <returns></returns>
        public DataTable ExecuteQuery(string sql)
		{
            // With a command supplied the query runs through it; otherwise it goes to the central
            // database.
            DataTable t = null;
            if (cmd != null)
            {
                cmd.CommandText = sql.ToString();
                t = cmd.ExecuteDataTable();
            }
            else
            {
                t = BL.DB.CentralDbSelectDataTable(sql);
            }
            return t;
        }

        /// <summary>
        /// Execute a given query and returns an enumeration of T
        /// </summary>
        /// <typeparam name="T">Type of the enumeration</typeparam>
        /// <param name="sql">Sql query to execute</param>
        public IEnumerable<T> ExecuteQuery<T>(string sql) where T : new()
        {
            T tInstance = new T();
            List<T> enumeration = new List<T>();
            DataTable queryTable = this.ExecuteQuery(sql); //the rows that will be enumerated

            //retrieve instance's fields that represents the column of data table
            BindingFlags searchPowers = BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // Attribute lookups pass inherit true here but false when read back; a field whose
            // attribute comes only by inheritance would be selected yet yield a null attribute.
            List<FieldInfo> tFieldsInfo = tInstance.GetType().GetFields(searchPowers)
                .Where(x => x.IsDefined(typeof(DbFieldAttribute), true) && queryTable.Columns.Contains((x.GetCustomAttributes(typeof(DbFieldAttribute), false).FirstOrDefault() as DbFieldAttribute).FieldName))
                .ToList();
            //FieldsInfo now holds only the Field that are i) marked by the DbFieldAtrribute and ii) bound to a source column

            Dictionary<FieldInfo, DbFieldAttribute> tFieldDbAttributes = tFieldsInfo.ToDictionary(
                mi => mi, //KEY  - FieldInfo
                mi => mi.GetCustomAttributes(typeof(DbFieldAttribute), false).FirstOrDefault() as DbFieldAttribute
            ); //VALUE - DBAttribute

            foreach (DataRow row in queryTable.Rows)
            {
                T item = new T();
                foreach(FieldInfo fieldInfo in tFieldsInfo)
                {
                    DbFieldAttribute attr = tFieldDbAttributes[fieldInfo];

                    object value = row[attr.FieldName];
                    if (value == DBNull.Value)
                    {
                        // DBNull becomes null for strings, the attribute's NullValue when
                        // Nullable, and otherwise the type's default such as 0 or false.
                        if (fieldInfo.FieldType == typeof(string))
                        {
                            value = null;
                        }
                        else
                        {
                            value = attr.Nullable ? attr.NullValue : Activator.CreateInstance(fieldInfo.FieldType); //set a null or a DEFAULT value for the given type
                        }
                    }
                    // SetValue does not convert, so the column's runtime type must match the field
                    // type or this throws.
                    fieldInfo.SetValue(item, value);
                }
                enumeration.Add(item);
            }

            return enumeration;
        }
	}
}
