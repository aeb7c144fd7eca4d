/*
 * Holds a table snapshot's SQL configurations for one request and fills their placeholders with
 * request values. An active configuration index, moved by SwitchConfiguration, chooses which entry
 * ActiveSelectSQL, ActiveIndexesSQL and the additional clause getters read. SetParameterValues
 * rewrites the select statement of every configuration in place rather than returning new text,
 * and ends with the static SqlSelectReplacements pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    [Serializable]
    public class RequestTableSnapshotData : TableSnapshotData
    {
        public string ExcludedFields;

        /// <summary>
        /// Index into _snapshotConfigurations; it starts at 0 and changes only through
        /// SwitchConfiguration.
        /// </summary>
        private int _activeConfigurationIndex;
        public RequestTableSnapshotData(TableSnapshotData tableSnapshotData)
            : base(tableSnapshotData)
        {
        }

        public RequestTableSnapshotData(string query) : base(query) { }

        public string ActiveSelectSQL
        {
            // Reads and writes the select text stored on the active configuration entry itself.
            get { return _snapshotConfigurations[_activeConfigurationIndex].SQLSelectStatement; }
            set { _snapshotConfigurations[_activeConfigurationIndex].SQLSelectStatement = value; }
        }

        public List<string> ActiveIndexesSQL
        {
            get { return _snapshotConfigurations[_activeConfigurationIndex].Indexes; }
        }

        public List<AdditionalQueryClause> GetActiveAdditionalQueryClausesForProvider(ProviderType provider)
        {
            return GetQueryClausesForProvider(_activeConfigurationIndex, provider);
        }

        public List<string> GetActiveAdditionalSqlQueryClausesForProvider(ProviderType provider)
        {
            return GetActiveAdditionalQueryClausesForProvider(provider).Select(q => q.Clause).ToList();
        }

        public void SetParameterValues(ProviderType provider, string shopId, string tillId, string tillTypes, string currTillType, string visibilityList, string regionList, string tillDate, string aheadDownloadDays, string dbArticlesFilter, string dbCustomersFilter)
        {
            
            // An empty till or shop code leaves every statement untouched, placeholders included.
            if (tillId == "" || shopId == "")                
                return;

            foreach (TableSnapshotConfiguration snapshotConfiguration in _snapshotConfigurations)
            {
                  SqlHelper.SubstituteVisibilityList(ref snapshotConfiguration.SQLSelectStatement, visibilityList);
                // On SQL Server, a till list longer than 2000 characters is not pasted into the
                // statement; each :TillID clause is rewritten as a filter built by
                // SqlHelper.GetFilterList.
                if (provider == ProviderType.SqlServer && tillId.Length > 2000 && snapshotConfiguration.SQLSelectStatement.IndexOf(":TillID", StringComparison.Ordinal) > -1)
                {
                    int posTillClause;
                    // Each pass handles the first remaining :TillID, so the loop ends once every
                    // occurrence has been rewritten or replaced.
                    while ((posTillClause = snapshotConfiguration.SQLSelectStatement.IndexOf(":TillID", StringComparison.Ordinal)) > -1)
                    {
                        int posClosingBracket = snapshotConfiguration.SQLSelectStatement.IndexOf(")", posTillClause, StringComparison.Ordinal);
                        if (posClosingBracket > -1)
                        {
                            // Walks back from the placeholder to the last '(', then the last IN
                            // before it, then the last space, which marks the start of the column
                            // name; for 'WHERE t.TillID IN (:TillID)' the column is 't.TillID' and
                            // the span from that space through ')' is removed.
                            string newClause = snapshotConfiguration.SQLSelectStatement.Substring(0, posTillClause);
                            posTillClause = newClause.LastIndexOf("(", StringComparison.Ordinal);
                            if (posTillClause > -1)
                            {
                                newClause = newClause.Substring(0, posTillClause);
                                posTillClause = newClause.LastIndexOf("IN", StringComparison.OrdinalIgnoreCase);
                                if (posTillClause > -1)
                                {
                                    newClause = newClause.Substring(0, posTillClause).Trim();
                                    posTillClause = newClause.LastIndexOf(" ", StringComparison.OrdinalIgnoreCase);
                                    if (posTillClause > -1)
                                    {
                                        newClause = newClause.Substring(posTillClause).Trim();
                                            StringCollection list = new StringCollection();
                                            list.AddRange(tillId.Split(',')); 
                                            // ' 1=1 ' goes in front of whatever GetFilterList
                                            // returns for the column and the comma-split till
                                            // codes.
                                            newClause = " 1=1 " + SqlHelper.GetFilterList(list, newClause);
                                            snapshotConfiguration.SQLSelectStatement = snapshotConfiguration.SQLSelectStatement.Remove(posTillClause, posClosingBracket + 1 - posTillClause);
                                            snapshotConfiguration.SQLSelectStatement = snapshotConfiguration.SQLSelectStatement.Insert(posTillClause, newClause);
                                            continue;
                                    }
                                }
                            }
                        }
                        // If the bracket, IN or space is not found, every remaining :TillID
                        // becomes the raw list, which also ends the loop.
                        snapshotConfiguration.SQLSelectStatement = snapshotConfiguration.SQLSelectStatement.Replace(":TillID", tillId);
                    }
                }
                else
                {
                    snapshotConfiguration.SQLSelectStatement = snapshotConfiguration.SQLSelectStatement.Replace(":TillID", tillId);
                }
                // tillID and visibilityList are passed empty because both were handled above, so
                // any leftover :TillID or :VisibilityList text is removed.
                snapshotConfiguration.SQLSelectStatement = SqlSelectReplacements(snapshotConfiguration.SQLSelectStatement, "", shopId, "", tillTypes,currTillType, regionList, tillDate, aheadDownloadDays, dbArticlesFilter, dbCustomersFilter);
            }
        }

        public static string SqlSelectReplacements(string sqlSelect, string tillID, string shopIds, string visibilityList, string tillTypes, string currTillType, string regionList, string tillDate,
            string aheadDownloadDays, string dbArticlesFilter, string dbCustomersFilter)
        {
            // Shop codes go through SqlHelper.SubstituteList; every other placeholder is an
            // ordinal Replace of all its occurrences.
            SqlHelper.SubstituteList(ref sqlSelect, ":ShopID", shopIds);
            return sqlSelect.Replace(":PartialLocalDBArticlesFilter", dbArticlesFilter).Replace(":PartialLocalDBCustomersFilter", dbCustomersFilter)
                .Replace(":TillID", tillID).Replace(":TillType", tillTypes).Replace(":CurrTillType",currTillType)
                .Replace(":AheadDaysNum",aheadDownloadDays).Replace(":RegionList", regionList).Replace(":VisibilityList",visibilityList).Replace(":TillDate",tillDate);
        }

        /// <summary>
        /// Returns true when configurationIndex is now active; an index at or past the count keeps
        /// the current one, e.g. with 2 configurations SwitchConfiguration(3) returns false.
        /// </summary>
        public bool SwitchConfiguration(int configurationIndex)
        {
            if (configurationIndex < _snapshotConfigurations.Count)
            {
                _activeConfigurationIndex = configurationIndex;
            }
            return _activeConfigurationIndex == configurationIndex;
        }
    }
}
