/*
 * Maps one comments row: a comment identified by a unique integer code, plus flags for whether its
 * text is editable, printed and saved.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    [DbTable("comments")]
    public class DbArticleComment : LocalDBClassBase 
    {   
        [DbField("id")]
        public Int32 ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public Int32 Code;
        [DbField("description")]
        public String Description;
        [DbField("editable")]
        public Boolean Editable;
        [DbField("print_text")]
        public Boolean PrintComment;
        [DbField("save_comment")]
        public Boolean SaveComment;                
    }
}
