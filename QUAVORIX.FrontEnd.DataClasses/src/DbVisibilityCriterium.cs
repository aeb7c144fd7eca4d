/*
 * Record for a visibility criterium in visibility_criteria, with a code, description and category
 * ID, plus string constants naming the table and columns.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("visibility_criteria")]
    public class DbVisibilityCriterium : LocalDBClassBase
    {
        /// <summary>
        /// Each constant repeats the text in the DbField tag below it, so renaming a column means
        /// changing both. The ID column has no constant.
        /// </summary>
        public const string TblName = "visibility_criteria";
        [DbField("ID")]                                          
        public int Id;                                       
        public const string FldNameCode = "code";
        [DbField("code")]                                    
        public int Code;                                     
        public const string FldNameDescription = "description";
        [DbField("description")]                             
        public string Description;
        public const string FldNameVisibilityCategoryId = "visibility_category_id";
        [DbField("visibility_category_id")]
        public int VisibilityCategoryId;                     
    }
}
