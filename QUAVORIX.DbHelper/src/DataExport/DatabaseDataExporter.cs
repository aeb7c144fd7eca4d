/*
 * A database exporter that adds only constructors, passing an alias or a GenericDbConnection to
 * SourceDataReader.
 */
namespace QUAVORIX.DbHelper.DataExport
{
    public class DatabaseDataExporter: SourceDataReader
    {
        public DatabaseDataExporter(string sourceDbalias): base(sourceDbalias)
        {
        }

        public DatabaseDataExporter(GenericDbConnection sourceDbConnection) : base(sourceDbConnection)
        {
        }
    }
}
