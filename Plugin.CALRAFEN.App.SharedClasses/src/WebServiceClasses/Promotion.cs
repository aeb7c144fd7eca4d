/*
 * Promotion data built from a DataRow by CreateNew. It returns null for a null row and a default
 * promotion when the ID column is missing. Other columns are read only when present and only after
 * ID is found. They are converted with SafeConvert, passing MinValue and MaxValue dates as
 * fallbacks for the validity range.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;

namespace Plugin.CALRAFEN.App.SharedClasses.WebServiceClasses
{
    public class Promotion
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public bool IsValid { get; set; }
        public static Promotion CreateNew(DataRow row)
        {
            var methodName = MethodBase.GetCurrentMethod().Name;
            Promotion promotion = null;
            Trace.TrcFullStartMethod(methodName);
            if (row != null)
            {
                promotion = new Promotion();
                // Without an ID column the promotion is still returned, with every property at its
                // default.
                if (row.Table.Columns.Contains("ID"))
                {
                    promotion.ID = SafeConvert.ToInt32(row["ID"]);
                    if (row.Table.Columns.Contains("Description"))
                    {
                        // Uses ToString, so a DBNull value becomes an empty string.
                        promotion.Description = row["Description"].ToString();
                    }
                    if (row.Table.Columns.Contains("VALID_FROM"))
                    {
                        promotion.ValidFrom = SafeConvert.ToDate(row["VALID_FROM"], DateTime.MinValue.Date);
                    }
                    if (row.Table.Columns.Contains("VALID_TO"))
                    {
                        // When the VALID_TO column is absent, ValidTo stays at DateTime.MinValue,
                        // the property default, not the MaxValue fallback.
                        promotion.ValidTo = SafeConvert.ToDate(row["VALID_TO"], DateTime.MaxValue.Date);
                    }
                    if (row.Table.Columns.Contains("IS_VALID"))
                    {
                        // When IS_VALID is absent, IsValid stays false.
                        promotion.IsValid = SafeConvert.ToBoolean(row["IS_VALID"]);
                    }
                }
                else
                {
                    Trace.Trc(methodName, "the columns collection doesn't contain the column ID");
                }
            }
            else
            {
                Trace.TrcFull(methodName, "Row null");
            }
            
            Trace.TrcFullEndMethod(methodName);
            return promotion;
        }
    }
}
