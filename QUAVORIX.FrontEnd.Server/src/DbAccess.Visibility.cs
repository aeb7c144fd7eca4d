/*
 * Answers visibility questions for the server's data access layer: whether a visibility has any
 * criteria, and which regions, locations, shop types and shop owners a visibility or a shop
 * covers. Most public methods open a GenericDbCommand and collect ID lists into a dictionary keyed
 * by names such as "Regions" and "Locations". They extend those lists through VisibilityRetriever
 * and AddRegionsDerivedLocations, then pass the dictionary to
 * VisibilityRetriever.GetVisibilityConditions for a StringDictionary of filters; failures are
 * logged and rethrown, and the command is closed in finally. The file also writes full-access
 * filters into a SQLite operators table and caches batches of transaction sequence values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Transactions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Caching;
using Microsoft.IdentityModel.Tokens;
using QUAVORIX.Core;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Sqlite;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using Timer = System.Threading.Timer;
using SqliteCommand = Microsoft.Data.Sqlite.SqliteCommand;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// DBAccess class for the QuavorixServer
    /// </summary>
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        #region Visibility management

        /// <summary>
        /// Counts, for each visibility_criteria row, the shop type, shop owner, region and location
        /// criteria rows that point to it. It orders the rows with SortHelper on that count and
        /// then on the code, and returns the visibility_id of the first row in that order.
        /// </summary>
        public int GetFullVisibilityID(string dbAlias)
        {
            string sqlCommand = "SELECT visibility_criteria.id visibility_id," +
            "visibility_criteria.code visibility_code, " +
            "(SELECT COUNT(*) FROM shop_type_criteria WHERE visibility_criteria_id=visibility_criteria.id)+ " +
            "(SELECT COUNT(*) FROM shop_owner_criteria WHERE visibility_criteria_id=visibility_criteria.id)+ " +
            "(SELECT COUNT(*) FROM region_criteria WHERE visibility_criteria_id=visibility_criteria.id)+ " +
            "(SELECT COUNT(*) FROM location_criteria WHERE visibility_criteria_id=visibility_criteria.id) criteria_count FROM visibility_criteria";

            DataTable visibilities = SelectDataTable(dbAlias, sqlCommand);
            // A null or empty result gives -1, so callers must treat -1 as no visibility found.
            if (visibilities == null || visibilities.Rows.Count == 0) return -1;


            SortHelper sortHelper = new SortHelper();

            // criteria_count is the primary sort key; visibility_code only breaks ties between
            // rows with equal counts.
            DataTable sortedDatatable = sortHelper.SortDataTable(visibilities, new[] { "criteria_count", "visibility_code" });

            int visibilityID = SafeConvert.ToInt32(sortedDatatable.Rows[0]["visibility_id"]);
            return visibilityID;
        }

        /// <summary>
        /// Returns true only when the visibility has no rows in any of the four criteria tables. It
        /// checks the tables one at a time and returns false at the first match. A visibilityID
        /// that does not parse as a long raises an exception, which is logged and rethrown.
        /// </summary>
        public bool IsFullVisibility(string dbAlias, string visibilityID)
        {

            GenericDbCommand dbCommand = null;
            try
            {
                dbCommand = CreateCommand(dbAlias);
                // Parsing to long and formatting back puts only a plain integer into the SQL text,
                // for example " +007" becomes "7", since NumberStyles.Integer accepts surrounding
                // spaces and a sign.
                string visibilityFilter = long.Parse(visibilityID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);

                dbCommand.CommandText = "SELECT COUNT(*) C FROM region_criteria WHERE visibility_criteria_id = " + visibilityFilter;
                // A single region criterion already makes the result false, so the remaining
                // counts are not run.
                if (Convert.ToInt32(dbCommand.ExecuteScalar()) > 0) return false;

                dbCommand.CommandText = "SELECT COUNT(*) C FROM shop_type_criteria WHERE visibility_criteria_id = " + visibilityFilter;
                if (Convert.ToInt32(dbCommand.ExecuteScalar()) > 0) return false;

                dbCommand.CommandText = "SELECT COUNT(*) C FROM location_criteria WHERE visibility_criteria_id = " + visibilityFilter;
                if (Convert.ToInt32(dbCommand.ExecuteScalar()) > 0) return false;

                dbCommand.CommandText = "SELECT COUNT(*) C FROM shop_owner_criteria WHERE visibility_criteria_id = " + visibilityFilter;
                // The last table decides the result: true when its count is zero.
                return Convert.ToInt32(dbCommand.ExecuteScalar()) <= 0;
            }
            catch (Exception ex)
            {
                // The alias is logged for context, and the exception is then rethrown unchanged so
                // callers still see it.
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                // This runs on every exit path, including the early returns above.
                CloseCommand(dbCommand);
            }
        }

        /// <summary>
        /// Adds regionId and, recursively, every region whose OWNER_REGION_ID equals it, walking
        /// the ownership tree in regionsTable depth first and comparing IDs by their string form.
        /// Example: with region 2 owned by 1 and region 3 owned by 2, starting from "1" adds 1, 2
        /// and 3.
        /// </summary>
        private void AddRegion(StringCollection regions, string regionId, DataTable regionsTable)
        {
            // Regions already collected are skipped, which ends the recursion even if the table's
            // ownership links form a cycle.
            if (regions.Contains(regionId)) return;

            regions.Add(regionId);
            for (int i = 0; i < regionsTable.Rows.Count; i++)
            {
                // Rows with a null owner are top-level regions and never match here.
                if (!(regionsTable.Rows[i]["OWNER_REGION_ID"] is DBNull) && regionsTable.Rows[i]["OWNER_REGION_ID"].ToString() == regionId)
                {
                    AddRegion(regions, regionsTable.Rows[i]["ID"].ToString(), regionsTable);
                }
            }
        }

        /// <summary>
        /// Adds to the derived locations list every location located in one of the given regions
        /// that is not already in the locations list or in the derived locations list
        /// </summary>
        /// <param name="dbAlias">The database</param>
        /// <param name="locationsList">The list of locations</param>
        /// <param name="derivedLocationsList">The list the derived locations are added to</param>
        /// <param name="mainRegionsList">The list of main regions</param>
        public void AddRegionsDerivedLocations(string dbAlias, StringCollection locationsList, StringCollection derivedLocationsList, StringCollection mainRegionsList)
        {
            // Reads every row of LOCATIONS on each call. It keeps the locations whose REGION_ID is
            // exactly one of the IDs in mainRegionsList, so a location in a sub-region counts only
            // if that sub-region is already in the list.
            DataTable locations = ExecuteDataTable(dbAlias, "SELECT * FROM LOCATIONS");
            for (int i = 0; i < locations.Rows.Count; i++)
            {
                string locationId = locations.Rows[i]["ID"].ToString();
                string locationRegionId = locations.Rows[i]["REGION_ID"].ToString();

                if (!locationsList.Contains(locationId) && // The location has not been already added. 
                    !derivedLocationsList.Contains(locationId) &&
                    mainRegionsList.Contains(locationRegionId)) // The location belongs to the given regions
                {
                    derivedLocationsList.Add(locationId);
                }
            }
        }

        /// <summary>
        /// Retrieves the list of locations, shop types, shop owners, regions and
        /// read-only pricelevels associated with the visibility. And additionally
        /// adds the parents of the retrieved locations to the derived regions.
        /// </summary>
        /// <param name="dbAlias">Database alias</param>
        /// <param name="visibilityID">VisibilityID</param>
        /// <returns>StringDictionary containing comma separated lists of locations, 
        ///          shop types, shop owners, regions and read-only pricelevels</returns>
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID)
        {
            // Same as passing a null pricelevel list, so the ReadOnlyPricelevels entry starts as a
            // new empty collection.
            return GetVisibilityInfo(dbAlias, visibilityID, null);
        }

        /// <summary>
        /// Retrieves the list of locations, shop types, shop owners, regions and
        /// read-only pricelevels associated with the visibility. And additionally
        /// adds the parents of the retrieved locations to the derived regions.
        /// </summary>
        /// <param name="dbAlias">Database alias</param>
        /// <param name="visibilityID">VisibilityID</param>
        /// <param name="readOnlyPriclevelIDs">ReadOnlyPriceLEvels of the visibility</param>
        /// <returns>StringDictionary containing comma separated lists of locations, 
        ///          shop types, shop owners, regions and read-only pricelevels</returns>
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, StringCollection readOnlyPriclevelIDs)
        {
            // This path always includes derived entities; a null list is replaced by a new
            // collection inside GetVisibilityInfoAndEntities.
            return GetVisibilityInfo(dbAlias, visibilityID, true, ref readOnlyPriclevelIDs);
        }

        /// <summary>
        /// Starts from a fresh read-only pricelevel list and lets the caller decide whether derived
        /// regions and locations are computed.
        /// </summary>
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, bool includeDerivedEntities)
        {
            StringCollection readOnlyPriclevelIDs = new StringCollection();
            return GetVisibilityInfo(dbAlias, visibilityID, includeDerivedEntities, ref readOnlyPriclevelIDs);
        }

        /// <summary>
        /// Drops the entity dictionary and returns only the filter dictionary.
        /// </summary>
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs)
        {
            Dictionary<string, StringCollection> entities;
            return GetVisibilityInfoAndEntities(dbAlias, visibilityID, includeDerivedEntities, ref readOnlyPriclevelIDs, out entities);
        }

        /// <summary>
        /// Forwards unchanged to GetVisibilityInfoAndEntities.
        /// </summary>
        [Obsolete("Obsolete from version 4.5.13, use GetVisibilityInfoAndEntities")]
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs, out Dictionary<string, StringCollection> entities)
        {
            return GetVisibilityInfoAndEntities(dbAlias, visibilityID, includeDerivedEntities, ref readOnlyPriclevelIDs, out entities);
        }

        /// <summary>
        /// Builds the entity lists for one visibility and converts them into filters with
        /// VisibilityRetriever.GetVisibilityConditions. On success the dictionary holds
        /// ReadOnlyPricelevels, Regions, ShopTypes, ShopOwners, DerivedRegions, DerivedLocations
        /// and Locations, whichever branch runs.
        /// </summary>
        public StringDictionary GetVisibilityInfoAndEntities(string dbAlias, string visibilityID, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs, out Dictionary<string, StringCollection> entities)
        {
            GenericDbCommand dbCommand = null;
            entities = new Dictionary<string, StringCollection>();

            try
            {
                // The caller's collection is stored as the same object, not a copy.
                if (readOnlyPriclevelIDs == null)
                    entities["ReadOnlyPricelevels"] = new StringCollection();
                else
                    entities["ReadOnlyPricelevels"] = readOnlyPriclevelIDs;

                // Get regions IDs
                entities["Regions"] = GetRegionsVisibility(dbAlias, visibilityID);

                // Get shoptype IDs
                entities["ShopTypes"] = GetShopTypesVisibility(dbAlias, visibilityID);

                // Get shop owner IDs
                entities["ShopOwners"] = GetShopOwnersVisibility(dbAlias, visibilityID);

                // Both derived lists start empty and are filled only in the includeDerivedEntities
                // branch, so with false they stay empty.
                entities["DerivedRegions"] = new StringCollection();
                entities["DerivedLocations"] = new StringCollection();

                // One command is shared by every VisibilityRetriever call below and is closed in
                // finally.
                dbCommand = CreateCommand(dbAlias);

                //get locations
                if (includeDerivedEntities)
                {
                    // The regions list is not passed here; locations inside the visibility's
                    // regions are collected separately into DerivedLocations.
                    entities["Locations"] = GetLocationsVisibility(dbAlias, visibilityID);

                    //add derived regions and locations and add parent regions for locations
                    VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["DerivedRegions"]);
                    // DerivedRegions is the list handed to both VisibilityRetriever calls.
                    // AddRegionsDerivedLocations then fills DerivedLocations with the locations
                    // whose region is directly in Regions and that are not already in Locations.
                    VisibilityRetriever.AddRegionsDerivedRegions(dbCommand, entities["Regions"], entities["DerivedRegions"]);
                    AddRegionsDerivedLocations(dbAlias, entities["Locations"], entities["DerivedLocations"], entities["Regions"]);
                }
                else
                {
                    // Without derived entities, the regions list is passed to the location lookup.
                    // The next call is given Regions itself rather than DerivedRegions, so
                    // anything it adds lands in Regions.
                    entities["Locations"] = GetLocationsVisibility(dbAlias, visibilityID, entities["Regions"]);
                    VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["Regions"]);
                }

                // Callers read keys such as VisibilityChildFilter and
                // FullAccessVisibilityChildFilter from this result.
                return VisibilityRetriever.GetVisibilityConditions(dbCommand, entities);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }
        }

        /// <summary>
        /// Follows the same steps as the single-ID overload, but every lookup receives the whole
        /// set of visibility IDs; GetCompatibleVisibilitiesByIds uses it.
        /// </summary>
        private StringDictionary GetVisibilityInfoAndEntities(string dbAlias, IEnumerable<string> visibilityIDs, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs, out Dictionary<string, StringCollection> entities)
        {
            GenericDbCommand dbCommand = null;
            entities = new Dictionary<string, StringCollection>();

            try
            {
                if (readOnlyPriclevelIDs == null)
                    entities["ReadOnlyPricelevels"] = new StringCollection();
                else
                    entities["ReadOnlyPricelevels"] = readOnlyPriclevelIDs;

                // Get regions IDs
                entities["Regions"] = GetRegionsVisibility(dbAlias, visibilityIDs);

                // Get shoptype IDs
                entities["ShopTypes"] = GetShopTypesVisibility(dbAlias, visibilityIDs);

                // Get shop owner IDs
                entities["ShopOwners"] = GetShopOwnersVisibility(dbAlias, visibilityIDs);

                entities["DerivedRegions"] = new StringCollection();
                entities["DerivedLocations"] = new StringCollection();

                dbCommand = CreateCommand(dbAlias);

                //get locations
                if (includeDerivedEntities)
                {
                    entities["Locations"] = GetLocationsVisibility(dbAlias, visibilityIDs);

                    //add derived regions and locations and add parent regions for locations
                    VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["DerivedRegions"]);
                    VisibilityRetriever.AddRegionsDerivedRegions(dbCommand, entities["Regions"], entities["DerivedRegions"]);
                    AddRegionsDerivedLocations(dbAlias, entities["Locations"], entities["DerivedLocations"], entities["Regions"]);
                }
                else
                {
                    // As in the single-ID branch, the regions list is both an input to the
                    // location lookup and the target of the parent-region call.
                    entities["Locations"] = GetLocationsVisibility(dbAlias, visibilityIDs, entities["Regions"]);
                    VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["Regions"]);
                }

                return VisibilityRetriever.GetVisibilityConditions(dbCommand, entities);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }
        }

        /// <summary>
        /// Wraps the ID in a one-element array so that a single shop takes the same path as a list.
        /// </summary>
        public StringDictionary GetShopVisibilityInfo(string dbAlias, string shopID)
        {
            return GetShopListVisibilityInfo(dbAlias, new string[] {shopID});
        }

        /// <summary>
        /// Builds the entity lists for each shop and keeps, for each entity kind, only the IDs
        /// shared by all shops, then converts the result into filters. Example: shops with shop
        /// types {1,2} and {2,3} leave ShopTypes as {2}. With no shop IDs, GetVisibilityConditions
        /// receives null.
        /// </summary>
        public StringDictionary GetShopListVisibilityInfo(string dbAlias, IEnumerable<string> shopIDs)
        {
            GenericDbCommand dbCommand = null;
            StringDictionary visibilityInfo = new StringDictionary();

            try
            {
                dbCommand = CreateCommand(dbAlias);

                Dictionary<string, StringCollection> entities = null;
                foreach (string shopID in shopIDs)
                {
                    Dictionary<string, StringCollection> currentEntities = GetEntitiesByShopID(dbCommand, shopID);

                    // The first shop seeds the result, and each later shop can only narrow it.
                    if (entities != null)
                    {
                        foreach (string entityName in new[] { "Regions", "Locations", "ShopTypes", "ShopOwners" })
                        {
                            // Only these four keys are intersected, and they match the keys that
                            // GetEntitiesByShopID creates.
                            entities[entityName] = IntersectEntityVisibility(entities[entityName], currentEntities[entityName]);
                        }
                    }
                    else
                    {
                        entities = currentEntities;
                    }
                }

                // Uses the same command that gathered the shop data.
                visibilityInfo = VisibilityRetriever.GetVisibilityConditions(dbCommand, entities);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }

            return visibilityInfo;
        }

        /// <summary>
        /// Inner join of the two lists on string equality that keeps values from the first list in
        /// its order. A value appears once per matching pair, so ["5","5"] joined with ["5","5"]
        /// yields four entries.
        /// </summary>
        private StringCollection IntersectEntityVisibility(StringCollection entityVisibility, StringCollection currentEntityVisibility )
        {
            StringCollection intersection = new StringCollection();
            intersection.AddRange(entityVisibility.Cast<string>().ToList()
                .Join(currentEntityVisibility.Cast<string>().ToList(), x => x, y => y, (x, y) => x).ToArray());
            return intersection;
        }

        /// <summary>
        /// Reads one shop's location, that location's parent regions, and the shop's types and
        /// owners, reusing the caller's command. All four keys exist even when a query returns no
        /// rows.
        /// </summary>
        private Dictionary<string, StringCollection> GetEntitiesByShopID(GenericDbCommand dbCommand, string shopID)
        {
            Dictionary<string, StringCollection> entities = new Dictionary<string, StringCollection>
                                                                {
                                                                    {"Regions", new StringCollection()},
                                                                    {"Locations", new StringCollection()},
                                                                    {"ShopTypes", new StringCollection()},
                                                                    {"ShopOwners", new StringCollection()}
                                                                };
            
            // The same parse and format round trip as in IsFullVisibility keeps only a plain
            // integer in the SQL text.
            string shopFilter = long.Parse(shopID, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);

            dbCommand.CommandText = "SELECT location_id FROM shops WHERE ID = " + shopFilter;
            // ExecuteScalar gives null when no shop has this ID, and the ToString call then
            // throws; the caller logs and rethrows that exception.
            object locationId = dbCommand.ExecuteScalar();
            entities["Locations"].Add(locationId.ToString());

            // A shop's regions come only from its location's parents, so Regions is the target
            // here.
            VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["Regions"]);

            // Get shoptype IDs
            dbCommand.CommandText = "SELECT * FROM shops_shop_types WHERE shop_id = " + shopFilter;
            DataTable shopTypes = dbCommand.ExecuteDataTable();
            for (int i = 0; i < shopTypes.Rows.Count; i++)
            {
                entities["ShopTypes"].Add(shopTypes.Rows[i]["shop_type_id"].ToString());
            }

            // Get shop owner IDs
            dbCommand.CommandText = "SELECT * FROM shops_shop_owners WHERE shop_id = " + shopFilter;
            DataTable shopOwners = dbCommand.ExecuteDataTable();
            for (int i = 0; i < shopOwners.Rows.Count; i++)
            {
                // DataRow looks up column names case-insensitively, so SHOP_OWNER_ID matches the
                // column whatever its case.
                entities["ShopOwners"].Add(shopOwners.Rows[i]["SHOP_OWNER_ID"].ToString());
            }

            return entities;
        }


        /// <summary>
        /// Forwards unchanged to GetShopTypesAndOwnerVisibilityInfo.
        /// </summary>
        [Obsolete("Obsolete from version 4.5.13, use GetShopTypesAndOwnerVisibilityInfo")]
        public StringDictionary GetShopVisibilityInfo(string dbAlias, int locationID, StringCollection shopTypes, StringCollection shopOwners)
        {
            return GetShopTypesAndOwnerVisibilityInfo(dbAlias, locationID, shopTypes, shopOwners);
        }

        /// <summary>
        /// Builds filters for a shop described directly by its location, types and owners. The
        /// location goes into Locations, its parent regions are added to Regions, and the caller's
        /// type and owner collections are stored as the same objects.
        /// </summary>
        public StringDictionary GetShopTypesAndOwnerVisibilityInfo(string dbAlias, int locationID, StringCollection shopTypes, StringCollection shopOwners)
        {
            GenericDbCommand dbCommand = null;

            try
            {
                Dictionary<string, StringCollection> entities = new Dictionary<string, StringCollection>();
                dbCommand = CreateCommand(dbAlias);

                entities["Regions"] = new StringCollection();
                entities["Locations"] = new StringCollection();
                entities["ShopTypes"] = shopTypes;
                entities["ShopOwners"] = shopOwners;

                entities["Locations"].Add(locationID.ToString());

                VisibilityRetriever.AddLocationParentRegions(dbCommand, entities["Locations"], entities["Regions"]);

                return VisibilityRetriever.GetVisibilityConditions(dbCommand, entities);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }
        }

        /// <summary>
        /// Extends both visibilities with derived regions and locations by the identical sequence
        /// of calls, then runs four VisibilityRetriever.IsListContained checks with the contained
        /// side first. It returns false at the first check that fails and true when all four pass.
        /// </summary>
        public bool VisibilityCompatibilityCheck(string dbAlias, int containedVisibilityID, int containerVisibilityID)
        {
            GenericDbCommand dbCommand = null;
            try
            {
                // The command serves only the VisibilityRetriever calls; the visibility lookups
                // take the alias.
                dbCommand = CreateCommand(dbAlias);

                // Get the criteria of the visibility
                string visibilityID = containedVisibilityID.ToString();
                StringCollection visibilityRegions = GetRegionsVisibility(dbAlias, visibilityID);
                StringCollection visibilityLocations = GetLocationsVisibility(dbAlias, visibilityID);
                StringCollection visibilityShopTypes = GetShopTypesVisibility(dbAlias, visibilityID);
                StringCollection visibilityShopOwners = GetShopOwnersVisibility(dbAlias, visibilityID);

                // Extend criteria with derived entities
                StringCollection extendedRegions = new StringCollection();
                StringCollection extendedLocations = new StringCollection();
                VisibilityRetriever.AddLocationParentRegions(dbCommand, visibilityLocations, extendedRegions);
                VisibilityRetriever.AddRegionsDerivedRegions(dbCommand, visibilityRegions, extendedRegions);
                AddRegionsDerivedLocations(dbAlias, visibilityLocations, extendedLocations, visibilityRegions);
                // MergeLists receives each visibility's own list first and its extension second,
                // the same pairing used for the container below.
                VisibilityRetriever.MergeLists(visibilityRegions, extendedRegions);
                VisibilityRetriever.MergeLists(visibilityLocations, extendedLocations);

                // Get the criteria of the container visibility
                string containerVisibilityIDText = containerVisibilityID.ToString();
                StringCollection containerRegions = GetRegionsVisibility(dbAlias, containerVisibilityIDText);
                StringCollection containerLocations = GetLocationsVisibility(dbAlias, containerVisibilityIDText);
                StringCollection containerShopTypes = GetShopTypesVisibility(dbAlias, containerVisibilityIDText);
                StringCollection containerShopOwners = GetShopOwnersVisibility(dbAlias, containerVisibilityIDText);

                // Extend container criteria with derived entities
                StringCollection extendedContainerRegions = new StringCollection();
                StringCollection extendedContainerLocations = new StringCollection();
                VisibilityRetriever.AddLocationParentRegions(dbCommand, containerLocations, extendedContainerRegions);
                VisibilityRetriever.AddRegionsDerivedRegions(dbCommand, containerRegions, extendedContainerRegions);
                AddRegionsDerivedLocations(dbAlias, containerLocations, extendedContainerLocations, containerRegions);
                VisibilityRetriever.MergeLists(containerRegions, extendedContainerRegions);
                VisibilityRetriever.MergeLists(containerLocations, extendedContainerLocations);

                // Check if the entities of the visibility are contained in the ones of the container visibility

                if (!VisibilityRetriever.IsListContained(visibilityRegions, containerRegions)) return false;
                // Shop types and shop owners are compared as read, without any extension.
                if (!VisibilityRetriever.IsListContained(visibilityShopTypes, containerShopTypes)) return false;
                if (!VisibilityRetriever.IsListContained(visibilityLocations, containerLocations)) return false;
                if (!VisibilityRetriever.IsListContained(visibilityShopOwners, containerShopOwners)) return false;

            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }
            return true;
        }

        /// <summary>
        /// Checks that a shop given by location, owners and types falls inside a visibility.
        /// The location is compared directly, as well as the location's parent regions.
        /// </summary>
        public bool ShopVisibilityCompatibilityCheck(string dbAlias, int locationID, StringCollection shopOwnerIDs, StringCollection shopTypeIDs, int visibilityToCheckID)
        {
            // The shop side is the location plus its parent regions and the caller's type and
            // owner lists. Only the visibility side is widened with derived entities.
            GenericDbCommand dbCommand = null;
            try
            {
                dbCommand = CreateCommand(dbAlias);

                // Get the location and its parent regions
                StringCollection regions = new StringCollection();
                StringCollection locations = new StringCollection();
                locations.Add(locationID.ToString());                
                // The shop's regions are only its location's parents, and nothing else is added to
                // them.
                VisibilityRetriever.AddLocationParentRegions(dbCommand, locations, regions);

                // Get the criteria of the visibility
                string visibilityToCheckId = visibilityToCheckID.ToString();
                StringCollection visibilityRegions = GetRegionsVisibility(dbAlias, visibilityToCheckId);
                StringCollection visibilityLocations = GetLocationsVisibility(dbAlias, visibilityToCheckId);
                StringCollection visibilityShopTypes = GetShopTypesVisibility(dbAlias, visibilityToCheckId);
                StringCollection visibilityShopOwners = GetShopOwnersVisibility(dbAlias, visibilityToCheckId);

                // Extend criteria with derived entities
                StringCollection extendedRegions = new StringCollection();
                StringCollection extendedLocations = new StringCollection();
                VisibilityRetriever.AddLocationParentRegions(dbCommand, visibilityLocations, extendedRegions);
                VisibilityRetriever.AddRegionsDerivedRegions(dbCommand, visibilityRegions, extendedRegions);
                AddRegionsDerivedLocations(dbAlias, visibilityLocations, extendedLocations, visibilityRegions);
                VisibilityRetriever.MergeLists(visibilityRegions, extendedRegions);
                VisibilityRetriever.MergeLists(visibilityLocations, extendedLocations);

                // Check if the entities passed as parameters are contained in the ones of the checked visibility
                if (!VisibilityRetriever.IsListContained(regions, visibilityRegions)) return false;
                if (!VisibilityRetriever.IsListContained(locations, visibilityLocations)) return false;
                // Caller-supplied type and owner collections are compared directly, without
                // extension.
                if (!VisibilityRetriever.IsListContained(shopTypeIDs, visibilityShopTypes)) return false;
                if (!VisibilityRetriever.IsListContained(shopOwnerIDs, visibilityShopOwners)) return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(dbCommand);
            }
            return true;
        }


        #endregion

        /// <summary>
        /// Uses the lookup that includes derived entities and removes every "{0}" placeholder from
        /// VisibilityChildFilter, returning the filter text without that slot.
        /// </summary>
        public string GetCompatibleVisibilities(string dbAlias, string visibilityId)
        {
            StringDictionary coVisibilityInfo = GetVisibilityInfo(dbAlias, visibilityId);
            return coVisibilityInfo["VisibilityChildFilter"].Replace("{0}", "");
        }

        /// <summary>
        /// Passes a fresh pricelevel list, includes derived entities for all the given IDs, and
        /// strips "{0}" in the same way.
        /// </summary>
        public string GetCompatibleVisibilitiesByIds(string dbAlias, IEnumerable<string> visibilityIds)
        {
            StringCollection pricelevelIds = new StringCollection();
            Dictionary<string, StringCollection> entities;
            StringDictionary coVisibilityInfo =
                GetVisibilityInfoAndEntities(dbAlias, visibilityIds, true, ref pricelevelIds, out entities);
            return coVisibilityInfo["VisibilityChildFilter"].Replace("{0}", "");
        }

        /// <summary>
        /// Same as GetCompatibleVisibilities, but reads FullAccessVisibilityChildFilter.
        /// </summary>
        public string GetCompatibleVisibilitiesReadWrite(string dbAlias, string visibilityId)
        {
            StringDictionary coVisibilityInfo = GetVisibilityInfo(dbAlias, visibilityId);
            return coVisibilityInfo["FullAccessVisibilityChildFilter"].Replace("{0}", "");

        }

        #region Server DB Sqlite Table Uodate

        /// <summary>
        /// Fills a DataSet through a SqliteDataAdapter and returns its first table on its own.
        /// DateTime columns are set to Unspecified so their values are not shifted between local
        /// time and UTC when the table is serialized.
        /// </summary>
        private DataTable GetSqliteDataTable(SqliteCommand localDbCommand)
        {
            SqliteDataAdapter localAdapter = new SqliteDataAdapter();
            DataSet localDataset = new DataSet();

            localAdapter.SelectCommand = localDbCommand;
            localAdapter.Fill(localDataset);

            DataTable result = localDataset.Tables[0];
            // A DataTable can belong to only one DataSet, so it is detached before being handed
            // out.
            localDataset.Tables.Remove(result);

            foreach (DataColumn col in result.Columns)
            {
                if (col.DataType == typeof(DateTime)) col.DateTimeMode = DataSetDateTime.Unspecified;
            }
            return result;
        }

        public void UpdateVisibilitiesInOperatorsTable(string mainDbAlias, GenericDbConnection sqliteDb)
        {
            // iConnection must hold a SqliteConnection, otherwise the cast throws
            // InvalidCastException.
            UpdateVisibilitiesInOperatorsTable(mainDbAlias, (SqliteConnection)sqliteDb.iConnection);
        }
        /// <summary>
        /// Relies on the ORDER BY to group operators by visibility_criteria_id. For each group it
        /// computes that visibility's filters from the main database and writes them to the group's
        /// operators in one UPDATE. Example: rows (1,5), (2,5), (3,7) give one update for ids 1 and
        /// 2 with visibility 5, and one for id 3 with visibility 7.
        /// </summary>
        public void UpdateVisibilitiesInOperatorsTable(string mainDbAlias, SqliteConnection sqliteDb)
        {
            bool success = false;
            if (sqliteDb != null)
            {
                SqliteCommand cmd = sqliteDb.CreateCommand();
                if (cmd != null)
                {
                    using (cmd)
                    {
                        cmd.CommandText = "SELECT id, visibility_criteria_id FROM operators ORDER BY visibility_criteria_id";
                        using (DataTable opTable = GetSqliteDataTable(cmd))
                        {
                            if (opTable != null)
                            {
                                int previousVisId = -1;
                                // One collection is reused for every group and cleared after each
                                // flush.
                                StringCollection opIds = new StringCollection();
                                foreach (DataRow opRow in opTable.Rows)
                                {
                                    int opId = SafeConvert.ToInt32(opRow["id"]);
                                    // On the first row the value changes from -1, so
                                    // GetVisibilityInfo runs for "-1" with an empty ID list, which
                                    // SetOperatorsFullAccessVisibilities ignores.
                                    if (previousVisId != SafeConvert.ToInt32(opRow["visibility_criteria_id"]))
                                    {
                                        SetOperatorsFullAccessVisibilities(opIds, GetVisibilityInfo(mainDbAlias, previousVisId.ToString()), cmd);
                                        previousVisId = SafeConvert.ToInt32(opRow["visibility_criteria_id"]);
                                        opIds.Clear();
                                    }
                                    opIds.Add(opId.ToString());
                                }

                                // Flushes the last group, which the loop never writes because no
                                // later change of ID follows it; with an empty table this call
                                // updates nothing.
                                SetOperatorsFullAccessVisibilities(opIds, GetVisibilityInfo(mainDbAlias, previousVisId.ToString()), cmd);
                                success = true;
                            }
                        }
                    }
                }
            }
            // success stays false only when the connection, command or table is null; exceptions
            // inside the loop propagate before this line.
            if (!success) Trace.Log("Error: Could not update operators full access visibilities");
        }

        public void SetOperatorsFullAccessVisibilities(StringCollection opIds, StringDictionary visibilityFilters, GenericDbCommand localDbCommand)
        {
            // GetNativeCommand must return a SqliteCommand, otherwise the cast throws.
            SetOperatorsFullAccessVisibilities(opIds, visibilityFilters, (SqliteCommand)localDbCommand.GetNativeCommand());
        }
        public void SetOperatorsFullAccessVisibilities(StringCollection opIds, StringDictionary visibilityFilters, SqliteCommand localDbCommand)
        {

            // Does nothing when there are no operator IDs or no filters.
            if (opIds.Count > 0 && visibilityFilters != null)
            {
                // Upper-cases the filter and deletes AND, VISIBILITY_CRITERIA.ID, =, IN and the
                // parentheses as plain substrings in that order, then trims. For instance " and
                // visibility_criteria.id in (3,4)" becomes "3,4".
                string viewVisTableFilter = visibilityFilters["FullAccessVisibilityTableFilter"].ToUpper().Replace("AND", "").Replace("VISIBILITY_CRITERIA.ID", "").Replace("=", "").Replace("IN", "").Replace("(", "").Replace(")", "").Trim();
                // An empty result stores NULL, and any other result is quoted as a single string.
                // WHERE 1=1 lets the clause from SqlHelper.GetFilterList be appended directly.
                localDbCommand.CommandText = string.Format("UPDATE operators SET full_access_visibility = {0} WHERE 1=1 {1}", string.IsNullOrEmpty(viewVisTableFilter) ? "NULL" : SqlHelper.Quote(viewVisTableFilter), SqlHelper.GetFilterList(opIds, "id")) ;
                localDbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Identifies a price by pricelevel and unit of measure, so a DbPrice and a
        /// DbPriceModification with the same pair compare equal through Equals.
        /// </summary>
        private struct PriceKey : IEquatable<PriceKey>
        {
            private Int32 PLId;
            private Int32 UOMId;

            public PriceKey(DbPrice prc)
            {
                this.PLId = prc.PricelevelID;
                this.UOMId = prc.UomUnitID;
            }
            public PriceKey(DbPriceModification prcMod)
            {
                this.PLId = prcMod.PricelevelID;
                this.UOMId = prcMod.UomUnitID;
            }

            public bool Equals(PriceKey other)
            {
                return this.PLId == other.PLId && this.UOMId == other.UOMId;
            }
        }

        #endregion

        #region Transaction sequences management

        /// <summary>
        /// Hands out transaction sequence values from a local batch of 100 and refills the whole
        /// batch with one query when it runs out. Only one call in each batch of 100 reaches the
        /// database.
        /// </summary>
        private class TransactionsSequenceCache
        {
            private const int sequenceValues = 100;
            private readonly long[] transactionSequences;
            /// <summary>
            /// Starting at the batch size forces a fetch on the first call.
            /// </summary>
            private int sequenceIndex = TransactionsSequenceCache.sequenceValues;

            public TransactionsSequenceCache()
            {
                transactionSequences = new long[sequenceValues];
            }

            // this class does not guarantee all returned sequences to be consecutive,
            // but they are guaranteed to be unique and non-decreasing between different returned sequences.
            public long GetNextval(GenericDbCommand cmd)
            {
                if (sequenceIndex >= sequenceValues)
                {
                    // we need to get more sequences
                    if (cmd.Connection.Provider == ProviderType.DB2)
                    {
                        // Each provider takes one NEXTVAL per row of a system catalog, limited to
                        // 100 rows. DB2 and Postgres have their own syntax, and every other
                        // provider gets the rownum form.
                        cmd.CommandText = string.Format(
                            "SELECT NEXTVAL FOR seq_transactions FROM syscat.columns FETCH FIRST {0} ROW ONLY",
                            sequenceValues);
                    }
                    else if (cmd.Connection.Provider == ProviderType.Postgres)
                    {
                        cmd.CommandText = string.Format("SELECT nextval('seq_transactions') FROM pg_type LIMIT {0}", sequenceValues);
                    }
                    else
                        cmd.CommandText = "SELECT seq_transactions.nextval FROM all_objects WHERE rownum <=" + sequenceValues;

                    GenericDataReader dbReader = cmd.ExecuteReader();

                    int index = 0;
                    // Each row's first column becomes one cached value, stored in read order from
                    // slot 0.
                    while (dbReader.Read())
                        transactionSequences[index++] = Convert.ToInt64(dbReader[0]);

                    sequenceIndex = 0;

                    dbReader.Close();
                }

                // The post-increment returns the current slot and then advances: after a refill,
                // the first call returns slot 0 and leaves the index at 1.
                return transactionSequences[sequenceIndex++];
            }
        }

        #endregion

        /// <summary>
        /// Maps a trans_printjobs row through the DbTable and DbField attributes. The XML
        /// constructor sets only the automatic-insert flag and the bookkeeping date, so
        /// TransactionId stays 0.
        /// </summary>
        [Serializable]
        [DbTable("trans_printjobs")]
        private class DbTransPrintJobs : LocalDBClassBase
        {
            [DbField("transaction_id")]
            public int TransactionId;
            [DbField("automatic_insert")]
            public bool IsAutomaticInsert;
            [DbField("bookkeeping_date")]
            public DateTime BookkeepingDate;

            public DbTransPrintJobs() { }

            public DbTransPrintJobs(XmlNode transPrintJobNode)
                : this()
            {
                if (transPrintJobNode != null)
                {
                    // The flag is true only for the exact text "1".
                    IsAutomaticInsert = transPrintJobNode.SelectSingleNode("automatic_insert").InnerText == "1";
                    // The date must have exactly the yyyyMMdd layout, otherwise ParseExact throws
                    // FormatException; a missing child node makes SelectSingleNode return null and
                    // the member access throw.
                    BookkeepingDate = DateTime.ParseExact(transPrintJobNode.SelectSingleNode("bookkeeping_date").InnerText,
                        "yyyyMMdd", CultureInfo.InvariantCulture);

                }
            }
        }

        /// <summary>
        /// Holds a daily time window in minutes after midnight; Active reports whether the current
        /// local time falls inside it.
        /// </summary>
        internal class DeltaDbStatus
        {
            public bool Enabled;
            public int StartMinutes;
            public int StopMinutes;

            /// <summary>
            /// Active does not read Enabled, so callers must check Enabled separately.
            /// </summary>
            public bool Active
            {
                get
                {
                    // Equal start and stop values mean the window covers the whole day.
                    if (StartMinutes == StopMinutes)
                        return true;

                    // Window within one day with inclusive bounds: start 480 and stop 1020 is
                    // active from 08:00 to 17:00.
                    if (StartMinutes < StopMinutes && DateTime.Today.AddMinutes(StartMinutes) <= DateTime.Now && DateTime.Now <= DateTime.Today.AddMinutes(StopMinutes))
                        return true;

                    // Window crossing midnight: start 1320 and stop 360 is active from 22:00
                    // through 06:00.
                    if (StartMinutes > StopMinutes && (DateTime.Today.AddMinutes(StartMinutes) <= DateTime.Now || DateTime.Now <= DateTime.Today.AddMinutes(StopMinutes)))
                        return true;

                    return false;
                }
            }
        }

        /// <summary>
        /// Adds the sender's address and display name to the inherited SMTP settings.
        /// </summary>
        public class MailServerData : SMTPSettings
        {
            public string SenderAddress;
            public string SenderName;
        }

    }
}
