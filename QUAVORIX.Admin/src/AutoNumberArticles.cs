/*
 * Turns a numbering pattern into a group-digit count and a sequence-digit count, then builds a
 * code prefix from an article group and asks the server for the first free code with that prefix
 * in the items table. The constructor that takes the pattern sets useGroup and the digit counts
 * before AssignArticleCode reads them.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public class AutoNumberArticles
    {
        private int sequenceDigits;

        public int SequenceDigits
        {
            get { return sequenceDigits; }
            set { this.sequenceDigits = value; }
        }

        private readonly bool useGroup;
        /// <summary>
        /// Stays 0 when there is no dash or the pattern starts with one, so group codes are then
        /// used without padding.
        /// </summary>
        private readonly int groupDigits; // this is equal to index of the dash, if the partern contains -

        public string ItemsTblName { get => itemsTblName; set => itemsTblName = value; }
        public string GroupsTblName { get => groupsTblName; set => groupsTblName = value; }

        public AutoNumberArticles(string pattern, string itemsTableName, string groupsTableName) : this(pattern)
        {
            ItemsTblName = itemsTableName;
            GroupsTblName = groupsTableName;
        }

        private string itemsTblName = "articles";
        private string groupsTblName = "groups";

        public AutoNumberArticles(string pattern)
        {
            if (pattern == null)
                pattern = "";
            int dashIndex = pattern.IndexOf('-');
            if (dashIndex != -1)
            {
                this.useGroup = true;
                if (dashIndex > 0)
                    groupDigits = dashIndex;
            }
            else
            {
                this.useGroup = false;
                this.groupDigits = 0;
            }

            // For "000-0000" the dash is at 3, so this gives 4 with groupDigits 3; with no dash
            // the index is -1 and the whole pattern length counts as sequence digits.
            this.sequenceDigits = pattern.Length - dashIndex - 1;
        }

        protected AutoNumberArticles()
        {
        }

        public string AssignArticleCode(int groupID)
        {
            string prefix = "";
            if (this.useGroup)
            {
                if (groupID != 0)
                {
                    DbDataRecord rec = Globals.SelectRecord(
                        "SELECT code FROM " + GroupsTblName + " WHERE id = " +
                        groupID.ToString()
                        );
                    // If no group row is found, the prefix stays empty and becomes just "-".
                    if (rec != null)
                    {
                        string artGroupCode = Convert.ToString(rec["code"]);
                        // A group code of "7" with groupDigits 3 becomes "007".
                        prefix =
                            groupDigits > 0
                            ? artGroupCode.PadLeft(groupDigits, '0')
                            : artGroupCode;
                    }
                }
                else
                    prefix = groupID.ToString(new string('0', this.groupDigits));
                // The dash is added after the group part even when the lookup found nothing.
                prefix += "-";
            }

            // One underscore per sequence digit, so "007-" becomes "007-____" before it is passed
            // to GetFirstAvailableCode.
            if (this.sequenceDigits > 0)
                prefix += new string('_', this.sequenceDigits);

            return QUAVORIX.Admin.Components.Globals.Server.GetFirstAvailableCode(
                Globals.DbAlias,
                ItemsTblName,
                prefix);
        }
    }
}
