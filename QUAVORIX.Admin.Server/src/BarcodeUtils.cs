/*
 * Generates EAN-style barcodes from a counter kept in system_parameters, deletes and looks up
 * entries in the barcodes table, and reads the substitute flag. Generation, delete and lookup run
 * under a lock owned by the instance, so two instances over the same database do not block each
 * other. Failures are logged and returned as null or false instead of being thrown.
 */
using System;
using System.Data;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Server
{
    public class BarcodeUtils
    {
        private IDataAccess DataAccess;
        /// <summary>
        /// The lock serializes the counter read and update only among callers that share this
        /// instance.
        /// </summary>
        object locker = new object();

        public BarcodeUtils(IDataAccess dataAccess)
        {
            this.DataAccess = dataAccess;
        }
        /// <summary>
        /// Returns the new code, or null on any failure, and the counter advances only after the
        /// code passes the check.
        /// </summary>
        public string GenerateNewBarcodeAndIncrementBarcodeCounterInSystemParameters()
        {
            string randBarCode = null;
            try
            {
                Monitor.Enter(this.locker);
                DataTable systemParametersDataTable = DataAccess.SelectDataTable("SELECT barcode_is_substitute, barcode_counter, barcode_prefix, barcode_type FROM system_parameters");
                // Only the first row is read; an empty table throws, and the method then returns
                // null.
                int barcodeCounter = SafeConvert.ToInt32(systemParametersDataTable.Rows[0]["barcode_counter"]);
                string barcodePrefix = SafeConvert.ToString(systemParametersDataTable.Rows[0]["barcode_prefix"]);
                // The total length is 13 for type 1 and 8 otherwise, with one place kept for the
                // check digit. For example, type 1 with prefix "20" and counter 345 gives 12-2-3 =
                // 7 zeros, so "200000000345" plus a check digit. A prefix and counter that are too
                // long make the count negative, and new string then throws, so the method returns
                // null.
                int fillerZeros = ((SafeConvert.ToInt32(systemParametersDataTable.Rows[0]["barcode_type"]) == 1 ? 13 : 8) - 1) - barcodePrefix.Length - barcodeCounter.ToString().Length;
                randBarCode = barcodePrefix + new string('0', fillerZeros) + barcodeCounter.ToString();
                randBarCode += Util.CalculateChecksumEANBarcode(randBarCode).ToString();

                // The exception thrown here is caught below, so the caller gets null and the
                // counter is left unchanged.
                if (!Util.CheckEANBarcode(randBarCode))
                {
                    Exception ex = new Exception(string.Format("Wrong barcode generated :{0}", randBarCode));
                    Trace.LogException(ex);
                    throw ex;
                }

                barcodeCounter++;
                // This has no WHERE clause, so it updates every row of system_parameters.
                DataAccess.ExecuteSql(string.Format("UPDATE system_parameters SET barcode_counter = {0}", barcodeCounter));
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error while generating a new barcode");
                randBarCode = null;
            }
            finally
            {
                Monitor.Exit(this.locker);
            }
            return randBarCode;
        }
        public void RemoveExistingBarcode(string barcode)
        {
            try
            {
                Monitor.Enter(this.locker);
                // Doubling single quotes keeps a quote inside the barcode within the SQL literal;
                // a null barcode is formatted as an empty string.
                DataAccess.ExecuteSql(string.Format("delete from barcodes where barcode = '{0}'", barcode?.Replace("'", "''")));
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                Monitor.Exit(this.locker);
            }
        }
        public bool BarcodeAlreadyExists(string barcode)
        {
            bool found = false;

            try
            {
                Monitor.Enter(this.locker);
                string sql = string.Format("select barcode from barcodes where barcode = '{0}'", barcode?.Replace("'", "''"));
                // Any non-empty scalar counts as found, and errors leave the result false.
                found = !(string.IsNullOrEmpty((string)DataAccess.ExecuteScalar(sql)));
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                Monitor.Exit(this.locker);
            }

            return found;
        }

        /// <summary>
        /// Any nonzero value means substitute, and errors give false; this read does not take the
        /// lock.
        /// </summary>
        public bool IsSystemparametersBarcodeSubstitute()
        {
            bool result = false;
            try
            {
                result = SafeConvert.ToInt32(DataAccess.ExecuteScalar("SELECT barcode_is_substitute FROM system_parameters")) != 0;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return result;
        }
    }
}
