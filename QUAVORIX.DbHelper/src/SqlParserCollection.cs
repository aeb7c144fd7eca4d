/*
 * Splits SQL text at each literal "UNION" into one SqlParser per branch and rebuilds a single
 * statement from them, wrapping several branches in an outer SELECT. GetACopy copies the
 * collection by passing each parser through its own GetACopy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QUAVORIX.DbHelper
{
    public class SqlParserCollection : IEnumerable<SqlParser>
    {
        public System.Collections.Generic.List<SqlParser> Items { get; set; }
        public string OriginalSql;

        public IEnumerator<SqlParser> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Used by GetACopy to start from an empty list before it adds the copied parsers.
        /// </summary>
        protected SqlParserCollection()
        {
            OriginalSql = "";
            Items = new List<SqlParser>();
        }

        public SqlParserCollection(string sql)
            : this()
        {
            OriginalSql = sql;
            // Newlines become spaces before the split, while OriginalSql keeps the text as given.
            // The split is case-sensitive, so a lowercase "union" stays inside one branch.
            sql = sql.Replace("\n", " ");
            foreach (string uSql in sql.Split(new[] { "UNION" }, System.StringSplitOptions.RemoveEmptyEntries).ToList())
            {
                Items.Add(new SqlParser(uSql));
            }
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            // A single branch is returned without the outer wrapper; with no branches, Items[0]
            // throws.
            if (Items.Count == 1)
            {
                return Items[0].ToString();
            }

            result.Append("SELECT * FROM ( ");
            // The seed is Items[0] and the fold adds the remaining branches: three branches give
            // "a UNION b UNION c".
            result.Append(Items.Skip(1).Aggregate(Items[0].ToString(),
                (current, next) => current + " UNION " + next));
            result.Append(" )");
            return result.ToString();
        }

        public SqlParserCollection GetACopy()
        {
            var newColection = new SqlParserCollection() { OriginalSql = OriginalSql };

            foreach (SqlParser parser in Items)
            {
                newColection.Items.Add(parser.GetACopy());
            }      

            return newColection;
        }
    }
}
