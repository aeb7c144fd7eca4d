/*
 * Builds the till's working context from the local database: the active shop and till, currencies
 * with their overrides and dated rates, system and security parameters, tax overrides and cached
 * barcode and promotion data. SwitchShopContext is the main entry point. It waits until no refresh
 * or access is in progress, clears caches, loads the shop, then the till and its restaurant
 * tables, then parameters, visibility and tax overrides, and finally tells the plugin manager.
 * Shop must be set before the till, currency override and tax queries run, because they read
 * Shop.ID, Shop.LocationID or SystemParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.IO.Compression;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
	public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository,
		IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
	{
		/// <summary>
		/// Locks the front end: it drops the P2P connection, logs the operator out, marks the
		/// application unusable and removes all plugins, then shows the warning in orange.
		/// </summary>
		private void BlockFrontend(WarningFormParameters p)
		{
			_p2pm.ForceDisconnectionFromP2P(true);
			BL.OperatorLogout();
			BL.CoordinEvent(BLogic.BLogicEvents.SetApplicationCanBeUsed, false);
			BL.PM.RemoveAllPlugins();
			p.BackColor = WarningFormParameters.Color.Orange;
			BL.WarningForm.Invoke(p, false);
		}

		/// <summary>
		/// The flag is reset first so that it reflects only the currencies loaded by this call.
		/// </summary>
		private void LoadCurrencies()
		{
			CurrenciesUseSecondDrawer = false;
			_availableCurrencies = new List<DbCurrency>(SelectObjectArray<DbCurrency>("SELECT * FROM currencies ORDER BY code"));
			LoadOverridesIntoCurrencies();
			LoadRatesIntoCurrencies();
			// Rates are applied before this filter, so any currency whose Change is still 0 after
			// rate loading is dropped from the available list.
			_availableCurrencies = _availableCurrencies.Where(c => c.Change != 0).ToList();
			// Sets the flag when any remaining currency has UseSecondDrawer set, whether that
			// value came from the currencies table or from an override.
			if (_availableCurrencies.Where(c => c.UseSecondDrawer).ToList().Count > 0)
			{
				CurrenciesUseSecondDrawer = true;
			}

			void LoadOverridesIntoCurrencies()
			{
				// Override priority for each currency: an override for this exact shop wins;
				// otherwise the override for the deepest matching region in the shop's region tree
				// is used.
				if (this.TableExists("currency_params_overrides"))
				{
					DbCurrencyParametersOverride[] _overrides = SelectObjectArray<DbCurrencyParametersOverride>("SELECT * FROM currency_params_overrides");
					int _locationId = SafeConvert.ToInt32(ExecuteScalar($"SELECT region_id FROM locations WHERE id={Shop.LocationID}"));
					int[] _hierarchy = GetRegionTree(_locationId).Select(r => r.ID).ToArray();
					foreach (DbCurrency _cur in _availableCurrencies)
					{
						DbCurrencyParametersOverride _ov = _overrides.Where(ov => SafeConvert.ToInt32(ov.ShopID) == Shop.ID && SafeConvert.ToInt32(ov.CurrencyID) == _cur.ID).FirstOrDefault();
						if (_ov == null)
						{
							//Search for other locations
							var _currencyOverrides = _overrides.Where(ov => SafeConvert.ToInt32(ov.CurrencyID) == _cur.ID);
							int[] _currencyOverridesRegionIds = _currencyOverrides.Cast<DbCurrencyParametersOverride>().Select(dpo => SafeConvert.ToInt32(dpo.RegionID)).ToArray();
							// Intersect keeps the order of _hierarchy, so LastOrDefault takes the
							// last tree region that has an override. Example: tree [1,5,9] with
							// overrides for regions 5 and 9 picks 9. If no region matches, the
							// result is 0, and the next lookup matches an override whose region
							// converts to 0.
							int _finalRegionid = _hierarchy.Intersect(_currencyOverridesRegionIds).LastOrDefault(); 
							_ov = _currencyOverrides.Where(o => SafeConvert.ToInt32(o.RegionID) == _finalRegionid).FirstOrDefault();
						}

						if (_ov != null)
						{
							_cur.ChangeGiven = _ov.ChangeGiven;
							_cur.PrintOnBill = _ov.PrintOnBill;
							_cur.UseSecondDrawer = _ov.UseSecondDrawer;
							if (_cur.UseSecondDrawer)
							{
								CurrenciesUseSecondDrawer = true;
							}

							// Nullable override fields replace the currency's values only when
							// set; ChangeGiven, PrintOnBill and UseSecondDrawer are always copied.
							if (_ov.RoundFactor.HasValue)
							{
								_cur.RoundFactor = _ov.RoundFactor.Value;
							}

							if (_ov.RoundingMethod.HasValue)
							{
								_cur.RoundingMethod = _ov.RoundingMethod.Value;
							}

							if (_ov.Decimals.HasValue)
							{
								_cur.Decimals = _ov.Decimals.Value;
							}

							if (_ov.PaymentID.HasValue)
							{
								_cur.PaymentID = _ov.PaymentID.Value;
							}
						}
					}
				}
			}

			void LoadRatesIntoCurrencies()
			{
				foreach (DbCurrency _cur in _availableCurrencies)
				{
					// Finds the newest rate valid on or before the bookkeeping date. Example:
					// rates valid from the 1st and the 10th with a bookkeeping date of the 5th
					// selects the 1st. No matching row converts to 0 and leaves the currency
					// unchanged.
					string sql = $"SELECT id FROM currency_rates WHERE DATE(valid_from) <= DATE('{BL.BookkeepingDate.ToString("yyyy-MM-dd")}') AND currency_id={_cur.ID} ORDER BY valid_from DESC";
					int currencyRateId = SafeConvert.ToInt32(ExecuteScalar(sql));
					if (currencyRateId > 0)
					{
						var _query = $"SELECT * FROM currency_rates WHERE id = {currencyRateId}";
						DbCurrencyRate[] _rates = SelectObjectArray<DbCurrencyRate>(_query);
						if (_rates.Length > 0)
						{
							_cur.Rate = _rates[0];
							_cur.LocalValue = _cur.Rate.LocalValue;
							_cur.Change = _cur.Rate.Change;
						}
					}
				}
			}
		}

		public void ReloadShopAndTillData()
		{
			string query;
			// For the two special shop codes no shop row is read; an existing Shop is kept,
			// otherwise an empty one is created. The till below follows the same rule.
			if (_dbm.ShopCode == DbAccessConstants.VendingMachineMagicNumber || _dbm.ShopCode == DbAccessConstants.MultiTillAppMagicNumber)
			{
				if (Shop == null)
				{
					Shop = new DbShop();
				}
			}
			else
			{
				query = "SELECT * FROM shops WHERE code = " + SqlHelper.Quote(_dbm.ShopCode);
				Shop = SelectObject<DbShop>(query);
			}

			if (_dbm.TillCode == DbAccessConstants.VendingMachineMagicNumber || _dbm.TillCode == DbAccessConstants.MultiTillAppMagicNumber)
			{
				if (Till == null)
				{
					Till = new DbTill();
				}
			}
			else
			{
				// Depends on Shop being loaded by the branch above.
				query = string.Format("SELECT * FROM tills WHERE shop_id={0} AND code={1}", Shop.ID, SqlHelper.Quote(_dbm.TillCode));
				Till = SelectObject<DbTill>(query);
			}
		}

		#region Tax Overrides

		/// <summary>
		/// Returns the tax overrides assigned to the regions in SystemParameters.RegionsList,
		/// ordered by override_priority, each split into excluded and overridden items.
		/// SystemParameters must already be set.
		/// </summary>
		private DbTaxOverride[] LoadTaxOverrides()
		{
			if (this.TableExists("tax_overrides"))
			{
				DbTaxOverride[] taxOverrides = this.SelectObjectArray<DbTaxOverride>(
					"SELECT * FROM tax_overrides WHERE id IN (" +
					"SELECT tax_override_id FROM region_tax_overrides WHERE region_id IN (" + SystemParameters.RegionsList +
					"))" +
					"ORDER BY override_priority");
				
				foreach (DbTaxOverride taxOverride in taxOverrides)
				{
					// Items with an article_id come first, by descending id, and items without one
					// sort last as 0. Example: ids 12, null, 7 arrive as 12, 7, null.
					foreach (DbTaxOverrideItem taxOverrideItem in this.SelectObjectArray<DbTaxOverrideItem>(
						"SELECT * FROM tax_override_items " +
						$"WHERE tax_override_id={taxOverride.ID} " +
						"ORDER BY (COALESCE(article_id, 0)) DESC"))
					{
						if (taxOverrideItem.Excluded)
						{
							taxOverride.ExcludedItems.Add(taxOverrideItem);
						}
						else
						{
							taxOverride.OverriddenItems.Add(taxOverrideItem);
						}
					}
				}
				return taxOverrides;
			}
			else
			{
				// Without the table, callers get an empty array rather than null.
				return new DbTaxOverride[0];
			}
		}

		#endregion

		#region Switch

		/// <summary>
		/// A shopId of 0 means the shop is looked up by shopCode; with neither given, nothing is
		/// switched.
		/// </summary>
		public bool SwitchShopContext(int shopId, string shopCode, string tillCode = "", DbTill.Types tillType = default)
		{
			if (shopId == 0 && string.IsNullOrEmpty(shopCode))
			{
				return false;
			}

			// Returns early when the shop is already active and no till was requested.
			if (Shop != null && shopId == Shop.ID && string.IsNullOrEmpty(tillCode))  //se shop già specificato ed ush not needed
			{
				return true;
			}

			// Blocks the calling thread, polling every 500 ms with no timeout, until no local
			// database refresh or access is in progress.
			while (BL.DBM.RefreshingLocalDB || BL.DBM.AccessToLocalDBInProgress)
			{
				System.Threading.Thread.Sleep(500);
			}

			// Same shop with a till requested: only the till is switched, and only when its code
			// differs, so shop caches and parameters are kept.
			if (Shop != null && shopId == Shop.ID)  //se shop già caricato:
			{
				if (Till != null && tillCode != Till.Code)
				{
					SwitchTillContext(tillCode, tillType);
				}

				return true;
			}

			string q = string.Empty;

			// Caches tied to the previous shop are cleared before the new shop's data is read.
			ResetExistenceCache();
			ClearCachedDiscounts();
			DbCache.Clear();

			if (shopId == 0)
			{
				q = "SELECT * FROM shops WHERE code=" + SqlHelper.Quote(shopCode);
			}
			else
			{
				q = "SELECT * FROM shops WHERE id = " + shopId.ToString();
			}

			Shop = SelectObject<DbShop>(q);
			// An unknown shop becomes an empty DbShop so that the following steps can still read
			// Shop.ID and Shop.LocationID.
			if (Shop == null)
			{
				//Magic Numbers
				Shop = new DbShop();
			}

			// Must follow the shop load, since the till query filters on Shop.ID.
			SwitchTillContext(tillCode, tillType);

			#region System Parameters

			// Rounded payments and region settings are added to a local object first, so
			// SystemParameters is assigned only once it is complete.
			DbSystemParameters sysParams = SelectObject<DbSystemParameters>("SELECT * FROM system_parameters");
			DbSysParamRoundedPayments[] rps = SelectObjectArray<DbSysParamRoundedPayments>("SELECT * FROM sysparam_rounded_payments");
			sysParams.RoundedPayments.AddRange(rps);
			ApplyRegionSettings(Shop.LocationID, sysParams);
			SystemParameters = sysParams;

			#endregion System Parameters

			#region Security Parameters

			securityParameters = SelectObject<DbSecurityParameters>("SELECT * FROM security_parameters");

			#endregion Security Parameters

			#region Visibility

			GetVisibilityParameters(Shop == null ? 0 : Shop.ID);

			#endregion Visibility

			#region Tax Overrides

			LoadTaxOverrides();

			#endregion

            #region Cleanup

            _dbm.Suspensions?.CleanupUnusedTables();

            #endregion Cleanup

            // The plugin manager is notified last, after every part of the new context has been
            // loaded.
            BL.PM.SwitchContext();

			return true;
		}

		//Should be called only from public SwitchShopContext method
		private void SwitchTillContext(string tillCode = "", DbTill.Types tillType = default)
		{
			// Only enabled tills of the requested type match; without a till code, whichever
			// matching row SelectObject returns becomes the till.
			string q = string.Format("SELECT * FROM tills WHERE shop_id = {0} AND enabled = 1 AND till_type = {1} {2}",
						Shop.ID,
						(int)tillType,
						string.IsNullOrEmpty(tillCode) ? "" : "AND code = " + SqlHelper.Quote(tillCode));

			Till = SelectObject<DbTill>(q);
			// A missing till is replaced by an empty DbTill, so the table query still runs using
			// that object's default ID.
			if (Till == null)
			{
				Till = new DbTill();
			}

			// Loads the tables of every hall linked to the till with a used value of 1 or 2.
			q = string.Format("SELECT * FROM restaurant_tables WHERE hall_id IN (SELECT hall_id FROM till_halls WHERE till_id = {0} AND used in (1,2))", Till.ID);
			RestaurantTables = SelectObjectArray<DbTable>(q);
		}

		#endregion

		/// <summary>
		/// True only when the id is in visibilityArray, which GetVisibilityParameters fills during
		/// a shop switch.
		/// </summary>
		public bool IsValidVisibility(int visibilityCriteriaId)
		{
			return visibilityArray.Contains(visibilityCriteriaId);
		}

		private void RefreshSystemLanguage()
		{
			// Runs only while DefaultLanguage is empty. If HashToLanguageCode throws on the system
			// language, DefaultLanguage stays empty and a later call tries again.
			if (!string.IsNullOrEmpty(DefaultLanguage))
			{
				return;
			}

			int systemLanguageHashCode = SafeConvert.ToInt32(ExecuteScalar("SELECT language_id FROM system_languages WHERE main_language = 1"));
			if (systemLanguageHashCode != 0)
			{
				try
				{
					// Languages are stored as hash codes and converted back to language codes
					// here; the operator's language is applied only when an operator is logged in.
					DefaultLanguage = Trl.HashToLanguageCode(systemLanguageHashCode);
					DbOperator currentOperator = this.BL.CurrentOperator;
					if (!(currentOperator is null))
					{
                        Trl.SetOperatorLanguage(Trl.HashToLanguageCode(currentOperator.Language));
                    }
				}
				catch (ArgumentException)
				{

				}
			}
		}

		/// <summary>
		/// Prefixes a backslash when the whole string is exactly a .NET custom date/time format
		/// specifier or special character, so that it is formatted as a literal. Example: "/"
		/// becomes "\/", while "dd-" or "." are returned unchanged.
		/// </summary>
		public string StringFormatEscapeDateTimeSeparator(string s)
		{
			string escapedValue = s;
			switch (s)
			{
				case "'":
				case "\"":
				case "\\":
				case "%":
				case "/":
				case "d":
				case "dd":
				case "ddd":
				case "dddd":
				case "f":
				case "ff":
				case "fff":
				case "ffff":
				case "fffff":
				case "ffffff":
				case "fffffff":
				case "F":
				case "FF":
				case "FFF":
				case "FFFF":
				case "FFFFF":
				case "FFFFFF":
				case "FFFFFFF":
				case "g":
				case "gg":
				case "h":
				case "hh":
				case "H":
				case "HH":
				case "K":
				case "m":
				case "mm":
				case "M":
				case "MM":
				case "MMM":
				case "MMMM":
				case "s":
				case "ss":
				case "t":
				case "tt":
				case "y":
				case "yy":
				case "yyy":
				case "yyyy":
				case "yyyyy":
				case "z":
				case "zz":
				case "zzz":
					escapedValue = "\\" + s;
					break;
			}

			return escapedValue;
		}

		public void RefreshCachedEntity(CachedEntity entity)
		{
			// CachedEntity.None refreshes every cache; otherwise each flag is tested bitwise, so
			// Barcodes | Promotions reloads just those two.
			if (entity == CachedEntity.None || (entity & CachedEntity.Barcodes) == CachedEntity.Barcodes)
			{
				wildcardBarcodes = this.SelectObjectArray<DbBarcode>("SELECT * FROM barcodes WHERE barcode LIKE '%?%' OR barcode LIKE '%#%' AND LENGTH(barcode)=13");
			}

			if (entity == CachedEntity.None || (entity & CachedEntity.MenuBarcodes) == CachedEntity.MenuBarcodes)
			{
				wildcardMenuBarcodes = this.SelectObjectArray<DbMenuBarcode>("SELECT * FROM menu_barcodes WHERE barcode LIKE '%?%' AND LENGTH(barcode)=13");
			}

			if (entity == CachedEntity.None || (entity & CachedEntity.PromotionBarcodes) == CachedEntity.PromotionBarcodes)
			{
				wildcardPromotionBarcodes = this.SelectObjectArray<DbPromotionBarcode>("SELECT * FROM promotion_barcodes WHERE activation_barcode LIKE '%?%' OR activation_barcode LIKE '%#%'");
			}

			if (entity == CachedEntity.None || (entity & CachedEntity.Menus) == CachedEntity.Menus)
			{
				BL.PRM.MenuPromotions = LoadMenuPromotionsData();
			}

			if (entity == CachedEntity.None || (entity & CachedEntity.Promotions) == CachedEntity.Promotions)
			{
				// The loop sets the two presence flags if any promotion qualifies; null data
				// leaves both false and still replaces the stored promotions.
				DbPromotion[] promotionsData = LoadPromotionsData();

				bool suggestedSalePresent = false;
				bool secondLevelPromotionsPresent = false;

				if (promotionsData != null)
				{
					for (int i = 0; i < promotionsData.Length; i++)
					{
						DbPromotion p = promotionsData[i];

						if (p.SuggestedSaleRemainingArticles > 0)
						{
							suggestedSalePresent = true;
						}

						if (p.SecondLevelPromotion)
						{
							secondLevelPromotionsPresent = true;
						}
					}
				}

				BL.PRM.Promotions = promotionsData;
				BL.PRM.SuggestedSalePresent = suggestedSalePresent;
				BL.PRM.SecondLevelPromotionsPresent = secondLevelPromotionsPresent;
				BL.PRM.MenusSubjectToOfferPromotion = GetMenuSubjectToOfferPromo(promotionsData);
				// Copies the current SystemParameters value, so shop parameters must be loaded
				// before promotions are refreshed.
				BL.PRM.ConsiderSeatNumber = SystemParameters.ConsiderSeatNumber;
			}
		}
	}
}
