/*
 * Maps the regions table to DbRegion and region currency-rate rows to DbRegionCurrencyRate.
 * DbRegion rows form a tree through OwnerRegionID and hold per-region currency, number, date,
 * time, rounding and tax-free settings. GetCountryByRegionId reads the global country from
 * system_parameters first. It then walks up the tree from a start region and returns the country
 * of the nearest region that has one set, or the global value if none does.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
	[DbTable("regions")]
	public class DbRegion : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;

		[DbField("description")]
		public string Description;
		
		/// <summary>
		/// A NULL owner reads as 0, which is also the value at which GetCountryByRegionId stops
		/// climbing, so 0 marks a root region.
		/// </summary>
		[DbField("owner_region_id", Nullable = true, NullValue = 0)]
		public int OwnerRegionID;

		/// <summary>
		/// Starts as Default, which GetCountryByRegionId treats as not set, so a region without its
		/// own country passes the lookup on to its owner.
		/// </summary>
		[DbField("country")]
		public DbSystemParameters.CountryCodes Country = DbSystemParameters.CountryCodes.Default;

		[DbField("local_currency_description")]
		public string SystemCurrency;

		[DbField("local_currency_symbol")]
		public string CurrencySymbol;

		[DbField("display_currency_symbol", Nullable = true, NullValue=DisplayCurrencyMode.NotDefined)]
		public DisplayCurrencyMode DisplayCurrency;

		[DbField("state")]
		public int State;

		/// <summary>
		/// -1 is both the initial value and the value a NULL column maps to, so -1 shows whether
		/// the column was NULL or never loaded; OptionalDecimals, RoundFactor and PayRoundFactor
		/// below follow the same pattern.
		/// </summary>
		[DbField("num_decimals", Nullable = true, NullValue = -1)]
		public int NumDecimals = -1;

		[DbField("optional_decimals", Nullable = true, NullValue = -1)]
		public int OptionalDecimals = -1;

        [DbField("currency_ratio_numerator")]
		public decimal CurrencyRatioNumerator = 1;

        [DbField("currency_ratio_denumerator")]
		public decimal CurrencyRatioDenumerator = 1;

		[DbField("decimal_separator")]
		public string DecimalSeparator;

		[DbField("thousand_separator")]
		public string ThousandSeparator;

		[DbField("round_factor", Nullable = true, NullValue = -1)]
		public decimal RoundFactor = -1M;

		[DbField("date_format", Nullable = true, NullValue = 0)]
		public DbSystemParameters.DateFormats DateFormat;

		[DbField("date_separator")]
		public string DateSeparator;

		[DbField("time_format", Nullable = true, NullValue = 0)]
		public DbSystemParameters.TimeFormats TimeFormat;

		[DbField("time_separator")]
		public string TimeSeparator;

		[Obsolete("Use the time zone defined in field time_zone_id")]
		[DbField("time_zone_offset")]
		public decimal TimeZoneOffset;

		[DbField("time_zone_id", Nullable = true, NullValue = 0)]
		public int TimeZoneId;

		[DbField("pay_rounding_method")]
		public DbSystemParameters.RoundingMethod PayRoundingMethod = DbSystemParameters.RoundingMethod.Mathematical;

		[DbField("pay_round_factor", Nullable = true, NullValue = -1)]
		public decimal PayRoundFactor = -1;

		[DbField("pay_difference_article_id", Nullable = true, NullValue = 0)] 
		public int PayDifferenceArticleId;

		[DbField("pay_diff_article_vat_mode")]
		public PayDifferenceArticleVATFreeMode PayDifferenceArticleVATMode;

		[DbField("pay_difference_discount_id", Nullable = true, NullValue = 0)] 
		public int PayDifferenceDiscountId;

		[DbField("keyboardlayout2_id", Nullable = true, NullValue = 0)]
		public int KeyboardLayoutId;

		[DbField("taxfree_list_id", Nullable = true, NullValue = 0)]
		public int TaxfreeListId;

		[DbField("taxfree_region_list_id", Nullable = true, NullValue = 0)]
		public int RegionTaxfreeListId;

        /// <summary>
        /// Gets the country by starting at a point in the region tree, going upwards.  If a level doesn't have a country set, tries to get from parent region.
        /// </summary>
        /// <param name="myDataAccess">Your own data access layer</param>
        /// <param name="regionId">The start point</param>
        /// <returns>Country code</returns>
        public static DbSystemParameters.CountryCodes GetCountryByRegionId(IDataAccess myDataAccess, int regionId)
		{
			int country = SafeConvert.ToInt32(DataMgr.ExecuteScalar(myDataAccess, "SELECT country FROM system_parameters"));
			List<DbRegion> regionList = new List<DbRegion>();
			// Each pass loads one region and moves to its owner; the loop ends when no record is
			// found or the owner id is 0, leaving regionList ordered from the start region up to
			// the root.
			while(true)
			{
				DbRegion region = DataMgr.SelectRecord<DbRegion>(myDataAccess, regionId);
				if (region != null)
				{
					regionList.Add(region);
					regionId = region.OwnerRegionID;
				}
				else
				{
					break;
				}

				if (regionId == 0)
				{
					break;
				}
			}

			foreach (DbRegion region in regionList)
			{
				// The first match wins, so the nearest region up the chain decides; Other (0)
				// counts as set, Default (-1) does not. Example: start region with Default whose
				// owner has DE returns DE (276); if no region has a country, the system_parameters
				// value is returned.
				if (region.Country >= 0 && region.Country != DbSystemParameters.CountryCodes.Default)
				{
					country = (int) region.Country;
					break;
				}
			}

			return (DbSystemParameters.CountryCodes) country;
		
		}
		/// <summary>
		/// Numbering starts at 1, so VATFree is 2 and NotVATFree is 3.
		/// </summary>
		public enum PayDifferenceArticleVATFreeMode
		{
			UseDefault = 1,
			VATFree,
			NotVATFree,
		}
	}
	/// <summary>
	/// One dated local value and change amount for a region, tied to it through RegionID; ValidFrom
	/// starts at DateTime.MinValue.
	/// </summary>
	public class DbRegionCurrencyRate : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		
		[DbField("region_id")]
		public int RegionID;

		[DbField("local_value")]
		public decimal LocalValue;

		[DbField("change")]
		public decimal Change;

		[DbField("valid_from")]
		public DateTime ValidFrom = DateTime.MinValue;
	}
}
