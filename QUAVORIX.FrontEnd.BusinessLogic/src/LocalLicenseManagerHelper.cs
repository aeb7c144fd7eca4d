/*
 * Gives license data to the licensing layer from a database alias and one pre-loaded table, with
 * no further database access.
 */
using System;
using System.Collections.Generic;

using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public class LocalLicenseManagerHelper : QUAVORIX.Core.CommonLogic.Licensing.ILicenseManagerHelper
	{
		string _dbAlias;
		System.Data.DataTable _tblLicenseInfo;

		public LocalLicenseManagerHelper(string dbAlias, System.Data.DataTable tblLicenseInfo)
		{
			_dbAlias = dbAlias;
			_tblLicenseInfo = tblLicenseInfo;
		}

		public string DbAlias
		{
			get
			{
				return _dbAlias;
			}
		}

		/// <summary>
		/// Maps the first row of the table. A null or empty table gives a LicenseInfo of empty
		/// strings and default(DateTime) rather than null.
		/// </summary>
		public QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseInfo LicenseInfoDbData
		{
			get
			{
				if (_tblLicenseInfo != null && _tblLicenseInfo.Rows.Count > 0)
				{
					System.Data.DataRow r = _tblLicenseInfo.Rows[0];
					// IndexOf returns -1 for a missing column, so a table without license_modules
					// still loads, with an empty modules string.
					bool noLicenseModules = (_tblLicenseInfo.Columns.IndexOf("license_modules") < 0);
					return new QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseInfo(
						SafeConvert.ToString(r["license_id"]),
						SafeConvert.ToString(r["license_owner"]),
						SafeConvert.ToString(r["license_data"]),
						noLicenseModules ? "" : SafeConvert.ToString(r["license_modules"]),
						SafeConvert.ToDate(r["global_expiry_date"]),
						SafeConvert.ToString(r["signature"])
						);
				}
				else
				{
					return new QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseInfo(
						"",
						"",
						"",
						"",
						default(DateTime),
						""
						);
				}
			}
		}

		/// <summary>
		/// This property, the other list properties and CodeB all return null, not an empty list.
		/// </summary>
		public IList<QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseArchive> LicenseArchiveDbData
		{
			get
			{
				return null;
			}
		}

		public IList<QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseDetails> LicenseDetailsDbData
		{
			get
			{
				return null;
			}
		}

		public IList<QUAVORIX.Core.CommonLogic.Licensing.DbData.DetailsPerShop> DetailsPerShopsDbData
		{
			get
			{
				return null;
			}
		}

		public IList<QUAVORIX.Core.CommonLogic.Licensing.DbData.DetailsPerTill> DetailsPerTillsDbData
		{
			get
			{
				return null;
			}
		}

		public IList<QUAVORIX.Core.CommonLogic.Licensing.DbData.LicenseFranchising> LicenseFranchisingDbData
		{
			get
			{
				return null;
			}
		}

		public string CodeB
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Every out value is an empty string.
		/// </summary>
		public void GetAliasInfo(out string dbServerName, out string dbUserName, out string dbType)
		{
			dbServerName = "";
			dbUserName = "";
			dbType = "";
		}
	}
}
