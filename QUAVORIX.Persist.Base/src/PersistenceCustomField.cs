/*
 * Holds the custom-field names used for persistence metadata as string constants, so every caller
 * spells them the same way.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QUAVORIX.Utilities;

namespace QUAVORIX.Persist.Base
{
    public class PersistenceCustomField
    {
        /// <summary>
        /// All six names share the "persistence_" prefix, and the class holds nothing but these
        /// constants.
        /// </summary>
        public const string CustomFieldPersistenceGuid = "persistence_guid";
        public const string CustomFieldPersistenceRev = "persistence_rev";
        public const string CustomFieldPersistenceIssuesTills = "persistence_issues_tills";
        public const string JoinedTablesDeletedGuidList = "persistence_joined_tables_deleted_guids";
        public const string MovedTablesDeletedGuidList = "persistence_moved_tables_deleted_guids";
        public const string CustomFieldPersistenceType = "persistence_type";
    }
    
}
