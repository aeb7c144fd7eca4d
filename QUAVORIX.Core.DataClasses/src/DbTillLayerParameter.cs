/*
 * Stores the settings of one layer of a till template in tilltpl_layer_parameters. These cover its
 * label, the print buttons' rectangle and colors, and skin flags for the layer, its display and
 * its list box. It implements IDbLayerParameterPrintButtons by returning the stored print button
 * fields unchanged, so code that takes the interface reads exactly these values.
 */
using System;

using QUAVORIX.Serialization.XMLs;


namespace QUAVORIX.Core.DataClasses
{
    [DbTable("tilltpl_layer_parameters")]
    [SerializationMap("DbTillLayerParameter-db7323d2-a225-4bb3-b50f-8133251a168c")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillLayerParameter")]
    public class DbTillLayerParameter : DbGenericLayerParameter, IDbLayerParameterPrintButtons
    {
        [DbField("id")]                                   public int              ID;
        [DbField("till_template_id")]                     public int              TillTemplateID;
        [DbField("layer_num")]                            public int              LayerNum;
        [DbField("label")]                                public string           Label;
        [DbField("print_buttons_x")]                      public int              PrintButtonsX;
        [DbField("print_buttons_y")]                      public int              PrintButtonsY;
        [DbField("print_buttons_width")]                  public int              PrintButtonsWidth;
        [DbField("print_buttons_height")]                 public int              PrintButtonsHeight;
        /// <summary>
        /// Both color columns declare -1 as their null value, and the initializers also set -1, so
        /// a new object starts in that no-color state rather than at 0.
        /// </summary>
        [DbField("printbtn_bg_color",           Nullable = true, NullValue = -1)]
                                                          public int              PrintButtonsBackColor = -1;
        [DbField("printbtn_fg_color",           Nullable = true, NullValue = -1)]
                                                          public int              PrintButtonsForeColor = -1;
        [DbField("apply_skin")]                           public bool             ApplySkin;
        [DbField("display_apply_skin")]                   public bool             DisplayApplySkin;
        [DbField("listbox_apply_skin")]                   public bool             ListboxApplySkin;


        #region IDbLayerParameterPrintButtons
        public int GetPrintButtonsX() { return PrintButtonsX; }
        public int GetPrintButtonsY() { return PrintButtonsY; }
        public int GetPrintButtonsWidth() { return PrintButtonsWidth; }
        public int GetPrintButtonsHeight() { return PrintButtonsHeight; }
        /// <summary>
        /// These return -1 when no color is stored, so callers must check for -1 before using the
        /// value as a color.
        /// </summary>
        public int GetPrintButtonsBackColor() { return PrintButtonsBackColor; }
        public int GetPrintButtonsForeColor() { return PrintButtonsForeColor; }
        #endregion
    }
}
