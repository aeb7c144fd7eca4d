/*
 * Holds one export for a shop in export_single_cashflow: the export date, a file name, the data
 * kept as a string and an ExportStates value.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("export_single_cashflow")]
    [SerializationMap("DbExportSingleCashflow-e17b3dd4-3dc4-43f9-8d84-d7471e090cf5")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbExportSingleCashflow")]
    public class DbExportSingleCashflow : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("shop_id")]
        public int ShopID;

        [DbField("export_date")]
        public DateTime ExportDate;

        [DbField("exported")]
        public ExportStates Exported;

        [DbField("file_name")]
        public string FileName;

        [DbField("data_file")]
        public string DataFile;

        [SerializationMap("DbExportSingleCashflow+ExportStates-1ea2cc4b-f419-4d31-9539-bac21c61a410")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbExportSingleCashflow+ExportStates")]
        public enum ExportStates
        {
            /// <summary>
            /// Pending is 0, the enum default, so a record built in code is Pending until Exported
            /// is set to Processing or Processed.
            /// </summary>
            Pending = 0,
            Processing = 1,
            Processed = 2
        }
    }
}
