/*
 * Reads the license tables of the database behind one alias and maps each row into a license data
 * object. Every read goes through ReadFromDatabase, which opens its own connection, runs a SELECT
 * over the given table text and calls a per-row callback that fills a local result. The archive
 * and franchising tables are first checked with TableExists, so their properties return null when
 * the table is absent but an empty list when it has no rows. The class also derives a machine hash
 * and reports the alias connection details.
 */
using System;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.CommonLogic.Licensing.DbData;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Utilities;
using LicenseInfo = QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseInfo;

namespace QUAVORIX.FrontEnd.Server.Licensing
{
  public class LicenseManagerHelper : ILicenseManagerHelper
  {
    private string _dbAlias;

    public LicenseManagerHelper(string dbAlias)
    {
      _dbAlias = dbAlias;
    }

    public string DbAlias
    {
      get { return _dbAlias; }
    }

    #region database readings

    /// <summary>
    /// The table name is concatenated straight into the SQL, so callers may append a clause such as
    /// "ORDER BY id" to it. Rows are handed to the callback one by one, in reader order.
    /// </summary>
    private void ReadFromDatabase(string tableName, Action<GenericDataReader> readAction)
    {
      using (GenericDbConnection cn = new GenericDbConnection(_dbAlias))
      {
        cn.Open();
        using (GenericDbCommand cm = cn.CreateCommand())
        {
          cm.CommandText = "SELECT * FROM " + tableName;
          GenericDataReader dr = cm.ExecuteReader();
          while (dr.Read())
          {
            readAction.Invoke(dr);
          }
          dr.Close();
        }
      }
    }

    /// <summary>
    /// The name is upper-cased before it is compared against user_tables, because that data
    /// dictionary stores unquoted names in upper case; for example, "ad_license_franchising" is
    /// matched as "AD_LICENSE_FRANCHISING".
    /// </summary>
    private bool TableExists(string tableName)
    {
      using (GenericDbConnection cn = new GenericDbConnection(_dbAlias))
      {
        cn.Open();
        using (GenericDbCommand cm = cn.CreateCommand())
        {
          cm.CommandText = "SELECT COUNT(*) FROM user_tables WHERE table_name=" + SqlHelper.Quote(tableName.ToUpper());
          return SafeConvert.ToInt32(cm.ExecuteScalar()) > 0;
        }
      }
    }

    #region LicenseDataReader class

    /// <summary>
    /// The callback overwrites the result on every row, so the last row read wins, and null is
    /// returned when the table has no rows. A negative ordinal for license_modules is treated as a
    /// missing column and gives an empty string.
    /// </summary>
    public LicenseInfo LicenseInfoDbData
    {
      get
      {
        LicenseInfo retVal = null;
        ReadFromDatabase("ad_license_info46", delegate(GenericDataReader dr)
        {
          retVal = new LicenseInfo
            (
            SafeConvert.ToString(dr["license_id"]),
            SafeConvert.ToString(dr["license_owner"]),
            SafeConvert.ToString(dr["license_data"]),
            dr.GetOrdinal("license_modules") >= 0 ? SafeConvert.ToString(dr["license_modules"]) : "",
            SafeConvert.ToDate(dr["global_expiry_date"]),
            SafeConvert.ToString(dr["signature"])
            );
        }
        );
        return retVal;
      }
    }

    /// <summary>
    /// Returns null when the archive table does not exist, so callers must tell "no table" apart
    /// from "no rows" (an empty list).
    /// </summary>
    public System.Collections.Generic.IList<LicenseArchive> LicenseArchiveDbData
    {
      get
      {
        System.Collections.Generic.IList<LicenseArchive> retVal = null;

        if (TableExists("ad_license_archive46"))
        {
          retVal = new System.Collections.Generic.List<LicenseArchive>();
          ReadFromDatabase("ad_license_archive46", delegate(GenericDataReader dr)
            {
              retVal.Add(new LicenseArchive(
                Convert.ToInt32(dr["id"]),
                Convert.ToDateTime(dr["archived_timestamp"]),
                Convert.ToString(dr["code_a"]),
                Convert.ToString(dr["code_b"]),
                Convert.ToString(dr["code_c"])
                ));
            }
          );
        }
        return retVal;
      }
    }

