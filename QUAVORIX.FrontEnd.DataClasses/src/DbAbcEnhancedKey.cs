/*
 * Adds to DbEnhancedKey the fields that place a key in an Abc: the owning AbcID, a priority, an
 * item code, an order and a validity window.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    public class DbAbcEnhancedKey : DbEnhancedKey
    {
        [DbField("abc_id")]
        public int AbcID;
        [DbField("item_priority")]
        public int ItemPriority;
        [DbField("item_code")]
        public string ItemCode;
        [DbField("item_order")]
        public int ItemOrder;
        /// <summary>
        /// Has no DbField tag, so it has no column name and gets its value only from code that sets
        /// it.
        /// </summary>
        public bool Disabled;
        [DbField("hide_desc_in_abc_area", IsTemporary = true)]
        public bool HideDescriptionInAbcArea; //793T
        /// <summary>
        /// Defaults to the widest range, MinValue to MaxValue, so unset dates leave the window
        /// fully open.
        /// </summary>
        [DbField("valid_from")]
        public DateTime FromDate = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ToDate = DateTime.MaxValue;
    }
}
