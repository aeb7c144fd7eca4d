namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;
    using System.Collections.Generic;


    /// <summary>
    /// Grid of ABC keys. Both key lists are not columns and stay null until filled.
    /// </summary>
    public class DbAbc : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("buttons_grid_x")]
        public int ButtonsGridX; 
        [DbField("buttons_grid_y")]
        public int ButtonsGridY;
        [DbField("order_by")]
        public ItemsOrder OrderBy;
        [DbField("disabled_items_behavior")]
        public ItemsBehavior DisabledItemsBehavior;
        public List<DbAbcEnhancedKey> AbcEnhancedKeys;
        public List<DbAbcEnhancedKey> DisabledAbcEnhancedKeys; //Preload disabled keys in a separated list
        /// <summary>
        /// Rappresenta il tipo di ordinamento dei tasti nel raggruppamento
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb,sql_template_schema.rb DbAbc</suds>
        public enum ItemsOrder
        {
            /// <summary>
            /// Tasti ordinati per descrizione ascendente
            /// </summary>
            Description = 0,
            /// <summary>
            /// Tasti ordinati per codice ascendente
            /// </summary>
            Code = 1
        }
        /// <summary>
        /// Stored in disabled_items_behavior; says where disabled keys go.
        /// </summary>
        public enum ItemsBehavior
        {
            KeepPosition = 0,
            MoveToBottom = 1,
            Hide = 2
        }
    }
}
