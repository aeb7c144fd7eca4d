/*
 * Database access for the front-end server: article lookup, price resolution, regions, shared
 * counters, presence operations and schema versions. Most public methods open a command for a
 * database alias with CreateCommand, run SQL built by string interpolation or hand the command to
 * a private overload, log any exception with the alias and rethrow, and close the command in
 * finally. GetPricesByArticleID reads base prices through GetPrices, then applies the price
 * modifications active on the bookkeeping date, which override, remove or add entries, and finally
 * recalculates formulas with a round factor. Both price queries join the fallback subquery from
 * GetSqlStatSelectFallbacks, and visibility lists pass through ToVisibilityIdList before being
 * spliced into SQL.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.ServiceModel;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.DbUpdate.Engine;
using QUAVORIX.DbUpdate.Shared.Models;
using QUAVORIX.Core.CommonLogic;

namespace QUAVORIX.FrontEnd.Server
{
	public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
	{
		/// <summary>
		/// Parses a comma-separated list of integer ids and rebuilds it in invariant form, so only
		/// parsed integers joined by commas reach the IN clauses. Null, empty or whitespace input
		/// is returned unchanged, and " 3, 12" becomes "3,12". Any part that is not an integer
		/// throws ArgumentException naming the whole list; this includes the empty part in "3,,4"
		/// or after a trailing comma.
		/// </summary>
		private static string ToVisibilityIdList(string visibilityList)
		{
			if (string.IsNullOrWhiteSpace(visibilityList))
				return visibilityList;

			List<string> ids = new List<string>();
			foreach (string part in visibilityList.Split(','))
			{
				long id;
				if (!long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
					throw new ArgumentException("Invalid visibility list: " + visibilityList, nameof(visibilityList));
				ids.Add(id.ToString(CultureInfo.InvariantCulture));
			}
			return string.Join(",", ids);
		}

		/// <summary>
		/// Resolves the effective prices of one article for a pricelevel and shop on a bookkeeping
		/// date and reuses cmd for every query, overwriting its CommandText. Base prices come from
		/// GetPrices. Active modifications are then merged in, and formulas are recalculated over
		/// the merged list.
		/// </summary>
		private DbPrice[] GetPricesByArticleID(GenericDbCommand cmd, int articleID, int pricelevelID, int shopID, string visibilityList, DateTime bookkeepingDate, decimal roundFactor)
		{
			// GetPrices normalizes the list again. Normalizing an already normalized list yields
			// the same string.
			visibilityList = ToVisibilityIdList(visibilityList);
			DbPrice[] prices = GetPrices(cmd, articleID, pricelevelID, shopID, visibilityList);

			// In order to avoid "the conversion of a char data type to a datetime 
			// data type resulted in an out-of-range datetime value" in sample FB
			if (bookkeepingDate.Year < 2010)
				bookkeepingDate = new DateTime(2010, 1, 1);
			// The prices are copied into a list because modifications remove entries from it and
			// insert new ones.
			List<DbPrice> priceList = new List<DbPrice>();
			priceList.AddRange(prices);

			// Selects modifications valid on the bookkeeping date. A null end date is replaced by
			// the next day, so an open-ended modification always passes the end-date test. The
			// pricelevels are limited to the fallback set. Rows are ordered by causal priority
			// (null as 0), start date, end date, pricelevel and unit, so for the same key a later
			// row is applied after an earlier one. The interpolated string, including the fallback
			// lookups that run on cmd, is fully built before CommandText is assigned.
			cmd.CommandText =
					$"SELECT pm.*, " +
					$"    pl.global_pricelevel PLIsGlobal," +
					$"    CAST(pl.code AS VARCHAR(20)) PLCode, " +
					$"    uom.is_default UOMIsDef, " +
					$"    uom.factor UOMFactor, " +
					$"    plf.priority priority " +
					$"FROM price_modifications pm " +
					$"    LEFT OUTER JOIN price_modification_causals pmc " +
					$"        ON pm.price_mod_causal_id = pmc.id " +
					$"    LEFT OUTER JOIN uom_units uom " +
					$"        ON uom.id = pm.uom_unit_id, " +
					$"        pricelevels pl " +
					$"            INNER JOIN ({GetSqlStatSelectFallbacks(cmd, pricelevelID, shopID)}) plf ON plf.id = pl.id " +
					$"WHERE article_id={articleID} " +
					$"  AND pl.id = pm.pricelevel_id {(!string.IsNullOrEmpty(visibilityList) ? $"AND pl.visibility_criteria_id in ({visibilityList}) " : "")}" +
					$"  AND pm.modification_date <= {SqlHelper.TO_DATE(bookkeepingDate, false)} " +
					$"  AND COALESCE(pm.modification_date_to, {SqlHelper.TO_DATE(bookkeepingDate.AddDays(1), false)}) " +
					$"        >= {SqlHelper.TO_DATE(bookkeepingDate, false)} " +
					$"ORDER BY COALESCE(pmc.priority, {0}), pm.modification_date, COALESCE(pm.modification_date_to, {SqlHelper.TO_DATE(new DateTime(2010, 1, 1), false)}), pm.pricelevel_id, pm.uom_unit_id";



			// Besides the mapped fields, each row carries the joined columns Priority, PLIsGlobal,
			// PLCode, UOMIsDef and UOMFactor, which are read by name when a new price has to be
			// built.
			DbPriceModification[] pMods = cmd.SelectRecordArray<DbPriceModification>();

			if (pMods.Length > 0)
			{
				// New prices are keyed by PriceKey. A later modification for the same key replaces
				// the earlier one instead of adding a second entry.
				Dictionary<PriceKey, DbPrice> priceModDbPrices = new Dictionary<PriceKey, DbPrice>();
				for (int i = 0; i < pMods.Length; i++)
				{
					DbPriceModification pm = pMods[i];
					PriceKey pmKey = new PriceKey(pm);
					bool found = false;
					// Only the first price whose PriceKey equals the modification's key is
					// touched; the break statements below stop the scan.
					for (int k = 0; k < priceList.Count; k++)
					{
						DbPrice p = priceList[k];
						PriceKey pKey = new PriceKey(p);
						if (pKey.Equals(pmKey))
						{
							found = true;

							// A modification that has a new price or formula overrides the match.
							// One with neither deletes the matched base price from the result.
							if (pm.NewPrice.HasValue || !string.IsNullOrEmpty(pm.NewFomula))
							{
								// Only a modification with an end date keeps the previous price in
								// OriginalPrice and records its non-zero causal id. One without an
								// end date simply overwrites.
								if (pm.ModificationDateTo.HasValue)
								{
									p.OriginalPrice = p.Price;
									if (pm.PriceModificationCausalId != 0)
										p.PriceModificationCausalId = pm.PriceModificationCausalId;
								}

								// When only a formula is given, the price is set to 0 here, and
								// the formula is kept for RecalculatePricesFormulas at the end.
								p.Price = pm.NewPrice.GetValueOrDefault();
								p.Formula = pm.NewFomula;
								// Non-standard fields are merged by name: a field that already
								// exists gets the new value, and new names are appended before the
								// list is sorted.
								foreach (NonStandardField ns in pm.OtherFields)
								{
									bool alreadyExists = false;
									foreach (NonStandardField ns2 in p.OtherFields)
									{
										if (ns2.Name == ns.Name)
										{
											alreadyExists = true;
											ns2.Value = ns.Value;
											break;
										}
									}
									if (!alreadyExists)
										p.OtherFields.Add(ns);
								}

								p.OtherFields.Sort();
								break;
							}
							else
							{
								// Breaking right after RemoveAt keeps the loop from reading
								// shifted indices.
								priceList.RemoveAt(k);
								break;
							}
						}
					}

					// Without a base price, a removal modification has nothing to remove. Note
					// that a price added through priceModDbPrices is not in priceList, so a later
					// removal for the same key does not reach it.
					if (!found)
					{
						if (pm.NewPrice.HasValue || !string.IsNullOrEmpty(pm.NewFomula))
						{
							// The pricelevel and unit attributes come from the joined columns and
							// are converted with SafeConvert, because they are not mapped fields
							// of DbPriceModification.
							priceModDbPrices[pmKey] = new DbPrice(
								pm.ArticleID,
								pm.NewPrice.GetValueOrDefault(),
								pm.NewFomula,
								pm.PricelevelID,
								pm.UomUnitID,
								SafeConvert.ToDecimal(pm["Priority"]),
								SafeConvert.ToBoolean(pm["PLIsGlobal"]),
								SafeConvert.ToString(pm["PLCode"]),
								SafeConvert.ToBoolean(pm["UOMIsDef"]),
								SafeConvert.ToDecimal(pm["UOMFactor"])
							);

							foreach (NonStandardField ns in pm.OtherFields)
								priceModDbPrices[pmKey].OtherFields.Add(ns);
							priceModDbPrices[pmKey].OtherFields.Sort();

							// Aggiungo l'id di causale di SM alla lista dei sconti temporanei modificando il prezzo dell'articolo
							if (pm.PriceModificationCausalId != 0)
							{
								// As in the override branch, the causal id is recorded only for a
								// temporary modification that has an end date.
								if(pm.ModificationDateTo != null)
									priceModDbPrices[pmKey].PriceModificationCausalId = pm.PriceModificationCausalId;
								
							}

						}
					}
				}

				// Each new price is inserted before the first entry that is not greater than it
				// under DbPrice's > operator. For example, with [A, B, C] where A > n but B is
				// not, n goes in at index 1.
				foreach (DbPrice ndp in priceModDbPrices.Values)
				{
					int j = 0;
					while (j < priceList.Count && priceList[j] > ndp)
					{
						j++;
					}
					priceList.Insert(j, ndp);
				}
			}

			// Formulas run only after every modification is merged, so they see the final base
			// prices.
			DbPrice.RecalculatePricesFormulas(priceList, Convert.ToDecimal(roundFactor));

			return priceList.ToArray();
		}

		/// <summary>
		/// Traces the call, then runs the lookup on a fresh command for the alias.
		/// </summary>
		public DbArticle[] GetArticlesByCode(string dbAlias, string articleCode, string regionsList, int shopID, string visibilityList, DateTime tillDate)
		{
			Trace.Trc($"GetArticlesByCode: dbAlias = {dbAlias}, code = {articleCode}, shopID = {shopID}, visibilityList = {visibilityList}, tillDate = {tillDate}");
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);

				return GetArticlesByCode(cmd, articleCode, regionsList, shopID, visibilityList, tillDate);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Reuses the local-db snapshot query for "articles", so the same joins and filters apply
		/// as for the snapshot; with no snapshot for the alias, it returns an empty array. :ShopID
		/// and :TillDate are filled in (date part only), and the partial filter placeholder is
		/// emptied.
		/// </summary>
		private DbArticle[] GetArticlesByCode(GenericDbCommand cmd, string articleCode, string regionsList, int shopID, string visibilityList, DateTime tillDate)
		{
			TableSnapshotData articlesSnapshot = GetLocalDbTableSnapshot(cmd.Connection.DbAlias, "articles");
			if (articlesSnapshot == null)
				return new DbArticle[] { };

			string sql = articlesSnapshot.SelectSQL;
			sql = sql.Replace(":ShopID", shopID.ToString());
			sql = sql.Replace(":PartialLocalDBArticlesFilter", "");
			sql = sql.Replace(":TillDate", SqlHelper.TO_DATE(tillDate.Date, false));
			SqlHelper.SubstituteVisibilityList(ref sql, ToVisibilityIdList(visibilityList));

			SqlParser parser = new SqlParser(sql);
			string articleAlias = parser.GetTableAlias("articles");
			// The code is compared with both code and fastcode, so more than one article can come
			// back.
			parser.AdditionalConditions = string.Format("({0}.code={1} OR {0}.fastcode={1})", articleAlias, SqlHelper.Quote(articleCode));
			parser.AdditionalQueryClauses = articlesSnapshot.GetQueryClausesForProvider(cmd.Connection.Provider).Select(x => x.Clause).ToList();
			cmd.CommandText = parser.ToString();

			DbArticle[] arrayResult = cmd.SelectRecordArray<DbArticle>();

			// Additional data is loaded per article on the same command, after the whole result
			// array has been read.
			foreach (DbArticle article in arrayResult)
				article.LoadAdditionalData(cmd, regionsList, shopID, false);

			return arrayResult;
		}

		public DbArticle GetArticleByID(string dbAlias, int articleID)
		{
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = $"SELECT * FROM articles WHERE id = {articleID}";
				return cmd.SelectRecord<DbArticle>();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public string GetArticleCodeByID(string dbAlias, int articleID)
		{
			string code = null;
			try
			{
				// The code stays null when the scalar comes back null.
				object o = ExecuteScalar(dbAlias, $"SELECT code FROM articles WHERE id = {articleID}");
				if (o != null)
					code = o.ToString();

				return code;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
		}

		/// <summary>
		/// Partial local-db data for one article, found through the articles placeholder in the
		/// snapshot queries.
		/// </summary>
		public DataSet GetPartialDBArticleData(string dbAlias, string articleCode, int shopID, string visibilityList, DateTime tillDate)
		{
			return GetPartialLocalDbDataset(dbAlias, ":PartialLocalDBArticlesFilter", "articles", 
				$"code={SqlHelper.Quote(articleCode)}", shopID, visibilityList, tillDate);
		}

		/// <summary>
		/// Shop id 0 is passed because customers are not selected per shop.
		/// </summary>
		public DataSet GetPartialDBCustomerData(string dbAlias, string cardNum, string visibilityList, DateTime tillDate)
		{
			return GetPartialLocalDbDataset(dbAlias, ":PartialLocalDBCustomersFilter", "customers", 
				$"card_num={SqlHelper.Quote(cardNum)}", 0, visibilityList, tillDate);
		}

		/// <summary>
		/// Collects, for one record, every snapshot table whose query contains the given
		/// placeholder. The placeholder is replaced with "AND alias.searchCondition", each query
		/// runs, and each non-empty result is added to the DataSet under its table name. Tables
		/// with no rows are left out of the DataSet.
		/// </summary>
		private DataSet GetPartialLocalDbDataset(string dbAlias, string partialFilterName, string baseTableName, string searchCondition, 
			int shopID, string visibilityList, DateTime tillDate)
		{
			DataSet dataSet = new DataSet();
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				visibilityList = ToVisibilityIdList(visibilityList);
				string regionsList = GetRegionsList(cmd, shopID.ToString());

				List<string> tableNames = new List<string>();
				// The loop runs over a copy of the keys taken at this point. Each key pairs an
				// alias with a table name.
				foreach (var kvp in _localDbSnapshotData.Keys.ToArray())
				{
					string tableName = kvp.Value;
					// An empty alias marks a snapshot shared by all aliases. tableNames makes sure
					// a table registered both globally and for this alias is queried only once.
					if (kvp.Key == "" || kvp.Key == dbAlias)
					{
						if (!tableNames.Contains(tableName))
						{
							TableSnapshotData snapshot = GetLocalDbTableSnapshot(dbAlias, tableName);
							if (snapshot != null)
							{
								string sql = snapshot.SelectSQL;
								if (sql.Contains(partialFilterName))
								{
									tableNames.Add(tableName);

									sql = sql.Replace(":ShopID", shopID.ToString());
									sql = sql.Replace(":RegionList", regionsList);
									sql = sql.Replace(":TillDate", SqlHelper.TO_DATE(tillDate.Date, false));
									// The look-ahead day count is fixed at 7 for partial data.
									sql = sql.Replace(":AheadDaysNum", "7");
									SqlHelper.SubstituteVisibilityList(ref sql, visibilityList);


									// Only the parsed parts whose conditions contain the
									// placeholder receive the search condition and the
									// provider-specific clauses.
									SqlParserCollection sqlParserColl = new SqlParserCollection(sql);
									foreach (SqlParser parser in sqlParserColl.Items.Where(t => t.Conditions.Contains(partialFilterName)))
									{
										string tableAlias = parser.GetTableAlias(baseTableName);
										// For articles with alias a, the placeholder becomes "AND
										// a.code=" followed by the quoted code.
										parser.Conditions = parser.Conditions.Replace(partialFilterName, $"AND {tableAlias}.{searchCondition}");
										parser.AdditionalQueryClauses = snapshot.GetQueryClausesForProvider(cmd.Connection.Provider).Select(x => x.Clause).ToList();
									}

									cmd.CommandText = sqlParserColl.ToString();
									DataTable dtResult = cmd.ExecuteDataTable();
									dtResult.TableName = tableName;
									if (dtResult.Rows.Count > 0)
										dataSet.Tables.Add(dtResult.Copy());
								}
							}
						}
					}
				}

				return dataSet;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		//get the sql fragment (select ...) to obtain (with nested fallbacks) the relevant price for the 
		//provided pricelevel ID and shop ID in the provided Pos
		protected string GetSqlStatSelectFallbacks(GenericDbCommand cmd, int pricelevelID, int shopID)
		{
			// Uses the shop's country and the pricelevel's taxing mode to build the fallback
			// subquery joined by both price queries. Both lookups run on cmd, so they replace its
			// CommandText.
			var countryCode = GetCountryByShopID(cmd, shopID);
			var taxingMode = GetPricelevelTaxingMode(cmd, pricelevelID);
			return DbExtensions.GetSqlStatSelectFallbacks(countryCode, taxingMode, pricelevelID, shopID);
		}

		/// <summary>
		/// Reads tax_mode and parses it case-insensitively by enum name, or by number if the value
		/// is numeric. A missing or unparseable value falls back to Any and is logged.
		/// </summary>
		private DbPricelevel.TaxingMode GetPricelevelTaxingMode(GenericDbCommand cmd, int pricelevelID)
		{
			try
			{
				cmd.CommandText = "SELECT tax_mode FROM pricelevels WHERE id=" + pricelevelID;
				DbPricelevel.TaxingMode result;
				if (!Enum.TryParse(SafeConvert.ToString(cmd.ExecuteScalar()), true, out result))
				{
					//All existing CTE pricelevels do not contain this field 
					//in these cases the previous behaviour should be preserved
					result = DbPricelevel.TaxingMode.Any;
					Trace.Log("Could not get taxing mode for pricelevel id={0}, assimung {1} ", pricelevelID, result);
				}

				return result;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + cmd.Connection.DbAlias);
				throw;
			}
		}

		/// <summary>
		/// Reads base prices of one article in the fallback pricelevels. A price has a unit exactly
		/// when the article has a unit group. With a visibility list, global pricelevels are always
		/// kept. Order: fallback priority descending (null as int.MinValue, so last), global first,
		/// then code, default unit first and larger factor first.
		/// </summary>
		protected DbPrice[] GetPrices(GenericDbCommand cmd, int articleID, int priceLevelID, int shopID, string visibilityList)
		{
			visibilityList = ToVisibilityIdList(visibilityList);
			string selectClause =
				$"SELECT p.*, pl.global_pricelevel PLIsGlobal, CAST(pl.code AS VARCHAR(20)) PLCode, u.is_default UOMIsDef, u.factor UOMFactor, plf.priority priority " +
				$"FROM prices p " +
				$" JOIN pricelevels pl ON pl.id=p.pricelevel_id " +
				$" INNER JOIN ({GetSqlStatSelectFallbacks(cmd, priceLevelID, shopID)}) plf ON plf.id = pl.id " +
				$" JOIN articles a ON a.id=p.article_id " +
				$" LEFT OUTER JOIN uom_units u ON u.id=p.uom_unit_id " +
				$"WHERE p.article_id={articleID} " +
				$"AND (CASE WHEN a.uom_group_id IS NULL THEN 0 ELSE 1 END) = (CASE WHEN p.uom_unit_id IS NULL THEN 0 ELSE 1 END) ";

			if (!string.IsNullOrEmpty(visibilityList))
				selectClause += "AND (pl.global_pricelevel = 1 OR pl.visibility_criteria_id IN (" + visibilityList + ")) ";

			selectClause += string.Format("ORDER BY COALESCE(plf.priority, {0}) DESC, pl.global_pricelevel DESC, pl.code, u.is_default DESC, u.factor DESC", SqlHelper.TO_NUMBER(int.MinValue));

			cmd.CommandText = new SqlParser(selectClause).ToString();
			return cmd.SelectRecordArray<DbPrice>();
		}

		/// <summary>
		/// Updates the price of the article and pricelevel if a row exists, otherwise inserts one
		/// with the next "prices" sequence id. It then recalculates formula prices on a separate
		/// command; exceptions here are not logged.
		/// </summary>
		public void ChangeArticlePrice(string dbAlias, int articleID, int pricelevelID, decimal newPrice)
		{
			GenericDbCommand cmd = null;
			Trace.Trc($"ChangeArticlePrice. Alias={dbAlias}, ArticleID='{articleID}', pricelevelID={pricelevelID}, newPrice={newPrice}");
			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = $"SELECT price FROM prices WHERE article_id={articleID} AND pricelevel_id={pricelevelID}";
				object o = cmd.ExecuteScalar();

				if (o == null)
				{
					int id = cmd.Connection.SelectNextval("prices");

					cmd.CommandText = $"INSERT INTO prices(id, article_id, pricelevel_id, price) VALUES ({id},{articleID},{pricelevelID},{SqlHelper.TO_NUMBER(newPrice)})";
					cmd.ExecuteNonQuery();
				}
				else
				{
					cmd.CommandText = $"UPDATE prices SET price={SqlHelper.TO_NUMBER(newPrice)} WHERE article_id={articleID} AND pricelevel_id={pricelevelID}";
					cmd.ExecuteNonQuery();
				}

				RecalculateArticlePrices(dbAlias, articleID);
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Reloads every price of the article with no pricelevel, shop or visibility restriction.
		/// It recalculates formulas with system_parameters.round_factor and writes back only the
		/// prices that changed.
		/// </summary>
		protected void RecalculateArticlePrices(string dbAlias, int articleID)
		{
			Trace.Trc($"RecalculateArticlePrices: Alias={dbAlias}, ArticleID='{articleID}'");
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);
				DbPrice[] prices = GetPrices(cmd, articleID, 0, 0, "");

				// Old values are captured by id before recalculation, because
				// RecalculatePricesFormulas updates these same objects.
				Dictionary<int, decimal> oldPrice = new Dictionary<int, decimal>();
				foreach (DbPrice dbP in prices)
					oldPrice[dbP.ID] = dbP.Price;

				cmd.CommandText = "SELECT round_factor FROM system_parameters";
				decimal roundFactor = Convert.ToDecimal(cmd.ExecuteScalar());

				DbPrice.RecalculatePricesFormulas(prices, roundFactor);

				foreach (DbPrice dbP in prices)
				{
					// Only prices changed by the recalculation are written back. The lookup is by
					// price id, so each price is compared with its own previous value.
					if (oldPrice[dbP.ID] != dbP.Price)
					{
						cmd.CommandText = $"UPDATE prices SET price={SqlHelper.TO_NUMBER(dbP.Price)} WHERE id={dbP.ID}";
						cmd.ExecuteNonQuery();
					}
				}
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public void ChangeOperatorAlphanumericPasswordExpiry(string dbAlias, int operatorID, string newPasswordHash, DateTime newExpiryDate)
		{
			// The expiry date is formatted with SqlHelper.ToCharNull.
			string sql = $"UPDATE operators SET passwd={SqlHelper.Quote(newPasswordHash)}, passcode_expiry_date={SqlHelper.ToCharNull(newExpiryDate)} WHERE id={operatorID}";
			ExecuteNonQuery(dbAlias, sql);
		}

		/// <summary>
		/// Returns the lowest region id for the country and state, treating a null state as 0.
		/// Failing that, it returns the lowest id for the country, and 1 when both scalars come
		/// back null.
		/// </summary>
		public int GetRegion(string dbAlias, int countryID, int stateCode)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);

				int regionID = 1;

				cmd.CommandText = $"SELECT min(r.id) FROM regions r WHERE r.country = {countryID} AND COALESCE(r.state,0) = {stateCode} ";
				object obj = cmd.ExecuteScalar();

				if (obj == null)
				{
					cmd.CommandText = $"SELECT min(r.id) FROM regions r WHERE r.country={countryID} ";
					obj = cmd.ExecuteScalar();
				}

				if (obj != null)
					regionID = SafeConvert.ToInt32(obj);

				return regionID;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public DbRegion[] GetRegionTree(string dbAlias, int regionID)
		{
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				return GetRegionTree(cmd, regionID);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Walks the owner chain upward from regionID and inserts each region at the front, so the
		/// root comes first and the requested region last. For 5 owned by 3 owned by 0, the result
		/// is [3, 5]. The walk stops on a missing row, owner id 0, or a repeated id.
		/// </summary>
		private DbRegion[] GetRegionTree(GenericDbCommand cmd, int regionID)
		{
			List<DbRegion> arrray = new List<DbRegion>();
			{
				do
				{
					cmd.CommandText = $"SELECT * FROM regions WHERE id = {regionID}";
					DbRegion tmpResult = cmd.SelectRecord<DbRegion>();
					if (tmpResult == null)
						break;

					//Aggiungo una verifica che si bloccherebbe in loop infinito
					bool found = false;
					foreach (DbRegion r in arrray)
					{
						if (r.ID == tmpResult.ID)
						{
							found = true;
							break;
						}
					}
					if (found)
						break;

					arrray.Insert(0, tmpResult);
					regionID = tmpResult.OwnerRegionID;

				} while (regionID != 0);
			}

			return arrray.ToArray();
		}

		/// <summary>
		/// Advances a shared counter and returns it with LastValue one below the stored value. For
		/// example, a stored 41 below its maximum becomes 42 and is returned as 41. For a provider
		/// not listed in the switch, it returns null.
		/// </summary>
		public DbSharedCounter GetSharedCounterByID(string dbAlias, int counterID)
		{
			GenericDbCommand cmd = null;
			DbSharedCounter counter = null;
			try
			{
				cmd = CreateCommand(dbAlias);

				switch (cmd.Connection.Provider)
				{
					case ProviderType.Oracle:
					case ProviderType.DB2:
					case ProviderType.Postgres:
						// The row is locked with FOR UPDATE inside a transaction, so concurrent
						// callers advance the counter one at a time until the commit.
						cmd.Transaction = cmd.Connection.BeginTransaction();
						cmd.CommandText = "SELECT * FROM shared_counters WHERE id=" + counterID + " FOR UPDATE";
						counter = cmd.SelectRecord<DbSharedCounter>();
						// The reset day and month are moved to the current year. A reset happens
						// at most once per year: only when that date has passed and the last reset
						// is older.
						if (counter.ResetDate != DateTime.MinValue)
							counter.ResetDate = new DateTime(DateTime.Now.Year, counter.ResetDate.Month, counter.ResetDate.Day);
						if ((counter.ResetDate != DateTime.MinValue) && (counter.ResetDate < DateTime.Now) && (counter.LastResetDate < counter.ResetDate))
						{
							// Reset del controllore alla data impostata
							counter.LastValue = counter.ResetValue;
							counter.LastResetDate = DateTime.Now;
							cmd.CommandText = $"UPDATE shared_counters SET last_value={counter.LastValue}, last_reset_date=GETDATE() WHERE id={counterID}";
							cmd.ExecuteNonQuery();
						}

						// At or above MaxValue, the counter restarts from CyclicResetValue, with 0
						// bumped to 1. Otherwise it increments.
						if (counter.LastValue >= counter.MaxValue)
						{
							// Riparti dal valore impostato
							counter.LastValue = counter.CyclicResetValue;

							if (counter.LastValue == 0)
								counter.LastValue = 1;

							Trace.Trc($"Reset share counter Code : {counter.Code} to Value {counter.LastValue}");
						}
						else
						{
							counter.LastValue++;
						}

						cmd.CommandText = $"UPDATE shared_counters SET last_value={counter.LastValue} WHERE id={counterID}";
						cmd.ExecuteNonQuery();
						cmd.Transaction.Commit();
						break;

					case ProviderType.SqlServer:
						// The SQL Server path runs as one batch: an optional yearly reset, then
						// increment or wrap to cyclic_reset_value, then reading the row back.
						cmd.CommandText =
							$"DECLARE @num_reset INTEGER\n" +
							$"SELECT @num_reset=COUNT(*) FROM shared_counters WHERE id={counterID} AND (reset_date is not null) and ({"cast(cast(year(getdate()) as varchar)||'-'||cast(month(reset_date) as varchar)||'-'||cast(day(reset_date) as varchar) as date)"} < GETDATE()) AND (last_reset_date < {"cast(cast(year(getdate()) as varchar)||'-'||cast(month(reset_date) as varchar)||'-'||cast(day(reset_date) as varchar) as date)"})\n" +
							$"IF @num_reset=1 UPDATE shared_counters SET last_value=COALESCE(reset_value,0),last_reset_date=GETDATE() WHERE id={counterID}\n" +
							$"UPDATE shared_counters SET last_value= CASE WHEN last_value >= max_value THEN cyclic_reset_value ELSE last_value+1 END WHERE id={counterID}\n" +
							$"SELECT * FROM shared_counters WHERE id={counterID}";

						counter = cmd.SelectRecord<DbSharedCounter>();
						break;
				}

				if (counter != null)
					counter.LastValue--;

				return counter;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Writes the value directly, with no transaction or row lock.
		/// </summary>
		public void UpdateSharedCounterValue(string dbAlias, int counterID, int lastUsedValue)
		{
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				cmd.CommandText = $"UPDATE shared_counters SET last_value={lastUsedValue} WHERE id={counterID}";
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// Inserts the operation in its own transaction, reads its id, and only then runs the
		/// INSERT_PRESENCE_OPERATIONS procedure family. It returns false with id 0 on a duplicate
		/// key or on a DbException whose message begins with a number above 20000. A failure in the
		/// procedure family leaves the insert committed.
		/// </summary>
		public bool InsertPresenceOperation(string dbAlias, DbPresenceOperation operation, out int id)
		{
			GenericDbCommand cmd = null;

			try
			{
				cmd = CreateCommand(dbAlias);

				cmd.Transaction = cmd.Connection.BeginTransaction();
				cmd.InsertRecord(operation, true, true);
				cmd.Transaction.Commit();
				id = operation.GetID();

				ExecuteProcedureFamily(cmd, "INSERT_PRESENCE_OPERATIONS", id);

				return true;
			}
			catch (DbException ex)
			{
				id = 0;
				if (ex.ErrorType == DbException.ErrorTypes.DuplicatedKey)
					return false;
				else
				{
					var tmpStr = ex.ErrorMessage.Split(' ');
					if (tmpStr.Length > 0)
					{
						int errcode;
						if (int.TryParse(tmpStr[0], out errcode))
						{
							if (errcode > 20000) //ERRORI RAISE_APPLICATION_ERROR E TRIGGER_FUNCTION 
								return false;
						}
					}

					// This rethrow leaves the DbException handler directly, so such errors skip
					// the logging handler below.
					throw;
				}
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public DbPresenceOperation GetLastPresenceOperation(string dbAlias, int operatorID)
		{
			Trace.Trc($"GetLastPresenceOperation. Alias={dbAlias}, Operator ID={operatorID}");
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				// The subquery picks the operator's latest timestamp, and the outer query returns
				// the row or rows with that timestamp.
				cmd.CommandText = $"SELECT * FROM presence_operations WHERE operator_id={operatorID} AND timestamp = (SELECT MAX(timestamp) FROM presence_operations WHERE operator_id = {operatorID})";
				return cmd.SelectRecord<DbPresenceOperation>();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		/// <summary>
		/// A connection is created only to read its provider, and it is disposed on return.
		/// </summary>
		public ProviderType GetProviderType(string dbAlias)
		{
			using (GenericDbConnection c = new GenericDbConnection(dbAlias))
			{
				return c.Provider;
			}
		}

		public DataTable GetComponentsDbVersions(string dbAlias)
		{
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				// Version reading is delegated to DbUpdateEngine on this command.
				var dbUpdateEngine = new DbUpdateEngine(cmd);
				return dbUpdateEngine.GetComponentsDbVersions();
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}

		public ComponentVersion[] UpdateDbStructure(string dbAlias, string[] sqlXmls)
		{
			GenericDbCommand cmd = null;
			try
			{
				cmd = CreateCommand(dbAlias);
				// The SQL XML definitions are applied by DbUpdateEngine on this command, which
				// returns the resulting component versions.
				DbUpdateEngine db = new DbUpdateEngine(cmd);
				return db.UpdateDbStructure(sqlXmls);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Database alias: " + dbAlias);
				throw;
			}
			finally
			{
				CloseCommand(cmd);
			}
		}
	}
}
