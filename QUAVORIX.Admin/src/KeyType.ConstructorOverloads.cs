namespace QUAVORIX.Admin
{
    public partial class KeyType
    {
        /// <summary>
        /// A key without category (the keyboard's default one), optionally with a fixed list of codes.
        /// </summary>
        public KeyType(int functionNum, string functionDescription, CodeDescriptionList codeList = null)
            : this("", functionNum, functionDescription, null, null, codeList)
        {
        }

        /// <summary>
        /// A key without category whose code is chosen from the rows of comboFillSql.
        /// </summary>
        public KeyType(int functionNum, string functionDescription, string comboFillSql, string nullDescription)
            : this("", functionNum, functionDescription, comboFillSql, nullDescription, null)
        {
        }

        /// <summary>
        /// A key of the given category, optionally with its code chosen from the rows of comboFillSql.
        /// </summary>
        public KeyType(string functionCategory, int functionNum, string functionDescription, string comboFillSql = null, string nullDescription = null)
            : this(functionCategory, functionNum, functionDescription, comboFillSql, nullDescription, null)
        {
        }
    }
}