    /// <summary>
    /// Never returns null, and rows come back sorted by id. Convert calls throw on database nulls
    /// in these columns, and only till_type_filter goes through SafeConvert.
    /// </summary>
    public System.Collections.Generic.IList<LicenseDetails> LicenseDetailsDbData
    {
      get
      {
        System.Collections.Generic.List<LicenseDetails> retVal = new System.Collections.Generic.List<LicenseDetails>();
        ReadFromDatabase("ad_license_details46 ORDER BY id", delegate(GenericDataReader dr)
        {
          retVal.Add(new LicenseDetails
            (
            Convert.ToInt32(dr["ID"]),
            Convert.ToString(dr["module_id"]),
            Convert.ToString(dr["module_description"]),
            Convert.ToBoolean(dr["is_global"]),
            (LicenseModes)Convert.ToInt32(dr["license_mode"]),
            Convert.ToBoolean(dr["show_extra_number"]),
            SafeConvert.ToString(dr["till_type_filter"])
            ));
        }
        );
        return retVal;
      }
    }

    /// <summary>
    /// Always a non-null list, sorted by shop_id, linking a license detail id to a shop.
    /// </summary>
    public System.Collections.Generic.IList<DetailsPerShop> DetailsPerShopsDbData
    {
      get
      {
        System.Collections.Generic.IList<DetailsPerShop> retVal = new System.Collections.Generic.List<DetailsPerShop>();
        ReadFromDatabase("ad_license_det_shops46 ORDER BY shop_id", delegate(GenericDataReader dr)
        {
          retVal.Add(new DetailsPerShop
            (
            Convert.ToInt32(dr["ID"]),
            Convert.ToInt32(dr["license_detail_id"]),
            Convert.ToInt32(dr["shop_id"])
            ));
        }
        );
        return retVal;
      }
    }

    /// <summary>
    /// Always a non-null list, sorted by till_id, linking a license detail id to a till.
    /// </summary>
    public System.Collections.Generic.IList<DetailsPerTill> DetailsPerTillsDbData
    {
      get
      {
        System.Collections.Generic.IList<DetailsPerTill> retVal = new System.Collections.Generic.List<DetailsPerTill>();
        ReadFromDatabase("ad_license_det_tills46 ORDER BY till_id", delegate(GenericDataReader dr)
        {
          retVal.Add(new DetailsPerTill
            (
            Convert.ToInt32(dr["ID"]),
            Convert.ToInt32(dr["license_detail_id"]),
            Convert.ToInt32(dr["till_id"])
            ));
        }
        );
        return retVal;
      }
    }

    /// <summary>
    /// As with the archive, null means the franchising table is missing, and an empty list means it
    /// has no rows.
    /// </summary>
    public System.Collections.Generic.IList<LicenseFranchising> LicenseFranchisingDbData
    {
      get
      {
        System.Collections.Generic.IList<LicenseFranchising> retVal = null;
        if (TableExists("ad_license_franchising"))
        {
          retVal = new System.Collections.Generic.List<LicenseFranchising>();
          ReadFromDatabase("ad_license_franchising ORDER BY franchisee_id", delegate(GenericDataReader dr)
          {
            retVal.Add(new LicenseFranchising
              (
              Convert.ToInt32(dr["ID"]),
              SafeConvert.ToString(dr["franchisee_id"]),
              Convert.ToInt32(dr["admin_licenses"])
              ));
          }
          );
        }
        return retVal;
      }
    }

    #endregion

    #endregion

    #region License Manager Helper interface

    /// <summary>
    /// Computed on every read: a new HardwareInfo hashes the machine identifier built from this
    /// alias and the aliases file.
    /// </summary>
    public string CodeB
    {
      get
      {
        HardwareInfo hwInfo = new HardwareInfo();
        return hwInfo.GetHashValue(hwInfo.GetMachineIdentifier(_dbAlias, AliasManager.DbAliasesFilename));
      }
    }

    /// <summary>
    /// The connection is only created to look up the alias and is never opened. The provider type
    /// is returned as its enum name.
    /// </summary>
    public void GetAliasInfo(out string dbServerName, out string dbUserName, out string dbType)
    {
      GenericDbConnection con = new GenericDbConnection(_dbAlias);
      ProviderType ptype;
      con.GetAliasInfo(out dbServerName, out dbUserName, out ptype);
      dbType = ptype.ToString();
    }
    #endregion
  }
}
