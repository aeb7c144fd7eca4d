/*
 * Reads license details from local tables, runs license validity checks in the background, builds
 * file and folder paths under the manager's directories, and exposes cached configuration to the
 * rest of the front end. GetLicenseValidityResult starts AsyncGetLicenseValidity on a background
 * thread and returns the code it leaves in licenseValidityResult, so callers must call it again to
 * see a finished check. Data access objects, the signer, pricelevels, the tax flag and the
 * security parameters are created or loaded on first use and then reused. Most other properties
 * pass through to the configuration repository or to fields filled elsewhere in the class, and
 * some of them filter or derive values on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Persist.Base;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : 
		IDisposable
        , IArticleRepository
        , IDiscountRepository
        , IPaymentRepository
        , IPricelevelRepository
        , IPriceRepository
        , IShopRepository
        , IVisibilityRepository
        , ICustomerRepository
        , ICurrencyRepository
        , IVoucherRepository
        , IDigitalPaymentRepository
        , ICreditCardRepository
        , IOperatorsRepository
        , ICausalRepository
    {

		#region --- Licensing ---

		#region --- Support routines ---

		/// <summary>
		/// Builds a LicenseInfo from LicenseData and adds module details read from three local
		/// tables. It returns null when LicenseData is null, and returns the license without
		/// modules when any of the three tables is missing.
		/// </summary>
		protected LicenseInfo GetLicenseInfoFromLocal()
		{
			LicenseInfo licenseInfo = null;
			try
			{

				if (this.LicenseData == null) return null;

				licenseInfo = new LicenseInfo(LicenseData, DateTime.Today, new QUAVORIX.FrontEnd.Server.Licensing.LicenseManagerLoggingHelper());

				// All three tables must exist; otherwise module details are skipped and only the
				// base license is returned.
				if (this.TableExists("ad_license_details46")
				&& this.TableExists("ad_license_det_tills46")
				&& this.TableExists("ad_license_det_shops46"))
				{
					DbLicenseDetail[] lObjArr = this.SelectObjectArray<DbLicenseDetail>("SELECT * FROM ad_license_details46", int.MaxValue, false);
					// Shop and till rows are loaded once and then filtered per detail in memory,
					// rather than queried again for each detail.
					List<DbLicenseDetailShop> dbLicenseDetailShopList = this.SelectObjectArray<DbLicenseDetailShop>("SELECT * FROM ad_license_det_shops46 ORDER BY shop_id", int.MaxValue, false).ToList();
					List<DbLicenseDetailTill> dbLicenseDetailTillList = this.SelectObjectArray<DbLicenseDetailTill>("SELECT * FROM ad_license_det_tills46 ORDER BY till_id", int.MaxValue, false).ToList();
					Array.Sort(lObjArr);
					if (lObjArr != null)
					{
						DbLicenseDetail[] x = lObjArr;
						for (int i = 0; i < x.Length; ++i)
						{
							DbLicenseDetail detail = x[i];
							// Global details get no tills and no shops, ByTill details get only
							// their matching tills, and ByShop details get only their matching
							// shops.
							if (detail.IsGlobal)
							{
								detail.LicenseDetailTills = new DbLicenseDetailTill[0];
								detail.LicenseDetailShops = new DbLicenseDetailShop[0];
							}
							else if (detail.LicenseMode == DbLicenseDetail.LicenseModes.ByTill)
							{
								// Matching is by LicenseDetailID against the detail's ID. For
								// example, a detail with ID 7 gets every till row whose
								// LicenseDetailID is 7, kept in the till_id order of the query.
								detail.LicenseDetailTills = dbLicenseDetailTillList.Where(new Func<DbLicenseDetailTill, bool>(sh => sh.LicenseDetailID == detail.ID)).ToArray();
								detail.LicenseDetailShops = new DbLicenseDetailShop[0];
							}
							else if (detail.LicenseMode == DbLicenseDetail.LicenseModes.ByShop)
							{
								detail.LicenseDetailShops = dbLicenseDetailShopList.Where(new Func<DbLicenseDetailShop, bool>(sj => sj.LicenseDetailID == detail.ID)).ToArray();
								detail.LicenseDetailTills = new DbLicenseDetailTill[0];
							}
							// Each till or shop row is flattened to a tuple of id, Quantity and
							// AdditionalQuantity. The mode is cast by value between the two
							// LicenseModes enums, so their numeric values must stay aligned.
							licenseInfo.ModuleDetails.Add(new LicenseInfoModule(detail.ID, detail.ModuleID, detail.ModuleDescription, detail.IsGlobal, detail.ShowExtraNumber, (QUAVORIX.Core.CommonLogic.Licensing.LicenseModes)detail.LicenseMode, detail.TillFilter, licenseInfo, detail.LicenseDetailTills.Select(tuple => new ValueTuple<int, int, int>(tuple.TillID, tuple.Quantity, tuple.AdditionalQuantity)), detail.LicenseDetailShops.Select(tuple => new ValueTuple<int, int, int>(tuple.ShopID, tuple.Quantity, tuple.AdditionalQuantity))));
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the caller gets null or whatever
				// had been built before the failure.
				Trace.LogException(ex, "Could not get LicenseInfo from local db", false);
			}
			return licenseInfo;
		}

		#endregion

		/// <summary>
		/// Returns the cached validity code. While that code is negative, it starts a background
		/// check (only when none is pending) and returns 0 at once, so callers must poll again to
		/// see the real result.
		/// </summary>
		public int GetLicenseValidityResult()
		{
			// A negative value means no result yet or a failed check. Zero and positive values are
			// returned from then on without checking again.
			if (licenseValidityResult < 0)
			{
				// The flag is read on the calling thread and passed as an argument to the
				// background check.
				bool isZM = (bool)BL.CoordinEvent(FrontEnd.BusinessLogic.BLogic.BLogicEvents.InternalOperation, "zm", null);
				// A new check starts only when none is running, so repeated calls during a slow
				// check do not pile up.
				if (getLicenseValidityResult == null || getLicenseValidityResult.IsCompleted)
				{
					AsyncGetLicenseValidityDelegate avaGetLicenseValidity = new AsyncGetLicenseValidityDelegate(AsyncGetLicenseValidity);
					getLicenseValidityResult = avaGetLicenseValidity.BeginInvoke(isZM, null, null);
				}
				return 0;
			}
			return licenseValidityResult;
		}

		/// <summary>
		/// Runs off the caller's thread and stores its outcome in licenseValidityResult, which
		/// GetLicenseValidityResult reads.
		/// </summary>
		private void AsyncGetLicenseValidity(bool isZM)
		{
			// On this path the check result is mapped to three codes. A negative result becomes
			// -1, which makes the next poll retry; 0 stays 0; and any positive result becomes 2,
			// so a result of 5 is stored as 2.
			if (isZM)
			{
				int avaCheckResult = CheckZMenuLicense();
				if (avaCheckResult < 0)
				{
					licenseValidityResult = -1;
				}
				else if (avaCheckResult == 0)
				{
					licenseValidityResult = 0;
				}
				else
				{
					licenseValidityResult = 2;
				}
			}
			else
			{
				// Otherwise the code comes straight from CheckLicenseValidity, and the list of
				// expiring module labels is not used.
				licenseValidityResult = CheckLicenseValidity(out List<string> expiringModuleLabels, out string moduleId);
				// When the result is 2 and the server reports a temporary license for the returned
				// module, the code is replaced with 999.
				if (licenseValidityResult == 2)
				{
					if (_dbm.Server.CheckTemporaryLicense(_dbm.DbAlias, currentLicenseValid: false, moduleId, out _))
						licenseValidityResult = 999;
				}
			}
		}

		/// <summary>
		/// Returns -1 when offline or when the remote call throws; otherwise it returns the remote
		/// result unchanged.
		/// </summary>
		public int CheckZMenuLicense()
		{
			int ret;
			if (_dbm.Online)
			{
				try
				{
					ret = BL.MC.CheckZMenuLicense
					(
						_dbm.Server
						, _dbm.DbAlias
					);
				}
				catch (Exception ex)
				{
					// An exception is treated like being offline. The -1 it returns leaves the
					// cached validity negative, so the next poll starts a new check.
					Trace.LogException(ex, false);
					// offline
					ret = -1;
				}
			}
			else //already offline
				return -1;
			return ret;
		}

		#endregion //Licensing

		#region --- Security ---

		/// <summary>
		/// Created on first access from the secret manager and reused afterwards.
		/// </summary>
		internal XmlSigner TransSigner
		{
			get
			{
				if (_transSigner == null)
				{
                    _transSigner = new XmlSigner(_dbm.SecretManager);
				}
				return _transSigner;
			}
		}

		#endregion


		[Obsolete("Use DbTransactionsBaseDir instead")]
		public string TransactionsRootDir => DbTransactionsBaseDir;
		/// <summary>
		/// These paths are built by plain concatenation, so FilesPath must already end with a
		/// separator. Each resulting path also ends with a separator.
		/// </summary>
		public string DbTransactionsBaseDir => _dbm.FilesPath + "DbTransactions" + System.IO.Path.DirectorySeparatorChar;
		public string TransactionsBaseDir => _dbm.FilesPath + "Transactions" + System.IO.Path.DirectorySeparatorChar;
		public string AuditLogBaseDir => _dbm.FilesPath + "AuditLogs" + System.IO.Path.DirectorySeparatorChar;
		public string CopyTransactionPath
		{
			get
			{
				// The stored value is kept as given and normalized on every read.
				return StringExtension.NormalizePath(copyTransactionPath);
			}
			set
			{
				copyTransactionPath = value;
			}
		}

		private string ExportJournalsFileName
		{
			get
			{
				// Combines shop code, till code and the current date, for example
				// "s3_t12-yyyy-MM-dd_journal.zip" under CopyTransactionPath. The name is derived
				// again on each read, so it changes when the day changes.
				return CopyTransactionPath + "" + System.IO.Path.DirectorySeparatorChar + "s" + _dbm.ShopCode + "_t" + _dbm.TillCode + "-" + System.DateTime.Now.ToString("yyyy-MM-dd") + "_journal.zip";
			}
		}

		public void ClearCachedDiscounts()
		{
			cachedDiscounts.Clear();
		}

		public bool NetworkAvailable
		{
			get { return networkAvailable; }
			set { networkAvailable = value; }
		}

		#region --- Files ---

		#region --- Shifts files ---

		/// <summary>
		/// Like the other local files here, the name is appended directly to LocalDbDirectory,
		/// which therefore must end with a separator.
		/// </summary>
		private string shiftsFile => _dbm.LocalDbDirectory + "OpenedShifts.xml";

		public DateTime ShiftsFileLastModified //OpenedShifts.xml
		{
			get { return _shiftsFileTimeLastModification; }
		}

		#endregion

		#region --- received config ---
		private string tillConfigurationFile => _dbm.LocalDbDirectory + "TillConfiguration.xml";
		#endregion received config

		private string trainingShiftsFile => _dbm.LocalDbDirectory + "TrainingShifts.xml";

		private string shiftsClosedOfflineFile => _dbm.LocalDbDirectory + "ShiftClosedOfflineFlag";

		#region --- Data access ---

		/// <summary>
		/// Creates the remote accessor only while online. If creation throws, the manager is
		/// switched offline, and while offline the cached accessor is dropped, so the getter then
		/// returns null.
		/// </summary>
		public RemoteDataAccess CentralDbAccess
		{
			get
			{
				if (_dbm.Online 
                    && _centralDbAccess == null)
				{
					try
					{
						_centralDbAccess = new RemoteDataAccess(this);

						Trace.TrcFull("Access to remote database initialized");
					}
					catch
					{
						// Any constructor failure is taken as a lost connection, and the exception
						// itself is not logged.
						_dbm.GoOffline(BL, null, false);
					}
				}
				else if (false == _dbm.Online)
					_centralDbAccess = null;

				// Null here covers both being offline and a failed creation.
				if (_centralDbAccess == null)
					Trace.TrcFull("Remote database not reachable");

				return _centralDbAccess;
			}
		}

		public string ShiftsOpenOfflineFile => _dbm.LocalDbDirectory + "ShiftOpenOfflineFlag";

		/// <summary>
		/// Created once on first use. If creation throws, null is returned and creation is tried
		/// again on the next access.
		/// </summary>
		public LocalDbDataAccess LocalDBAccess
		{
			get
			{
				if(_localDbAccess == null)
				{
					try
					{
						_localDbAccess = new LocalDbDataAccess(BL.DB);
						Trace.TrcFull("Access to local database initialized");
					}
					catch (Exception)
					{
						Trace.TrcFull("Could not init access to local database");
					}
				}
				return _localDbAccess;
			}
		}
		#endregion

		private string failedCardLoadsFile => _dbm.LocalDbDirectory + "FailedCardLoads.xml";

		#endregion

		public bool TransactionSigningRequired
		{
			get
			{
				// The central table is queried at most once a minute and only while online. In
				// between, or when offline, the last loaded parameters are used.
				if(DateTime.Now.Subtract(_transactionSigningRequiredCheckedOnCentralDB).TotalMinutes >= 1 && _dbm.Online)
				{
					try
					{
						DataTable securityParamTable = CentralDbSelectDataTable("SELECT * FROM security_parameters");
						// The timestamp is set only after a successful query, so a failing query
						// is retried on every access.
						_transactionSigningRequiredCheckedOnCentralDB = DateTime.Now;

						// Only the first row is used, and an empty table leaves the previous
						// parameters in place.
						if (securityParamTable.Rows.Count > 0)
						{
							securityParameters = LocalDBClassBase.ConvertDataRow<DbSecurityParameters>(securityParamTable.Rows[0]);
						}
					} catch(Exception e)
					{
						Trace.LogException(e);
					}
				}
				// If parameters were never loaded, signing is reported as not required.
				if(securityParameters == null)
				{
					return false;
				}
				else
				{
					return securityParameters.TransactionSigningRequired;
				}
			}
		}

		#region Repositories

		#region ConfigurationRepository

		public DbShop Shop
		{
			get
			{
				return _configurationRespository.Shop;
			}
			set
			{
				_configurationRespository.Shop = value;
			}
		}

		public bool UseAlphaTableCodes => this.useAlphaTableCodes;

		public string VisibilityList { get; protected set; }
		public int FullVisibilityCriteriaID
		{
			get
			{
				return fullVisibilityCriteriaID;
			}
		}

		private string ExportAllTransactionsFileName
		{
			get
			{
				return "s" + _dbm.ShopCode + "_t" + _dbm.TillCode + "-" + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".zip";
			}
		}

		private string ExportOfflineTransactionsFileName
		{
			get
			{
				return "s" + _dbm.ShopCode + "_t" + _dbm.TillCode + "-" + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + "_offl.zip";
			}
		}

		#endregion

		#region TillRepository

		public DbTill Till
		{
			get
			{
				return _configurationRespository.Till;
			}
			protected set
			{
				_configurationRespository.Till = value;
			}
		}

		public int TillsEnabledCount
		{
			get
			{
				return _tillsEnabledCount;
			}
		}

		#endregion

		#region ItemRepository

		public bool ShowCurrencyOnSellingList { get { return showCurrencyOnSellingList; } }
		public DbItemFont[] ItemFonts { get { return itemFonts; } }
		public DbItemColumns[] ItemColumns { get { return itemColumns; } }

		#endregion

		#region SystemParametersReposirory

		public DbSystemParameters SystemParameters
		{
			get
			{
				return _configurationRespository.SystemParameters;
			}
			private set
			{
				_configurationRespository.SystemParameters = value;
			}
		}

		public DbSecurityParameters SecurityParameters
		{
			get
			{
				return securityParameters;
			}
		}

		#endregion //SystemParametersReposirory

		#region ShopDrawerWarningsRepository

		public DbShopDrawerWarnings[] ShopDrawerWarnings
		{
			get
			{
				return shopDrawerWarnings;
			}
		}

		#endregion //ShopDrawerWarningsRepository

		#region PricelevelRepository

		public DbPricelevel GetPricelevel(Transaction transaction)
		{
			if(transaction == null || transaction.Pricelevel == null)
			{
				return DefaultPricelevel;
			}
			return transaction.Pricelevel;
		}

		/// <summary>
		/// A default set explicitly wins. Otherwise the till's default pricelevel is looked up and
		/// cached, and it is looked up again only when the till's DefaultPricelevelID differs from
		/// the cached one.
		/// </summary>
		public DbPricelevel DefaultPricelevel
		{
			get
			{
				if(defaultPricelevel != null)
				{
					return defaultPricelevel;
				}
				if (lastPricelevelCache == null || lastPricelevelCache.ID != Till.DefaultPricelevelID)
				{
					lastPricelevelCache = GetPricelevelByID(Till.DefaultPricelevelID);
				}
				return lastPricelevelCache;
			}
			set
			{
				defaultPricelevel = value;
			}
		}

		public string DefaultLanguage
		{
			get
			{
				return Trl.GetSystemLanguage();
			}
			// Throws ArgumentException when the translation layer rejects the language.
			set
			{
				if (!Trl.SetLanguage(value))
				{
					throw new ArgumentException("Invalid language: '" + value + "'");
				}
			}
		}

		public DbPricelevel[] Pricelevels
		{
			get
			{
				if (valueOfPricelevels == null)
				{
					// Loaded once, ordered with global pricelevels first and then by code. Setting
					// null through the setter makes the next read reload from the table.
					valueOfPricelevels = this.SelectObjectArray<DbPricelevel>("SELECT * FROM pricelevels ORDER BY global_pricelevel desc, code", int.MaxValue, false);
				}
				return valueOfPricelevels;
			}
			set
			{
				valueOfPricelevels = value;
			}
		}
		#endregion

		#region TaxRepository

		public bool TaxExcluded
		{
			get
			{
				// Computed once and cached; nothing here resets it when Pricelevels or
				// SystemParameters change.
				if (valueOfTaxExcluded == null)
				{
					valueOfTaxExcluded = IsTaxExcluded(SystemParameters.Country, Pricelevels);
				}
				return (bool)valueOfTaxExcluded;
			}
		}
		/// <summary>
		/// True when the country adds taxes on its own (checked with no pricelevel), or else when
		/// any pricelevel uses TaxExcluded mode. The loop stops at the first match: a country that
		/// does not add taxes, with two levels of which only the second is TaxExcluded, gives true
		/// at the second level.
		/// </summary>
		private bool IsTaxExcluded(DbSystemParameters.CountryCodes country, DbPricelevel[] pricelevels)
		{
			bool result = DbSystemParameters.AddTaxes(country, null);
			for (int i = 0; !result && pricelevels != null && i < pricelevels.Length; i++)
			{
				result = pricelevels[i].TaxMode == DbPricelevel.TaxingMode.TaxExcluded;
			}
			return result;
		}
		
		#endregion

		#region CompliantPricelevelsRepository

		public bool AreCompliantPricelevels(Int32 pricelevelId1, Int32 pricelevelId2,
			out string errorMessage)
		{
			return
				AreCompliantPricelevels(
					GetPricelevelByID(pricelevelId1),
					GetPricelevelByID(pricelevelId2),
					out errorMessage);
		}

		public bool AreCompliantPricelevels(Int32 pricelevelId1, DbPricelevel pricelevel2,
			out string errorMessage)
		{
			return
				AreCompliantPricelevels(
					GetPricelevelByID(pricelevelId1),
					pricelevel2,
					out errorMessage);
		}

		public bool AreCompliantPricelevels(DbPricelevel pricelevel1, DbPricelevel pricelevel2,
			out string errorMessage)
		{
			// Two pricelevels are compliant when both are non-null with the same ID, or when
			// AddTaxes gives the same answer for both under the shop country. Because && binds
			// tighter than ||, the null and ID checks together form the first operand.
			bool compliant =
				pricelevel1 != null && pricelevel2 != null && pricelevel1.ID == pricelevel2.ID
				||
				DbSystemParameters.AddTaxes(SystemParameters.Country, pricelevel1)
				== DbSystemParameters.AddTaxes(SystemParameters.Country, pricelevel2);

			// The translated message is built only when the levels are not compliant. It names
			// each level's code, description and tax mode.
			errorMessage = compliant ? null :
				Trl.T
				(
					  "Pricelevel '{0}' is not compliant with pricelevel '{1}'\n"
					+ "because of mismatching tax integration models:\n"
					+ "'{2}', '{3}'",
					pricelevel1.Code + " " + pricelevel1.Description,
					pricelevel2.Code + " " + pricelevel2.Description,
					Trl.TrlEnum(pricelevel1.TaxMode),
					Trl.TrlEnum(pricelevel2.TaxMode)
				);

			return compliant;
		}


		/// <summary>
		/// Delegates to DbSystemParameters using the shop country and the pricelevel's tax mode, so
		/// pricelevel must not be null.
		/// </summary>
		public StringCollection GetCompliantTaxingModes(DbPricelevel pricelevel, out List<DbPricelevel.TaxingMode> compliantTaxingMethods)
		{
			return DbSystemParameters.GetCompliantTaxingModes(SystemParameters.Country, pricelevel.TaxMode, out compliantTaxingMethods);
		}

		#endregion

		#region CurrencyRepository

		public DbCurrency[] TotalCurrencies
		{
			get
			{
				// Keeps only currencies flagged PrintOnBill and builds a new array on each read.
				return _availableCurrencies.Where(c => c.PrintOnBill).ToArray();
			}
		}

		#endregion

		#region VatOverrideRepository

		public DbVatOverride[] VatOverrides { get; protected set; }

		#endregion //VatOverrideRepository

		#region PlaceholderConversionRepository

		public DbPlaceholderConversion[] PlaceholderConversions
		{
			get
			{
				return placeholderConversions;
			}
			private set
			{
				placeholderConversions = value;
			}
		}

		#endregion //PlaceholderConversionRepository

		#region ProductionCenterRepository

		public DbProductionCenter[] ProductionCenters
		{
			get
			{
				return productionCenters;
			}
			set
			{
				// Setting the centers recomputes ProductionCentersUseCounters, which is true when
				// at least one center has MaxOrderNum above 0. The loop requires a non-null array.
				productionCenters = value;

				productionCentersUseCounters = false;
				foreach(DbProductionCenter prCenter in productionCenters)
				{
					if(prCenter.MaxOrderNum > 0)
					{
						productionCentersUseCounters = true;
						break;
					}
				}
			}
		}

		public bool ProductionCentersUseCounters
		{
			get
			{
				return productionCentersUseCounters;
			}
		}

		#endregion

		#region TillProductionCenterOverrideRepository

		public DbTillProductionCenterOverride[] TillProductionCenterOverrides
		{
			get
			{
				return tillProductionCenterOverrides;
			}
			set
			{
				tillProductionCenterOverrides = value;
			}
		}

		#endregion //TillProductionCenterOverrideRepository

		#region HallProductionCenterOverrideRepository

		public DbHallProductionCenterOverride[] HallProductionCenterOverrides
		{
			get
			{
				return hallProductionCenterOverrides;
			}
			set
			{
				hallProductionCenterOverrides = value;
			}
		}

		#endregion //HallProductionCenterOverrideRepository

		#region PayAtTableConfigurationRepository
		public int PayAtTablePreprintTemplateID
		{
			get
			{
				return Till.PayAtTablePreprintTemplateID;
			}
		}

		public int PayAtTableBillTemplateID
		{
			get
			{
				return Till.PayAtTableBillTemplateID;
			}
		}

		public int PayAtTableCashPaymentID
		{
			get
			{
				// A nonzero ID configured on the till wins. Otherwise the first payment of
				// payment_type 1, by code, is queried on every access.
				return Till.PayAtTableCashPaymentID != 0 ? Till.PayAtTableCashPaymentID :
						SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM payments WHERE payment_type=1 ORDER BY code"));
			}
		}

		public int PayAtTableCreditCardPaymentID
		{
			get
			{
				// Same rule as the cash payment, but the fallback uses payment_type 3.
				return Till.PayAtTableCreditPaymentID != 0 ? Till.PayAtTableCreditPaymentID :
						SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM payments WHERE payment_type=3 ORDER BY code"));
			}
		}

		public int CreditCardTipArticleID
		{
			get
			{
				// The fallback picks the valid article of type 2 with the lowest code and is
				// queried on every access.
				return Till.CreditCardTipArticleID != 0 ? Till.CreditCardTipArticleID :
						SafeConvert.ToInt32(BL.DB.ExecuteScalar("SELECT id FROM articles WHERE code=(SELECT MIN(code) FROM articles WHERE is_valid=1 AND article_type=2)"));
			}
		}
		#endregion

		#region SharedPrintersRepository

		public DbSharedPrinter[] ExtraPrinters
		{
			get
			{
				// Disabled printers are filtered out, and the result is null when no list is
				// loaded.
				return extraPrinters?.Where(x => x.IsEnabled).ToArray();
			}
		}

		public DbSharedPrinter[] ExtraFiscalPrinters
		{
			get
			{
				return extraFiscalPrinters?.Where(x => x.IsEnabled).ToArray();
			}
		}

		#endregion

		/// <summary>
		/// Re-enables every extra and fiscal printer in place, so they appear again in the filtered
		/// printer properties.
		/// </summary>
		public void EnableExtraPrinters()
		{
			extraPrinters?.ToList().ForEach(x => x.IsEnabled = true);
			extraFiscalPrinters?.ToList().ForEach(x => x.IsEnabled = true);
		}


		#region TillPrinterBitmapRepository

		public DbTillPrinterBitmap[] TillPrinterBitmaps
		{
			get
			{
				return tillPrinterBitmaps;
			}
			set
			{
				tillPrinterBitmaps = value;
			}
		}

		#endregion

		#endregion

		#region ----- Restaurants -----

		public bool TablesDefined
		{
			get
			{
				// True only when at least one restaurant table is loaded.
				return RestaurantTables != null && RestaurantTables.Length > 0;
			}
		}

		#endregion

		#region --- Measure Units ---

		public DbMeasureUnit DefaultCountedMeasureUnit { get; set; }

		#endregion // Measure Units

		#region --- Global resource ---
		/// <summary>
		/// Requires Till to be loaded; it only compares the till type with POC.
		/// </summary>
		public bool IsPocketPC => Till.TillType == DbTill.Types.POC;
		#endregion //Global resource

		#region Tasks
		public TillTasksManager TasksManager { get; }
		#endregion
	}
}
