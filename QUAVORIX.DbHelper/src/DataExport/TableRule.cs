/*
 * Holds one export rule's settings in public fields. The reader reads them to pick tables and
 * columns, and writes ForeignKeys and SqlEquivalent back onto the rule. Each nested Reference ties
 * a referenced table name to its own TableRule, and the static DefaultReference is used for any
 * foreign key that has no Reference. The copy constructor, Clone and the Reference copy
 * constructor make partial copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.DbHelper.DataExport
{
    /// <summary>
    /// One export rule: which tables to read, which columns to keep, and how to resolve referenced
    /// rows.
    /// </summary>
    public class TableRule : ICloneable
    {

        public String RuleName { get; set; }

        /// <summary>
        /// The reader appends the resolved keys here while building SQL, then reads them back to
        /// add DataSet relations. The copy constructor shares this list instead of copying it.
        /// </summary>
        public List<DbUtils.FieldData> ForeignKeys;

        public string CustomSql;

        public string PreProcessingSql;
        public string PostProcessingSql;

        /// <summary>
        /// With both names null, RuleName becomes "NoName" and ForeignKeys starts as an empty list.
        /// </summary>
        public TableRule() : this(null, null) { }


        /// <summary>
        /// MandatoryFields, References and the pre- and post-processing SQL stay null here.
        /// ExtraValues and ExtraFields are already empty sets from their field initializers.
        /// </summary>
        public TableRule(string tableName, string referencedTableName = null, string whereClause = null, string[] includeFields = null, string[] excludeFields = null, string customSql = null, string ruleName = null)
        {
            // Name falls back to the table name, then "REF-" plus the referenced table, then
            // "NoName".
            RuleName = ruleName ?? tableName ?? (referencedTableName != null ? "REF-" + referencedTableName : "NoName");
            TableName = tableName;
            ReferencedTableName = referencedTableName;
            WhereClause = whereClause;
            IncludeFields = includeFields;
            ExcludeFields = excludeFields;
            CustomSql = customSql;
            ForeignKeys = new List<DbUtils.FieldData>();
            SqlEquivalent = null;
        }


        /// <summary>
        /// The three arrays are copied, but the References elements and the ForeignKeys list stay
        /// shared with the source. Pre- and post-processing SQL, MandatoryFields, ExtraValues and
        /// ExtraFields are not copied.
        /// </summary>
        public TableRule(TableRule copiedRule)
        {
            // A null source leaves every field null, including ForeignKeys and RuleName. Only the
            // two extra-column sets start out empty.
            if (copiedRule != null)
            {
                // Unlike the main constructor, this falls back only to TableName, so a source with
                // both names null gives a null RuleName.
                this.RuleName = copiedRule.RuleName ?? copiedRule.TableName;
                this.TableName = copiedRule.TableName;
                this.ReferencedTableName = copiedRule.ReferencedTableName;
                this.WhereClause = copiedRule.WhereClause;
                this.CustomSql = copiedRule.CustomSql;
                this.ForeignKeys = copiedRule.ForeignKeys;

                if (copiedRule.IncludeFields != null)
                {
                    this.IncludeFields = new string[copiedRule.IncludeFields.Count()];

                    Array.Copy(copiedRule.IncludeFields, this.IncludeFields, this.IncludeFields.Length);
                }

                if (copiedRule.ExcludeFields != null)
                {
                    this.ExcludeFields = new string[copiedRule.ExcludeFields.Count()];

                    Array.Copy(copiedRule.ExcludeFields, this.ExcludeFields, this.ExcludeFields.Length);
                }

                if (copiedRule.References != null)
                {
                    this.References = new Reference[copiedRule.References.Count()];

                    Array.Copy(copiedRule.References, this.References, this.References.Length);
                }
            }
        }

        /// <summary>
        /// True when at least one of CustomSql, TableName or ReferencedTableName has text.
        /// </summary>
        public bool IsRuleValid
        {
            get
            {
                return
                    new String[] { CustomSql, TableName, ReferencedTableName }
                        .Where(f => !String.IsNullOrWhiteSpace(f))
                        .Count() > 0;
            }
        }

        // Sql tuple
        public string[] IncludeFields;
        /// <summary>
        /// The reader appends these names, spelled as given, after include and exclude filtering,
        /// and only for tables that have columns.
        /// </summary>
        public string[] MandatoryFields;
        public string[] ExcludeFields;
        /// <summary>
        /// These are rebuilt on every get, so callers inside loops pay for a new array each time.
        /// </summary>
        public string[] IncludeFieldsUpperCase { get { return IncludeFields == null ? null : IncludeFields.Select(s => s.ToUpper()).ToArray(); } }
        public string[] MandatoryFieldsUpperCase { get { return MandatoryFields == null ? null : MandatoryFields.Select(s => s.ToUpper()).ToArray(); } }
        public string[] ExcludeFieldsUpperCase { get { return ExcludeFields == null ? null : ExcludeFields.Select(s => s.ToUpper()).ToArray(); } }

        public string TableName;
        public string ReferencedTableName;
        /// <summary>
        /// Matched to foreign keys by ReferencedTable.TableName, ignoring case. A Reference with
        /// IsExcluded set removes that table from the tables found through ReferencedTableName.
        /// </summary>
        public Reference[] References;

        /// <summary>
        /// Applied with the "t1" alias for this rule's own table. When this rule is a Reference's
        /// table, it is applied with the join alias instead.
        /// </summary>
        public string WhereClause;

        /// <summary>
        /// The set compares key and value together. Adding ("A", "1") twice keeps one entry, but
        /// adding ("A", "2") as well keeps both, which gives two columns with the same alias.
        /// </summary>
        public HashSet<KeyValuePair<string, string>> ExtraValues = new HashSet<KeyValuePair<string, string>>();

        public void AddExtraValues(string key, string val)
        {
            var addVal = new KeyValuePair<string, string>(key, val);

            ExtraValues.Add(addVal);
        }

        /// <summary>
        /// Each value is inserted into the SELECT list as a raw SQL expression, with the key as its
        /// alias. Duplicates collapse the same way as in ExtraValues.
        /// </summary>
        public HashSet<KeyValuePair<string, string>> ExtraFields = new HashSet<KeyValuePair<string, string>>();

        public void AddExtraFields(string key, string val)
        {
            var addVal = new KeyValuePair<string, string>(key, val);

            ExtraFields.Add(addVal);
        }


        /// <summary>
        /// ReadSourceDatabase sets this to the statements it built for the rule. It stays null
        /// until then.
        /// </summary>
        public string[] SqlEquivalent { get; set; }


        /// <summary>
        /// Returns null when IncludeFields is null, and an empty string when every included field
        /// is also excluded.
        /// </summary>
        public string GetAllIncludedFields(string fieldsSeparator = ", ")
        {
            string allFields = null;

            if (IncludeFields != null)
            {
                // Unlike the reader, this compares with case.
                string[] intExFields = IncludeFields.Where(f => ExcludeFields == null || !ExcludeFields.Contains(f)).ToArray();

                allFields = string.Join(fieldsSeparator, intExFields);
            }
            return allFields;
        }

        /// <summary>
        /// Matches on the referenced rule's RuleName, comparing with case, and returns the first
        /// match. Returns null for an empty name, no References, or no match.
        /// </summary>
        public TableRule GetReferenceRule(string referencename)
        {
            TableRule referenceRule = null;

            if (!string.IsNullOrEmpty(referencename) && this.References != null && this.References.Count() > 0)
            {
                referenceRule = this.References.Where(r => r.ReferencedTable.RuleName == referencename).Select(r => r.ReferencedTable).FirstOrDefault();
            }

            return referenceRule;
        }

        /// <summary>
        /// This is a public static field, so a change made through it affects every rule that falls
        /// back to it.
        /// </summary>
        public static Reference DefaultReference;

        static TableRule()
        {
            // Used for every foreign key without its own Reference: it looks up Code and
            // Description and leaves out ID.
            DefaultReference = new Reference { ReferencedTable = new TableRule { TableName = "%" , IncludeFields = new string[] { "Code", "Description" }, ExcludeFields = new string[] { "ID" } }, IsExcluded = false, IsSimpleValue = false };
        }


        public class Reference
        {
            public TableRule ReferencedTable;
            public TableLink[] Links;
            public bool IsExcluded;
            public bool IsSimpleValue;

            public Reference()
            {
            }

            /// <summary>
            /// IsExcluded and IsSimpleValue keep their default of false.
            /// </summary>
            public Reference(TableRule referencedTable, TableLink[] links)
            {
                ReferencedTable = referencedTable;
                Links = links;
            }

            /// <summary>
            /// Deep copy, except that the inner TableRule copy still shares its References elements
            /// and ForeignKeys.
            /// </summary>
            public Reference(Reference copiedReference)
            {
                if (copiedReference != null)
                {
                    // A null ReferencedTable is copied as an empty TableRule, not as null.
                    ReferencedTable = new TableRule(copiedReference.ReferencedTable);
                    IsExcluded = copiedReference.IsExcluded;
                    IsSimpleValue = copiedReference.IsSimpleValue;

                    if (copiedReference.Links != null)
                    {
                        Links = new TableLink[copiedReference.Links.Length];

                        for (int i = 0; i < Links.Length; i++)
                        {
                            Links[i] = new TableLink(copiedReference.Links[i]);
                        }
                    }
                }
            }

            public class TableLink
            {
                public string SourceField;
                public string TargetField;

                public TableLink()
                {
                }

                public TableLink(string referencingField, string targetField)
                {
                    SourceField = referencingField;
                    TargetField = targetField;
                }

                /// <summary>
                /// TargetField is left null.
                /// </summary>
                public TableLink(string referencingField)
                {
                    SourceField = referencingField;
                    TargetField = null;
                }

                public TableLink(TableLink copiedLink)
                {
                    if (copiedLink != null)
                    {
                        SourceField = copiedLink.SourceField;
                        TargetField = copiedLink.TargetField;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same partial copy as the copy constructor.
        /// </summary>
        public object Clone()
        {
            return new TableRule(this);
        }

        public override string ToString()
        {
            return "Rule: " + RuleName;
        }



    }

    
}
