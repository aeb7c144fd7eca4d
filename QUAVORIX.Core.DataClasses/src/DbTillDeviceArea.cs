/*
 * Holds a device area of a till screen and its items as two persisted record types.
 * DbTillDeviceArea carries the area's position, size, font and status colors. Its
 * TillDeviceAreaItems array has no column binding and holds DbTillDeviceAreaItem rows. Unlike
 * their neighbours in this namespace, neither class carries serialization map attributes.
 */
using QUAVORIX.Translation;


namespace QUAVORIX.Core.DataClasses
{
    public class DbTillDeviceArea : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                                        public int         ID;
        [DbField("location_x")]                                public int         LocationX;
        [DbField("location_y")]                                public int         LocationY;
        [DbField("width")]                                     public int         Width;
        [DbField("height")]                                    public int         Height;
        [DbField("font_name")]                                 public string      FontName;
        [DbField("font_size")]                                 public float       FontSize;
        [DbField("font_attributes")]                           public int         FontAttributes;
        [DbField("fg_color")]                                  public int?        ForegroundColor;
        [DbField("bg_color")]                                  public int?        BackgroundColor;
        [DbField("image_size")]                                public int         ImageSize;
        /// <summary>
        /// Each status color has its own opacity column. Both are nullable, so a color and its
        /// opacity can each be stored or left empty on their own.
        /// </summary>
        [DbField("ok_color")]                                  public int?        OkColor;
        [DbField("ok_color_opacity")]                          public int?        OkColorOpacity;
        [DbField("warning_color")]                             public int?        WarningColor;
        [DbField("warning_color_opacity")]                     public int?        WarningColorOpacity;
        [DbField("error_color")]                               public int?        ErrorColor;
        [DbField("error_color_opacity")]                       public int?        ErrorColorOpacity;
        [DbField("disabled_color")]                            public int?        DisabledColor;
        [DbField("disabled_color_opacity")]                    public int?        DisabledColorOpacity;
        // *** SERVER SIDE FIELDS ***
        public DbTillDeviceAreaItem[]  TillDeviceAreaItems;
    }


    public class DbTillDeviceAreaItem : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                                        public int         ID;
        [DbField("device_type")]                               public int         DeviceType;
        /// <summary>
        /// Holds the item's place in the order. Nothing here sorts TillDeviceAreaItems by it, so
        /// code that reads the array must apply the order itself.
        /// </summary>
        [DbField("order_num")]                                 public int         OrderNum;
        /// <summary>
        /// Raw bytes of an image file, stored in the row itself. Nothing here checks for null or
        /// empty content.
        /// </summary>
        [DbField("custom_bitmap_file")]                        public byte[]      CustomBitmapFile;
        /// <summary>
        /// Stored apart from DeviceText, so a row can hold text and still not show it.
        /// </summary>
        [DbField("show_text")]                                 public bool        ShowText;
        [DbField("device_text")]                               public string      DeviceText;
    }
}
