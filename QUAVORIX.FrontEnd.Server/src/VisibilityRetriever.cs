/*
 * Works out which visibility criteria a set of restrictions or a set of shops may see, and turns
 * the result into SQL fragments or a comma-separated id list. Both paths start from every row of
 * visibility_criteria and prune it once per restricted dimension (regions, shop types, locations,
 * shop owners) with a CheckLists overload, which walks lookup rows grouped by criteria id.
 * GetVisibilityConditions uses the DataTable overload, which also honours derived region and
 * location lists and collects read-only criteria. GetVisibilityString resolves shops to their
 * locations, regions, types and owners and feeds PrepareVisibilityList, which uses the DbLookup
 * overload. Every helper reuses the caller's single GenericDbCommand and overwrites its
 * CommandText, so one command must not serve overlapping calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;

using QUAVORIX.DbHelper;

using QUAVORIX.Utilities;
using NSQLite = QUAVORIX.Sqlite;


namespace QUAVORIX.FrontEnd.Server
{

	public static class VisibilityRetriever
	{
		/// <summary>
		/// Keys of the StringDictionary returned by GetVisibilityConditions.
		/// </summary>
		public const string VisibilityTableFilter = "VisibilityTableFilter";
		public const string VisibilityChildFilter = "VisibilityChildFilter";
		public const string VisibilityListFilter = "VisibilityListFilter";
		public const string FullAccessVisibilityTableFilter = "FullAccessVisibilityTableFilter";
		public const string FullAccessVisibilityChildFilter = "FullAccessVisibilityChildFilter";
		public const string ReadOnlyVisibilityTable = "ReadOnlyVisibilityTable";
		public const string ReadOnlyVisibilityChild = "ReadOnlyVisibility";
		public const string ReadOnlyPricelevels = "ReadOnlyPricelevels";
		public const string ReadOnlyPricelevelChildFilter = "ReadOnlyPricelevelChildFilter";
		public const string ShopsFilter = "ShopsFilter";

		/// <summary>
		/// Keys expected in the entities dictionary passed to GetVisibilityConditions; Regions,
		/// Locations, ShopTypes and ShopOwners must be present, while the two derived lists are
		/// added there when missing.
		/// </summary>
		public const string VisibilityRegions = "Regions";
		public const string VisibilityDerivedRegions = "DerivedRegions";
		public const string VisibilityLocations = "Locations";
		public const string VisibilityDerivedLocations = "DerivedLocations";
		public const string VisibilityShopTypes = "ShopTypes";
		public const string VisibilityShopOwners = "ShopOwners";
		/// <summary>
		/// Holds the same text as ReadOnlyPricelevels, so both constants address one dictionary
		/// entry.
		/// </summary>
		public const string VisibilityReadOnlyPricelevels = "ReadOnlyPricelevels";


		/// <summary>
		/// Logs code and description of each listed criteria id only when tracing is at Detail
		/// level, so the extra queries run only then; an id with no criteria row is logged with an
		/// error marker instead.
		/// </summary>
		static void TraceVisibilities(GenericDbCommand dbCommand, StringCollection visibilityList)
		{
			if (Trace.Configuration.Level != Trace.TraceLevel.Detail)
				return;
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Visibility list ({0}): \n", visibilityList.Count);
			for (int i = 0; i < visibilityList.Count; i++)
			{
				dbCommand.CommandText = "SELECT code, description FROM visibility_criteria WHERE id = " + visibilityList[i];
				using (GenericDataReader dr = dbCommand.ExecuteReader())
				{
					if (dr.Read())
						sb.Append(dr[0] + " - " + dr[1] + "\n");
					else
						sb.AppendFormat("***Error, id {0}\n", visibilityList[i]);
				}
			}
			Trace.Log(sb.ToString());
		}

		/// <summary>
		/// Adds the parent regions calculating recursive ownership
		/// </summary>
		/// <param name="dbCommand"></param>
		/// <param name="regionsList"></param>
		/// <param name="regionId"></param>
		/// <param name="invokedIds"></param>
		internal static void AddParentRegions(GenericDbCommand dbCommand, StringCollection regionsList, string regionId, StringCollection invokedIds = null)
		{
			// Walks up the owner chain with one query per level: a root region's null owner reads
			// as an empty string and ends the walk, and invokedIds records visited regions so a
			// cycle in owner_region_id stops instead of recursing forever. Example: 5 owned by 3,
			// 3 owned by 1, 1 with no owner adds 3 and then 1 to regionsList.
			dbCommand.CommandText = "SELECT owner_region_id FROM regions WHERE id = " + regionId;
			string oId = dbCommand.ExecuteScalar().ToString();
			if (oId != "")
			{
				// Created on the first level and passed down, so one visited set serves the whole
				// walk.
				if (invokedIds == null) invokedIds = new StringCollection();
				invokedIds.Add(regionId);
				if (!regionsList.Contains(oId))
					regionsList.Add(oId);
				if (!invokedIds.Contains(oId))
					AddParentRegions(dbCommand, regionsList, oId, invokedIds);
			}
		}

		/// <summary>
		/// Adds the locations' parent regions
		/// </summary>
		/// <param name="dbCommand"></param>
		/// <param name="locationsList"></param>
		/// <param name="regionsList"></param>
		internal static void AddLocationParentRegions(GenericDbCommand dbCommand, StringCollection locationsList, StringCollection regionsList)
		{
			// For each location other than the -1 id, reads its region, adds it once to
			// regionsList and then adds all of that region's ancestors through AddParentRegions; a
			// location without a region, or without a row, yields an empty string and is skipped.
			if (locationsList.Count > 0)
			{
				// fill locations' owners if any
				for (int i = 0; i < locationsList.Count; i++)
				{
					if (locationsList[i] != "-1")
					{
						dbCommand.CommandText = "SELECT region_id FROM locations WHERE id = " + locationsList[i];
						string rId = dbCommand.ExecuteScalar()?.ToString() ?? string.Empty;
						if (!string.IsNullOrWhiteSpace(rId) && !regionsList.Contains(rId))
							regionsList.Add(rId);
						if (!string.IsNullOrWhiteSpace(rId) && regionsList.Count > 0)
							AddParentRegions(dbCommand, regionsList, rId);
					}
				}
			}
		}

		/// <summary>
		/// Removes from visibility list all items not contained in the main list
		/// </summary>
		/// <param name="mainList"></param>
		/// <param name="visibilityList"></param>
		/// <param name="lookupTable"></param>
		/// <param name="locationsCheck"></param>
		static void CheckLists(StringCollection mainList, StringCollection visibilityList, DbLookup[] lookupTable, bool locationsCheck)
		{
			// Rows come ordered by VisId, so each criteria id forms one run of adjacent rows;
			// alreadyAdded records whether any row of the current run matched, and the id is
			// removed from visibilityList when the run ends without a match.
			string lastId = "";
			bool alreadyAdded = false;

			foreach (DbLookup dbLookup in lookupTable)
			{
				if (dbLookup.VisId.ToString() != lastId)
				{
					if (lastId != "" && !alreadyAdded)
					{
						visibilityList.Remove(lastId);
					}
					lastId = dbLookup.VisId.ToString();
					alreadyAdded = false;
				}
				// A LookId of 0 matches in the locations check or when there is no secondary id
				// (-1); otherwise the secondary id must be 0 or in mainList.
				if (dbLookup.LookId == 0)
				{
					if (dbLookup.LookId2 != -1 && !locationsCheck)
					{
						if (dbLookup.LookId2 == 0)
							alreadyAdded = true;
						else if (mainList.Contains(dbLookup.LookId2.ToString()))
							alreadyAdded = true;
					}
					else alreadyAdded = true;
				}
				else if (!locationsCheck)
				{
					// Other dimensions match on either the direct id or the secondary id. Example:
					// mainList {9}, rows (7,4,-1) and (7,9,-1) keep 7, while a lone row (8,4,-1)
					// drops 8.
					if (mainList.Contains(dbLookup.LookId.ToString()))
						alreadyAdded = true;
					if (dbLookup.LookId2 != -1 && mainList.Contains(dbLookup.LookId2.ToString()))
						alreadyAdded = true;
				}
				else
				{
					if (mainList.Contains(dbLookup.LookId.ToString()))
						alreadyAdded = true;
					else
					{
						// In the locations check 0 is excluded as well as -1, so a secondary id of
						// 0 never matches here.
						if (dbLookup.LookId2 != -1 && dbLookup.LookId2 != 0 && mainList.Contains(dbLookup.LookId2.ToString()))
							alreadyAdded = true;
					}
				}
			}
			// The last run has no following id to trigger its check, so it is settled here; an
			// empty table removes nothing.
			if (lastId != "" && !alreadyAdded)
			{
				visibilityList.Remove(lastId);
			}
		}

		/// <summary>
		/// Same run-by-VisId pruning as the DbLookup overload, with two additions: an id also
		/// matches when found in the derived list, and a kept id whose run set readOnlyNeeded is
		/// added once to readonlyVisibilityList. A null LOOKID gets its own rules, and the LOOKID2
		/// column is read only when the query supplies it. Both flags stay set for the rest of a
		/// run, so one flagged row makes the whole criteria read-only. Example: mainList {5},
		/// derived {2}: a run with LOOKID 2 is kept and read-only, a run with LOOKID 5 is kept with
		/// full access.
		/// </summary>
		static void CheckLists(StringCollection mainList, StringCollection optionalDerivedList, StringCollection visibilityList, StringCollection readonlyVisibilityList, DataTable lookupTable, bool locationsCheck)
		{
			StringCollection derivedList;
			// A null derived list becomes an empty one so the Contains checks below need no null
			// tests.
			if (optionalDerivedList == null)
				derivedList = new StringCollection();
			else
				derivedList = optionalDerivedList;
			string lastId = "";
			bool alreadyAdded = false;
			bool readOnlyNeeded = false;
			for (int i = 0; i < lookupTable.Rows.Count; i++)
			{
				DataRow row = lookupTable.Rows[i];
				if (row["VISID"].ToString() != lastId)
				{
					if (lastId != "")
					{
						if (!alreadyAdded)
						{
							visibilityList.Remove(lastId);
						}
						else if (readOnlyNeeded && !readonlyVisibilityList.Contains(lastId))
						{
							readonlyVisibilityList.Add(lastId);
						}
					}
					lastId = row["VISID"].ToString();
					alreadyAdded = false;
					readOnlyNeeded = false;
				}
				// A null LOOKID matches (unless a non-null LOOKID2 outside both lists is given),
				// and counts as read-only when the caller is itself restricted, that is when
				// mainList is not empty.
				if (row["LOOKID"] is DBNull)
				{
					if (lookupTable.Columns["LOOKID2"] != null && !locationsCheck)
					{
						// A secondary id found in main or derived matches with full access; any
						// other secondary id only flags the run.
						if (row["LOOKID2"] is DBNull)
						{
							alreadyAdded = true;
							if (mainList.Count > 0)
								readOnlyNeeded = true;
						}
						else if (mainList.Contains(row["LOOKID2"].ToString()) || derivedList.Contains(row["LOOKID2"].ToString()))
							alreadyAdded = true;
						else
							readOnlyNeeded = true;
					}
					else
					{
						alreadyAdded = true;
						if (mainList.Count > 0)
							readOnlyNeeded = true;
					}
				}
				else if (!locationsCheck)
				{
					// Any row whose LOOKID is outside mainList flags the run read-only; the id is
					// kept when LOOKID or LOOKID2 is in the main or derived list, so a hit only
					// through derived or LOOKID2 keeps it read-only.
					if (!mainList.Contains(row["LOOKID"].ToString()))
						readOnlyNeeded = true;
					if (mainList.Contains(row["LOOKID"].ToString()) || derivedList.Contains(row["LOOKID"].ToString()))
						alreadyAdded = true;
					if (lookupTable.Columns["LOOKID2"] != null && (mainList.Contains(row["LOOKID2"].ToString()) || derivedList.Contains(row["LOOKID2"].ToString())))
						alreadyAdded = true;
				}
				else
				{
					// For locations, unlike the other dimensions, a direct hit in the derived list
					// gives full access too; otherwise the row flags the run read-only and matches
					// only when a non-null LOOKID2 is in either list.
					if (!mainList.Contains(row["LOOKID"].ToString()) && !derivedList.Contains(row["LOOKID"].ToString()))
					{
						if (lookupTable.Columns["LOOKID2"] != null && !(row["LOOKID2"] is DBNull))
						{
							if (mainList.Contains(row["LOOKID2"].ToString()) || derivedList.Contains(row["LOOKID2"].ToString()))
								alreadyAdded = true;
						}
						readOnlyNeeded = true;
					}
					else
						alreadyAdded = true;
				}
			}
			// Settles the last run, which no later VisId change reaches.
			if (lastId != "")
			{
				if (!alreadyAdded)
				{
					visibilityList.Remove(lastId);
				}
				else if (readOnlyNeeded && !readonlyVisibilityList.Contains(lastId))
				{
					readonlyVisibilityList.Add(lastId);
				}
			}
		}

		/// <summary>
		/// Appends each source item not yet in destination, keeping destination order; the check
		/// also sees items added earlier in the loop, so a value repeated inside source is added
		/// once.
		/// </summary>
		internal static void MergeLists(StringCollection destinationList, StringCollection sourceList)
		{
			foreach (string str in sourceList)
			{
				if (destinationList.IndexOf(str) < 0) destinationList.Add(str);
			}
		}

		/// <summary>
		/// Fills derivedRegionsList in one pass over all regions: when a region in the main list
		/// has an owner outside both lists, the owner and all its ancestors become derived; when a
		/// region is already derived, its owner is added too. Being a single pass, the second rule
		/// only sees entries derived before its row is reached.
		/// </summary>
		internal static void AddRegionsDerivedRegions(GenericDbCommand dbCommand, StringCollection mainRegionsList, StringCollection derivedRegionsList)
		{
			dbCommand.CommandText = "SELECT * FROM regions";
			DataTable tbRegions = dbCommand.ExecuteDataTable();
			for (int i = 0; i < tbRegions.Rows.Count; i++)
			{
				string id = tbRegions.Rows[i]["ID"].ToString();
				// A null OWNER_REGION_ID reads as an empty string, so root regions are skipped.
				string parentId = tbRegions.Rows[i]["OWNER_REGION_ID"].ToString();
				if (parentId != "")
				{
					if (mainRegionsList.Contains(id) && !mainRegionsList.Contains(parentId) && !derivedRegionsList.Contains(parentId))
					{ // Region erreichbar, Owner nicht erreichbar
						derivedRegionsList.Add(parentId);
						AddParentRegions(dbCommand, derivedRegionsList, parentId);
					}
					if (derivedRegionsList.Contains(id) && !derivedRegionsList.Contains(parentId))
					{ // Owner erreichbar 
						derivedRegionsList.Add(parentId);
					}
				}
			}
		}

		/// <summary>
		/// Given lists 1 and 2 checks that every value of 1 is contained in 2.
		/// Empty list 2 means "is root" and contains all values
		/// </summary>
		/// <param name="list1"></param>
		/// <param name="list2"></param>
		/// <returns></returns>
		internal static bool IsListContained(StringCollection list1, StringCollection list2)
		{
			if (list2.Count == 0) // root
				return true;
			// An empty list1 is contained in any list2.
			foreach (string id in list1)
			{
				if (list2.IndexOf(id) < 0)
					return false;
			}
			return true;
		}


		/// <summary>
		/// Starts with every criteria id as visible and lets each restricted entity list prune it
		/// through the DataTable CheckLists, collecting read-only ids in tempReadonlyVisibility;
		/// the result holds SQL fragments under the key constants above. The entities dictionary
		/// must hold Regions, ShopTypes, Locations and ShopOwners, or the indexer throws; it is
		/// changed in place, gaining empty derived lists and having its ReadOnlyPricelevels list
		/// refilled. An empty entity list means no restriction for that dimension and skips its
		/// query.
		/// </summary>
		internal static StringDictionary GetVisibilityConditions(GenericDbCommand dbCommand, Dictionary<string,StringCollection> entities)
		{
			string sql;
			StringDictionary retVal = new StringDictionary();
			StringCollection fullVisibility = new StringCollection();
			StringCollection readonlyVisibility = new StringCollection();
			StringCollection tempReadonlyVisibility = new StringCollection();

			// Cleared first so no earlier contents remain when no read-only criteria are found and
			// the list is not refilled.
			if (entities.ContainsKey(ReadOnlyPricelevels))
				entities[ReadOnlyPricelevels].Clear();

			if (!entities.ContainsKey(VisibilityDerivedRegions))
				entities.Add(VisibilityDerivedRegions, new StringCollection());

			if (!entities.ContainsKey(VisibilityDerivedLocations))
				entities.Add(VisibilityDerivedLocations, new StringCollection());

			// Test if we are in Root condition (full root)
			dbCommand.CommandText = "SELECT * FROM VISIBILITY_CRITERIA";
			DataTable dbVisibilityLookup = dbCommand.ExecuteDataTable();
			// rootLookup keeps the unpruned count; equality with it later means no restriction
			// removed anything.
			int rootLookup = dbVisibilityLookup.Rows.Count;
			for (int i = 0; i < rootLookup; i++)
			{
				fullVisibility.Add(dbVisibilityLookup.Rows[i]["ID"].ToString());
			}

			// Derived regions alone also trigger the check, since CheckLists counts them as
			// matches.
			if (entities[VisibilityRegions].Count != 0 || entities[VisibilityDerivedRegions].Count != 0)
			{
				// complete check for full visibility, merging region lists with d.r.
				sql = "SELECT v.id VISID, r.id LOOKID, r2.id LOOKID2 " +
							"FROM visibility_criteria v " +
							"LEFT JOIN region_criteria c ON (c.visibility_criteria_id = v.id) " +
							"LEFT JOIN regions r ON (r.id = c.region_id) " +
							"LEFT JOIN location_criteria lc ON (lc.visibility_criteria_id = v.id) " +
							"LEFT JOIN locations l ON (l.id = lc.location_id) " +
							"LEFT JOIN regions r2 ON (r2.id = l.region_id) " +
							"ORDER BY v.id ";
				// LOOKID2 is the region of each location criteria, so a criteria tied to a
				// location can match through that location's region.
				dbCommand.CommandText = sql;
				DataTable dbLookup = dbCommand.ExecuteDataTable();

				CheckLists(entities[VisibilityRegions], entities[VisibilityDerivedRegions], fullVisibility, tempReadonlyVisibility, dbLookup, false);
			}

			if (entities[VisibilityShopTypes].Count != 0)
			{
				// Shop types have no LOOKID2 column and no derived list, so CheckLists reads only
				// LOOKID here; shop owners below work the same way.
				sql = "SELECT v.id VISID, s.id LOOKID " +
							"FROM visibility_criteria v " +
							"LEFT JOIN shop_type_criteria c " +
							"ON c.visibility_criteria_id = v.id " +
							"LEFT JOIN shop_types s " +
							"ON s.id = c.shop_type_id " +
							"ORDER BY v.id";
				dbCommand.CommandText = sql;
				DataTable dbLookup = dbCommand.ExecuteDataTable();

				CheckLists(entities[VisibilityShopTypes], null, fullVisibility, tempReadonlyVisibility, dbLookup, false);
			}

			if (entities[VisibilityLocations].Count != 0 || entities[VisibilityDerivedLocations].Count != 0)
			{
				// LOOKID2 lists every location inside the criteria's regions, so a criteria
				// restricted by region can match a visible location; the true flag selects the
				// locations rules of CheckLists.
				sql = "SELECT v.id VISID, l.id LOOKID, l2.id LOOKID2 " +
							"FROM visibility_criteria v " +
							"LEFT JOIN location_criteria c " +
							"ON (c.visibility_criteria_id = v.id) " +
							"LEFT JOIN locations l " +
							"ON (l.id = c.location_id) " +
							"LEFT JOIN region_criteria rc " +
							"ON (rc.visibility_criteria_id = v.id) " +
							"LEFT JOIN regions r " +
							"ON (r.id = rc.region_id) " +
							"LEFT JOIN locations l2 " +
							"ON (l2.region_id = r.id) " +
							"ORDER BY v.id";
				dbCommand.CommandText = sql;
				DataTable dbLookup = dbCommand.ExecuteDataTable();

				CheckLists(entities[VisibilityLocations], entities[VisibilityDerivedLocations], fullVisibility, tempReadonlyVisibility, dbLookup, true);
			}

			if (entities[VisibilityShopOwners].Count != 0)
			{
				sql = "SELECT v.id VISID, s.id LOOKID " +
							"FROM visibility_criteria v " +
							"LEFT JOIN shop_owner_criteria c " +
							"ON (c.visibility_criteria_id = v.id) " +
							"LEFT JOIN shop_owners s " +
							"ON (s.id = c.shop_owner_id) " +
							"ORDER BY v.id";
				dbCommand.CommandText = sql;
				DataTable dbLookup = dbCommand.ExecuteDataTable();

				CheckLists(entities[VisibilityShopOwners], null, fullVisibility, tempReadonlyVisibility, dbLookup, false);
			}

			// Every criteria pruned leaves nothing visible, which is raised as an exception rather
			// than returned as a filter.
			if (fullVisibility.Count == 0)
				throw new ApplicationException("Unable to get visibility list");

			// Nothing was pruned, so empty filters let every row through.
			if (fullVisibility.Count == rootLookup)
			{ // complete visibility
				retVal[VisibilityTableFilter] = "";
				retVal[VisibilityChildFilter] = "";
				retVal[FullAccessVisibilityTableFilter] = "";
				retVal[FullAccessVisibilityChildFilter] = "";
			}
			else
			{
				// full visibility filter (strict mode)
				retVal[VisibilityTableFilter] = SqlHelper.GetFilterList(fullVisibility, "visibility_criteria.id");
				// The {0} placeholder stays in the returned text for a column prefix filled in by
				// the caller.
				retVal[VisibilityChildFilter] = SqlHelper.GetFilterList(fullVisibility, "{0}visibility_criteria_id");

				// visibilities with full access (not readonly)
				for (int i = 0; i < fullVisibility.Count; i++)
				{
					// Despite its name, readonlyVisibility collects the visible ids that are not
					// read-only, i.e. those with full access. Example: visible {1,2,3} and
					// read-only {2} give {1,3}.
					if (tempReadonlyVisibility.IndexOf(fullVisibility[i]) < 0 && !readonlyVisibility.Contains(fullVisibility[i]))
						readonlyVisibility.Add(fullVisibility[i]);
				}

				// non readonly visibility
				if (readonlyVisibility.Count == 0)
				{
					// With no full-access criteria, a condition on id -1 takes the place of the id
					// list.
					retVal[FullAccessVisibilityTableFilter] = "AND visibility_criteria.id = -1";
					retVal[FullAccessVisibilityChildFilter] = "AND {0}visibility_criteria_id = -1";
				}
				else
				{
					retVal[FullAccessVisibilityTableFilter] = SqlHelper.GetFilterList(readonlyVisibility, "visibility_criteria.id");
					retVal[FullAccessVisibilityChildFilter] = SqlHelper.GetFilterList(readonlyVisibility, "{0}visibility_criteria_id");
				}
			}

			// Built in both branches, also when nothing was pruned, since read-only ids can exist
			// even with complete visibility.
			retVal[ReadOnlyVisibilityTable] = SqlHelper.GetCaseFromIdList("visibility_criteria.id", tempReadonlyVisibility);
			retVal[ReadOnlyVisibilityChild] = SqlHelper.GetCaseFromIdList("{0}visibility_criteria_id", tempReadonlyVisibility);

			if (tempReadonlyVisibility.Count > 0)
			{
				// Price levels are read-only when global or owned by a read-only criteria; the
				// list in entities is refilled only when the caller supplied that key.
				retVal[ReadOnlyPricelevels] = GetPricelevelCase(tempReadonlyVisibility, "");
				retVal[ReadOnlyPricelevelChildFilter] = GetPricelevelCase(tempReadonlyVisibility, "pricelevels.");
				if (entities.ContainsKey(ReadOnlyPricelevels))
					GetReadOnlyPricelevels(dbCommand, entities[ReadOnlyPricelevels], tempReadonlyVisibility);
			}
			else
			{
				// Without read-only criteria every row gets READONLY '0'.
				retVal[ReadOnlyPricelevels] = " '0' AS READONLY ";
				retVal[ReadOnlyPricelevelChildFilter] = " '0' AS READONLY ";
			}
			// build shops allowed list
			StringBuilder shopsSql = new StringBuilder();
			// NOTE: a shop can have multiple shop owners: to avoid returning duplicated rows SELECT DISTINCT is used
			shopsSql.Append("SELECT DISTINCT s.id shopid FROM shops s " +
				"LEFT JOIN shops_shop_types t ON (t.shop_id = s.id) " +
				"LEFT JOIN shops_shop_owners o ON (o.shop_id = s.id) " +
				"WHERE 1 = 1 ");
			// The location filter takes both the own and the derived locations; shop types and
			// owners have only their own lists.
			shopsSql.Append(SqlHelper.GetIdListSqlFilter("location_id", entities[VisibilityLocations], entities[VisibilityDerivedLocations]));
			shopsSql.Append(SqlHelper.GetIdListSqlFilter("t.shop_type_id", entities[VisibilityShopTypes]));
			shopsSql.Append(SqlHelper.GetIdListSqlFilter("o.shop_owner_id", entities[VisibilityShopOwners]));
			dbCommand.CommandText = shopsSql.ToString();
			DataTable dtShops = dbCommand.ExecuteDataTable();
			StringCollection shopIds = new StringCollection();
			for (int i = 0; i < dtShops.Rows.Count; i++)
				shopIds.Add(dtShops.Rows[i]["SHOPID"].ToString());
			// Padded with spaces so it can be concatenated straight into other SQL.
			retVal[ShopsFilter] = " " + SqlHelper.GetFilterList(shopIds, "shops.id") + " ";

			return retVal;
		}

		/// <summary>
		/// Replaces the contents of readOnlyPricelevelIDs with the ids of global price levels and
		/// of those owned by any listed read-only criteria.
		/// </summary>
		private static void GetReadOnlyPricelevels(GenericDbCommand dbCommand, StringCollection readOnlyPricelevelIDs, StringCollection readonlyVisibilityList)
		{
			string sqlGetIDs = "SELECT id FROM PRICELEVELS WHERE global_pricelevel = 1 OR " + SqlHelper.GetFilterList(readonlyVisibilityList, "visibility_criteria_id", false, false);
			dbCommand.CommandText = sqlGetIDs;
			DataTable dataTable = dbCommand.ExecuteDataTable();
			readOnlyPricelevelIDs.Clear();
			foreach (DataRow row in dataTable.Rows)
			{
				readOnlyPricelevelIDs.Add(row["ID"].ToString());
			}
		}

		/// <summary>
		/// Builds a CASE yielding READONLY '1' for global price levels and, when list is not empty,
		/// for those owned by a listed criteria; tableName prefixes both columns, e.g. pricelevels.
		/// gives pricelevels.global_pricelevel.
		/// </summary>
		private static string GetPricelevelCase(StringCollection list, string tableName)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(" CASE WHEN {0}global_pricelevel = 1 ", tableName);
			if (list.Count > 0)
			{
				// The filter text is itself used as the format string, so its {0} takes the same
				// prefix.
				sb.AppendFormat("OR " + SqlHelper.GetFilterList(list, "{0}visibility_criteria_id", false, false), tableName);
			}
			sb.Append(" THEN '1' ELSE '0' END AS READONLY ");
			return sb.ToString();
		}

		#region Visibility string
		/// <summary>
		/// Same pruning as GetVisibilityConditions, but with the DbLookup overload, no derived
		/// lists and no read-only tracking; returns the surviving ids joined by commas, e.g. 3 and
		/// 7 give 3,7, and an empty string when none survive.
		/// </summary>
		private static string PrepareVisibilityList(GenericDbCommand cmdOra, StringCollection regions, StringCollection locations, StringCollection shopTypes, StringCollection shopOwners)
		{
			StringCollection visibilityList = new StringCollection();

			cmdOra.CommandText = "SELECT id FROM visibility_criteria";

			using (GenericDataReader dr = cmdOra.ExecuteReader())
			{
				while (dr.Read())
					visibilityList.Add(dr[0].ToString());
			}

			DbLookup[] dbLookup;

			if (regions.Count != 0)
			{
				cmdOra.CommandText = "SELECT v.id VISID, r.id LOOKID, r2.id LOOKID2 " +
					"FROM visibility_criteria v " +
					"LEFT JOIN region_criteria c " +
					"ON c.visibility_criteria_id = v.id " +
					"LEFT JOIN regions r " +
					"ON r.id = c.region_id " +
					"LEFT JOIN location_criteria lc " +
					"ON lc.visibility_criteria_id = v.id " +
					"LEFT JOIN locations l " +
					"ON l.id = lc.location_id " +
					"LEFT JOIN regions r2 " +
					"ON r2.id = l.region_id " +
					"ORDER BY v.id";
				dbLookup = cmdOra.SelectRecordArray<DbLookup>();
				CheckLists(regions, visibilityList, dbLookup, false);
			}

			if (shopTypes.Count != 0)
			{
				// The constant -1 as LOOKID2 gives shop types the no-secondary-id rules of
				// CheckLists; shop owners below use the same constant.
				cmdOra.CommandText = "SELECT v.id VISID, s.id LOOKID, -1 LOOKID2 " +
					"FROM visibility_criteria v " +
					"LEFT JOIN shop_type_criteria c " +
					"ON c.visibility_criteria_id = v.id " +
					"LEFT JOIN shop_types s " +
					"ON s.id = c.shop_type_id " +
					"ORDER BY v.id";
				dbLookup = cmdOra.SelectRecordArray<DbLookup>();
				CheckLists(shopTypes, visibilityList, dbLookup, false);
			}

			if (locations.Count != 0)
			{
				// LOOKID2 is each location inside the criteria's regions, and true selects the
				// locations rules of CheckLists.
				cmdOra.CommandText = "SELECT v.id VISID, l.id LOOKID, l2.id LOOKID2 " +
					"FROM visibility_criteria v " +
					"LEFT JOIN location_criteria c " +
					"ON c.visibility_criteria_id  = v.id " +
					"LEFT JOIN locations l " +
					"ON l.id = c.location_id " +
					"LEFT JOIN region_criteria rc " +
					"ON rc.visibility_criteria_id = v.id " +
					"LEFT JOIN regions r " +
					"ON r.id = rc.region_id " +
					"LEFT JOIN locations l2 " +
					"ON l2.region_id = r.id " +
					"ORDER BY v.id";
				dbLookup = cmdOra.SelectRecordArray<DbLookup>();
				CheckLists(locations, visibilityList, dbLookup, true);
			}

			if (shopOwners.Count != 0)
			{
				cmdOra.CommandText = "SELECT v.id VISID, s.id LOOKID, -1 LOOKID2 " +
					"FROM visibility_criteria v " +
					"LEFT JOIN shop_owner_criteria c " +
					"ON c.visibility_criteria_id = v.id " +
					"LEFT JOIN shop_owners s " +
					"ON s.id = c.shop_owner_id " +
					"ORDER BY v.id";
				dbLookup = cmdOra.SelectRecordArray<DbLookup>();
				CheckLists(shopOwners, visibilityList, dbLookup, false);
			}

			// Tracing overwrites CommandText, so it comes after all lookups are loaded.
			TraceVisibilities(cmdOra, visibilityList);

			StringBuilder sb = new StringBuilder();
			if (visibilityList.Count > 0)
			{
				for (int i = 0; i < visibilityList.Count; i++)
				{
					sb.Append(visibilityList[i] + ",");
				}
				// Drops the trailing comma left by the loop.
				sb.Length--;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Takes a comma-separated list of shop ids, gathers their locations, the regions above
		/// those locations, and their shop types and owners, then hands all four lists to
		/// PrepareVisibilityList; throws ArgumentException when none of the shops has a location
		/// row.
		/// </summary>
		public static string GetVisibilityString(GenericDbCommand dbCommand, string shopIDs)
		{
			StringCollection regions = new StringCollection();
			StringCollection locations = new StringCollection();

			dbCommand.CommandText = string.Format("SELECT location_id FROM shops WHERE {0}", SqlHelper.GetFilterList(shopIDs.Split(',').ToStringCollection(), "id", false, false));
			using (GenericDataReader dr = dbCommand.ExecuteReader())
			{
				while (dr.Read())
				{
					locations.Add(dr[0].ToString());
				}
			}

			if (locations.Count == 0)
			{
				throw new ArgumentException(String.Format("Visibility not found for shops {0}", shopIDs));
			}

			// Regions come only from the shops' locations and all their ancestor regions.
			AddLocationParentRegions(dbCommand, locations, regions);

			StringCollection shopTypes = new StringCollection();
			dbCommand.CommandText = string.Format("SELECT shop_type_id FROM shops_shop_types WHERE {0}", SqlHelper.GetFilterList(shopIDs.Split(',').ToStringCollection(), "shop_id", false, false));
			using (GenericDataReader dr = dbCommand.ExecuteReader())
			{
				while (dr.Read())
				{
					shopTypes.Add(dr[0].ToString());
				}
			}

			StringCollection shopOwners = new StringCollection();
			dbCommand.CommandText = string.Format("SELECT shop_owner_id FROM shops_shop_owners WHERE {0}", SqlHelper.GetFilterList(shopIDs.Split(',').ToStringCollection(), "shop_id", false, false));
			using (GenericDataReader dr = dbCommand.ExecuteReader())
			{
				while (dr.Read())
				{
					shopOwners.Add(dr[0].ToString());
				}
			}

			return VisibilityRetriever.PrepareVisibilityList(dbCommand, regions, locations, shopTypes, shopOwners);
		}

		/// <summary>
		/// Computes the visibility string for all given shops and, when a SQLite connection is
		/// given, writes it to a new AD_VISIBILITY_FILTER table as row SHOP_ID 0, followed by one
		/// row per shop holding that shop's own string. Each row also stores fullVisibilityId, the
		/// first criteria after sorting by criteria_count and then visibility_code. The combined
		/// string is returned whether or not the table is written.
		/// </summary>
		public static string CreateVisibilityTable(NSQLite.SqliteConnection sqliteDB, GenericDbCommand dbCommand, string shopIDs)
		{
			// criteria_count sums the criteria rows of all four kinds, so a criteria without any
			// restriction counts 0.
			dbCommand.CommandText = "SELECT visibility_criteria.id visibility_id,visibility_criteria.code visibility_code, " +
					"(SELECT COUNT(*) FROM shop_type_criteria WHERE visibility_criteria_id=visibility_criteria.id)+" +
					"(SELECT COUNT(*) FROM shop_owner_criteria WHERE visibility_criteria_id=visibility_criteria.id)+" +
					"(SELECT COUNT(*) FROM region_criteria WHERE visibility_criteria_id=visibility_criteria.id)+" +
					"(SELECT COUNT(*) FROM location_criteria WHERE visibility_criteria_id=visibility_criteria.id) criteria_count " +
					"FROM visibility_criteria";
			DataTable dt = dbCommand.ExecuteDataTable();
			dt = new SortHelper().SortDataTable(dt, "criteria_count", "visibility_code");
			int fullVisibilityId = SafeConvert.ToInt32(dt.Rows[0]["visibility_id"]);
			string vIds = VisibilityRetriever.GetVisibilityString(dbCommand, shopIDs);

			if (sqliteDB != null)
			{
				using (IDbCommand sqliteCommand = sqliteDB.CreateCommand())
				{
					sqliteCommand.CommandText =
					"CREATE TABLE AD_VISIBILITY_FILTER (SHOP_ID INTEGER, FILTER TEXT, FULL_VISIBILITY_ID INTEGER)";
					sqliteCommand.ExecuteNonQuery();
					sqliteCommand.CommandText =
					"INSERT INTO AD_VISIBILITY_FILTER (SHOP_ID, FILTER, FULL_VISIBILITY_ID) " +
					"VALUES (0, " + SqlHelper.Quote(vIds) + ", " + fullVisibilityId + ")";
					sqliteCommand.ExecuteNonQuery();
					foreach (string shopId in shopIDs.Split(','))
					{
						// Each shop is resolved again on its own, running the full set of queries
						// once per shop.
						string shopVisibilityIds = VisibilityRetriever.GetVisibilityString(dbCommand, shopId);
						sqliteCommand.CommandText =
						string.Format("INSERT INTO AD_VISIBILITY_FILTER (SHOP_ID, FILTER, FULL_VISIBILITY_ID) " +
						"VALUES ({0}, {1}, {2})", SqlHelper.Quote(shopId), SqlHelper.Quote(shopVisibilityIds), fullVisibilityId);
						sqliteCommand.ExecuteNonQuery();
					}
				}
			}
			return vIds;
		}
		#endregion

		/// <summary>
		/// One lookup row per criteria and entity, filled by SelectRecordArray from the visid,
		/// lookid and lookid2 columns; CheckLists gives LookId 0 and LookId2 -1 their own rules.
		/// </summary>
		class DbLookup : LocalDBClassBase
		{
			[DbField("visid")]
			public int VisId;
			[DbField("lookid")]
			public int LookId;
			[DbField("lookid2")]
			public int LookId2;
		}
	}
}
