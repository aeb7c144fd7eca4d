/*
 * Holds a predefined article comment with a code, its text, editing, printing and saving flags and
 * a visibility criteria ID, mapped to the comments table; Code and VisibilityId are both marked as
 * unique key members.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticleComment-6fbf4e22-61b5-4a63-8d66-cfb636826db9")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleComment")]
    [DbTable("comments")]
    public class DbArticleComment: LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("code", IsUniqueKeyMember = true)]
        public int Code = 0;

        [DbField("description")]
        public string Description = null;

        [DbField("editable")]
        public bool Editable = false;

        [DbField("print_text")]
        public bool PrintComment = false;

        [DbField("save_comment")]
        public bool SaveComment = false;

        [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
        public int VisibilityId = 0;
    }
}
