/*
 * Maps one popup_layer_parameters row that adds skin flags for the layer, display and list box to
 * the generic layer parameters of one popup.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    [DbTable("popup_layer_parameters")]
    public class DbPopupLayerParameter : DbGenericLayerParameter
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("popup_layer_id")]
        public Int32 PopupID;
        [DbField("apply_skin")]
        public Boolean ApplySkin;
        [DbField("display_apply_skin")]
        public Boolean DisplayApplySkin;
        [DbField("listbox_apply_skin")]
        public Boolean ListboxApplySkin;
    }
}
