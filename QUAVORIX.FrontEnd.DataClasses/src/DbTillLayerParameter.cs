/*
 * Layer parameters of a till template, in tilltpl_layer_parameters. On top of the inherited
 * selling list, operator display and background fields, it adds an ID, the template and layer
 * number, a label, the print buttons area and colors, and three skin flags. The Get methods expose
 * the print button fields through IDbLayerParameterPrintButtons.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("tilltpl_layer_parameters")]
    public class DbTillLayerParameter : DbGenericLayerParameter, IDbLayerParameterPrintButtons
    {
        // Properties
        [DbField("id")]
        public int ID;
        [DbField("till_template_id")]
        public int TillTemplateID; 
        [DbField("layer_num")]
        public int LayerNum;
        [DbField("label")]        
        public string Label;
        [DbField("print_buttons_x")]       
        public int PrintButtonsX;
        [DbField("print_buttons_y")]
        public int PrintButtonsY;
        [DbField("print_buttons_width")]
        public int PrintButtonsWidth;
        [DbField("print_buttons_height")]
        public int PrintButtonsHeight;
        /// <summary>
        /// -1 is both the initial value and the declared null value, so an unset color stays -1.
        /// </summary>
        [DbField("printbtn_bg_color", NullValue = -1, Nullable = true)]
        public int PrintButtonsBackColor = -1;
        [DbField("printbtn_fg_color", NullValue = -1, Nullable = true)]
        public int PrintButtonsForeColor = -1;
        [DbField("apply_skin")] //AIO Performance
        public bool ApplySkin;
        [DbField("display_apply_skin")]
        public bool DisplayApplySkin;
        [DbField("listbox_apply_skin")]
        public bool ListboxApplySkin;

        public int GetPrintButtonsX() { return this.PrintButtonsX; }
        public int GetPrintButtonsY() { return this.PrintButtonsY; }
        public int GetPrintButtonsWidth() { return this.PrintButtonsWidth; }
        public int GetPrintButtonsHeight() { return this.PrintButtonsHeight; }
        public int GetPrintButtonsBackColor() { return this.PrintButtonsBackColor; }
        public int GetPrintButtonsForeColor() { return this.PrintButtonsForeColor; }
    }
}
