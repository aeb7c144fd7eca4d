/*
 * Maps a description for a named field in one language.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses 
{
    public class DbLanItem : LocalDBClassBase
    {
        [DbField("field_name")]
        public String FieldName;
        [DbField("language_id")]
        public Int32 LanguageID;
        [DbField("description")]
        public String Description;
    }
}
