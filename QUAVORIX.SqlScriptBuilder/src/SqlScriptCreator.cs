/*
 * Converts an XML database description into a SQL script for one database type at a time, and
 * writes or deletes the resulting files. The constructor fixes the XML input path and an optional
 * output path. When the output path is null, each database type gets its own file next to the
 * input, named '<input>-<type>.sql'.
 */
using System.IO;
using System.Text;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;

namespace QUAVORIX.SqlScriptBuilder
{
    public class SqlScriptCreator
    {

        private readonly string _xmlFileName;
        private string _forcedSqlFileName;

        public SqlScriptCreator(string inputFileName, string sqlFileName)
        {
            _xmlFileName = inputFileName;
            _forcedSqlFileName = sqlFileName;
        }

        /// <summary>
        /// Parse xml and create script upon
        /// </summary>
        public bool CreateFile(DbTypes currentType, ref bool disableLengthChecks)
        {
            try
            {
                // An input file name that contains 'update', in any letter case, is converted as
                // an update script.
                bool isUpdate = _xmlFileName.ToLower().Contains("update");
                var sql = ReadAndConvert(currentType, ref disableLengthChecks, isUpdate);

                // With no output name given, the name is derived from each database type.
                var sqlFileName = _forcedSqlFileName ?? GetSqlFileName(currentType);
                // The script is written as UTF-8 without a byte order mark.
                File.WriteAllText(sqlFileName, sql, new UTF8Encoding(false));
            }
            catch (XmlParserException ex)
            {
                // An XmlParserException is traced in full, while any other exception is traced by
                // its message only; both make the method return false.
                Trace.TraceLine(ex.ToString());
                return false;
            }
            catch (System.Exception ex)
            {
                Trace.TraceLine(ex.Message);
                return false;
            }
            return true;
        }

        public string ReadAndConvert(DbTypes currentType, ref bool disableLengthChecks, bool isUpdate)
        {
            var xmlText = File.ReadAllText(_xmlFileName);

            var sql = XmlParser.XmlToSql(xmlText,
                currentType,
                ref disableLengthChecks,
                isUpdate,
                true,
                true);
            return sql;
        }

        /// <summary>
        /// Returns an empty string when the input path is blank or has no directory part.
        /// </summary>
        private string GetSqlFileName(DbTypes currentType)
        {
            if (string.IsNullOrWhiteSpace(_xmlFileName))
            {
                return "";
            }
            
            var directoryName = Path.GetDirectoryName(_xmlFileName);

            if (directoryName == null)
            {
                return "";
            }
            
            return Path.Combine(directoryName, 
                Path.GetFileNameWithoutExtension(_xmlFileName) + "-" + currentType + ".sql");
        }

        /// <summary>
        /// Deletes the forced output file if one is set, otherwise the derived file for each given
        /// type; any failure is ignored.
        /// </summary>
        public void ClearOutputFiles(DbTypes[] dbTypes)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_forcedSqlFileName))
                    File.Delete(_forcedSqlFileName);
                else
                    foreach (var currentType in dbTypes)
                        File.Delete(GetSqlFileName(currentType));
            }
            catch (System.Exception)
            {
                // there can be problems when not able to delete file
            }
        }
    }
}
