namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    /// <summary>
    /// Shape drawn on the till layout. Nullable colors and radius mean a value may be absent.
    /// </summary>
    public class DbTillGraphicControl : LocalDBClassBase
    {

        [DbField("id")]
        public int ID;
        [DbField("graphic_type")]
        public GraphicTypes GraphicType;
        [DbField("border_color")]
        public int? BorderColor;
        [DbField("fill_color")]
        public int? FillColor;
        [DbField("radius")]
        public int? Radius;
        [DbField("arrow_shape")]
        public ArrowShapes ArrowShape;
        [DbField("line_direction")]
        public LineDirections LineDirection;
        [DbField("border_width")]
        public int BorderWidth;
        [DbField("location_x")]
        public int LocationX;
        [DbField("location_y")]
        public int LocationY;
        [DbField("width")]
        public int Width;
        [DbField("height")]
        public int Height;

        /// <summary>
        /// Lista delle possibili forme dei disegni
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb,sql_template_schema.rb DbTillGraphicControl</suds>
        public enum GraphicTypes
        {
            /// <summary>
            /// Rettangolo
            /// </summary>
            Rectangle = 0,
            /// <summary>
            /// Rettangolo angoli rotondi
            /// </summary>
            RoundRectangle = 1,
            /// <summary>
            /// Cerchio
            /// </summary>
            Circle = 2,
            /// <summary>
            /// Freccia
            /// </summary>
            Arrow = 3,
            /// <summary>
            /// Linea di separazione orizzontale o verticale
            /// </summary>
            Line = 4
        }

        /// <summary>
        /// Lista delle forme delle frecce disponibili
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb,sql_template_schema.rb DbTillGraphicControl</suds>
        public enum ArrowShapes
        {
            /// <summary>
            /// Freccia verso sinistra
            /// </summary>
            Left = 0,
            /// <summary>
            /// Freccia verso l'alto
            /// </summary>
            Up = 1,
            /// <summary>
            /// Freccia verso destra
            /// </summary>
            Right = 16,
            /// <summary>
            /// Freccia verso il basso
            /// </summary>
            Down = 17
        }

        /// <summary>
        /// Lista degli orientamenti della linea
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb,sql_template_schema.rb DbTillGraphicControl</suds>
        public enum LineDirections
        {
            /// <summary>
            /// Linea disposta orizzontalmente
            /// </summary>
            Horizontal = 0,
            /// <summary>
            /// Linea disposta verticalmente
            /// </summary>
            Vertical = 1
        }
    }
}
