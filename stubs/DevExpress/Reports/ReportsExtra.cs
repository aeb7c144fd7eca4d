// Stand-in for DevExpress members the report parts call that the other stand-in files lack.
using System;

namespace DevExpress.XtraEditors
{
    public static class ReportsExtraExtensions
    {
        /// <summary>Adds one item per value of the enum T, as ComboBoxItemCollection.AddEnum does.</summary>
        public static void AddEnum<T>(this DevExpress.XtraEditors.Controls.ComboBoxItemCollection items) where T : struct
        {
            foreach (object value in Enum.GetValues(typeof(T)))
            {
                items.Add(value);
            }
        }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    /// <summary>A named value a report reads while it prints.</summary>
    public class Parameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }
}
