/*
 * Shared fields of a screen layer: the selling list's position, size, scroll size, colors and font
 * scaling, the operator display's position, size and colors, a background bitmap with its
 * placement, and two background colors. The interface methods hand out the operator display fields
 * unchanged. A caller holding only an IDbLayerParameterOperatorDisplay therefore sees exactly the
 * values a subclass stores.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // This is the base class for both DbSellingLayer and DbOperatorDisplay.
    public abstract class DbGenericLayerParameter : LocalDBClassBase, IDbLayerParameterOperatorDisplay
    {
        [DbField("selling_list_x")]
        public int SellingListX;
        [DbField("selling_list_y")]
        public int SellingListY;
        [DbField("selling_list_width")]
        public int SellingListWidth;
        [DbField("selling_list_height")]
        public int SellingListHeight;
        /// <summary>
        /// Unlike the color fields, it has no -1 initializer, so an instance built in code starts
        /// at 0 while the declared NullValue is -1.
        /// </summary>
        [DbField("selling_list_scrollsize", Nullable = true, NullValue = -1)]
        public int SellingListButtonsSizePercent;
        /// <summary>
        /// Colors use -1 both as the declared NullValue and as the initializer, so a fresh instance
        /// and a null column give the same value.
        /// </summary>
        [DbField("selling_list_backcolor", Nullable = true, NullValue = -1)]
        public int SellingListBackColor = -1;
        [DbField("selling_list_altcolor", Nullable = true, NullValue = -1)]
        public int SellingListAlternateBackColor = -1;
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
        [DbField("op_display_fgcolor", Nullable = true, NullValue = -1)]
        public int OperatorDisplayForegroundColor = -1;
        [DbField("op_display_bgcolor", Nullable = true, NullValue = -1)]
        public int OperatorDisplayBackgroundColor = -1;
        [DbField("icon_transparent")]
        public bool IconTransparent;
        [DbField("bitmap_id")]
        public int BitmapID;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
        [DbField("bitmap_position")]
        public BitmapPositions BitmapPosition;

        [DbField("background_color_1", Nullable = true, NullValue = -1)]
        public int BackgroundColor1 = -1;
        [DbField("background_color_2", Nullable = true, NullValue = -1)]
        public int BackgroundColor2 = -1;

        #region IDbLayerParameterOperatorDisplay interface methods

        public int GetOperatorDisplayX()
        {
            return OperatorDisplayX;
        }

        public int GetOperatorDisplayY()
        {
            return OperatorDisplayY;
        }

        public int GetOperatorDisplayWidth()
        {
            return OperatorDisplayWidth;
        }

        public int GetOperatorDisplayHeight()
        {
            return OperatorDisplayHeight;
        }

        /// <summary>
        /// Returns the stored value as is, so -1 reaches the caller when no color was set.
        /// </summary>
        public int GetOperatorDisplayForeColor()
        {
            return OperatorDisplayForegroundColor;
        }

        public int GetOperatorDisplayBackColor()
        {
            return OperatorDisplayBackgroundColor;
        }
        /// <summary>
        /// Members start at 1, so the default 0 that BitmapPosition holds before a value is
        /// assigned matches no named position.
        /// </summary>
        [SerializationMap("DbGenericLayerParameter+BitmapPositions-5b760dd3-2975-4ced-885a-0075c6b4afbc")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbGenericLayerParameter+BitmapPositions")]
        public enum BitmapPositions
        {
            Center = 1,
            TopLeft = 2,
            TopRight = 3,
            BottomLeft = 4,
            BottomRight = 5,
            FitToWindow = 6,
            Tile = 7
        }

        #endregion
    }
}
