namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    /// <summary>
    /// Layout fields shared by layer parameters: selling list, operator display and background.
    /// </summary>
    public abstract class DbGenericLayerParameter : LocalDBClassBase, IDbLayerParameterOperatorDisplay
    {
        // Properties
        [DbField("selling_list_x")]        
        public int SellingListX;
        /// <summary>
        /// For the colors below, -1 stands for a NULL column, so -1 can never be a real color.
        /// </summary>
        [DbField("selling_list_y")]
        public int SellingListY;
        [DbField("selling_list_width")]
        public int SellingListWidth;
        [DbField("selling_list_height")]
        public int SellingListHeight;
        [DbField("selling_list_backcolor", NullValue = -1, Nullable = true)]
        public int SellingListBackColor = -1; //When not specified, use the layer's background color
        [DbField("selling_list_altcolor", NullValue = -1, Nullable = true)]
        public int SellingListAlternateBackColor = -1;                  //734bd
        /// <summary>
        /// A percent value, as the name says.
        /// </summary>
        [DbField("selling_list_scrollsize")]
        public int SellingListButtonsSizePercent;
        [DbField("selling_list_scalefont")]
        public bool SellingListScaleFont;
        [DbField("op_display_x")]
        public int OperatorDisplayX;
        [DbField("op_display_y")]
        public int OperatorDisplayY;
        [DbField("op_display_width")]
        public int OperatorDisplayWidth;
        [DbField("op_display_height")]
        public int OperatorDisplayHeight;
        [DbField("op_display_fgcolor", NullValue = -1, Nullable = true)]
        public int OperatorDisplayForegroundColor = -1;  //When not specified, use the layer's background color
        [DbField("op_display_bgcolor", NullValue = -1, Nullable = true)]
        public int OperatorDisplayBackgroundColor = -1;  //When not specified, use the layer's background color
        [DbField("icon_transparent")]
        public bool IconTransparent;
        [DbField("bitmap_id")]  //Not used
        public int BitmapID;
        /// <summary>
        /// BitmapID is not read in this class; the image itself comes from BitmapFile.
        /// </summary>
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
        [DbField("bitmap_position")]        
        public BitmapPositions BitmapPosition;
        //7245c - Can set to -1 to obtain the old behaviour
        [DbField("background_color_1", Nullable=true, NullValue=-1)]
        public int BackgroundColor1 = -1;
        /// <summary>
        /// Both start at -1 so an unloaded row keeps the old look.
        /// </summary>
        [DbField("background_color_2", Nullable=true, NullValue=-1)]
        public int BackgroundColor2 = -1;

        /// <summary>
        /// These getters only expose the fields to IDbLayerParameterOperatorDisplay.
        /// </summary>
        public int GetOperatorDisplayX() { return this.OperatorDisplayX; }
        public int GetOperatorDisplayY() { return this.OperatorDisplayY; }
        public int GetOperatorDisplayWidth() { return this.OperatorDisplayWidth; }
        public int GetOperatorDisplayHeight() { return this.OperatorDisplayHeight; }
        public int GetOperatorDisplayForeColor() { return this.OperatorDisplayForegroundColor; }
        public int GetOperatorDisplayBackColor() { return this.OperatorDisplayBackgroundColor; }

        /// <summary>
        /// Defines the position where the background image will be drawn
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb DbTillLayerParameter BitmapPositions</suds>
        public enum BitmapPositions
        {
            /// <summary>
            /// Center the image within the layer. The layer will be scrollable.
            /// </summary>
            Center = 1,

            /// <summary>
            /// Align the image to the top left corner of the layer. The layer will be scrollable.
            /// </summary>
            TopLeft = 2,

            /// <summary>
            /// Align the image to the top right corner of the layer. The layer will be scrollable.
            /// </summary>
            TopRight = 3,

            /// <summary>
            /// Align the image to the bottom left corner of the layer. The layer will be scrollable.
            /// </summary>
            BottomLeft = 4,

            /// <summary>
            /// Align the image to the bottom right corner of the layer. The layer will be scrollable.
            /// </summary>
            BottomRight = 5,

            /// <summary>
            /// Fit the image to the layer's window. The layer won't be scrollable.
            /// </summary>
            FitToWindow = 6,

            /// <summary>
            /// Repeat the image to fill the whole background, starting from (0,0). The layer will be scrollable.
            /// </summary>
            Tile = 7
        }
    }
}
