/*
 * Fills a document's display properties with values looked up in the local database. Each property
 * is marked by DataOriginAttribute, which gives a source property, a table and a column. The
 * source property's value is taken as a numeric row id, and the column is selected from that row.
 * The value found is written back to the marked property. If the id is empty or not an integer,
 * the row is missing, the value is DBNull or the query fails, the property gets the translated
 * "unk." text instead.
 */
using System.Globalization;
using System.Reflection;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Persistence
{
    public static class SuspendedDocumentExtensions
    {
        public static void LoadExtraData(this IDocument transaction, LocalDB db)
        {
            var properties = DataOriginAttribute.GetValidProperties(transaction.GetType());
            foreach (var p in properties)
            {
                string originalValueProperty, tableName, id;
                // Properties whose origin data cannot be read are left unchanged, not set to the
                // placeholder.
                if (!DataOriginAttribute.GetOriginData(p, out originalValueProperty, out tableName, out id))
                    continue;

                var value = SafeConvert.ToString(GetPropertyValue(transaction, originalValueProperty));
                var displayValue = Trl.T("unk.");
                long numericValue;
                // Only integer ids are queried, and the id is put into the SQL in invariant form.
                // Example: "42" looks up row 42, while "" or "A1" keeps the placeholder.
                if (!string.IsNullOrWhiteSpace(value) && long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numericValue))
                {
                    try
                    {
                        var lookedUp = db.ExecuteScalar($"SELECT {id} FROM {tableName} WHERE id = {numericValue.ToString(CultureInfo.InvariantCulture)}");
                        if (lookedUp != null && !(lookedUp is System.DBNull))
                            displayValue = SafeConvert.ToString(lookedUp);
                    }
                    catch (System.Exception exception)
                    {
                        // Lookup errors are logged and swallowed, so one bad property does not
                        // stop the others from being filled.
                        Trace.LogException(exception);
                    }
                }
                p.SetValue(transaction, displayValue);
            }
        }

        private static object GetPropertyValue(IDocument o, string propName)
        {
            // Returns null when no public instance property has that name, so the lookup is
            // skipped and the placeholder is used.
            return o.GetType().GetProperty(propName, BindingFlags.Public | BindingFlags.Instance) == null ? null : o.GetType().GetProperty(propName)?.GetValue(o);
        }
    }
}
