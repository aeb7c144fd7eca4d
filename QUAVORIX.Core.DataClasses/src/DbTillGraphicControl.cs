/*
 * Stores one drawn shape on a till layout. GraphicType selects the shape, and the other columns
 * give its colors, border, corner radius, arrow and line direction, and bounding box. Each of the
 * three nested enums is stored through its field and carries its own serialization map key.
 * Renaming or renumbering a member therefore changes what stored rows and serialized data mean.
 */
using QUAVORIX.Serialization.XMLs;


namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbTillGraphicControl-b9bd16f0-033f-4994-8866-062868772557")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillGraphicControl")]
    public class DbTillGraphicControl : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                                                  public int           ID;
        [DbField("graphic_type")]                                        public GraphicTypes  GraphicType;
        [DbField("border_color")]                                        public int?          BorderColor;
        [DbField("fill_color")]                                          public int?          FillColor;
        /// <summary>
        /// Nullable like the two colors, so a row may hold no radius.
        /// </summary>
        [DbField("radius")]                                              public int?          Radius;
        /// <summary>
        /// ArrowShape and LineDirection are stored for every row, whatever GraphicType holds;
        /// nothing here ties them to Arrow or Line.
        /// </summary>
        [DbField("arrow_shape")]                                         public ArrowShapes   ArrowShape;
        [DbField("line_direction")]                                      public LineDirections LineDirection;
        [DbField("border_width")]                                        public int           BorderWidth;
        [DbField("location_x")]                                          public int           LocationX;
        [DbField("location_y")]                                          public int           LocationY;
        [DbField("width")]                                               public int           Width;
        [DbField("height")]                                              public int           Height;



        // *** ENUMERATORS ***
        [SerializationMap("DbTillGraphicControl+GraphicTypes-7e02ec9b-91b0-415c-8970-bf875fe0bfc6")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillGraphicControl+GraphicTypes")]
        public enum GraphicTypes
        {
            Rectangle      = 0,
            RoundRectangle = 1,
            Circle         = 2,
            Arrow          = 3,
            Line           = 4
        }


        [SerializationMap("DbTillGraphicControl+ArrowShapes-7dcf6af2-753e-407b-83e3-6c5d45132437")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillGraphicControl+ArrowShapes")]
        public enum ArrowShapes
        {
            /// <summary>
            /// The values are not consecutive. Bit 0x10 is set for Right and Down, and bit 0x01 for
            /// Up and Down, so Right is stored as 16 and Down as 17.
            /// </summary>
            Left    = 0x00,
            Up      = 0x01,
            Right   = 0x10,
            Down    = 0x11
        }


        [SerializationMap("DbTillGraphicControl+LineDirections-f0f1862b-d8f4-435f-b144-a8de3ac39234")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillGraphicControl+LineDirections")]
        public enum LineDirections
        {
            /// <summary>
            /// With no explicit values, Horizontal is 0 and Vertical is 1, so inserting a member
            /// ahead of them would shift the stored numbers.
            /// </summary>
            Horizontal,
            Vertical
        }


    }
}
