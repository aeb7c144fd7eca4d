/*
 * Maps a row of popup_layer_parameters. It adds to the DbGenericLayerParameter base an id, the
 * popup_layer_id column held in PopupID, and three independent skin flags: one for the layer, one
 * for its display and one for its listbox.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("popup_layer_parameters")]
    [SerializationMap("DbPopupLayerParameter-42d71abc-bd31-43b3-a24c-e2f4f6004d9e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPopupLayerParameter")]
    public class DbPopupLayerParameter : DbGenericLayerParameter
    {
        [DbField("id")]
        public int ID;

        [DbField("popup_layer_id")]
        public int PopupID;

        [DbField("apply_skin")]
        public bool ApplySkin;

        [DbField("display_apply_skin")]
        public bool DisplayApplySkin;

        [DbField("listbox_apply_skin")]
        public bool ListboxApplySkin;
    }
}
