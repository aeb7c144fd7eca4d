/*
 * Turns each DataRow of a DataTable into a new instance of a LocalDBClassBase subclass. For every
 * row it creates T, then copies each column named by a field's DbField attribute into that field,
 * converting by the field's type. Any column left unmapped is handed to the instance's string
 * indexer. The result is an array with one entry per distinct instance.
 */
using System;
using System.Data;
using System.Reflection;
using QUAVORIX.Core.DataClasses;
using System.Collections.Generic;

namespace Plugin.CALRAFEN.App.SharedClasses.Extensions
{
    internal static class ExtensionDataTable
    {
        /// <summary>
        /// Converte un datatable in entita specifica (derivata da LocalDBClassBase)
        /// </summary>
        /// <param name="dt">datatable da convertire</param>
        /// <returns>entita specifica</returns>
        public static T[] GetGenericData<T>(this DataTable dt) where T : LocalDBClassBase
        {
            List<T> lstResult = new List<T>();

            // A null or empty table gives an empty array, never null.
            if (dt == null || dt.Rows.Count == 0)
                return lstResult.ToArray();

            foreach (DataRow dr in dt.Rows)
            {
                List<string> columns = new List<string>();
                // Activator.CreateInstance needs a parameterless constructor and runs it, so
                // constructor defaults survive for columns that are missing or DBNull.
                T t = (T)Activator.CreateInstance(typeof(T));

                // per ciascun campo presente in T
                foreach (FieldInfo info in typeof(T).GetFields(BindingFlags.GetField | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
                {
                    // Inherited attributes are included, and only the first DbField attribute on a
                    // field is used.
                    object[] attribs = info.GetCustomAttributes(typeof(DbFieldAttribute), true);

                    if (attribs == null || attribs.Length == 0)
                        continue;

                    DbFieldAttribute dbFieldAttrib = attribs[0] as DbFieldAttribute;

                    // verifico che ci sia una corrispondenza fra attributo in T e campo presente in datatable
                    if (dbFieldAttrib != null && dt.Columns.Contains(dbFieldAttrib.FieldName))
                    {
                        // The column is recorded even when its value is DBNull, so the
                        // unmapped-column loop later skips it and the field keeps its constructor
                        // value.
                        columns.Add(dbFieldAttrib.FieldName);

                        if (dr[dbFieldAttrib.FieldName] != DBNull.Value)
                        {
                            object convertedValue = null;

                            // Enum fields are detected through their base type; a nullable enum
                            // has ValueType as its base type and falls through to the Nullable
                            // branch.
                            if (info.FieldType.BaseType.FullName.Equals(typeof(Enum).FullName))
                            {
                                convertedValue = Convert.ToInt32(dr[dbFieldAttrib.FieldName]);
                            }
                            else if (info.FieldType.FullName.Equals(typeof(string).FullName))
                            {
                                convertedValue = Convert.ToString(dr[dbFieldAttrib.FieldName]);
                            }
                            else if (info.FieldType.FullName.Equals(typeof(int).FullName))
                            {
                                // Convert.ToInt32 rounds non-integer numbers instead of
                                // truncating: a decimal 3.7 becomes 4.
                                convertedValue = Convert.ToInt32(dr[dbFieldAttrib.FieldName]);
                            }
                            else if (info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                            {
                                // Converts to the underlying type, e.g. a long 5 becomes int 5,
                                // which SetValue can store in an int? field.
                                convertedValue = Convert.ChangeType(dr[dbFieldAttrib.FieldName], Nullable.GetUnderlyingType(info.FieldType));
                            }
                            else
                            {
                                // Every other type, such as bool, decimal or DateTime, goes
                                // through ChangeType; an int 1 becomes true for a bool field.
                                convertedValue = Convert.ChangeType(dr[dbFieldAttrib.FieldName], info.FieldType);
                            }

                            // setta il valore convertito nell'attributo mappato di t
                            info.SetValue(t, convertedValue);
                        }
                    }
                }

                // cicla su tutte le colonne non mappate
                foreach (DataColumn dc in dt.Columns)
                {
                    if (!columns.Contains(dc.ColumnName))
                    {
                        // Columns that match no DbField are stored through the LocalDBClassBase
                        // indexer under their column name.
                        t[dc.ColumnName] = dr[dc.ColumnName];
                        columns.Add(dc.ColumnName);
                    }
                }

                // Contains relies on T's Equals; with default reference equality every newly
                // created instance is distinct, so each row is added.
                if (!lstResult.Contains(t))
                    lstResult.Add(t);
            }

            return lstResult.ToArray();
        }
    }
}
