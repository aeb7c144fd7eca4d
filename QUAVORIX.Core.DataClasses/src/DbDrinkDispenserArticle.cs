/*
 * Maps a dispenser's article code to a converted article code with a quantity Factor. The class
 * has no ID field, and its debugger display shows the source code, the target code and the factor.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbDrinkDispenserArticle-338bf118-91f7-441e-b04d-bd83005542d8")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrinkDispenserArticle")]
    [System.Diagnostics.DebuggerDisplay("{DispenserArticleCode} -> {ConvertedArticleCode}; F:{Factor}")]
    public class DbDrinkDispenserArticle : LocalDBClassBase
    {
        [DbField("drink_dispenser_id")]
        public int DrinkDispenserID;

        [DbField("dispenser_article_code")]
        public int DispenserArticleCode;
        
        [DbField("converted_article_code")]
        public string ConvertedArticleCode;

        /// <summary>
        /// Factor is an int, so only whole-number multipliers can be stored.
        /// </summary>
        [DbField("quantity_factor")]
        public int Factor;
    }
}
