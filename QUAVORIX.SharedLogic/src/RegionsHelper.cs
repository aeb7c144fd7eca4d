using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
	/// <summary>
	/// Resolves country, state and currency for a region by walking up the region tree, falling
	/// back to system parameters row 0. Results are cached per region id until Refresh.
	/// </summary>
	public class RegionsHelper
	{
		#region Inner Classes

		public class RegionNotFoundException : ApplicationException
		{
			public int RegionId;

			public RegionNotFoundException(int regionId)
			{
				RegionId = regionId;
			}

			public override string Message
			{
				get { return string.Format("Could not find region id = {0}", RegionId); }
			}
		}

		public class RegionInfos
		{
			public DbSystemParameters.CountryCodes? Country;
			public int? State;
			public string SystemCurrency;
		}

		#endregion

		/// <summary>
		/// Tree, cache and per-region results must all be cleared together by Refresh, or stale
		/// values survive.
		/// </summary>
		private RegionTreeParser myRegionTree;
		private DataMgr myDataMgr;
		private LocalDbCache myDbCache;

		private Dictionary<int, RegionInfos> allCountriesByRegionId;

		public RegionsHelper(DataMgr dataMgr)
		{
			myDataMgr = dataMgr;
			myRegionTree = new RegionTreeParser(myDataMgr.DataAccess);
			allCountriesByRegionId = new Dictionary<int, RegionInfos>();
			myDbCache = new LocalDbCache(myDataMgr);
		}

		public DbRegion GetRegion(int regionId)
		{
			return myDbCache.GetItemById<DbRegion>(regionId);
		}

		/// <summary>
		/// A null region means the system-wide country from system parameters row 0.
		/// </summary>
		public DbSystemParameters.CountryCodes GetCountry(int? regionId)
		{
			if (regionId == null)
				return myDbCache.GetItemById<DbSystemParameters>(0).Country;
			else
				return GetRegionInfos(regionId.Value).Country.Value;
		}

		/// <summary>
		/// State.Value is safe here because GetRegionInfos always fills State from system
		/// parameters when no region supplies one.
		/// </summary>
		public int GetState(int regionId)
		{
			return GetRegionInfos(regionId).State.Value;
		}

		public string GetCurrency(int regionId)
		{
			return GetRegionInfos(regionId).SystemCurrency;
		}

		public RegionInfos GetRegionInfos(int regionId)
		{
			var regionInfos = new RegionInfos();

			// Region id -1 skips the lookup and gets system parameter values only, which are then
			// cached like any other id.
			if (!allCountriesByRegionId.ContainsKey(regionId))
			{
				if (regionId != -1)
				{

					var region = myDbCache.GetItemById<DbRegion>(regionId);

					// An unknown id throws rather than caching defaults, so a retry after Refresh
					// can succeed.
					if (region == null)
						throw new RegionNotFoundException(regionId);

					if (region.Country != DbSystemParameters.CountryCodes.Default)
						regionInfos.Country = region.Country;

					if (!string.IsNullOrEmpty(region.SystemCurrency))
						regionInfos.SystemCurrency = region.SystemCurrency;

					if (region.State != 0)
						regionInfos.State = region.State;

					// Ancestors are walked for whatever the region itself leaves unset.
					if (region.Country == DbSystemParameters.CountryCodes.Default || string.IsNullOrEmpty(region.SystemCurrency) || region.State == 0)
					{
						var regions = myRegionTree.GetAncestors(regionId);
						// Walks ancestors from the last entry back; each field keeps the first
						// non-empty value found. Country NONE and State 0 count as unset.
						for (int i = regions.Count - 1; i >= 0; i--)
						{
							region = myDbCache.GetItemById<DbRegion>(regions[i]);

							if (region != null)
							{
								if (!regionInfos.Country.HasValue && region.Country != DbSystemParameters.CountryCodes.Default)
									regionInfos.Country = region.Country;

								if (!regionInfos.State.HasValue && region.State != 0)
									regionInfos.State = region.State;

								if (string.IsNullOrEmpty(regionInfos.SystemCurrency) && !string.IsNullOrEmpty(region.SystemCurrency))
									regionInfos.SystemCurrency = region.SystemCurrency;

								// The stop test looks at this ancestor's currency, not the
								// collected one, so the walk can go on after all three are filled.
								if (regionInfos.Country.HasValue &&
									regionInfos.State.HasValue &&
									!String.IsNullOrEmpty(region.SystemCurrency))
									break;
							}
						}
					}
				}

				if (!regionInfos.Country.HasValue)
					regionInfos.Country = myDbCache.GetItemById<DbSystemParameters>(0).Country;

				if (!regionInfos.State.HasValue)
					regionInfos.State = myDbCache.GetItemById<DbSystemParameters>(0).State;

				if (string.IsNullOrEmpty(regionInfos.SystemCurrency))
					regionInfos.SystemCurrency = myDbCache.GetItemById<DbSystemParameters>(0).SystemCurrency;

				// The cached object is shared, so callers changing it change later results.
				allCountriesByRegionId[regionId] = regionInfos;
			}

			return allCountriesByRegionId[regionId];
		}

	
		/// <summary>
		/// Returns true if this region affects the country specified in parameters.
		/// If regionId == null (= region from system parameters), we return true if at least one region affects the country
		/// In other words : if System Parameters affect country, this function will return true for all regions because they all derive from base system's country
		/// and if there are any specific regions to another country, they also return true.
		/// </summary>
		public bool AffectsCountry(int? regionId, DbSystemParameters.CountryCodes countryCode)
		{
			// The first case handles the one-country-per-instance, and returns true if at least one region affects a the country.
			// The second case handles the multi-country case, where we need to check all of the data manager's regions
			bool returned = GetCountry(regionId) == countryCode || 
				regionId != null && GetCountryListFromSubTree(regionId.Value).Contains(countryCode);

			// Only if the first failed, check all regions if multi country is activated
			if (!returned && myDbCache.GetItemById<DbSystemParameters>(0).MultiCountry && regionId == null)
			{
				// Queries the database directly on each call rather than going through the cache.
				var allRegions = myDataMgr.SelectDataTable("SELECT DISTINCT(country) FROM regions");
				if (allRegions != null)
				{
					foreach (System.Data.DataRow row in allRegions.Rows)
					{
						// Null countries are skipped; the rest are compared by their integer
						// value.
						if (row[0] != null && row[0] != DBNull.Value && SafeConvert.ToInt32(row[0]) == (int)countryCode)
						{
							returned = true;
							break;
						}
					}
				}
			}
			return returned;
		}

		/// <summary>
		/// Returns the list of all countries that the regionId affects.
		/// Works like the call of GetCountryListFromSubTree(regionId, true)
		/// </summary>
		public List<DbSystemParameters.CountryCodes> GetCountryListFromOwnerTree(int regionId)
		{
			// Starts from the root of the ancestor chain, so it covers the whole tree owning the
			// region.
			return GetCountryListFromSubTree(regionId, true);
		}

		/// <summary>
		/// Returns the list of all countries that the sub-tree defined by regionId affects.
		/// </summary>
		public List<DbSystemParameters.CountryCodes> GetCountryListFromSubTree(int regionId, bool useFullOwnerTree = false)
		{
			// Lists each country once, in the order its first region appears.
			var countries = new List<DbSystemParameters.CountryCodes> ();

			var regions = GetRegionIdsListFromSubTree(regionId, useFullOwnerTree);

			foreach (var region in regions) 
			{
				var currCountry = GetCountry (region);
				if (!countries.Contains (currCountry)) 
				{
					countries.Add (currCountry);
				}
			}

			return countries;
		}

		/// <summary>
		/// Gets the list of all the ancestor regions of regionId (regions which are parents to regionId)
		/// containing regionId.
		/// </summary>
		/// <returns>The ancestor list.</returns>
		/// <param name="regionId">Region identifier.</param>
		public List<DbRegion> GetAncestorRegionList(int regionId)
		{
			return myRegionTree.GetAncestors(regionId).Select((arg) => GetRegion(arg)).ToList();
		}

		/// <summary>
		/// Returns the list of all regions of the sub-tree starting with regionId
		/// </summary>
		/// <returns>The region list from full tree.</returns>
		/// <param name="regionId">Region identifier.</param>
		public List<DbRegion> GetRegionListFromOwnerTree(int regionId)
		{
			return GetRegionListFromSubTree(regionId, true);
		}

		/// <summary>
		/// Returns the list of all regions of the subtree starting with regionID.
		/// </summary>
		/// <returns>The region list from subtree.</returns>
		/// <param name="regionId">Region identifier.</param>
		/// <param name="useFullOwnerTree">If set to <c>true</c> use full owner tree.</param>
		public List<DbRegion> GetRegionListFromSubTree(int regionId, bool useFullOwnerTree = false)
		{
			var regions = new List<DbRegion>();
			var regionsId = GetRegionIdsListFromSubTree(regionId, useFullOwnerTree);
			foreach (var item in regionsId)
			{
				regions.Add(GetRegion(item));
			}
			return regions;
		}

		/// <summary>
		/// The result always begins with the start or owner region, followed by its descendants.
		/// </summary>
		private List<int> GetRegionIdsListFromSubTree(int regionId, bool useFullOwnerTree = false)
		{
			List<int> refs = new List<int>();
			int owner = regionId;

			if (useFullOwnerTree)
			{
				List<int> tree = myRegionTree.GetAncestors(regionId);
				if (tree != null && tree.Count > 0)
				{
					// The first ancestor entry is used as the owner. If there are no ancestors,
					// the region itself is the owner.
					owner = tree[0];
				}
			}
			refs.Add(owner);
			refs.AddRange(myRegionTree.GetDescendants(owner));

			return refs;
		}

		/// <summary>
		/// Clears the resolved-info cache, the tree and the database cache so that later lookups
		/// reload.
		/// </summary>
		public void Refresh()
		{
			allCountriesByRegionId.Clear();
			myRegionTree.Refresh();
			myDbCache.Clear();
		}
	}
}
