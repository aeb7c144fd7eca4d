/*
 * Record placing an Abc area on a till: position, size, default Abc, background color, borders and
 * scroll mode.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    public class DbTillAbcArea : LocalDBClassBase
    {
        [DbField("id")]
        public int ID; 
        [DbField("abc_area_id")]
        public int AbcAreaID;
        [DbField("default_abc_id")]
        public int DefaultAbcID;
        [DbField("location_x")]
        public int LocationX; 
        [DbField("location_y")]
        public int LocationY; 
        [DbField("width")]
        public int Width;
        [DbField("height")]
        public int Height;
        /// <summary>
        /// Nullable, so a missing color stays null rather than becoming 0.
        /// </summary>
        [DbField("background_color")]
        public int? BackgroundColor;
        [DbField("draw_borders")]
        public bool DrawBorders;
        [DbField("scroll_mode")]
        public int ScrollMode;
        /// <summary>
        /// No DbField tag, so it is not a column; it holds a DbAbc object.
        /// </summary>
        public DbAbc Abc;
    }
}
